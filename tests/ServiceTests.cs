/*
 * Checks the achievement, leaderboard, rank list, reward video and permission services against a
 * booted game. Every test but the ordinal one calls GameBoot.Boot itself, signs in through SignIn
 * when needed, builds its UI objects by hand and advances time with Engine.Run or Engine.Frame.
 * The constructor hooks the score-submit and ad-finished events into the sent and ends lists, and
 * Dispose unhooks them. Each test therefore sees only its own submits and video endings. Submit
 * and Mine post and load Play Games scores, and GameBoot.Logged gives the text a button call
 * produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : IDisposable
{
	// What Play Games answered to submits and how reward videos ended, during one test.
	readonly List<string> sent = new List<string>();
	readonly List<bool> ends = new List<bool>();

	public ServiceTests()
	{
		// Both events are static, so Dispose removes exactly these handlers to keep one test's
		// submits and endings out of the next.
		GooglePlayManager.ActionScoreSubmited += Taken;
		RewardVideoControl.OnADFinished.OnAction += ends.Add;
	}

	public void Dispose()
	{
		GooglePlayManager.ActionScoreSubmited -= Taken;
		RewardVideoControl.OnADFinished.OnAction -= ends.Add;
	}

	/// <summary>
	/// Every submit result is recorded, whether it succeeded or not.
	/// </summary>
	void Taken(GP_LeaderboardResult result) { sent.Add(result.LeaderboardId); }

	static DCAchievementEntity Ach(string name) { return DCAchievementManager.Instance.GetAchieveEntityByName(name); }

	/// <summary>
	/// Signs in with no callback and runs 0.05 s, so the sign-in has finished before the test
	/// continues.
	/// </summary>
	static void SignIn() { SocialManager.Instance.SignToSocialAction(null); Engine.Run(0.05f); }

	static Text NewText(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go.AddComponent<Text>();
	}

	// A rank list as the scene holds it under the UIAnchor: name text, seven rows, loading mark, four tabs.
	static RankListUI NewRankList()
	{
		GameObject go = new GameObject("rankList");
		go.SetActive(false);
		// Needs an object tagged UIAnchor in the scene; without one, FindGameObjectWithTag returns
		// null and reading its transform throws.
		go.transform.SetParent(GameObject.FindGameObjectWithTag("UIAnchor").transform, false);
		RankListUI list = go.AddComponent<RankListUI>();
		list.rankNameText = NewText("name", go.transform);
		list.rankSlots = new RankSlotUI[7];
		for (int i = 0; i < 7; i++)
		{
			RankSlotUI slot = list.rankSlots[i] = new GameObject("slot").AddComponent<RankSlotUI>();
			slot.transform.SetParent(go.transform, false);
			slot.rankText = NewText("rank", slot.transform);
			slot.nameText = NewText("name", slot.transform);
			slot.scoreText = NewText("score", slot.transform);
			// The player mark is left unparented; Row reads only its own activeSelf.
			slot.playerMarkObj = new GameObject("mark");
		}
		list.loadingMark = new GameObject("loading");
		list.displayTab = new GameObject("tab").AddComponent<DCTab>();
		// Tab indices as the tests use them: 0 list, 1 empty, 2 signed out, 3 connecting.
		list.displayTab.tabs = new[] { new GameObject("list"), new GameObject("empty"), new GameObject("signedOut"), new GameObject("connecting") };
		list.switchAnim = go.AddComponent<Animator>();
		// Activated last, so the list's scripts first run with every field already set.
		go.SetActive(true);
		return list;
	}

	/// <summary>
	/// Returns -1 when no tab is active.
	/// </summary>
	static int Tab(RankListUI list) { return Array.FindIndex(list.displayTab.tabs, t => t.activeSelf); }

	static string Row(RankSlotUI slot)
	{
		// A shown slot reads as rank, name and score, with " *" on the player's own row, e.g. "4
		// Player 250.00m *". A hidden slot reads "-".
		return slot.gameObject.activeSelf ? slot.rankText.text + " " + slot.nameText.text + " " + slot.scoreText.text + (slot.playerMarkObj.activeSelf ? " *" : "") : "-";
	}

	static void Submit(string board, string player, long score)
	{
		GooglePlayManager gp = GooglePlayManager.Instance;
		string me = gp.player.name;
		// Posts the score under another name by renaming the local player for the call, then
		// restoring the name afterwards.
		gp.player.name = player;
		gp.SubmitScoreById(board, score);
		gp.player.name = me;
	}

	// The player's entry of today's board, as loaded from Play Games.
	static GPScore Mine(string board)
	{
		GooglePlayManager.Instance.LoadPlayerCenteredScores(board, GPBoardTimeSpan.TODAY, GPCollectionType.GLOBAL, 25);
		// One frame lets the loaded scores arrive before the player's entry is read.
		Engine.Frame();
		return GooglePlayManager.Instance.GetLeaderBoard(board).GetCurrentPlayerScore(GPBoardTimeSpan.TODAY, GPCollectionType.GLOBAL);
	}

	[Fact]
	public void ALocalAchievementCompletesWithAToast()
	{
		GameBoot.Boot();
		List<string> done = new List<string>();
		DCAchievementManager.Instance.OnAchieveComplete.OnAction += done.Add;

		Ach("gamePlay10times").Increase(1);
		// A second increase of an already complete achievement neither raises OnAchieveComplete
		// again nor adds a completion.
		Ach("gamePlay10times").Increase(1);

		Assert.Equal(new[] { "gamePlay10times" }, done);
		Assert.Equal(1, Ach("gamePlay10times").completeCount);
		Engine.Run(1f);
		ImgMsgText toast = ToasterMessage.Instance.displayAnchor.GetComponentInChildren<ImgMsgText>();
		Assert.Equal("Play 10 Games", toast.msgText.text);
		Assert.Equal("achieve", toast.img.sprite.name);
	}

	[Theory]
	[InlineData(false, 5, 8)] // goal 2 + 3 per completion
	[InlineData(true, 6, 18)] // goal 2 x 3 per completion
	public void GrowingGoalsRiseWithEachCompletion(bool pow, int second, int third)
	{
		GameBoot.Boot();
		GameObject go = new GameObject("grow");
		go.SetActive(false);
		DCAchievementOriginalData data = pow ? go.AddComponent<AchievePowOriginalData>() : go.AddComponent<AchieveMultyOriginalData>();
		if (data is AchievePowOriginalData p) p.powValue = 3; else ((AchieveMultyOriginalData)data).multiValue = 3;
		data.achieveName = "grow";
		data.achieveDesc = "reach {0}";
		data.isLocalAchieve = true;
		data.goalStep = 2;
		go.SetActive(true);
		// Reloading the list data picks up the object just created, so Ach("grow") finds it.
		DCAchievementManager.Instance.GetAchiveListData();
		DCAchievementEntity grow = Ach("grow");

		Assert.Equal("reach 2", data.GetAchieveDesc());
		grow.Increase(2);
		Assert.Equal("reach " + second, data.GetAchieveDesc());
		// The reset clears completion but keeps completeCount, so the goal stays at its raised
		// value of five or six.
		DCAchievementManager.Instance.ResetLocalAchievement();
		grow.Increase(second - 1);
		Assert.False(grow.isComplete);
		grow.Increase(1);
		Assert.Equal(2, grow.completeCount);
		// Traced: adding 3 each time gives goals 2, 5, 8; multiplying by 3 gives 2, 6, 18.
		Assert.Equal(third, data.GetGoalStep());
	}

	[Fact]
	public void OnlineAchievementsCountOnlyWhileSignedInAndReachPlayGames()
	{
		GameBoot.Boot();
		GooglePlayUI ui = new GameObject("googlePlay").AddComponent<GooglePlayUI>();
		Ach("arrive100m").Increase(1);
		// While signed out, the online achievement does not count and the achievement view logs
		// nothing.
		Assert.Equal(0, Ach("arrive100m").currentStep);
		Assert.Equal("", GameBoot.Logged(ui.ButtonAct_Achievement));

		SignIn();
		DCAchievementOriginalData step = DCAchievementOriginalData.dict["arrive200m"];
		// Made a step type that does not fire immediately, so its step waits locally until
		// FireAchievement sends it.
		step.isStepType = true;
		step.fireImmediatly = false;
		Ach("arrive100m").Increase(1);
		Ach("arrive200m").Increase(1);
		Assert.True(Ach("arrive100m").isComplete);
		Assert.Equal(1, Ach("arrive200m").currentStep);
		DCAchievementManager.Instance.FireAchievement(true);
		// After firing, the local step is back to 0 and the achievement is still incomplete, while
		// Play Games shows one step.
		Assert.Equal(0, Ach("arrive200m").currentStep);
		Assert.False(Ach("arrive200m").isComplete);
		// In the editor an online achievement does not complete, and it never reaches the Play
		// Games list.
		Application.isEditor = true;
		Ach("arrive300m").Increase(1);
		Assert.False(Ach("arrive300m").isComplete);

		string shown = GameBoot.Logged(ui.ButtonAct_Achievement);
		Assert.Contains("unlocked achievement_arrive100m", shown);
		Assert.Contains("achievement_arrive200m steps 1", shown);
		Assert.DoesNotContain("arrive300m", shown);
	}

	[Fact]
	public void HiddenAchievementsStopCountingAndAResetClearsTheLocalOnes()
	{
		GameBoot.Boot();
		SignIn();
		List<string> hidden = new List<string>();
		DCAchievementManager.Instance.OnAchieveHide.OnAction += hidden.Add;
		Ach("boost5Times").HideAchievement();
		Ach("arrive100m").HideAchievement();
		// Hidden boost5Times counts nothing, while getCoin500 completes, and so does arrive100m
		// even though it was hidden.
		Ach("boost5Times").Increase(1);
		Ach("getCoin500").Increase(1);
		Ach("arrive100m").Increase(1);

		// Only boost5Times raised OnAchieveHide; hiding arrive100m raised nothing.
		Assert.Equal(new[] { "boost5Times" }, hidden);
		Assert.Equal(0, Ach("boost5Times").currentStep);
		// The reset unhides and clears the local ones but keeps their completeCount; the online
		// arrive100m stays complete.
		DCAchievementManager.Instance.ResetLocalAchievement();
		Assert.False(Ach("boost5Times").isHidden);
		Assert.False(Ach("getCoin500").isComplete);
		Assert.Equal(1, Ach("getCoin500").completeCount);
		Assert.True(Ach("arrive100m").isComplete);
	}

	[Fact]
	public void TheRankListSignsInAndShowsThePlayersRow()
	{
		GameBoot.Boot();
		RankListUI list = NewRankList();
		// While signed out, the list opens on tab 2 and names the board chosen by rankDisplayType
		// 0.
		Assert.Equal(2, Tab(list));
		Assert.Equal("Adventure: Score", list.rankNameText.text);

		list.ButtonAct_Login();
		// The login button shows the connecting tab at once. One frame later the loading mark
		// shows and every row is hidden.
		Assert.Equal(3, Tab(list));
		Engine.Frame();
		Assert.True(list.loadingMark.activeSelf);
		Assert.All(list.rankSlots, s => Assert.False(s.gameObject.activeSelf));
		Engine.Run(1.5f);
		Assert.Equal("Google Play : Login", ToasterMessage.Instance.displayAnchor.GetComponentInChildren<MsgSimpleText>().msgText.text);
		Assert.False(list.loadingMark.activeSelf);
		Assert.Equal(0, Tab(list));
		// Once signed in, the list holds one row: the player at rank 1 with score 0.
		Assert.Equal(new[] { "1 Player 0 *", "-", "-", "-", "-", "-", "-" }, Array.ConvertAll(list.rankSlots, Row));
	}

	[Fact]
	public void TheRankListPlacesTheLocalScoreAmongTheBoardsEntries()
	{
		GameBoot.Boot();
		SignIn();
		SettingData.Instance.rankDisplayType = 1;
		RankListUI list = NewRankList();
		Assert.Equal(1, Tab(list));
		// With no entries on the distance board, the list shows tab 1, the empty tab.
		Engine.Run(0.1f);

		string[] names = { "A", "B", "Archer-With-A-Long-Name", "D", "E" };
		for (int i = 0; i < 5; i++) Submit("leaderboard_distance", names[i], 50000 - i * 10000);
		Submit("leaderboard_distance", "Player", 15000);
		Mine("leaderboard_distance");
		GameBoot.Data.userData.lastDistance = 250f;
		// lastDistance 250 is placed among the board's entries as 25000, between the 30000 entry
		// and D at 20000.
		list.Refresh();

		Assert.Equal(0, Tab(list));
		// Board scores are shown divided by 100 with two decimals (40000 as 400.00m), the long
		// name is cut to "Archer-With-A...", and A is not among the rows.
		Assert.Equal(new[] { "2 B 400.00m", "3 Archer-With-A... 300.00m", "4 Player 250.00m *", "5 D 200.00m", "6 E 100.00m", "-", "-" },
			Array.ConvertAll(list.rankSlots, Row));
		Assert.True(list.loadingMark.activeSelf);
		Engine.Run(0.1f);
		// After 0.1 s the local 250 m has been submitted as 25000, above the 15000 posted earlier.
		Assert.Equal(25000, Mine("leaderboard_distance").LongScore);
	}

	[Fact]
	public void TogglingTheRankTypeCyclesAndIsSaved()
	{
		string dir = GameBoot.Boot();
		RankListUI list = NewRankList();
		List<string> names = new List<string>();
		for (int i = 0; i < 4; i++)
		{
			// Each toggle moves to the next of four board types and wraps round after the last.
			list.ButtonAct_ToggleRankType();
			names.Add(list.rankNameText.text);
		}
		// After four toggles the type is back at 0. The animated toggle takes effect within 0.2 s
		// and moves it to 1, which is saved.
		list.ButtonAct_ToggleRankTypeAnim();
		Engine.Run(0.2f);

		Assert.Equal(new[] { "Adventure: Distance", "Running: Score", "Running: Distance", "Adventure: Score" }, names);
		// Booting again from the returned directory reloads the saved settings.
		GameBoot.Boot(dir);
		Assert.Equal(1, SettingData.Instance.rankDisplayType);
	}

	[Fact]
	public void LoggingOutTellsTheOtherRankLists()
	{
		GameBoot.Boot();
		SignIn();
		RankListUI list = NewRankList(), other = NewRankList();
		Engine.Run(0.1f);
		Assert.NotEqual(2, Tab(other));

		// While signed in, the login button logs out, and both lists switch to the signed-out tab.
		list.ButtonAct_Login();
		Assert.Equal(2, Tab(list));
		Assert.Equal(2, Tab(other));
		Engine.Run(1f);
		Assert.Equal("Google Play : Logout", ToasterMessage.Instance.displayAnchor.GetComponentInChildren<MsgSimpleText>().msgText.text);
	}

	[Theory]
	[InlineData(0, null)]
	[InlineData(1, "st")]
	[InlineData(2, "nd")]
	[InlineData(3, "rd")]
	[InlineData(4, "th")]
	public void TheSingleRankRowShowsTheOrdinal(int rank, string suffix)
	{
		RankSingleSlotUI slot = new GameObject("single").AddComponent<RankSingleSlotUI>();
		slot.rankText = NewText("rank", slot.transform);
		slot.InitWithPlayerScore("Player", rank, 10, "{0}", 1f);
		// Rank 0 shows "-"; other ranks get the suffix in a white, size-18 tag, e.g.
		// "2<color=white><size=18>nd</size></color>".
		Assert.Equal(rank == 0 ? "-" : rank + "<color=white><size=18>" + suffix + "</size></color>", slot.rankText.text);
	}

	static void Swipe(MonoBehaviour ui, float up, bool editor)
	{
		Application.isEditor = editor;
		// Starts the drag at y 360 and ends it 72 units higher per unit of up, e.g. up 2 ends at
		// 504; a negative up swipes down.
		foreach (float y in new[] { 360f, 360f + up * 72f })
		{
			// Application.isEditor picks the input: the mouse in the editor, a touch otherwise.
			if (editor) Input.SetMouse(new Vector3(640f, y), true);
			else Input.SetTouches(new Touch { position = new Vector2(640f, y) });
			ui.SendMessage(y == 360f ? "OnBeginDrag" : "OnEndDrag");
		}
	}

	[Fact]
	public void SelectingARankTypeRefreshesTheListAndAnUpwardSwipeCloses()
	{
		string dir = GameBoot.Boot();
		RankListUI list = NewRankList();
		SelectRankTypeUI select = new GameObject("selectRankType").AddComponent<SelectRankTypeUI>();
		// Selecting type 2 updates the open rank list and saves the choice.
		select.ButtonAct_Select(2);
		Assert.Equal("Running: Score", list.rankNameText.text);

		// A downward swipe leaves the selector open; an upward one closes it.
		Swipe(select, -2f, false);
		Assert.True(select.gameObject.activeSelf);
		Swipe(select, 2f, false);
		Assert.False(select.gameObject.activeSelf);
		GameBoot.Boot(dir);
		Assert.Equal(2, SettingData.Instance.rankDisplayType);
	}

	[Theory]
	[InlineData("rankFoldout", 2f, "rankFoldin")]
	[InlineData("rankFoldin", -2f, "rankFoldout")]
	public void ARankPanelFoldsOrUnfoldsOnASwipe(string name, float up, string opened)
	{
		GameBoot.Boot();
		GameObject panel = GameObjectProvider.Instance.StartupObject(name);
		// A swipe the wrong way leaves the panel shown; the right way hides it and shows the other
		// panel.
		Swipe(panel.GetComponent<RankFoldControl>(), -up, true);
		Assert.True(panel.activeSelf);
		Swipe(panel.GetComponent<RankFoldControl>(), up, true);
		Assert.False(panel.activeSelf);
		Assert.True(GameObject.Find(opened).activeInHierarchy);
	}

	[Theory]
	[InlineData(DCGameMode.Normal, 0)]
	[InlineData(DCGameMode.Running, 2)]
	public void AnEndedRunSendsItsScoreAndDistanceOnlyWhenSignedIn(DCGameMode mode, int board)
	{
		GameBoot.Boot();
		GooglePlayUI ui = new GameObject("googlePlay").AddComponent<GooglePlayUI>();
		GameData run = GameBoot.Data.gameData;
		run.gameMode = mode;
		GameBoot.Data.GameStart();
		run.Score = 120;
		run.Distance = 5.5f;
		// While signed out, GameEnd submits nothing and the leaderboard view logs nothing.
		GameBoot.Data.GameEnd();
		Engine.Frame();
		Assert.Empty(sent);
		Assert.Equal("", GameBoot.Logged(ui.ButtonAct_Leaderboard));

		SignIn();
		// The second GameEnd reuses the same run without a new GameStart. The score goes to board
		// and the distance to board + 1.
		GameBoot.Data.GameEnd();
		Engine.Frame();
		Assert.Equal(new[] { DCConst.GetLeaderID(board), DCConst.GetLeaderID(board + 1) }, sent);
		SettingData.Instance.rankDisplayType = board;
		Assert.Contains("1. Player 120", GameBoot.Logged(ui.ButtonAct_Leaderboard));
		SettingData.Instance.rankDisplayType = board + 1;
		// Distance 5.5 appears as 550, a hundred times the metres.
		Assert.Contains("1. Player 550", GameBoot.Logged(ui.ButtonAct_Leaderboard));
	}

	[Fact]
	public void UploadingSendsTodaysBestsToTheFourBoardsWhenSignedIn()
	{
		GameBoot.Boot();
		UserData user = GameBoot.Data.userData;
		user.bestScoreToday = 300;
		user.bestDistanceToday = 7f;
		user.bestRunningScoreToday = 200;
		user.bestRunningDistanceToday = 3f;
		GameBoot.Data.UploadScoreToSocial();
		Engine.Frame();
		Assert.Empty(sent);

		SignIn();
		// Today's four bests go out in the order score, distance, running score, running distance.
		// The 3 m running distance reads back as 300.
		GameBoot.Data.UploadScoreToSocial();
		Engine.Run(0.1f);
		Assert.Equal(new[] { "leaderboard_score", "leaderboard_distance", "leaderboard_running_score", "leaderboard_running_distance" }, sent);
		Assert.Equal(300, Mine("leaderboard_running_distance").LongScore);
	}

	static PMADManager Ad(string method, int args, Type result)
	{
		// Each parameter is an int of 1; storeResult takes the given type and is named "result".
		PMADManager action = new PMADManager { methodName = new FsmString { Value = method }, parameters = new FsmVar[args], storeResult = new FsmVar(result) };
		for (int i = 0; i < args; i++) action.parameters[i] = new FsmVar(typeof(int), 1);
		action.storeResult.variableName = "result";
		return action;
	}

	[Fact]
	public void TheFlowsAdActionPlaysARewardVideoToItsEnd()
	{
		GameBoot.Boot();
		AdColonySupportMgr second = new GameObject("secondAds").AddComponent<AdColonySupportMgr>();
		// One frame after a second AdColonySupportMgr is added, it has been destroyed; Unity's ==
		// treats a destroyed object as null.
		Engine.Frame();
		Assert.True(second == null);
		PMADManager ready = Ad("IsRewardVideoReady", 0, typeof(bool));
		ready.OnEnter();
		Assert.Equal(true, ready.storeResult.GetValue());
		Assert.True(ready.Finished);
		Ad("ShowRewardVideo", 0, typeof(bool)).OnEnter();
		// Showing the video sets adPause, and the ready check gives false while it plays.
		Assert.True(GameControl.adPause);
		ready.OnEnter();
		Assert.Equal(false, ready.storeResult.GetValue());
		RewardVideoControl.ShowVideo();
		Engine.Frame();
		// After the frame, ends holds false then true.
		Assert.Equal(new[] { false, true }, ends);
	}

	[Theory]
	[InlineData("IsRewardVideoReady", 0, typeof(bool), "")]
	[InlineData("Play", 0, typeof(bool), "Method Name is invalid: Play\n")]
	[InlineData("IsRewardVideoReady", 1, typeof(bool), "Parameter count does not match method.\nMethod has 0 parameters.\nYou specified 1 paramaters.")]
	[InlineData("IsRewardVideoReady", 0, typeof(int), "Store Result is of the wrong type.\nIt should be of type: System.Boolean")]
	[InlineData("ShowRewardVideo", 0, typeof(bool), "Method does not have return.\nSpecify 'none' in Store Result.")]
	public void TheAdActionsCheckFindsAWrongNameCountOrType(string method, int args, Type result, string error)
	{
		GameBoot.Boot();
		// ErrorCheck returns an empty string for a valid action and the listed message otherwise.
		Assert.Equal(error, Ad(method, args, result).ErrorCheck());
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, true)]
	[InlineData(RuntimePlatform.WindowsEditor, false)]
	public void PermissionsAreCheckedAndRequestedThroughThePlugIn(RuntimePlatform platform, bool grantedAfterRequest)
	{
		GameBoot.Boot();
		// Cleared so that grants from earlier tests do not carry over.
		PermissionPlugin.granted.Clear();
		Application.platform = platform;
		PermissionManager permissions = PermissionManager.Instance;
		List<string> answers = new List<string>();
		permissions.OnCheckPermissions.OnAction += b => answers.Add("check " + b);
		permissions.OnRequestPermissions.OnAction += b => answers.Add("request " + b);
		PermissionPlugin.AndroidPermission[] asked = { PermissionPlugin.AndroidPermission.GET_ACCOUNTS };

		permissions.CheckPermissions(asked);
		permissions.RequestPermissions(asked);
		// The request gets no answer in the same frame; only the check has answered.
		Assert.Equal(new[] { "check False" }, answers);
		Engine.Frame();
		permissions.CheckPermissions(asked);
		// After a frame, the request answers true on both platforms, but a later check finds the
		// permission granted only on Android.
		Assert.Equal(new[] { "check False", "request True", "check " + grantedAfterRequest }, answers);
	}
}
