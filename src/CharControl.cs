/*
 * Drives the player archer. It reads the mouse in the editor, or the first touch on a device. A
 * tap that is not over UI computes an angle and power from the character to the touch and marks a
 * shot as pending. The next Update spawns pooled arrow prefabs with an impulse. It subscribes to
 * GameData events for death, recovery, heart changes, arrow-type changes and distance milestones,
 * but only when StartFlag.isStart is set, and OnDisable unsubscribes them. Update does nothing
 * until Init has been called and while the character is dead.
 */
using UnityEngine;
using DrataTix;
using DCReward;
using UnityEngine.EventSystems;
using DrataTix.Ad;
using DrataTix.AdIAP;

public class CharControl : MonoBehaviour {
	public static CharControl Instance;
	
	bool isPress;
	/// <summary>
	/// Holds the touch-down point at first. FireImmedietly then overwrites it with the character
	/// position, so the power measures the distance from the character.
	/// </summary>
	Vector3 oldPos = Vector2.zero;
	Vector3 touchPos = Vector2.zero;
	
	/// <summary>
	/// GetDist measures aim from this offset, and FireEach spawns arrows there. As a result, angles
	/// are measured from the point where arrows appear.
	/// </summary>
	float arrowHeight = 2f;//기본 높이
	/// <summary>
	/// Touch-release and drag handling compare the touch x against this. At or beyond 1.5 world
	/// units left of the character, the charged shot is dropped instead of fired.
	/// </summary>
	float arrowCancelDist = -1.5f;

	public Animator charAnim;
	GameObject arrowPrefab;
	GameObject arrowBoostPrefab;
	GameObject arrowSpreadPrefab;
	GameObject arrowBombPrefab;
	GameObject arrowPowerPrefab;
	
	GameObject arrowShowcasePrefab;
	GameObject arrowBoostShowcasePrefab;
	GameObject arrowSpreadShowcasePrefab;
	GameObject arrowBombShowcasePrefab;
	GameObject arrowPowerShowcasePrefab;
	
	public Transform arrowAnchor;
	public GameObject arrowShowCaseAnchor;
	
	public GameObject recoverPrefab;
	public Transform gauge;

	/// <summary>
	/// Gives the impulse strength: five times the touch distance, clamped to 0–30. For example, a
	/// touch 4 units away gives 20, and anything past 6 units gives 30.
	/// </summary>
	float pow;//파워
	float oldDist = 0f;
	float arrowAngle = 0;
	GameData gd;
	int angleHash;
	int dieHash;
	int idleHash;
	int reloadHash;
	/// <summary>
	/// Caches the prefabs by key from PrefabProvider, and the Animator parameter hashes.
	/// PrefabProvider.Instance must already exist when this runs.
	/// </summary>
	void Awake () {
		myTrans = transform;
		animExtern = GetComponent<Animator>();
		matAnim = GetComponent<MatAnimation>();
		arrowPrefab = PrefabProvider.Instance.GetPrefabObject("arrow");
		arrowBoostPrefab = PrefabProvider.Instance.GetPrefabObject("arrow++");
		arrowSpreadPrefab = PrefabProvider.Instance.GetPrefabObject("arrow-spread");
		arrowBombPrefab = PrefabProvider.Instance.GetPrefabObject("arrow-bomb");
		arrowPowerPrefab = PrefabProvider.Instance.GetPrefabObject("arrow-power");
		
		arrowShowcasePrefab = PrefabProvider.Instance.GetPrefabObject("arrow-showcase");
		arrowBoostShowcasePrefab = PrefabProvider.Instance.GetPrefabObject("arrow++-showcase");
		arrowSpreadShowcasePrefab = PrefabProvider.Instance.GetPrefabObject("arrowSpread-showcase");
		arrowBombShowcasePrefab = PrefabProvider.Instance.GetPrefabObject("arrowBomb-showcase");
		arrowPowerShowcasePrefab = PrefabProvider.Instance.GetPrefabObject("arrowPower-showcase");
		
		idleHash = Animator.StringToHash("idle");
		angleHash = Animator.StringToHash("angle");
		dieHash = Animator.StringToHash("die");
		reloadHash = Animator.StringToHash("reloadTrigger");
	}
	
	/// <summary>
	/// Until this is called, Update skips all input and pending shots, and PlayerPassAchieve does
	/// nothing. OnEnable clears the flag on every enable.
	/// </summary>
	public void Init() {
		isInited = true;
	}
	
	[HideInNormalInspector]
	public bool isInited;
	/// <summary>
	/// Resets the per-life state and makes this the static Instance. gd stays unset until the start
	/// flag passes, which is why FootAnim checks it for null.
	/// </summary>
	void OnEnable () {
		Instance = this;
		isInited = false;
		isLive = true;
		oldDist = 0f;
		lastShotTime = 0f;
		shotIntervalLerp = 0f;
		matAnim.enabled = false;
		arrowShotted = false;
		gauge.localScale = Vector3.zero;
		charAnim.Play(idleHash, 0, 0f);
		charAnim.SetLayerWeight(2, 1f);
		
		// Skips the showcase hiding and the event subscriptions when the game has not started.
		if(!StartFlag.isStart) return;
		
		arrowShowCaseAnchor.SetActive(false);
		
		gd = DataClass.Instance.gameData;
		DataClass.Instance.gameData.OnPlayerDie.OnAction += DieAction;
		DataClass.Instance.gameData.OnPlayerRecover.OnAction += RecoverAction;	
		DataClass.Instance.gameData.OnHeartNumChange.OnAction += UpdateHeart;
		DataClass.Instance.gameData.OnSelectedArrowTypeChange.OnAction += UpdateArrowType;
		DataClass.Instance.gameData.OnPlayerPassLastDistance.OnAction += PlayerPassAchieve;
		DataClass.Instance.gameData.OnPlayerPassTodayBestDistance.OnAction += PlayerPassAchieve;
		DataClass.Instance.gameData.OnPlayerPassAlltimeBestDistance.OnAction += PlayerPassAchieve;
		
		// Applies the currently selected type at once, so the showcase matches it without waiting
		// for a change event.
		UpdateArrowType(DataClass.Instance.gameData.SelectedArrowType);
		DCAnimation.Stop(gameObject);
		
	}
	
	void OnDisable() {
		DataClass.Instance.gameData.OnPlayerDie.OnAction -= DieAction;
		DataClass.Instance.gameData.OnPlayerRecover.OnAction -= RecoverAction;	
		DataClass.Instance.gameData.OnHeartNumChange.OnAction -= UpdateHeart;
		DataClass.Instance.gameData.OnSelectedArrowTypeChange.OnAction -= UpdateArrowType;
		DataClass.Instance.gameData.OnPlayerPassLastDistance.OnAction -= PlayerPassAchieve;
		DataClass.Instance.gameData.OnPlayerPassTodayBestDistance.OnAction -= PlayerPassAchieve;
		DataClass.Instance.gameData.OnPlayerPassAlltimeBestDistance.OnAction -= PlayerPassAchieve;
	}
	
	/// <summary>
	/// Plays the achieve animation on layers 0 and 1. It also drops any press, hides the gauge and
	/// blocks touch input through isCutscene until CutSceneEnd, passed as the 0.5 s callback,
	/// clears it.
	/// </summary>
	void PlayerPassAchieve() {
		if(!isInited) return;
		charAnim.Play("achieve", 0, 0f);
		charAnim.Play("achieve", 1, 0f);
		DCUtility.soundPopAtOrigin("fanfare");
		DCUtility.soundPopAtOrigin("whoo");
		
		isPress = false;
		gauge.localScale = new Vector3(0f, 1f, 1f);
		isCutscene = true;
		DCAnimation.AddWaitAnim(gameObject, 0.5f, CutSceneEnd, false);
	}
	
	void CutSceneEnd() {
		isCutscene = false;
	}
	
	/// <summary>
	/// Swaps the object under the showcase anchor to match the type: 0 shows the boost variant when
	/// the ArrowDamage option is above 0. Other numbers leave the showcase unchanged but still
	/// reset the press and replay reload. Calls while dead are ignored.
	/// </summary>
	void UpdateArrowType(int arrowType) {
		if(!isLive) return;
		switch(arrowType) {
		case 0:
			if(gd.GetOptionValue(BoostOption.Option.ArrowDamage) > 0) {
				arrowShowCaseAnchor.transform.FillObject(arrowBoostShowcasePrefab);
			}
			else {
				arrowShowCaseAnchor.transform.FillObject(arrowShowcasePrefab);
			}
			break;
		case 1:
			arrowShowCaseAnchor.transform.FillObject(arrowPowerShowcasePrefab);
			break;
		case 2:
			arrowShowCaseAnchor.transform.FillObject(arrowSpreadShowcasePrefab);
			break;
		case 3:
			arrowShowCaseAnchor.transform.FillObject(arrowBombShowcasePrefab);
			break;
		}
		isPress = false;
		charAnim.Play("reload", 0, 0f);
	}
	
	int oldHeart = 0;
	/// <summary>
	/// Only a drop below the last seen value counts as damage. oldHeart starts at 0, so the first
	/// call never triggers it. For example, going from 3 to 2 enters god mode, plays the hurt
	/// sounds and animations, and, if the Reflect option is set, calls ForceDestroyTarget. Reaching
	/// 0 also plays "ak".
	/// </summary>
	void UpdateHeart(int heartNum) {
		if(heartNum < oldHeart) { //damaged
			DataClass.Instance.gameData.EnterGodMode(2f, 1f);
			if(heartNum == 0) {
				DCUtility.soundPopAtOrigin("ak");
			}
			DCUtility.soundPopAtOrigin("ak3");
			matAnim.enabled = true;
			animExtern.Play("damage", 0, 0f);
			charAnim.Play("blinkOnce", 1, 0f);
			
			//반사
			if(DataClass.Instance.gameData.GetOptionValue(BoostOption.Option.Reflect) > 0) {
				GameControl.Instance.ForceDestroyTarget(25f, 0.2f, 1);
			}
		}
		oldHeart = heartNum;
	}
	
	void EndGodMode() {
		DataClass.Instance.gameData.isGodTime = false;
	}
	
	/// <summary>
	/// Layer 2 is weighted in only in frames where gd.Distance changed by more than 0.01 since the
	/// last frame. Otherwise it is weighted out.
	/// </summary>
	void FootAnim() {
		if(gd == null) return;
		
		if(Mathf.Abs(oldDist - gd.Distance) > 0.01f) {
			charAnim.SetLayerWeight(2, 1f);
		}
		else {
			charAnim.SetLayerWeight(2, 0f);
		}
		oldDist = gd.Distance;
	}
	
	
	bool isCutscene = false;
	float deltaLerp;
	/// <summary>
	/// Editor and device paths mirror each other. Press-down fires through FireImmedietly, release
	/// fires or cancels a held shot, and held drag updates the aim. isCutscene blocks all of them.
	/// </summary>
	void TouchControl() {
		if(isCutscene) return;
		if(Application.isEditor) {
			if(Input.GetMouseButtonDown(0)) {
				GetTouchPos();
				// The position is read before this check, but a press over a UI element returns
				// before the showcase is shown or any shot is queued.
				if(EventSystem.current.IsPointerOverGameObject()) return;
				oldPos = touchPos;
				pow = 0f;
				arrowShowCaseAnchor.SetActive(true);
				
				FireImmedietly();
			}
			// On release of a held press, fires at the last arrowAngle unless the touch is past
			// the cancel line. Either way it hides the showcase and triggers reload if the angle
			// pose is still playing.
			if(Input.GetMouseButtonUp(0)) {//해제
				if(isPress) {
					GetTouchPos();
					if(GetxOffsetFromChar() > arrowCancelDist) {
						FireArrow(arrowAngle, gd.SelectedArrowType);
					}
					else {
						gauge.localScale = new Vector3(0f, 1f, 1f);
					}
					isPress = false;
					arrowShowCaseAnchor.SetActive(false);
					if(charAnim.GetCurrentAnimatorStateInfo(0).IsName("angle")) {
						charAnim.SetTrigger(reloadHash);
					}
				}
			}
			if(isPress) {
				GetTouchPos();
				UpdateDrag();
			}
			
		}
		else if(Input.touchCount > 0) {
			// Only touches[0] is read, so further fingers are ignored.
			if(Input.touches[0].phase == TouchPhase.Began) {
				GetTouchPos();
				if(EventSystem.current.IsPointerOverGameObject(0)) return;
				oldPos = touchPos;
				pow = 0f;
				arrowShowCaseAnchor.SetActive(true);
				
				FireImmedietly();

			}
			if(Input.touches[0].phase == TouchPhase.Ended) {//해제
				if(isPress) {
					GetTouchPos();
					if(GetxOffsetFromChar() > arrowCancelDist) {
						FireArrow(arrowAngle, gd.SelectedArrowType);
					}
					else {
						gauge.localScale = new Vector3(0f, 1f, 1f);
					}
					isPress = false;
					arrowShowCaseAnchor.SetActive(false);
					if(charAnim.GetCurrentAnimatorStateInfo(0).IsName("angle")) {
						charAnim.SetTrigger(reloadHash);
					}
				}
			}
			if(isPress) {
				GetTouchPos();
				UpdateDrag();
			}
		}
	}
	
	void GetTouchPos() {
		if(Application.isEditor) {
			// The cast to Vector2 drops z, which places every touch point on the z = 0 plane.
			touchPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		else {
			touchPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.touches[0].position);
		}
	}
	
	/// <summary>
	/// For example, a touch 3 units from oldPos gives 15 before clamping.
	/// </summary>
	float GetPow() {
		return (touchPos - oldPos).magnitude * 5f;
	}
	
	Vector3 GetDist() {
		return touchPos - (myTrans.position + new Vector3(0f, arrowHeight, 0f));
	}
	
	float GetxOffsetFromChar() {
		return touchPos.x - transform.position.x;
	}
	
	float GetxOffset() {
		return touchPos.x - oldPos.x;
	}
	
	void ReleaseArrow() {
		isPress = false;
		gauge.localScale = new Vector3(0f, 1f, 1f);
		charAnim.CrossFade("idle", 0.05f);
		DCUtility.soundPopAtOrigin("pull", 1.5f);
	}
	
	Transform myTrans;
	/// <summary>
	/// Recomputes power, angle, pose and gauge each frame while held. Dragging 0.1 or more left of
	/// the start point, and past the cancel line, drops the shot through ReleaseArrow.
	/// </summary>
	void UpdateDrag() {
		pow = GetPow();
		Vector3 v = GetDist();
		
		
		// Vector3.Angle gives 0–180 and is negated for right-hand touches, then turned so that 0
		// points along +x. For example, a touch straight right gives -90 + 90 = 0, straight up
		// gives 90, and straight left gives 180.
		float angle = Vector3.Angle(v, Vector3.up);
		if(v.x > 0) angle = -angle;
		arrowAngle = angle + 90f;
		
		pow = Mathf.Clamp(pow, 0f, 30f);
		
		// Picks a frame of the "angle" state from the aim: straight right gives (180 - 90) / 180 =
		// 0.5, straight up gives 1, and straight down gives 0.
		charAnim.Play(angleHash, 0, (180f - Mathf.Abs(angle)) / 180f);
		// At the power cap of 30 the gauge x-scale reaches 1.5. Elsewhere an x-scale of 0 is used
		// to hide it.
		gauge.localScale = new Vector3(pow/20f, 1f, 1f);
		
		if(GetxOffset() <= -0.1f) {
			if(GetxOffsetFromChar() <= arrowCancelDist) {//스크립트 초기화
				ReleaseArrow();
			}
		}
	}
	
	/// <summary>
	/// A shot queued by the previous frame's tap is fired before new input is read. Its angle is
	/// the one stored at tap time, and its type is the one selected now.
	/// </summary>
	void Update() {
		if(isLive && isInited) {
			if(arrowShotted) {
				FireImmedietlyExecute(arrowAngle, DataClass.Instance.gameData.SelectedArrowType);
			}
			TouchControl();
			FootAnim();
		}
	}
	
	/// <summary>
	/// Spawns one pooled arrow at the launch point and reparents it to the character's parent. It
	/// then pushes the arrow along its local +x.
	/// </summary>
	void FireEach(GameObject prefab, float angleOffset) {
		
		Transform t = PoolManagerUtility.Spawn(string.Empty, prefab, null);
		t.position = myTrans.position + new Vector3(0f, arrowHeight, 0f);
			
		// The rotation is zeroed first, so angleOffset becomes the absolute z rotation rather than
		// an addition to the spawned transform's existing rotation.
		t.eulerAngles = Vector3.zero;
		t.Rotate(new Vector3(0f, 0f, angleOffset), Space.Self);
		
		t.parent = transform.parent;
		
		switch(gd.gameMode) {
		case DCGameMode.Running:
			// In Running mode the impulse is 1.5 times pow, so pow 20 gives 30.
			t.rigidbody2D.AddRelativeForce(new Vector3(pow * 1.5f, 0f, 0f), ForceMode2D.Impulse);
			break;
		default:
			t.rigidbody2D.AddRelativeForce(new Vector3(pow, 0f, 0f), ForceMode2D.Impulse);
			break;
		}
		// The hit area is the square of shotIntervalLerp, so quick repeated taps shrink it. A
		// value of 0 maps to full size 1.
		t.GetComponent<ArrowControl>().SetHitAreaSize(shotIntervalLerp == 0 ? 1 : Mathf.Pow(shotIntervalLerp, 2));
	}
	
	float lastShotTime = 0;
	float shotIntervalLerp = 0;
	bool arrowShotted = false;
	/// <summary>
	/// Handles a tap. It spends a Running-mode arrow, updates the rhythm value, computes pow and
	/// angle from the character, spawns a click marker and plays the aim pose. It only queues the
	/// shot through arrowShotted, and Update performs it.
	/// </summary>
	void FireImmedietly() {
		if(!isLive) return;
		
		switch(gd.gameMode) {
		case DCGameMode.Running:
			// With no arrows left it returns before queuing, though the showcase was already shown
			// by the caller.
			if(gd.RemainArrow > 0) gd.RemainArrow--;
			else return;
			break;
		default:
			break;
		}
		
		// The first shot after enable sets the value to 1. After that it moves 30% toward the
		// seconds since the last tap and is kept within 0–1. For example, 1 followed by a tap 0.2
		// s later gives 1 + (0.2 - 1) × 0.3 = 0.76, so the hit area is 0.5776.
		if(lastShotTime == 0) shotIntervalLerp = 1f;
		else shotIntervalLerp = Mathf.Clamp01(Mathf.Lerp(shotIntervalLerp, Time.time - lastShotTime, 0.3f));
		
		lastShotTime = Time.time;
		
		oldPos = myTrans.position;
		pow = GetPow();
		Vector3 v = GetDist();
		
		
		float angle = Vector3.Angle(v, Vector3.up);
		if(v.x > 0) angle = -angle;
		arrowAngle = angle + 90f;
		
		pow = Mathf.Clamp(pow, 0f, 30f);
		
		// A pooled click marker is placed at the touch with the same angle and power as the shot.
		ClickPoint clickPoint = PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("clickPoint"), touchPos, Quaternion.identity, null).GetComponent<ClickPoint>();
		clickPoint.Init(angle + 90f, pow);
		
		charAnim.Play(angleHash, 0, (180f - Mathf.Abs(angle)) / 180f);
		
		arrowShotted = true;
	}
	
	/// <summary>
	/// Clears the pending flag first, so the shot fires once. Type numbers outside 0–3 spawn no
	/// arrow but still play the sound, raise OnArrowShot and add to ShotCount.
	/// </summary>
	void FireImmedietlyExecute(float angle, int type) {
		arrowShotted = false;
		
		switch(type) {
		case 0:
			if(gd.GetOptionValue(BoostOption.Option.ArrowDamage) > 0) {
				FireEach(arrowBoostPrefab, angle);
			}
			else FireEach(arrowPrefab, angle);
			break;
		case 1:
			FireEach(arrowPowerPrefab, angle);
			// Power, spread and bomb arrows last one shot: the selection reverts to NORMAL right
			// after firing.
			DataClass.Instance.gameData.SelectedArrowType = ArrowType.NORMAL;
			break;
		case 2:
			// Type 2 fires nine arrows in a fan, 3° apart, from angle - 12 to angle + 12.
			FireEach(arrowSpreadPrefab, angle);
			FireEach(arrowSpreadPrefab, angle + 3);
			FireEach(arrowSpreadPrefab, angle + 6);
			FireEach(arrowSpreadPrefab, angle + 9);
			FireEach(arrowSpreadPrefab, angle + 12);
			FireEach(arrowSpreadPrefab, angle - 3);
			FireEach(arrowSpreadPrefab, angle - 6);
			FireEach(arrowSpreadPrefab, angle - 9);
			FireEach(arrowSpreadPrefab, angle - 12);
			DataClass.Instance.gameData.SelectedArrowType = ArrowType.NORMAL;
			break;
		case 3:
			FireEach(arrowBombPrefab, angle);
			DataClass.Instance.gameData.SelectedArrowType = ArrowType.NORMAL;
			break;
		}
		
		DCUtility.soundPopAtOrigin("release");
		gauge.localScale = new Vector3(0f, 1f, 1f);
		
		
		// OnArrowShot is raised before ShotCount is incremented.
		DataClass.Instance.gameData.OnArrowShot.doAction();
		
		DataClass.Instance.gameData.ShotCount++;
		
		if(charAnim.GetCurrentAnimatorStateInfo(0).IsName("angle")) { //reload 보다 리로드가 먼저나오는버그
			charAnim.SetTrigger(reloadHash);
		}
	}
	
	/// <summary>
	/// Fires at once with the given angle and type and the current pow, without the pending flag.
	/// Unlike FireImmedietlyExecute, it does not trigger reload.
	/// </summary>
	public void FireArrow(float angle, int type) {
		switch(type) {
		case 0:
			if(gd.GetOptionValue(BoostOption.Option.ArrowDamage) > 0) {
				FireEach(arrowBoostPrefab, angle);
			}
			else FireEach(arrowPrefab, angle);
			break;
		case 1:
			FireEach(arrowPowerPrefab, angle);
			DataClass.Instance.gameData.SelectedArrowType = ArrowType.NORMAL;
			break;
		case 2:
			FireEach(arrowSpreadPrefab, angle);
			FireEach(arrowSpreadPrefab, angle + 3);
			FireEach(arrowSpreadPrefab, angle + 6);
			FireEach(arrowSpreadPrefab, angle + 9);
			FireEach(arrowSpreadPrefab, angle + 12);
			FireEach(arrowSpreadPrefab, angle - 3);
			FireEach(arrowSpreadPrefab, angle - 6);
			FireEach(arrowSpreadPrefab, angle - 9);
			FireEach(arrowSpreadPrefab, angle - 12);
			DataClass.Instance.gameData.SelectedArrowType = ArrowType.NORMAL;
			break;
		case 3:
			FireEach(arrowBombPrefab, angle);
			DataClass.Instance.gameData.SelectedArrowType = ArrowType.NORMAL;
			break;
		case 4:
			// Type 4 forces pow to 20 and fires nine arrows 10° apart, from angle - 30 to angle +
			// 50. It also leaves pow at 20 afterwards.
			pow = 20f;
			FireEach(arrowSpreadPrefab, angle);
			FireEach(arrowSpreadPrefab, angle + 10);
			FireEach(arrowSpreadPrefab, angle + 20);
			FireEach(arrowSpreadPrefab, angle + 30);
			FireEach(arrowSpreadPrefab, angle + 40);
			FireEach(arrowSpreadPrefab, angle + 50);
			FireEach(arrowSpreadPrefab, angle - 10);
			FireEach(arrowSpreadPrefab, angle - 20);
			FireEach(arrowSpreadPrefab, angle - 30);
			DataClass.Instance.gameData.SelectedArrowType = ArrowType.NORMAL;
			break;
		}
		
		DCUtility.soundPopAtOrigin("release");
		gauge.localScale = new Vector3(0f, 1f, 1f);
		
		
		DataClass.Instance.gameData.OnArrowShot.doAction();
		
		DataClass.Instance.gameData.ShotCount++;
	}
	
	bool isLive = true;
	/// <summary>
	/// Clearing isLive stops Update and makes UpdateArrowType and FireImmedietly ignore calls until
	/// RecoverAction sets it again.
	/// </summary>
	void DieAction () {
		isLive = false;
		isPress = false;
		charAnim.Play(dieHash, 0, 0f);
		charAnim.Play("blink", 1, 0f);
		charAnim.SetLayerWeight(2, 0f);
		gauge.localScale = new Vector3(0f, 1f, 1f);
		
		arrowShowCaseAnchor.SetActive(false);
	}
	Animator animExtern;
	MatAnimation matAnim;
	/// <summary>
	/// The fanfare plays only if the character was dead, and restoreTrigger is set only while the
	/// die state is playing. The 0.5 s input block and the achieve animation on layer 1 always run.
	/// </summary>
	void RecoverAction () {
		if(!isLive) {
			DCUtility.soundPopAtOrigin("fanfare");
			DCUtility.soundPopAtOrigin("whoo");
			isLive = true;
		}
		
		if(charAnim.GetCurrentAnimatorStateInfo(0).IsName("die")) {
			charAnim.SetTrigger("restoreTrigger");
		}
		
		charAnim.Play("achieve", 1, 0f);
		
		isCutscene = true;
		DCAnimation.AddWaitAnim(gameObject, 0.5f, CutSceneEnd, false);
		
		// The showcase is reset to the normal arrow, or its boost variant when the ArrowDamage
		// option is above 0, whatever type is selected.
		if(gd.GetOptionValue(BoostOption.Option.ArrowDamage) > 0) {
			arrowShowCaseAnchor.transform.FillObject(arrowBoostShowcasePrefab);
		}
		else arrowShowCaseAnchor.transform.FillObject(arrowShowcasePrefab);
	}
}
