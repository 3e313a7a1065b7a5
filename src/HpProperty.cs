using UnityEngine;

/// <summary>
/// A target on the field. Arrows and splashes take its hp; its death scores for the run. A target
/// that reaches the archer costs a heart (none during god time) and goes away without scoring.
/// </summary>
public class HpProperty : MonoBehaviour {
	public int hp = 1;
	public int score = 10;
	/// <summary>
	/// How close in x, in world units, the target gets before it reaches the archer.
	/// </summary>
	public float touchRange = 1f;

	int currentHp;

	void OnEnable () {
		currentHp = hp;
	}

	void Update () {
		if (currentHp <= 0 || !CharPlayerable.IsInited()) return;
		if (transform.position.x - CharControl.Instance.transform.position.x < touchRange) {
			GameData gd = DataClass.Instance.gameData;
			if (!gd.isGodTime && gd.HeartNum > 0) {
				gd.HeartNum -= 1;
			}
			currentHp = 0;
			PoolManagerUtility.Despawn(string.Empty, transform);
		}
	}

	/// <summary>
	/// Kills the target whatever its hp. A target already gone (a splash may still hold it) is left
	/// alone, here and in DealDamage.
	/// </summary>
	public void ForcedDie () {
		if (currentHp <= 0) return;
		Die(1);
	}

	/// <summary>
	/// A killing hit scores scoreRate times the target's score.
	/// </summary>
	public void DealDamage (int damage, int scoreRate) {
		if (currentHp <= 0) return;
		currentHp -= damage;
		if (currentHp <= 0) {
			Die(scoreRate);
		}
	}

	/// <summary>
	/// The score is times the player's multiplier for the mode being played.
	/// </summary>
	void Die (int scoreRate) {
		currentHp = 0;
		GameData gd = DataClass.Instance.gameData;
		UserData user = DataClass.Instance.userData;
		int multiplier = gd.gameMode == DCGameMode.Running ? user.ScoreRunningMultiplier : user.ScoreMultiplier;
		gd.Score += (long)score * scoreRate * multiplier;
		DCUtility.soundPopAtOrigin("bulletDestroy");
		PoolManagerUtility.Despawn(string.Empty, transform);
	}
}
