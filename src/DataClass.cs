/*
 * Keeps one persistent holder for saved player data and the current run's state, and drives a run
 * from start to end: GameStart resets the run, GameStartBoostAdjust applies the chosen boost
 * options, and GameEnd writes records and gems and then submits leaderboard scores. Daily bests
 * are reset on a calendar day taken from a clock shifted to UTC-7. timeDiffToPDT holds that shift.
 * It is first estimated from the device clock, then replaced by a network-time result. The day
 * check runs after the network request answers, or after waiting up to five seconds for it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class DataClass : MonoBehaviour
{
	/// <summary>
	/// Set by the first accepted Awake; other methods reach shared state through it.
	/// </summary>
	public static DataClass Instance;

	public Font unicodeFont;
	public UserData userData;
	public GameData gameData;

	int[] receivingFlag;

	[HideInNormalInspector]
	public RankCache rankCache = null;
	public TimeSpan timeDiffToPDT;
	
	[HideInNormalInspector]
	public ObscuredInt battleTargetConquestNum;
	
	/// <summary>
	/// Destroys any copy made while an instance already exists or before StartFlag.isStart is set,
	/// so only one instance survives.
	/// </summary>
	void Awake()
	{
		if( Instance != null || !StartFlag.isStart )
		{
			Destroy(gameObject);
			return;
		}
		
		Instance = this;
	}

	void OnEnable()
	{
		userData = DCFileManager.readFileBodyT<UserData>("userData");

		// Subtracting this span from DateTime.Now gives UTC-7 wall time. Example at UTC+9 noon:
		// Now-7h is 05:00 local, which is 20:00 UTC the day before, so the span is 16h and Now-16h
		// is 20:00.
		timeDiffToPDT = System.DateTime.Now - TimeZoneInfo.ConvertTimeToUtc (System.DateTime.Now.AddHours (-7));
	}

	public void SaveUserData()
	{
		userData.version = 0;
		DCFileManager.writeCacheFile("userData");
	}
	
	public void UploadScoreToSocial(){

		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED){
			ScoreUpload.Instance.UploadScore(0);
		}
	}
	
	public void Achievement(){
		
		StartCoroutine(AchievementCo());
	}
	
	/// <summary>
	/// Waits two seconds, then adds at most one step to each of the six count achievements whose
	/// threshold is reached and which is not yet complete.
	/// </summary>
	public IEnumerator AchievementCo(){
		
		yield return new WaitForSeconds(2);
		
		if(userData.record.boostCount >= 5 && DCAchievementManager.Instance.GetAchieveEntityByName("boost5Times").isComplete == false){
			DCAchievementManager.Instance.GetAchieveEntityByName("boost5Times").Increase(1);
		}
		
		if(userData.record.boostCount >= 50 && DCAchievementManager.Instance.GetAchieveEntityByName("boost50Times").isComplete == false){
			DCAchievementManager.Instance.GetAchieveEntityByName("boost50Times").Increase(1);
		}
		
		if(userData.record.boostCount >= 100 && DCAchievementManager.Instance.GetAchieveEntityByName("boost100Times").isComplete == false){
			DCAchievementManager.Instance.GetAchieveEntityByName("boost100Times").Increase(1);
		}
		
		if(userData.record.recoveryCount >= 10 && DCAchievementManager.Instance.GetAchieveEntityByName("recovery10Times").isComplete == false){
			DCAchievementManager.Instance.GetAchieveEntityByName("recovery10Times").Increase(1);
		}
		
		if(userData.record.recoveryCount >= 50 && DCAchievementManager.Instance.GetAchieveEntityByName("recovery50Times").isComplete == false){
			DCAchievementManager.Instance.GetAchieveEntityByName("recovery50Times").Increase(1);
		}
		
		if(userData.record.recoveryCount >= 100 && DCAchievementManager.Instance.GetAchieveEntityByName("recovery100Times").isComplete == false){
			DCAchievementManager.Instance.GetAchieveEntityByName("recovery100Times").Increase(1);
		}
	}
	
	//////INDIVIDUAL INFORMATION METHOD

	public void DataInit(){
		CharStatic.MakeList ();
		BackgroundStatic.MakeList ();
		BoostStatic.MakeList ();

		// Builds the static lists before the saved data initializes itself.
		userData.DataInit ();

		// Created only once, so calling DataInit again keeps the cached ranks.
		if (rankCache == null)
			rankCache = new RankCache();

		UpdateDiffToPDTTime();
	}

	public void CheckDayPass()
	{
		if( userData.CheckLatAttendanceDate() ){
			userData.UpdateLastAttendanceDate();
		}
	}

	/// <summary>
	/// Without network time yet, the coroutine waits for it; otherwise the day check runs at once.
	/// </summary>
	public void CheckPDTDayPass()
	{
		if (!NTPTime.Instance.isReady) {
			StartCoroutine (CoCheckLastAttendanceDatePDT ());
			return;
		} else {
			CheckAndUpdatePDTDatePass();
		}
	}

	void CheckAndUpdatePDTDatePass(){
		// A stored value of zero maps to a far-past day, so the gap is many days and a reset
		// follows.
		DateTime dtSave = DateTime.FromOADate (userData.lastAttendanceDatePDT);
		DateTime now = DateTime.Now - Instance.timeDiffToPDT;
		DateTime nowToday = new DateTime(now.Year, now.Month, now.Day);
		TimeSpan diff = nowToday - dtSave;
		
		// A negative gap, where the saved day is later than today, also resets. Either way the
		// stored day moves to today so the reset happens only once.
		if (diff.Days >= 1 || diff.Days < 0) {
			ResetOnPDTNewDate();
			userData.lastAttendanceDatePDT = nowToday.ToOADate();
		}
	}
	
	IEnumerator CoCheckLastAttendanceDatePDT(){
		// With no saved day, it resets right away but leaves the stored day at zero, so a later
		// check resets again.
		if (userData.lastAttendanceDatePDT == 0) {
			ResetOnPDTNewDate();
		} else {
			float time = 0f;
			float timeOut = 5f;

			// Polls each frame for about five seconds, then checks anyway using whatever offset is
			// current, which may be the device-based one.
			while (!NTPTime.Instance.isReady) {
				time += Time.deltaTime;
				if (time > timeOut) {
					break;
				}
				yield return null;
			}
			CheckAndUpdatePDTDatePass();
		}
	}
	
	void ResetOnPDTNewDate(){
		rankCache.ClearAllRankData ();
		userData.bestScoreToday = 0;
		userData.bestDistanceToday = 0f;
		userData.bestRunningScoreToday = 0;
		userData.bestRunningDistanceToday = 0f;
		// Replaces the array with five zeroed counters.
		RankListUI.loadCount = new int[5];
	}
			
	public void InitReceivingFlag()
	{
		if(receivingFlag == null)
		{
			// Allocated only on first use and then only cleared.
			receivingFlag = new int[30];
		}
			
		for(int i = 0 ; i < receivingFlag.Length; i ++ )
		{
			receivingFlag[i] = 0;	
		}
	}

	public void UpdateDiffToPDTTime()
	{
		// The answer arrives through UpdateDiffToPDTTimeExecute, which ends in the day check.
		NTPTime.Instance.GetWWWTime (UpdateDiffToPDTTimeExecute);
		return;
	}

	void UpdateDiffToPDTTimeExecute(bool isSuccess, DateTime networkNow)
	{
		if (isSuccess) {
			// Same offset formula as in OnEnable, but built from network time, so the device
			// clock's error is folded into the offset. On failure the old offset is kept, and the
			// day check still runs.
			DateTime tempPDT = TimeZoneInfo.ConvertTimeToUtc(networkNow.AddHours (-7));
			timeDiffToPDT = System.DateTime.Now - tempPDT;
		}
		CheckPDTDayPass ();
	}

	public void TitleMenuStart(){
		Instance.gameData.GameState = GameState.READY;
	}


	public void GameStart()
	{
		gameData.gameStartTime = Time.time;
		gameData.isGodTime = false;
		gameData.dontMove = false;
		
		gameData.GameState = GameState.PLAYING;
		gameData.SelectedArrowType = ArrowType.NORMAL;
		gameData.Score = 0;
		gameData.Distance = 0f;
		
		gameData.CoinNum = 0;
		gameData.retryNum = 0;
		gameData.EarnedGem = 0;
		gameData.ShotCount = 0;
		
		gameData.ResetPlayerPassFlag();
		
		gameData.nextCoinPackPoint = 0f;
		gameData.nextHealthPackPoint = 0f;
		gameData.startDist = 0f;
		
		gameData.BgRunSpeed = 0f;
		gameData.RemainArrow = 3;
		
		// Other modes leave HeartNum as it was.
		switch(gameData.gameMode)
		{
		case DCGameMode.Normal:
			gameData.HeartNum = 3;
			break;

		case DCGameMode.Running:
			gameData.HeartNum = 1;
			break;
		}
		
		// Boosts are cleared last; the options they carry are applied later by
		// GameStartBoostAdjust.
		gameData.ClearBoost();
	}
	
	public void GameStartBoostAdjust()
	{
		gameData.HeartNum = gameData.GetMaxHeart();
		// This self-assignment has an effect only if SelectedArrowType is a property whose setter
		// does work.
		gameData.SelectedArrowType = gameData.SelectedArrowType;
		gameData.nextCoinPackPoint = Mathf.Max(0f, gameData.GetOptionValue(BoostOption.Option.CoinSupplyPerDist));
		gameData.nextHealthPackPoint = Mathf.Max(0f, gameData.GetOptionValue(BoostOption.Option.HealthPackSupplyPerDist));

		// A start-distance boost also sets the coin count to 500.
		if( gameData.GetOptionValue(BoostOption.Option.StartDistance) > 0 ){
			gameData.CoinNum = 500;
			gameData.startDist = gameData.GetOptionValue(BoostOption.Option.StartDistance);
		}

		switch (gameData.gameMode) {
		case DCGameMode.Normal:
			// The restart options are checked in priority order: all-time best first, then today's
			// best, then last run. Any one of them overrides the start distance set above.
			if (gameData.GetOptionValue(BoostOption.Option.RestartAtAlltimeBest) > 0){
				gameData.Score = userData.bestScoreEver;
				gameData.startDist = userData.bestDistanceEver;
				
			}else if (gameData.GetOptionValue(BoostOption.Option.RestartAtTodayBest) > 0){
				gameData.Score = userData.bestScoreToday;
				gameData.startDist = userData.bestDistanceToday;
				
			}else if (gameData.GetOptionValue(BoostOption.Option.RestartAtGrave) > 0){
				gameData.Score = userData.lastScore;
				gameData.startDist = userData.lastDistance;
			}
			break;

		case DCGameMode.Running:
			if (gameData.GetOptionValue(BoostOption.Option.RestartAtAlltimeBest) > 0){
				gameData.Score = userData.bestRunningScoreEver;
				gameData.startDist = userData.bestRunningDistanceEver;
				
			}else if (gameData.GetOptionValue(BoostOption.Option.RestartAtTodayBest) > 0){
				gameData.Score = userData.bestRunningScoreToday;
				gameData.startDist = userData.bestRunningDistanceToday;
				
			}else if (gameData.GetOptionValue(BoostOption.Option.RestartAtGrave) > 0){
				gameData.Score = userData.lastRunningScore;
				gameData.startDist = userData.lastRunningDistance;
			}
			break;
		}

	}
	
	public void GameEnd()
	{
		gameData.SetPlayerPassFlag();

		// The day check runs before this run's records are written, so a day rollover found here
		// clears only the earlier day's bests.
		CheckPDTDayPass ();

		switch (gameData.gameMode) {
		case DCGameMode.Normal:
			// Gems are only for distance covered in this run, rounded up. Example: Distance 125.3
			// and startDist 100 give 25.3 / 2 = 12.65, which becomes 13 gems.
			gameData.EarnedGem += (Mathf.CeilToInt(Mathf.Max(0f, gameData.Distance - gameData.startDist) / 2f));
			
			// The last distance is clamped at zero, but the best-distance checks below compare the
			// raw value.
			userData.lastDistance = Mathf.Max(0f, gameData.Distance);
			userData.lastScore = gameData.Score;
			userData.lastCoin = gameData.CoinNum;
			
			if(gameData.Score > userData.bestScoreEver){
				userData.bestScoreEver = gameData.Score;
			}
			if(gameData.Distance > userData.bestDistanceEver){
				userData.bestDistanceEver = gameData.Distance;
			}
			if(gameData.Score > userData.bestScoreToday){
				userData.bestScoreToday = gameData.Score;
			}
			if(gameData.Distance > userData.bestDistanceToday){
				userData.bestDistanceToday = gameData.Distance;
			}
			break;

		case DCGameMode.Running:
			gameData.EarnedGem += (Mathf.CeilToInt(Mathf.Max(0f, gameData.Distance - gameData.startDist) / 2f));
			
			userData.lastRunningDistance = Mathf.Max(0f, gameData.Distance);
			userData.lastRunningScore = gameData.Score;
			userData.lastRunningCoin = gameData.CoinNum;
			
			if(gameData.Score > userData.bestRunningScoreEver){
				userData.bestRunningScoreEver = gameData.Score;
			}
			if(gameData.Distance > userData.bestRunningDistanceEver){
				userData.bestRunningDistanceEver = gameData.Distance;
			}
			if(gameData.Score > userData.bestRunningScoreToday){
				userData.bestRunningScoreToday = gameData.Score;
			}
			if(gameData.Distance > userData.bestRunningDistanceToday){
				userData.bestRunningDistanceToday = gameData.Distance;
			}

			break;
		}

		gameData.retryNum = 0;
		gameData.isGodTime = false;
		gameData.dontMove = false;

		// The run's gem total, including any earned during play, is added to the saved balance;
		// nothing here saves to disk.
		userData.GemNum += gameData.EarnedGem;

		ScoreUploadCurrentGame ();
	}

	public void ScoreUploadCurrentGame(){
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED){
			switch(gameData.gameMode){
			case DCGameMode.Normal:
				// Leaderboard indices 0 and 1 hold Normal score and distance; 2 and 3 hold
				// Running.
				GPSubmitScoreHandler submitScoreNormal = GPSubmitScoreHandler.NewGPSubmitScoreHandler(0, null);
				submitScoreNormal.SubmitScore (gameData.GetScoreForLeaderboard(0));
				
				GPSubmitScoreHandler submitDistNormal = GPSubmitScoreHandler.NewGPSubmitScoreHandler(1, null);
				submitDistNormal.SubmitScore (gameData.GetScoreForLeaderboard(1));
				break;
				
			case DCGameMode.Running:

				GPSubmitScoreHandler submitScoreRunning = GPSubmitScoreHandler.NewGPSubmitScoreHandler(2, null);
				submitScoreRunning.SubmitScore (gameData.GetScoreForLeaderboard(2));
				
				GPSubmitScoreHandler submitDistRunning = GPSubmitScoreHandler.NewGPSubmitScoreHandler(3, null);
				submitDistRunning.SubmitScore (gameData.GetScoreForLeaderboard(3));
				break;
				
			}
		}
	}

	public void SetBgSpeed(float speed)
	{
		gameData.BgRunSpeed = speed;
	}
	
	public void GameRecovery()
	{
		// Refills hearts only; retryNum is not changed here.
		Instance.gameData.HeartNum = gameData.GetMaxHeart();
	}
	
	public bool IsRecoverable()
	{
		// True only while retryNum is below one.
		if(Instance.gameData.retryNum >= 1)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	public bool IsBoostFounded()
	{
		// Gives about a 30% chance of true.
		float rand = UnityEngine.Random.Range(0f, 1f);
		
		if(rand < 0.3f){
			return true;
		}else{
			return false;
		}
	}
	
	public bool IsStartAtDistance(){
		return gameData.GetOptionValue(BoostOption.Option.StartDistance) > 0;
	}

	public bool IsStartAtRecordPoint()
	{
		if (gameData.GetOptionValue(BoostOption.Option.RestartAtGrave) > 0)
			return true;
		if (gameData.GetOptionValue(BoostOption.Option.RestartAtTodayBest) > 0)
			return true;
		if (gameData.GetOptionValue(BoostOption.Option.RestartAtAlltimeBest) > 0)
			return true;

		return false;
	}
	
	public float GetBackgroundMoveTimeByDist(int step)
	{
		// Example: step 30 gives (30 + 20) / 25 = 2.0; step 0 gives 0.8.
		return (step + 20f) / 25f;
	}
	
	public float GetBackgroundMoveTimeByStartBoost(){
		
		if(gameData.GetOptionValue(BoostOption.Option.StartDistance) > 0)
			return GetBackgroundMoveTimeByDist((int)gameData.GetOptionValue(BoostOption.Option.StartDistance));
		
		return 0f;
	}

	public bool IsGiftGame(){
		// True for even counts, including zero.
		if (Instance.gameData.gameCount % 2 == 0)
			return true;

		return false;
	}
}
