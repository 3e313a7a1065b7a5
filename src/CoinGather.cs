/*
 * A collision with a Coin-tagged object adds that coin's coinNum to the game's total, plays a
 * sound and despawns the coin.
 */
using UnityEngine;

public class CoinGather : MonoBehaviour {
	void OnCollisionEnter2D(Collision2D coll) {
		if(coll.gameObject.tag == "Coin") {
			DCUtility.soundPopAtOrigin("coin");
			DataClass.Instance.gameData.CoinNum += coll.gameObject.GetComponent<CoinProperty>().coinNum;
			PoolManagerUtility.Despawn(string.Empty, coll.transform);
		}
	}
}
