using UnityEngine;

/// <summary>
/// A flying arrow. Each frame it looks for a target within its hit area; the first one it finds
/// takes the damage and the arrow goes back to the pool, as it does when lifeTime runs out.
/// </summary>
public class ArrowControl : MonoBehaviour {
	public int damage = 1;
	/// <summary>
	/// Hit radius in world units at hit area size 1.
	/// </summary>
	public float hitRadius = 0.5f;
	public float lifeTime = 3f;

	float hitAreaSize = 1f;
	float spawnTime;

	/// <summary>
	/// A pooled arrow starts still, so the new shot's force is not added to the old flight.
	/// </summary>
	void OnEnable () {
		spawnTime = Time.time;
		hitAreaSize = 1f;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
	}

	/// <summary>
	/// Scales the hit radius, e.g. 0.25 makes it a quarter.
	/// </summary>
	public void SetHitAreaSize (float size) {
		hitAreaSize = size;
	}

	void Update () {
		HpProperty[] targets = FindObjectsOfType<HpProperty>();
		for (int i = 0; i < targets.Length; i++) {
			if (Vector2.Distance(transform.position, targets[i].transform.position) < hitRadius * hitAreaSize) {
				targets[i].DealDamage(damage, 1);
				PoolManagerUtility.Despawn(string.Empty, transform);
				return;
			}
		}
		if (Time.time - spawnTime > lifeTime) {
			PoolManagerUtility.Despawn(string.Empty, transform);
		}
	}
}
