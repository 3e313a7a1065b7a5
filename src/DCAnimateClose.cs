using UnityEngine;

/// <summary>
/// Base of the dialogs that close with an animation. isQuit or isKill is set while the close plays,
/// so a subclass can ignore input meanwhile.
/// </summary>
public class DCAnimateClose : MonoBehaviour {
	public bool isQuit;
	public bool isKill;
	public float closeTime = 0.3f;

	/// <summary>
	/// Plays the Animator's "close" state (when there is an Animator), then after closeTime real
	/// seconds deactivates the object, or destroys it when kill is set. A second call while closing
	/// is ignored.
	/// </summary>
	public virtual void Close(bool kill = false) {
		if (isQuit || isKill) return;
		isQuit = !kill;
		isKill = kill;

		Animator anim = GetComponent<Animator>();
		if (anim != null) anim.Play("close", 0, 0f);
		DCAnimation.AddWaitAnim(gameObject, anim != null ? closeTime : 0f, EndClose, true, true);
	}

	void EndClose() {
		if (isKill) {
			Destroy(gameObject);
			return;
		}
		isQuit = false;
		gameObject.SetActive(false);
	}
}
