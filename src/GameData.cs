/*
 * Holds the state of the current run: mode, hearts, coins, arrows, score, distance, boosts and the
 * distance-pass flags. Most values sit behind properties whose setters clamp the input, store it
 * and raise a matching DCAction with the stored value. The HeartNum and Distance setters also call
 * GameControl.Instance for death, recovery and distance rewards, so the controller must exist
 * before they are set. Boosts feed GetOptionValue, which many checks read and which returns -1
 * when no boost of the requested type is equipped.
 */
using System;

using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//DataClass.Instance.gameData
[Serializable]
public class GameData {
	public DCGameMode gameMode; //Ball/Normal/Spike/...

	public float gameStartTime; //time when in game

	public int gameCount; //how many times game executed



	//0:inMenuNormal, 1:inGame, 2:gameOver
	[SerializeField]
	private ObscuredInt gameState;
	/// <summary>
	/// Listeners receive the new state after it is stored. GameControl treats any state other than
	/// DCGameState.IngameNormal as out of play when it handles pause and back.
	/// </summary>
	public int GameState{
		get{
			return gameState;
		}
		set {
			gameState = value;
			OnGameStateChange.doAction(gameState);
		}
	}
	public DCAction<int> OnGameStateChange;

	[SerializeField]
	private ObscuredInt coinNum = 0;
	public int CoinNum
	{
		get
		{
			return coinNum;
		}
		set
		{
			int previous = coinNum;
			// Negative values clamp to 0.
			coinNum = Mathf.Max(0, value);

			// Each coin achievement steps only on a crossing from below, and only while it is not
			// complete: 480 → 520 increments getCoin500, 600 → 700 increments nothing, and 400 →
			// 1200 increments both.
			if(previous < 500 && coinNum >= 500 && !DCAchievementManager.Instance.GetAchieveEntityByName("getCoin500").isComplete){
				DCAchievementManager.Instance.GetAchieveEntityByName("getCoin500").Increase();
			}
			if(previous < 1000 && coinNum >= 1000 && !DCAchievementManager.Instance.GetAchieveEntityByName("getCoin1000").isComplete){
				DCAchievementManager.Instance.GetAchieveEntityByName("getCoin1000").Increase();
			}

			OnCoinNumChange.doAction(coinNum);
		}
	}
	public DCAction<int> OnCoinNumChange;
	
	
	[SerializeField]
	private ObscuredInt heartNum = 0;
	public int HeartNum
	{
		get
		{
			return heartNum;
		}
		set
		{
			// dying is true when hearts were above zero before this set.
			bool dying = heartNum > 0;


			// Clamped to 0..GetMaxHeart(); listeners see the clamped value before any death or
			// recovery call.
			heartNum = Mathf.Clamp(value, 0, GetMaxHeart());
			OnHeartNumChange.doAction(heartNum);

			// Death fires on a drop from above zero to zero, and recovery on a rise from zero to
			// at least the maximum. With the Normal maximum of 3: 1 → 0 dies, 0 → 3 recovers, and
			// 0 → 1 or 0 → 0 does neither.
			if(dying && heartNum == 0){
				GameControl.Instance.PlayerDie();
				OnPlayerDie.doAction();
			}else if (!dying && heartNum >= GetMaxHeart()){
				GameControl.Instance.PlayerRecover();
				OnPlayerRecover.doAction();
			}
		}
	}
	public DCAction<int> OnHeartNumChange;
	public DCAction OnPlayerDie;
	public DCAction OnPlayerRecover;

	public int GetMaxHeart(){
		ObscuredFloat heartPlus = GetOptionValue(BoostOption.Option.HeartPlus);
		// HeartPlus adds its truncated value to the base only in Normal and Running; for example,
		// HeartPlus 2 gives 5 in Normal and 3 in Running.
		if(heartPlus > 0){
			switch(gameMode){
			case DCGameMode.Normal:
				return 3 + (int)(float)heartPlus;
			case DCGameMode.Running:
				return 1 + (int)(float)heartPlus;
			default:
				break;
			}
		}
		
		// Base hearts are 3 for Normal and 1 for Running and every other mode.
		switch(gameMode){
		case DCGameMode.Normal:
			return 3;
		case DCGameMode.Running:
			return 1;
		default:
			return 1;
		}
	}
	
	[SerializeField]
	private ObscuredInt remainArrow = 0;
	public int RemainArrow
	{
		get
		{
			return remainArrow;
		}
		set
		{
			// Clamped at zero like the other counters; listeners receive the stored value.
			remainArrow = Mathf.Max(0, value);
			OnRemainArrowChange.doAction(remainArrow);
		}
	}
	public DCAction<int> OnRemainArrowChange;
	
	[SerializeField]
	private ObscuredInt selectedArrowType = 0;
	public int SelectedArrowType
	{
		get
		{
			return selectedArrowType;
		}
		set
		{
			selectedArrowType = Mathf.Max(0, value);
			OnSelectedArrowTypeChange.doAction(selectedArrowType);
		}
	}
	public DCAction<int> OnSelectedArrowTypeChange;
	
	/// <summary>
	/// Kept as a plain int, unlike the counters around it.
	/// </summary>
	[SerializeField]
	private int shotCount;
	public int ShotCount
	{
		get
		{
			return shotCount;
		}
		set
		{
			shotCount = Mathf.Max(0, value);
			OnShotCountChange.doAction(shotCount);
		}
	}
	public DCAction<int> OnShotCountChange;
	
	/// <summary>
	/// EnterGodMode sets this and EndGodMode clears it after the wait.
	/// </summary>
	public ObscuredBool isGodTime = false;

	// while arrow moving cannot generation new target
	public ObscuredBool dontMove = false;
	

	
	[SerializeField]
	private ObscuredLong score = 0; //target attacked
	public long Score
	{
		get
		{
			return score;
		}
		set
		{
			// Increases are dropped once hearts are at zero, while decreases and resets still
			// apply, clamped at 0.
			if(value > score && HeartNum <= 0){
				// player died , should not get score even having arrow to shoot
				return;
			}
			score = Math.Max(0, value);
			OnScoreChange.doAction(score);
		}
	}
	public DCAction<long> OnScoreChange;
	
	
	/// <summary>
	/// The Distance setter fires the health and coin pack handlers when distance reaches these
	/// points, and those handlers move them forward.
	/// </summary>
	public ObscuredFloat nextHealthPackPoint = 0 ; // from setting
	public ObscuredFloat nextCoinPackPoint = 0 ; // from setting
	
	// to apply player last boost when restart game.
	[HideInNormalInspector]
	public ObscuredFloat startDist= 0;

	// track three distance pass flag
	[HideInNormalInspector]
	public ObscuredBool playerPassedLastDistance = false;	
	[HideInNormalInspector]
	public ObscuredBool playerPassedTodayBestDistance = false;	
	[HideInNormalInspector]
	public ObscuredBool playerPassedAlltimeBestDistance = false;	
	
	/// <summary>
	/// Resetting re-arms all three milestone checks in Distance; SetPlayerPassFlag turns them off
	/// until the next reset.
	/// </summary>
	public void ResetPlayerPassFlag(){
		playerPassedLastDistance =
		playerPassedTodayBestDistance =
		playerPassedAlltimeBestDistance = false;
	}
	public void SetPlayerPassFlag(){
		playerPassedLastDistance =
		playerPassedTodayBestDistance =
		playerPassedAlltimeBestDistance = true;
	}
	
	
	
	//bgRunSpeed
	
	private float bgRunSpeed = 0; //base per second
	/// <summary>
	/// Not serialized, unlike distance; the setter only stores the value and notifies listeners.
	/// </summary>
	public float BgRunSpeed
	{
		get
		{
			return bgRunSpeed;
		}
		set
		{
			bgRunSpeed = value;
			OnBgRunSpeedChange.doAction(bgRunSpeed);
		}
	}
	public DCAction<float> OnBgRunSpeedChange;
	
	[SerializeField]
	private float distance = 0;
	public float Distance
	{
		get
		{
			return distance;
		}
		set
		{

			// get base
			float tryDistLast = 0 , tryDistTodayBest = 0, tryDistAlltimeBest= 0 , tryDistCoinPack = 0 , tryDistHealthPack = 0, tryDistScoreMulti = 0;
			// Thresholds for the current mode are read before the new value is stored. In modes
			// other than Normal and Running the last, best and multiplier thresholds stay 0, which
			// turns those checks off. The multiplier threshold is (multiplier + 1) * 10, so
			// multiplier 2 gives 30.
			switch(gameMode){
			case DCGameMode.Normal:
				tryDistLast = DataClass.Instance.userData.lastDistance;
				tryDistTodayBest = DataClass.Instance.userData.bestDistanceToday;
				tryDistAlltimeBest = DataClass.Instance.userData.bestDistanceEver;
				tryDistScoreMulti = (DataClass.Instance.userData.ScoreMultiplier + 1) * 10;
				break;
			case DCGameMode.Running:
				tryDistLast = DataClass.Instance.userData.lastRunningDistance;
				tryDistTodayBest = DataClass.Instance.userData.bestRunningDistanceToday;
				tryDistAlltimeBest = DataClass.Instance.userData.bestRunningDistanceEver;
				tryDistScoreMulti = (DataClass.Instance.userData.ScoreRunningMultiplier + 1) * 10;
				break;
			default :
				break;
			}
			// checking supply point
			// read
			tryDistCoinPack = nextCoinPackPoint;
			tryDistHealthPack = nextHealthPackPoint;
			
			// checking ended
			float originalDist = distance;
			distance = value;
			OnDistanceChange.doAction(distance);
			// update events
			
			// pass last
			if (tryDistLast > 0 && !playerPassedLastDistance && distance >= tryDistLast - 0.001f) {
				// Each best-distance milestone fires once per run, guarded by its flag, with a
				// 0.001 tolerance: a distance of 119.9995 counts as passing a best of 120.
				playerPassedLastDistance = true;
				GameControl.Instance.PlayerPassLastDistance ();	
				OnPlayerPassLastDistance.doAction ();
			}

			// pass today
			if (tryDistTodayBest > 0 && !playerPassedTodayBestDistance && distance >= tryDistTodayBest - 0.001f) {
				playerPassedTodayBestDistance = true;
				GameControl.Instance.PlayerPassTodayBestDistance ();
				OnPlayerPassTodayBestDistance.doAction ();
			}

			// pass alltime
			if (tryDistAlltimeBest > 0 && !playerPassedAlltimeBestDistance && distance >= tryDistAlltimeBest - 0.001f) {
				playerPassedAlltimeBestDistance = true;
				GameControl.Instance.PlayerPassAlltimeBestDistance ();
				OnPlayerPassAlltimeBestDistance.doAction ();
			}

			// pass multiplier
			if (tryDistScoreMulti > 0 && distance >= tryDistScoreMulti) {
				// The multiplier, coin and health checks have no flag; they stop re-firing because
				// their handlers raise the threshold. The pack points were copied before any
				// handler runs, so each pack fires at most once per set.
				GameControl.Instance.PlayerPassScoreMultiDistance ();
				OnPlayerPassScoreMultiDistance.doAction ();
			}
			
			// pass coin
			if(tryDistCoinPack > 0 && distance >= tryDistCoinPack){
				GameControl.Instance.PlayerPassCoinPackPoint ();
				OnPlayerPassCoinPackDistance.doAction ();
			}			
			
			// pass health
			if(tryDistHealthPack > 0 && distance >= tryDistHealthPack){
				GameControl.Instance.PlayerPassHealthPackPoint ();
				OnPlayerPassHealthPackDistance.doAction ();
			}
			
			// Achievements use crossings from below, so one jump can complete several: 90 → 250
			// increments arrive100m and arrive200m.
			bool cb100 = originalDist < 100 && distance >= 100;
			bool cb200 = originalDist < 200 && distance >= 200;
			bool cb300 = originalDist < 300 && distance >= 300;
			bool cb500 = originalDist < 500 && distance >= 500;
			bool cb1000 = originalDist < 1000 && distance >= 1000;
			
			
			if (cb100) {
				if(!DCAchievementManager.Instance.GetAchieveEntityByName("arrive100m").isComplete){
					DCAchievementManager.Instance.GetAchieveEntityByName("arrive100m").Increase(1);
				}
			}
			if (cb200) {
				if(!DCAchievementManager.Instance.GetAchieveEntityByName("arrive200m").isComplete){
					DCAchievementManager.Instance.GetAchieveEntityByName("arrive200m").Increase(1);
				}
			}
			if (cb300) {
				if(!DCAchievementManager.Instance.GetAchieveEntityByName("arrive300m").isComplete){
					DCAchievementManager.Instance.GetAchieveEntityByName("arrive300m").Increase(1);
				}
			}
			if (cb500) {
				if(!DCAchievementManager.Instance.GetAchieveEntityByName("arrive500m").isComplete){
					DCAchievementManager.Instance.GetAchieveEntityByName("arrive500m").Increase(1);
				}
			}
			if (cb1000) {
				if(!DCAchievementManager.Instance.GetAchieveEntityByName("arrive1000m").isComplete){
					DCAchievementManager.Instance.GetAchieveEntityByName("arrive1000m").Increase(1);
				}
			}
		}
	}
	
	public DCAction<float> OnDistanceChange;
	public DCAction OnPlayerPassLastDistance;
	public DCAction OnPlayerPassTodayBestDistance;
	public DCAction OnPlayerPassAlltimeBestDistance;
	public DCAction OnPlayerPassScoreMultiDistance;
	public DCAction OnPlayerPassCoinPackDistance;
	public DCAction OnPlayerPassHealthPackDistance;
	
	
	[SerializeField]
	private ObscuredInt earnedGem = 0;
	public int EarnedGem
	{
		get
		{
			return earnedGem;
		}
		set
		{
			earnedGem = Mathf.Max(0, value);
			OnEarnedGemChange.doAction(earnedGem);
		}
	}
	public DCAction<int> OnEarnedGemChange;


	[SerializeField]
	public List<BoostStatic> boostList;
	public DCAction OnBoostChange;
	public DCAction OnArrowShot;
	public void ClearBoost(){
		// A null list is created on demand here, in AddBoost and in GetOptionValue.
		if (boostList == null)
			boostList = new List<BoostStatic>();
		boostList.Clear();
		OnBoostChange.doAction();
	}
	public void AddBoost(BoostStatic boost){
		if (boostList == null)
			boostList = new List<BoostStatic>();
		// A boost the list already contains (per List.Contains) is ignored, so it doesn't count
		// toward record.boostCount twice.
		if(!boostList.Contains(boost))
		{
			boostList.Add(boost);
			DataClass.Instance.userData.record.boostCount++;
			DataClass.Instance.Achievement();
			OnBoostChange.doAction();
		}
	}
	public float GetOptionValue(BoostOption.Option optionType){
		if (boostList == null)
			boostList = new List<BoostStatic>();

		// -1 means that no boost of this type is equipped and is returned as is; callers test for
		// > 0.
		float bestValue = -1;
		for(int i = 0 ; i < boostList.Count ; i ++){
			if(boostList[i].option.option == optionType){

				// The first match is taken and then replaced by any better one: for values 10 and
				// 20, highValueIsBatter gives 20 and otherwise 10.
				if(bestValue == -1 ||
					 (boostList[i].option.highValueIsBatter && boostList[i].option.opValue > bestValue) ||
					 (!boostList[i].option.highValueIsBatter && boostList[i].option.opValue < bestValue)){
					bestValue = boostList[i].option.opValue;
				}
			}
		}
		return bestValue;
	}

	public long GetScoreForLeaderboard(int ranktype){
		switch(ranktype){
		// highest score
		case 0:
			return Score;
			// big dist
		case 1:
			// Distance is reported in hundredths, truncated: 123.456 gives 12345. Unknown rank
			// types give 0.
			return (long)(Distance * 100);
			// highest score worldboss
		case 2:
			return Score;
			// big dist worldboss
		case 3:
			return (long)(Distance * 100);
		default:
			// undefined
			return 0;
			
		}
	}
	

	
	public void EnterGodMode(float godTimedur, float dontMoveDur){
		// A call during god mode is ignored, so it neither extends the timer nor sets dontMove.
		if (isGodTime) {
			return;
		}

		isGodTime = true;
		// EndGodMode clears the flag once the godTimedur wait has passed.
		DCAnimation.AddWaitAnim(godTimedur, EndGodMode, false,true);

		// dontMove is set only when no Reflect boost is active (GetOptionValue returns -1 or 0)
		// and the duration is positive.
		if(GetOptionValue(BoostOption.Option.Reflect) <= 0 && dontMoveDur > 0){
			dontMove = true;
			DCAnimation.AddWaitAnim(dontMoveDur, EndDontMove, false,true);
		}
	}
	
	private void EndGodMode(){
		isGodTime = false;
	}
	private void EndDontMove(){
		dontMove = false;
	}

	[SerializeField]
	public ObscuredInt retryNum = 0;
}
