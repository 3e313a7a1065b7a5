/*
 * Drives whole game runs against a booted game. Each test sets fields on the shared DataClass,
 * GameData and UserData singletons, places scene objects with Place, advances time with Engine.Run
 * or Engine.Frame, and asserts on data, UI texts, FSM events and achievements. The constructor
 * redirects console output and boots before every test. Dispose restores the console and fails the
 * test if anything logged contains "Exception". Many run tests begin with Play, which copies a
 * run's start in a fixed order: mode, GameStart, boosts, boost adjustment, archer entry. Day
 * places the saved attendance day relative to today, so end-of-run record keeping can cross a day
 * boundary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using M = DCGameMode;
using O = BoostOption.Option;

/// <summary>
/// xUnit builds a new RunTests for every test, so the constructor and Dispose wrap each test with a
/// fresh boot and a fresh log.
/// </summary>
public class RunTests : IDisposable
{
	/// <summary>
	/// These getters read the singletons on every access instead of caching them. They therefore
	/// follow whatever instance is current, including while a test has swapped DataClass.Instance.
	/// </summary>
	static DataClass D { get { return DataClass.Instance; } }
	static GameData G { get { return D.gameData; } }
	static UserData U { get { return D.userData; } }
	static GameControl C { get { return GameControl.Instance; } }
	/// <summary>
	/// Tests compare this list as a whole, so they rely on it holding only the events sent since
	/// the current test's boot.
	/// </summary>
	static List<string> Events { get { return C.fsm.sentEvents; } }
	readonly StringWriter log = new StringWriter();
	readonly TextWriter stdout = Console.Out;

	/// <summary>
	/// Output is redirected before booting, so anything the boot itself logs is also checked by
	/// Dispose.
	/// </summary>
	public RunTests() { Console.SetOut(log); GameBoot.Boot(); }

	// An exception the engine logs (in a message, Update or a coroutine) fails the test.
	public void Dispose() { Console.SetOut(stdout); Assert.DoesNotContain("Exception", log.ToString()); }

	// As a scene places it: inactive, the script, each object field it reads a child of its own, then shown.
	static Component Place(Type t, Transform parent = null)
	{
		GameObject go = new GameObject(t.Name);
		// Unity delays Awake and OnEnable for components added to an inactive object until it is
		// activated, so every field below is set before the script first runs.
		go.SetActive(false);
		go.transform.SetParent(parent, false);
		// The Text is added before the script, so it is present from the start; the gem screen
		// check reads the counted number from this Text.
		if (t == typeof(DCNumberCounting)) go.AddComponent<Text>();
		Component c = go.AddComponent(t);
		// Only types from the game's own assembly get their fields filled. Engine types such as
		// Text or Transform stay as added, which also ends the recursion.
		if (t.Assembly == typeof(DataClass).Assembly)
			foreach (var f in t.GetFields())
				if (f.FieldType == typeof(GameObject)) f.SetValue(c, Place(typeof(Transform), go.transform).gameObject);
				else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, Place(f.FieldType, go.transform));
		go.SetActive(true);
		return c;
	}
	static T Place<T>() where T : Component { return (T)Place(typeof(T)); }
	static Component Field(object o, string name) { return (Component)o.GetType().GetField(name).GetValue(o); }
	static bool Shown(object o, string name) { return Field(o, name).gameObject.activeSelf; }
	static bool Done(string achieve) { return DCAchievementManager.Instance.GetAchieveEntityByName(achieve).isComplete; }
	static BoostStatic Boost(O o) { return BoostStatic.list.Find(b => b.option.option == o); }
	static string Dialog { get { Dialogue d = GameObject.FindObjectOfType<Dialogue>(); return d == null ? null : d.titleText.text; } }

	// The network clock is ready and the saved day is daysAgo days before today.
	static void Day(int daysAgo)
	{
		NTPTime.Instance.isReady = true;
		// Stored as an OLE date: the calendar day in the zone given by timeDiffToPDT, moved back
		// daysAgo days. With daysAgo 1 it is yesterday, which makes today's bests reset.
		U.lastAttendanceDatePDT = (DateTime.Now - D.timeDiffToPDT).Date.AddDays(-daysAgo).ToOADate();
	}

	// The FSM's start of a run: reset, the boosts taken, the archer in.
	static void Play(M mode, params O[] boosts)
	{
		G.gameMode = mode;
		D.GameStart();
		// Boosts are added after the reset and before the adjustment, so the adjustment sees every
		// boost taken for this run. List.Find gives null for an option not in the list.
		foreach (O o in boosts) G.AddBoost(Boost(o));
		D.GameStartBoostAdjust();
		C.PlayerEnterGame();
	}

	[Theory]
	[InlineData("GAME_NORMAL", M.Normal, 0, 3)]
	[InlineData("GAME_RUNNING", M.Running, 2, 1)]
	public void TheMenuStartsARunOncePerShowing(string game, M mode, int rankType, int hearts)
	{
		GameObject select = GameObject.Find("SelectGameUI");
		U.record.gamePlayCount = 9;
		// The second press in a row is ignored: the run costs one arrow (five down to four) and
		// sends a single event.
		select.SendMessage("ButtonAct_StartGame", game);
		select.SendMessage("ButtonAct_StartGame", game);
		// Starting a mode also sets the rank display type (0 for Normal, 2 for Running). The tenth
		// play completes gamePlay10times and shows its toast.
		Assert.Equal(new object[] { 4, mode, rankType, 10 }, new object[] { U.ArrowNum, G.gameMode, SettingData.Instance.rankDisplayType, (int)U.record.gamePlayCount });
		Assert.Equal(new[] { game }, Events);
		Assert.True(Done("gamePlay10times"));
		Assert.Contains(ToasterMessage.Instance.GetComponentsInChildren<ImgMsgText>(true), m => m.msgText.text == "Play 10 Games");
		// A fresh GameStart gives three hearts in Normal and one in Running.
		D.GameStart();
		Assert.Equal(hearts, G.HeartNum);

		// Hiding and showing the menu again lets the next press start another run, which spends
		// one more arrow (four down to three).
		select.SetActive(false);
		select.SetActive(true);
		select.SendMessage("ButtonAct_StartGame", game);
		Assert.Equal(3, U.ArrowNum);
		Assert.Equal(2, Events.Count);
	}

	[Theory]
	[InlineData("StartGameUI", "STARTGAME")]
	[InlineData("SelectGameUI", "GAME_RUNNING")]
	public void TooFewArrowsSpendNothingAndOpenTheDialog(string ui, string ev)
	{
		GameObject menu = GameObject.Find(ui);
		// With one arrow, the first press still starts the run and spends it. The second press in
		// the same showing is ignored, so no dialog appears yet.
		U.ArrowNum = 1;
		menu.SendMessage("ButtonAct_StartGame", ev);
		menu.SendMessage("ButtonAct_StartGame", ev);
		Assert.Null(Dialog);
		menu.SetActive(false);
		menu.SetActive(true);
		// After the menu is shown again, a press with zero arrows sends no event, spends nothing
		// and opens the dialog.
		menu.SendMessage("ButtonAct_StartGame", ev);
		Assert.Equal(new[] { ev }, Events);
		Assert.Equal(0, U.ArrowNum);
		Assert.Equal("Not Enough Arrows", Dialog);
	}

	[Fact]
	public void AStartDistanceBoostWalksTheFieldAndStartsTheTargets()
	{
		BackgroundMove field = Place<BackgroundMove>();
		TargetGenerate gen = Place<TargetGenerate>();
		// The prefab's own instance is made inactive, and FindObjectsOfType skips inactive
		// objects, so the final count sees only the spawned target.
		gen.targetPrefabs = new[] { Place<HpProperty>().gameObject };
		gen.targetPrefabs[0].SetActive(false);
		gen.transform.position = new Vector3(30, 0, 0);
		Play(M.Normal, O.StartDistance);
		// The start-distance boost also gives 500 coins, which is enough for getCoin500.
		Assert.Equal(500, G.CoinNum);
		Assert.True(Done("getCoin500"));
		C.PreMoveBackgroundInStart();
		// Time runs for exactly the boost's move time, after which the field has walked to 50 m.
		Engine.Run(D.GetBackgroundMoveTimeByStartBoost());
		Assert.Equal(50f, G.Distance, 3);
		C.MoveBackgroundInStart();
		C.TargetGenStart();
		Engine.Run(2.1f);
		Assert.Equal(55f, G.Distance, 3);
		// The field moves two units left per metre: 55 m gives x = -110.
		Assert.Equal(-110f, field.transform.localPosition.x, 3);
		Assert.Single(GameObject.FindObjectsOfType<HpProperty>());
	}

	[Fact]
	public void TakenBoostsAreCountedAndReachTheirAchievement()
	{
		D.GameStart();
		foreach (BoostStatic b in BoostStatic.list.Take(5)) G.AddBoost(b);
		// Taking the first boost again is not counted: six additions, five distinct boosts,
		// boostCount 5.
		G.AddBoost(BoostStatic.list[0]);
		Assert.Equal(5, (int)U.record.boostCount);
		// The achievement is only asserted after 2.1 s of engine time have run.
		Engine.Run(2.1f);
		Assert.True(Done("boost5Times"));
	}

	[Theory]
	[InlineData(M.Normal, false)]
	[InlineData(M.Running, false)]
	[InlineData(M.Normal, true)]
	[InlineData(M.Running, true)]
	public void ADrawNeverGivesABoostForARecordThePlayerLacks(M mode, bool hasRecords)
	{
		G.gameMode = mode;
		bool normal = mode == M.Normal;
		// Only the records of the mode under test are set, so record-related boosts can only come
		// from that mode's own records.
		U.lastDistance = U.bestDistanceToday = U.bestDistanceEver = hasRecords && normal ? 5f : 0f;
		U.lastRunningDistance = U.bestRunningDistanceToday = U.bestRunningDistanceEver = hasRecords && !normal ? 5f : 0f;
		// 400 draws are enough to see every option the mode offers: six without records, eleven
		// with them.
		var drawn = Enumerable.Range(0, 400).Select(i => BoostStatic.ChooseRandomBoost(mode).option).ToList();
		Assert.Equal(hasRecords ? 11 : 6, drawn.Select(o => o.option).Distinct().Count());
		Assert.Equal(hasRecords, drawn.Any(o => o.isRelateGrave || o.isRelateTodayRecord || o.isRelateAlltimeRecord));
	}

	[Fact]
	public void ABoostIsFoundAtItsChanceAndDrawnByWeight()
	{
		// A count between 240 and 360 out of 1000 accepts a find chance near 0.3 (300 ± 60).
		Assert.InRange(Enumerable.Range(0, 1000).Count(i => D.IsBoostFounded()), 240, 360);
		// With every other weight at zero and Reflect at one, the weighted draw can only give
		// Reflect.
		BoostStatic.normalList.ForEach(b => b.selectWeight = 0);
		Boost(O.Reflect).selectWeight = 1;
		Assert.Equal(O.Reflect, BoostStatic.ChooseRandomBoost(M.Normal).option.option);
		// Before the data exists the draw still gives a boost.
		DataClass data = D;
		DataClass.Instance = null;
		Assert.Equal(O.Reflect, BoostStatic.ChooseRandomBoost(M.Normal).option.option);
		// Restored because D, G and U read DataClass.Instance for the rest of the test.
		DataClass.Instance = data;
	}

	[Theory]
	[InlineData(M.Normal, 4, 40f)]
	[InlineData(M.Running, 2, 80f)]
	public void BoostsSetTheHeartsThePacksAndTheRestartPoint(M mode, int hearts, float restart)
	{
		U.bestDistanceEver = 40f; U.bestScoreEver = 400;
		U.bestRunningDistanceEver = 80f; U.bestRunningScoreEver = 800;
		U.bestDistanceToday = U.bestRunningDistanceToday = U.lastDistance = U.lastRunningDistance = 10f;
		Place<BackgroundMove>();
		Play(mode, O.HeartPlus, O.CoinSupplyPerDist, O.HealthPackSupplyPerDist, O.RestartAtGrave, O.RestartAtTodayBest, O.RestartAtAlltimeBest);
		// Traced for Normal: hearts are 3 + 1 = 4. The restart point is the highest of grave 10,
		// today 10 and all-time 40, so 40 m and score 400. Running gives 1 + 1 hearts, 80 m and
		// score 800.
		Assert.Equal(new object[] { hearts, 50f, 100f, restart, (long)restart * 10 },
			new object[] { G.HeartNum, (float)G.nextCoinPackPoint, (float)G.nextHealthPackPoint, (float)G.startDist, G.Score });
		C.MoveBackgroundByBoost();
		Assert.Equal(restart, G.Distance);
		// A health pack at 100 m gives a heart; the next comes 100 m on.
		G.HeartNum = 1;
		G.Distance = 100f;
		Assert.Equal(new[] { 2f, 200f }, new[] { G.HeartNum, (float)G.nextHealthPackPoint });
	}

	[Theory]
	[InlineData(M.Normal, typeof(BackgroundPanelControl))]
	[InlineData(M.Running, typeof(BackgroundRunningPanelControl))]
	public void TheFieldRunsPastTheRecordsAndRaisesTheMultiplier(M mode, Type panelType)
	{
		U.lastDistance = U.lastRunningDistance = 10f;
		U.bestDistanceToday = U.bestRunningDistanceToday = 20f;
		U.bestDistanceEver = U.bestRunningDistanceEver = 30f;
		BackgroundMove field = Place<BackgroundMove>();
		Component panel = Place(panelType);
		string[] marks = { "graveObj", "bestTodayObj", "bestEverObj" };
		Assert.All(marks, m => Assert.True(Shown(panel, m)));
		Play(mode, O.CoinSupplyPerDist);
		// At speed 10 for 5.5 s, Normal reaches 55 m, passing the grave at 10, today's best at 20
		// and the all-time best at 30.
		D.SetBgSpeed(10f);
		Engine.Run(5.5f);

		// Running mode speeds up with the distance.
		Assert.InRange(G.Distance, 55f, mode == M.Normal ? 55.01f : 59f);
		// The field keeps two units per metre in both modes.
		Assert.Equal(-2f * G.Distance, field.transform.localPosition.x, 3);
		Assert.All(marks, m => Assert.False(Shown(panel, m)));
		Assert.Equal(5, mode == M.Normal ? U.ScoreMultiplier : U.ScoreRunningMultiplier);
		Assert.Equal(120f, Field(panel, "scoreMultiObj").transform.localPosition.x);
		// The coin pack came at 50 m: ten coins, the next pack at 100 m.
		Assert.Equal(200f, Field(panel, "coinPackObj").transform.localPosition.x);
		Assert.Equal(10, GameObject.FindObjectsOfType<CoinProperty>().Length);
	}

	[Fact]
	public void EachRecordIsToastedOncePerRun()
	{
		U.lastDistance = 10f; U.bestDistanceToday = 20f; U.bestDistanceEver = 30f;
		U.ScoreMultiplier = 9;
		BackgroundMove field = Place<BackgroundMove>();
		Play(M.Normal);
		Func<string[]> toasts = () => ToasterMessage.Instance.GetComponentsInChildren<MsgSimpleText>(true).Select(m => m.msgText.text).ToArray();
		// Passing the last distance (10) toasts once; moving on past it adds no second toast.
		field.ForceMovePoint(15f);
		field.ForceMovePoint(16f);
		Assert.Equal(new[] { "You passed your last distance!" }, toasts());
		// Jumping to 35 passes today's best (20) and the all-time best (30), adding one toast
		// each, so three in all.
		field.ForceMovePoint(35f);
		field.ForceMovePoint(36f);
		Assert.Equal(3, toasts().Length);
	}

	[Theory]
	[InlineData(false, false, false)]
	[InlineData(true, false, true)]
	[InlineData(true, true, false)]
	public void DistanceAchievementsCountOnlyWhileSignedIn(bool signedIn, bool editor, bool complete)
	{
		if (signedIn) GooglePlayConnection.instance.connect();
		Engine.Frame();
		// Distance achievements complete only when signed in and not in the editor.
		Application.isEditor = editor;
		Play(M.Normal);
		G.Distance = 1000f;
		// Setting 1000 m at once completes all five marks whenever they count.
		Assert.All(new[] { 100, 200, 300, 500, 1000 }, m => Assert.Equal(complete, Done("arrive" + m + "m")));
	}

	[Fact]
	public void AHitCostsAHeartThenDeathWaitsForRecovery()
	{
		Play(M.Normal);
		HeartLifeUI hearts = Place<HeartLifeUI>();
		Vector3 archer = CharControl.Instance.transform.position;
		// A target placed on the archer registers as a hit on the next frame.
		Place<HpProperty>().transform.position = archer;
		Engine.Frame();
		Assert.True(G.isGodTime && G.dontMove);
		// A second hit during god time costs nothing: three hearts minus the first hit leaves "2".
		Place<HpProperty>().transform.position = archer;
		Engine.Frame();
		Assert.Equal("2", hearts.heartText.text);
		// After 2.1 s, both god time and the movement stop have ended.
		Engine.Run(2.1f);
		Assert.False(G.isGodTime || G.dontMove);

		G.HeartNum = 0;
		Assert.Equal("DIE", Events.Last());
		RecoverPlayerUI recover = Place<RecoverPlayerUI>();
		recover.duration = 3f;
		recover.startDelay = 1f;
		Assert.Equal("10", recover.recoverCost.amountText.text);
		Engine.Run(2.5f);
		// With a 1 s delay and a 3 s duration, 2.5 s is 1.5 s into the countdown, so the gauge
		// stands at half.
		Assert.Equal(0.5f, recover.gaugeImage.localScale.x, 1);
		Engine.Run(2f);
		// By 4.5 s the countdown is over and GAMEOVER has been sent, so paying now adds no event.
		recover.ButtonAct_RecoverCost();
		Assert.Equal(new[] { "DIE", "GAMEOVER" }, Events);
	}

	[Theory]
	[InlineData(10, false, "RECOVER")]
	[InlineData(9, false, "DIE")]
	[InlineData(0, true, "RECOVER")]
	public void ARecoveryIsPaidOrWatchedOncePerRun(int gems, bool ad, string ev)
	{
		Play(M.Normal);
		HeartLifeUI hearts = Place<HeartLifeUI>();
		U.GemNum = gems;
		G.HeartNum = 0;
		RecoverPlayerUI recover = Place<RecoverPlayerUI>();
		recover.duration = 3f;
		Assert.True(recover.adBtn.interactable);
		// A paid recovery costs ten gems: ten gems leave zero, nine are too few and open the
		// dialog, and the video route recovers even with zero gems.
		if (ad) recover.ButtonAct_RecoverAD(); else recover.ButtonAct_RecoverCost();
		Engine.Frame();
		bool paid = ev == "RECOVER";
		Assert.Equal(new object[] { ev, paid ? 0 : gems, paid ? 1 : 0, !paid, paid ? null : "Not Enough Gems" },
			new object[] { Events.Last(), U.GemNum, (int)U.record.recoveryCount, D.IsRecoverable(), Dialog });
		D.GameRecovery();
		Assert.Equal(3, G.HeartNum);
		// GameRecovery sets three hearts either way; the retry heart shows only after a paid or
		// watched recovery.
		Assert.Equal(paid, hearts.retryHeart.activeSelf);
	}

	[Theory]
	[InlineData(M.Normal, "leaderboard_score", "leaderboard_distance")]
	[InlineData(M.Running, "leaderboard_running_score", "leaderboard_running_distance")]
	public void TheEndKeepsTheRecordsPaysGemsAndUploads(M mode, string scoreBoard, string distBoard)
	{
		var sent = new List<string>();
		Action<GP_LeaderboardResult> onSent = r => { if (r.IsSucceeded) sent.Add(r.LeaderboardId); };
		GooglePlayManager.ActionScoreSubmited += onSent;
		GooglePlayConnection.instance.connect();
		Engine.Frame();
		Day(0);
		U.GemNum = 1;
		string run = mode == M.Normal ? "" : "Running";
		// Formats each field name with the mode and joins the values. For example,
		// "best{0}DistanceToday" becomes bestDistanceToday or bestRunningDistanceToday.
		Func<string> records = () => string.Join(" ", "last{0}Distance best{0}DistanceToday best{0}DistanceEver last{0}Score best{0}ScoreToday best{0}ScoreEver"
			.Split(' ').Select(n => typeof(UserData).GetField(string.Format(n, run)).GetValue(U)));
		Play(mode);
		G.startDist = 10f;
		G.Distance = 15f;
		G.Score = 70;
		// Traced: 15 − 10 = 5 m past the start, and 5 / 2 rounded up is 3 gems; with the one gem
		// already held, the total is 4.
		D.GameEnd();
		Engine.Frame();
		// Removed from the static event before asserting, so the handler does not outlive this
		// test.
		GooglePlayManager.ActionScoreSubmited -= onSent;
		Assert.Equal(new[] { scoreBoard, distBoard }, sent);
		// One gem per 2 m run past the start distance, rounded up.
		Assert.Equal(new[] { 3, 4 }, new[] { G.EarnedGem, U.GemNum });
		Assert.Equal("15 15 15 70 70 70", records());

		// A shorter second run updates only the last values. Play resets the score to 0, and both
		// bests stay at 15 and 70.
		Play(mode);
		G.Distance = 5f;
		D.GameEnd();
		Assert.Equal("5 15 15 0 70 70", records());
	}

	[Theory]
	[InlineData(0, 20f)]
	[InlineData(1, 15f)]
	public void ANewDayClearsTodaysBests(int daysAgo, float today)
	{
		// If the saved day is today, today's best of 20 outlasts the 15 m run. If it was saved
		// yesterday, the best is cleared and the run sets it to 15.
		Day(daysAgo);
		U.bestDistanceToday = 20f;
		Play(M.Normal);
		G.Distance = 15f;
		D.GameEnd();
		Assert.Equal(new[] { today, 15f }, new float[] { U.bestDistanceToday, U.bestDistanceEver });
	}

	[Fact]
	public void TheScreensShowTheRun()
	{
		Day(0);
		Play(M.Normal);
		G.Distance = 12.5f;
		G.Score = 30;
		U.ScoreMultiplier = 2;
		U.ScoreRunningMultiplier = 3;
		U.record.recoveryCount = 4;
		GameScoreUI score = Place<GameScoreUI>();
		D.GameEnd();
		// Changed after the end; the score screen shows the current distance rather than the value
		// at GameEnd.
		G.Distance = 13f;
		Assert.Equal(new[] { "30", "13" }, new[] { score.scoreText.text, score.distanceText.text });
		Assert.True(score.scoreMultiMarkObj.activeSelf);
		GemUI gem = Place<GemUI>();
		// The gem counter counts up over time, so one second runs before its text is read.
		Engine.Run(1f);
		Assert.Equal(U.GemNum.ToString(), gem.gemCounting.GetComponent<Text>().text);
		RecordUI record = Place<RecordUI>();
		Assert.Equal(new[] { "0", "0", "4" }, new[] { record.gamePlayCountText.text, record.boostCountText.text, record.recoveryCountText.text });
		U.lastRunningDistance = 8f; U.bestRunningDistanceToday = 9f; U.bestRunningDistanceEver = 11f;
		U.bestRunningScoreEver = 5; U.lastRunningScore = 6; U.bestRunningScoreToday = 7;
		// Each screen shows its own score and distance pair; the three Normal screens all show the
		// run that just ended.
		foreach (var t in new[] { (typeof(BestScoreEverUI), "30 12.5"), (typeof(BestScoreTodayUI), "30 12.5"), (typeof(LastScoreUI), "30 12.5"),
			(typeof(BestScoreRunningEverUI), "5 11"), (typeof(BestScoreRunningTodayUI), "7 9"), (typeof(LastScoreRunningUI), "6 8") })
		{
			Component ui = Place(t.Item1);
			Assert.Equal(t.Item2, ((Text)Field(ui, "scoreText")).text + " " + ((Text)Field(ui, "distanceText")).text);
		}
		Assert.Equal("2", Place<ScoreMultiplierUI>().scoreMultiText.text);
		Assert.Equal("3", Place<ScoreRunningMultiplierUI>().scoreMultiText.text);
	}

	[Fact]
	public void ArrowsComeBackEveryTenMinutesUpToFive()
	{
		U.ConsumeArrow();
		Engine.Frame();
		Assert.Equal(4, U.ArrowNum);
		// OLE dates count days, so ten minutes is 10 / 1440 of a day; the bounds allow ±0.1
		// minute.
		Assert.InRange(U.nextArrowSupplyTime - DateTime.Now.ToOADate(), 9.9 / 1440, 10.1 / 1440);
		U.ArrowNum = 1;
		// Being 25 minutes overdue covers three ten-minute supplies: one arrow plus three makes
		// four.
		U.nextArrowSupplyTime = DateTime.Now.AddMinutes(-25).ToOADate();
		Engine.Frame();
		Assert.Equal(4, U.ArrowNum);
		// An hour overdue would give six arrows, but the count stops at five.
		U.nextArrowSupplyTime = DateTime.Now.AddMinutes(-60).ToOADate();
		Engine.Frame();
		Assert.Equal(5, U.ArrowNum);
	}

	[Theory]
	[InlineData(DCCostType.notAvailable, 1, false, 3, 3, 3, 3)]
	[InlineData(DCCostType.free, 1, true, 3, 3, 3, 3)]
	[InlineData(DCCostType.gem, 3, true, 0, 3, 3, 3)]
	[InlineData(DCCostType.gem, 4, false, 3, 3, 7, 3)]
	[InlineData(DCCostType.arrow, 3, true, 3, 0, 3, 3)]
	[InlineData(DCCostType.arrow, 4, false, 3, 3, 3, 5)]
	public void CostsArePaidOnlyInFull(DCCostType type, int amount, bool paid, int gems, int arrows, int gemsAdded, int arrowsAdded)
	{
		U.GemNum = U.ArrowNum = 3;
		DCCost cost = new DCCost { type = type, amount = amount };
		Assert.Equal(new[] { paid, paid }, new[] { U.IsExistCost(cost), U.ConsumeCost(cost) });
		Assert.Equal(new[] { gems, arrows }, new[] { U.GemNum, U.ArrowNum });
		// AddCost adds even when paying failed. A notAvailable or free cost adds nothing. Arrows
		// stop at five (3 + 4 gives 5), while gems do not in these rows (3 + 4 gives 7).
		U.AddCost(cost);
		Assert.Equal(new[] { gemsAdded, arrowsAdded }, new[] { U.GemNum, U.ArrowNum });
	}
}
