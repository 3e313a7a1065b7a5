using UnityEngine;

/// <summary>
/// A coin ("Coin" tag); CoinGather adds coinNum to the run's coins when it touches the coin.
/// </summary>
public class CoinProperty : MonoBehaviour {
	public int coinNum = 1;
}
