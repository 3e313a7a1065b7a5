/*
 * Acts as the game's controller: Awake keeps a single instance, static methods count nested pauses
 * on Time.timeScale, and the Escape or back key and the return from background are handled by
 * looking at the children of the UIAnchor object. Exit dialogues are created from prefabs and
 * report the player's choice through callbacks, which save data and then either quit or send an
 * FSM event. GameData's HeartNum and Distance setters call the Player methods here, and these
 * spawn effects, coins and toasts and update UserData. The background and target-generator helpers
 * find every matching component in the scene and forward one call to each.
 */
using System;

using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameControl : MonoBehaviour {

	/// <summary>
	/// Awake sets this on the first controller that starts after StartFlag.isStart is true.
	/// GameData's HeartNum and Distance setters dereference it, so it must be set before hearts or
	/// distance change.
	/// </summary>
	public static GameControl Instance = null;
	
	// reference to the playmaker fsm
	public PlayMakerFSM fsm;
	/// <summary>
	/// Guards both exit dialogues so repeated back presses or resumes open at most one; the
	/// dialogue callbacks clear it when the player answers.
	/// </summary>
	[HideInNormalInspector]
	public bool exitMenuIsPop = false;
	/// <summary>
	/// Number of PauseGame calls not yet matched by ResumeGame; time is restored only when it falls
	/// back to zero.
	/// </summary>
	public static int pauseDepth = 0;
	/// <summary>
	/// Time.timeScale as captured by the outermost PauseGame, restored by the last ResumeGame.
	/// </summary>
	public static float backupTimeScale;
	/// <summary>
	/// When true, the next return from background clears it and skips the exit dialogue that one
	/// time.
	/// </summary>
	public static bool adPause = false;

	[HideInNormalInspector]
	public int screenWidth = 0;
	[HideInNormalInspector]
	public int screenHeight = 0;

	public DCAction OnLevelLoadEnd;
		
	#region pausing
	
	//pausing twice needs two resumes before the game runs again
	public static void PauseGame()
	{
		// Only the outermost pause records the scale, so nested pauses don't overwrite it with the
		// 0 set below. Example: pause, pause, resume leaves depth 1 and time still frozen; a
		// second resume restores the saved scale.
		if (pauseDepth == 0)
		{
			backupTimeScale = Time.timeScale;
		}
		pauseDepth++;
		Time.timeScale = 0;
	}

	
	public static void ResumeGame()
	{
		pauseDepth--;
		// Extra resumes are clamped, so depth never goes negative and a later pause still needs
		// only one resume.
		if (pauseDepth < 0)
			pauseDepth = 0;
		if (pauseDepth <= 0)
		{
			// A saved scale of 0 is replaced by 1, so resuming can't leave the game frozen.
			Time.timeScale = backupTimeScale == 0 ? 1 : backupTimeScale;
		}
	}

	public static void ForcedResume()
	{
		// Restarts time at normal speed and leaves pauseDepth and backupTimeScale as they were.
		Time.timeScale = 1;
	}
	#endregion

	void Awake ()
	{
		exitMenuIsPop = false;
		
		//keep a single instance
		if (Instance != null || !StartFlag.isStart) {
			// A second controller, or one created before StartFlag.isStart is set, destroys its
			// own object. Destroy takes effect only after the current frame, so the rest of Awake
			// still runs on that object.
			Destroy (gameObject);
		}else{
			Instance = this;
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}


	void OnLevelWasLoaded(int level)
	{
		// Passes Unity's scene-loaded callback on to whatever is registered on OnLevelLoadEnd.
		OnLevelLoadEnd.doAction();
	}


	void OnApplicationPause(bool pause){
		// Pause changes before startup are ignored, as are those outside the IngameNormal state.
		if (!StartFlag.isStart) {
			return;
		}

		if (DataClass.Instance != null && DataClass.Instance.gameData.GameState != DCGameState.IngameNormal) {
			// system menu enter from main menu , not saving
			return;
		}


		// Only the return from background (pause == false) acts; going to background does nothing
		// here.
		if (pause == false) {
			// A resume that follows an ad uses up the flag and shows no dialogue.
			if(adPause){
				adPause = false;
				return;
			}

			Transform anchor = GameObject.FindGameObjectWithTag("UIAnchor").transform;
			int count = anchor.childCount;
			// An active UIDontBack child anywhere under UIAnchor cancels the dialogue on resume.
			for (int i = count - 1; i >= 0; i--) {
				Transform t = anchor.GetChild(i);
				if (t.tag == "UIDontBack" && t.gameObject.activeSelf){
					return;
				}
			}

			//return from bg
			// update pdt
			DataClass.Instance.UpdateDiffToPDTTime();
			PopAppExitDialogueInGame();
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)){
			
			#region event with Escape key and software back key
			//check wether we are loading level or not ; avoid the escape key is pressed twice
			if (Application.isLoadingLevel) {
				return;
			}
			
			Transform anchor = GameObject.FindGameObjectWithTag("UIAnchor").transform;
			int count = anchor.childCount;
			// Children are scanned from last to first and only active ones count. The first one
			// whose tag matches decides the action and ends the handling for this key press;
			// children with other tags are passed over.
			for (int i = count - 1; i >= 0; i--) {
				Transform t = anchor.GetChild(i);
				if (t.tag == "UIDontBack" && t.gameObject.activeSelf){
					// UIDontBack screens handle back themselves through a BackEvent message; no
					// receiver is required.
					t.gameObject.SendMessage("BackEvent", SendMessageOptions.DontRequireReceiver);
					return;
				}else if(t.tag == "UIBackable" && t.gameObject.activeSelf){
					// UIBackable screens pass the back press to the PlayMaker FSM as a BACK event.
					fsm.SendEvent("BACK");
					return;
				}else if(t.tag == "UIOverlap" && t.gameObject.activeSelf){
					// UIOverlap and UIInstance children both receive ButtonActSelect(1) first;
					// overlaps are then passed to QuitObject and instances to KillObject.
					t.SendMessage("ButtonActSelect",1, SendMessageOptions.DontRequireReceiver);
					GameObjectProvider.Instance.QuitObject(t.gameObject);
					return;
				}else if(t.tag == "UIInstance" && t.gameObject.activeSelf){
					t.SendMessage("ButtonActSelect",1, SendMessageOptions.DontRequireReceiver);
					GameObjectProvider.Instance.KillObject(t.gameObject);
					return;
				}else if (t.tag == "UIBase" && t.gameObject.activeSelf){
					
					// On the base screen the plain exit dialogue is used outside the "game" scene
					// and the in-game one inside it.
					if (Application.loadedLevelName != "game"){
						PopAppExitDialogue();
					}else{
						PopAppExitDialogueInGame();
					}
					return;
				}
			}
			
			//same as exit menu when back to main menu
			if (DataClass.Instance != null && DataClass.Instance.gameData.GameState != DCGameState.IngameNormal) {
				// system menu enter from main menu , not saving
				PopAppExitDialogue();
			}else{
				// Reached when no UIAnchor child matched and either the state is IngameNormal or
				// DataClass.Instance is null.
				PopAppExitDialogueInGame();
			}
		#endregion
		}

		if(Input.GetKeyDown(KeyCode.Q)){

		}


	}


	public void PopAppExitDialogue ()
	{
		// Returns early while a dialogue is open; ExitDlgAction clears the flag when the player
		// answers.
		if (exitMenuIsPop) {
			return;
		}
		exitMenuIsPop = true;

		GameObject exit = PrefabProvider.Instance.InstancePrefab("pause", Vector3.zero, Quaternion.identity, null, "UIAnchor");
		DlgButtonUI ui = exit.GetComponent<DlgButtonUI>();
		// The dialogue calls ExitDlgAction with the index of the chosen button.
		ui.Init(ExitDlgAction);
	}

	private void ExitDlgAction(int selectNum){
		exitMenuIsPop = false;
		
		// Choice 0 saves, starts the transition object, shows a toast and quits after a wait of 1;
		// any other choice only closes the dialogue.
		if (selectNum == 0) {
			DataClass.Instance.SaveUserData();

			GameObjectProvider.Instance.StartupObject("transition");
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("exitGame-desc2") , "");

			exitWithMenu = true;
			// wait
			DCAnimation.AddWaitAnim(gameObject, 1, delegate(){
				Application.Quit();
			},true,true);
		}else{
		}
	}
	bool exitWithMenu = false;




	public void PopAppExitDialogueInGame ()
	{
		// Same guard as PopAppExitDialogue, but this uses the pauseInGame prefab with
		// ExitDlgActionInGame as the callback.
		if (exitMenuIsPop) {
			return;
		}
		exitMenuIsPop = true;
		
		GameObject exit = PrefabProvider.Instance.InstancePrefab("pauseInGame", Vector3.zero, Quaternion.identity, null, "UIAnchor");
		DlgButtonUI ui = exit.GetComponent<DlgButtonUI>();
		ui.Init(ExitDlgActionInGame);

	}

	private void ExitDlgActionInGame(int selectNum){
		exitMenuIsPop = false;
		// Choice 0 saves and leaves play through the FSM EXITGAME event instead of quitting the
		// application.
		if (selectNum == 0) {
			DataClass.Instance.SaveUserData ();
			fsm.SendEvent ("EXITGAME");
		}else{
		}
	}


	void OnApplicationQuit(){
		// Saves only when running in the editor.
		if (Application.isEditor) {
			DataClass.Instance.SaveUserData ();
		}
	}

	public void ForceDestroyTarget(float range, float duration, int repeat, int damage = 0)
	{
		GameObject followObj = GameObject.FindGameObjectWithTag("CharAnchor");
		Transform followTarget = null;
		if(followObj != null)
			followTarget = followObj.transform;		
		
		// Particles appear only once more than 1 second has passed since gameData.gameStartTime.
		// Example: with gameStartTime 10 and Time.time 10.5 only the splash runs. The splash gets
		// range / 3 and range, so range 15 passes 5 and 15.
		if (followTarget != null && Time.time > DataClass.Instance.gameData.gameStartTime + 1)
		{
			PoolManagerUtility.Spawn("", PrefabProvider.Instance.GetPrefabObject("ptc-recover"), followTarget.position, Quaternion.identity, null);
			PoolManagerUtility.Spawn("", PrefabProvider.Instance.GetPrefabObject("ptc-explo"), followTarget.position, Quaternion.identity, null);
		}		
		
		// The splash is centred on the archer, so there is none without CharAnchor.
		if (followTarget != null)
			SplashEffectControl.NewEffect(followTarget.position, duration, 10, range / 3, range, repeat, damage);
	}

	/// <summary>
	/// Unlike the first overload, this one returns when there is no CharAnchor, spawns the given
	/// prefab instead of the two named particles, and has no start-time check.
	/// </summary>
	public void ForceDestroyTarget(float range, float duration, GameObject ExploPrefab, int repeat, int damage = 0)	{

		GameObject followObj = GameObject.FindGameObjectWithTag("CharAnchor");
		Transform followTarget = null;
		if(followObj != null)
			followTarget = followObj.transform;
		if (followTarget == null)
			return;

		PoolManagerUtility.Spawn("", ExploPrefab, followTarget.position, Quaternion.identity, null);

		
		SplashEffectControl.NewEffect(followTarget.position, duration, 10, range / 3, range, repeat, damage);
	}


	public void PlayerDie()
	{
		// GameData.HeartNum calls this when hearts fall to zero; the FSM handles the death from
		// the DIE event.
		fsm.SendEvent("DIE");
		
	}

	public void PlayerRecover()
	{
		// GameData.HeartNum calls this on recovery to full hearts; it plays a splash of range 15.
		ForceDestroyTarget(15, 0.15f, 1);
		
	}

	public void PlayerPassLastDistance()
	{
		ToasterMessage.Instance.SetSimpleMessage(Localization.Get("passLastDist"), "");

		// The effects need a player, but the rewards below apply either way.
		if (CharPlayerable.IsInited()) {
			ForceDestroyTarget (15, 0.15f, 1);
		}
		GameData gameData = DataClass.Instance.gameData;
		// GetOptionValue returns -1 when no matching boost is equipped, so the > 0 checks mean
		// that the boost is equipped.
		int graveCoins = (int)gameData.GetOptionValue(BoostOption.Option.CoinAtGrave);
		if(graveCoins > 0){
			if(CharPlayerable.IsInited()){
				// Grave coins are split over 10 pops by integer division: 25 coins give 10 pops of
				// 2.
				for(int i = 0 ; i < 10 ; i ++){
				CoinProperty cop= 
					PoolManagerUtility.Spawn("", PrefabProvider.Instance.GetPrefabObject("coinPop-prefab"), CharPlayerable.Instance.transform.position, Quaternion.identity, null)
					.GetComponent<CoinProperty>();
				cop.coinNum = graveCoins / 10;
				}
			}else{
				// Without a player the coins go straight to CoinNum.
				gameData.CoinNum += graveCoins;
			}
		}
		if(gameData.GetOptionValue(BoostOption.Option.RecoverAtGrave) > 0){
			// This goes through the HeartNum setter, so starting from zero hearts it also runs the
			// recovery path.
			gameData.HeartNum = gameData.GetMaxHeart();
		}

	}
	public void PlayerPassTodayBestDistance()
	{
		ToasterMessage.Instance.SetSimpleMessage(Localization.Get("passTodayDist"), "");

		if (CharPlayerable.IsInited()) {
			ForceDestroyTarget (15, 0.15f, 1);
		}
	}
	public void PlayerPassAlltimeBestDistance()
	{
		ToasterMessage.Instance.SetSimpleMessage(Localization.Get("passAllTimeDist"), "");

		if (CharPlayerable.IsInited()) {
			ForceDestroyTarget (15, 0.15f, 1);
		}
	}

	public void PlayerPassScoreMultiDistance()
	{
		// The multiplier is the distance in tens, rounded: 34 gives 3. GameData.Distance calls
		// this once distance reaches (multiplier + 1) * 10, and storing the new value moves that
		// threshold on. Example: multiplier 2 gives threshold 30; distance 36 gives multiplier 4
		// and the next threshold is 50.
		int multi = Mathf.RoundToInt(DataClass.Instance.gameData.Distance / 10.0f);
		
		switch(DataClass.Instance.gameData.gameMode){
		case DCGameMode.Normal:
			DataClass.Instance.userData.ScoreMultiplier = multi;
			break;
		case DCGameMode.Running:
			DataClass.Instance.userData.ScoreRunningMultiplier = multi;
			break;
		// Other modes store nothing, but the toast below still shows.
		default:
			break;
		}
		ToasterMessage.Instance.SetSimpleMessage(Localization.Get("scoreMultiUpdate") + String.Format(" <color=grey> x</color><size=64>{0}</size>",multi), "");
	}
	public void PlayerPassCoinPackPoint()
	{
		DCUtility.soundPopAtOrigin("coinCollect");
		ForceDestroyTarget (10, 0.15f, 1);
		// The next coin point moves forward by CoinSupplyPerDist, for example from 100 to 150 with
		// a value of 50, so the Distance setter doesn't fire this again until the new point is
		// reached.
		GameData gameData = DataClass.Instance.gameData;
		// 坐標遞增
		gameData.nextCoinPackPoint = (float)gameData.nextCoinPackPoint + DataClass.Instance.gameData.GetOptionValue(BoostOption.Option.CoinSupplyPerDist);
		
		PoolManagerUtility.Spawn("", PrefabProvider.Instance.GetPrefabObject("ptc-recover"), CharPlayerable.Instance.transform.position, Quaternion.identity, null);
		// Pays out 100 coins as ten pops of 10.
		for(int i = 0 ; i < 10 ; i ++){
			CoinProperty cop = PoolManagerUtility.Spawn("", PrefabProvider.Instance.GetPrefabObject("coinPop-prefab"), CharPlayerable.Instance.transform.position, Quaternion.identity, null).GetComponent<CoinProperty>();
			cop.coinNum = 10;
		}
	}
	public void PlayerPassHealthPackPoint()
	{
		DCUtility.soundPopAtOrigin("recovery");
		ForceDestroyTarget (10, 0.15f, 1);
		// The health point advances the same way, by HealthPackSupplyPerDist.
		GameData gameData = DataClass.Instance.gameData;
		// 坐標遞增
		gameData.nextHealthPackPoint = (float)gameData.nextHealthPackPoint + DataClass.Instance.gameData.GetOptionValue(BoostOption.Option.HealthPackSupplyPerDist);
		
		// HeartNum clamps at the maximum, so at full hearts this extra heart has no effect.
		DataClass.Instance.gameData.HeartNum += 1;
		PoolManagerUtility.Spawn("", PrefabProvider.Instance.GetPrefabObject("ptc-recover"), CharPlayerable.Instance.transform.position, Quaternion.identity, null);
		
	}

	public void PlayerEnterGame()
	{
		// Forwards the call to the first CharPlayerable found, if there is one.
		CharPlayerable playerControl = FindObjectOfType<CharPlayerable>();
		if (playerControl != null)
			playerControl.PlayerEnterGame();
	}

	public void PlayerPopGame()
	{
		CharPlayerable playerControl = FindObjectOfType<CharPlayerable>();
		if (playerControl != null)
			playerControl.PlayerPopGame();
		
		// Assigning Distance to itself runs its setter again, so OnDistanceChange and the pass
		// checks are re-evaluated for the current distance.
		DataClass.Instance.gameData.Distance = DataClass.Instance.gameData.Distance;
		// Plays a splash of range 25 at the player.
		ForceDestroyTarget(25, 0.20f, 1);
	}
	
	public void TargetGenStart()
	{
		// Starts every TargetGenerate, TargetGenerateStep and TargetGenerateStepPos in the scene.
		TargetGenerate[] allTargetGenerate = FindObjectsOfType<TargetGenerate>();
		if (allTargetGenerate != null)
		{
			for (int i = 0; i < allTargetGenerate.Length; i++)
			{
				allTargetGenerate[i].StartTargetGen();
			}
		}
		
		TargetGenerateStep[] allTargetGenerateStep = FindObjectsOfType<TargetGenerateStep>();
		if (allTargetGenerateStep != null)
		{
			for (int i = 0; i < allTargetGenerateStep.Length; i++)
			{
				allTargetGenerateStep[i].StartTargetGen();
			}
		}
		
		TargetGenerateStepPos[] allTargetGenerateStepPos = FindObjectsOfType<TargetGenerateStepPos>();
		if (allTargetGenerateStepPos != null)
		{
			for (int i = 0; i < allTargetGenerateStepPos.Length; i++)
			{
				allTargetGenerateStepPos[i].StartTargetGen();
			}
		}
	}
	
	public void PreMoveBackgroundInStart()
	{
		BackgroundMove[] allBackgroundMove = FindObjectsOfType<BackgroundMove>();

		// default step
		int step = 0;
		// The StartDistance boost, truncated, sets the first step; without it GetOptionValue
		// returns -1 and the step stays 0. Example: 12.7 gives step 12.
		if(DataClass.Instance.gameData.GetOptionValue(BoostOption.Option.StartDistance) > 0){
			step += (int)DataClass.Instance.gameData.GetOptionValue(BoostOption.Option.StartDistance);
		}

		if (allBackgroundMove != null)
		{
			for (int i = 0; i < allBackgroundMove.Length; i++)
			{
				allBackgroundMove[i].MoveToStep(step);
			}
		}
	}


	public void MoveBackgroundInStart()
	{
		BackgroundMove[] allBackgroundMove = FindObjectsOfType<BackgroundMove>();
		if (allBackgroundMove != null)
		{
			for (int i = 0; i < allBackgroundMove.Length; i++)
			{
				// Uses a fixed step of 5 for every BackgroundMove, whatever boosts are equipped.
				allBackgroundMove[i].MoveToStep(5);
			}
		}
	}

	/// <summary>
	/// player enter god mode in a time
	/// i.e. boost equipment
	/// 2sec is good
	/// </summary>
	public void PlayeEnterGodMode()
	{
		// A dontMove duration of 0 means that EnterGodMode never sets dontMove here.
		DataClass.Instance.gameData.EnterGodMode(2, 0);
	}

	public void MoveBackgroundByBoost()
	{
		GameData gameData = DataClass.Instance.gameData;
		BackgroundMove[] allBackgroundMove = FindObjectsOfType<BackgroundMove>();

		if (allBackgroundMove != null)
		{
			

			// Restart boosts are checked in this order: all-time best, today's best, then last
			// (grave) distance. Only the first one equipped moves the background, to the stored
			// distance for the current mode. Other modes, or no restart boost, leave the
			// background where it is.
			if(gameData.GetOptionValue(BoostOption.Option.RestartAtAlltimeBest) > 0){
				switch (DataClass.Instance.gameData.gameMode){
				case DCGameMode.Normal:
					for (int i = 0; i < allBackgroundMove.Length; i++)
					{
						allBackgroundMove[i].ForceMovePoint((float)DataClass.Instance.userData.bestDistanceEver);
					}
					break;
				case DCGameMode.Running:
					for (int i = 0; i < allBackgroundMove.Length; i++)
					{
						allBackgroundMove[i].ForceMovePoint((float)DataClass.Instance.userData.bestRunningDistanceEver);
					}
					break;
				default:
					break;
				}
			}else if(gameData.GetOptionValue(BoostOption.Option.RestartAtTodayBest) > 0){
				switch (DataClass.Instance.gameData.gameMode){
				case DCGameMode.Normal:
					for (int i = 0; i < allBackgroundMove.Length; i++)
					{
						allBackgroundMove[i].ForceMovePoint((float)DataClass.Instance.userData.bestDistanceToday);
					}
					break;
				case DCGameMode.Running:
					for (int i = 0; i < allBackgroundMove.Length; i++)
					{
						allBackgroundMove[i].ForceMovePoint((float)DataClass.Instance.userData.bestRunningDistanceToday);
					}
					break;
				default:
					break;
				}
			}else if(gameData.GetOptionValue(BoostOption.Option.RestartAtGrave) > 0){
				switch (DataClass.Instance.gameData.gameMode){
				case DCGameMode.Normal:
					for (int i = 0; i < allBackgroundMove.Length; i++)
					{
						allBackgroundMove[i].ForceMovePoint((float)DataClass.Instance.userData.lastDistance);
					}
					break;
				case DCGameMode.Running:
					for (int i = 0; i < allBackgroundMove.Length; i++)
					{
						allBackgroundMove[i].ForceMovePoint((float)DataClass.Instance.userData.lastRunningDistance);
					}
					break;	
				default:
					break;
				}
			}

			
		}
		

	}



}
