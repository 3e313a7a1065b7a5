/*
 * Drives the booted game through its system screens: the back key routed by panel tags, exit and
 * in-game pause dialogs, nested pauses, local and cloud saves, the day change, the midnight
 * countdown, options, toasts, dialogues and small screens. Each test starts with GameBoot.Boot,
 * which returns the save directory. It advances time with Engine.Frame or Engine.Run and finds
 * what opened as named children of the UIAnchor object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SystemTests
{
	public class Panel : MonoBehaviour
	{
		public string got;
		void BackEvent() { got = "back"; }
		void ButtonActSelect(int n) { got = "select" + n; }
	}

	static GameObject Go(string name, Transform parent = null) { GameObject g = new GameObject(name); g.transform.SetParent(parent, false); return g; }
	static T Add<T>(Transform parent) where T : Component { return Go(typeof(T).Name, parent).AddComponent<T>(); }
	static DCTab Tabs(Transform parent, int n)
	{
		DCTab t = Add<DCTab>(parent);
		t.tabs = new GameObject[n];
		for (int i = 0; i < n; i++) t.tabs[i] = Go("tab" + i, t.transform);
		return t;
	}
	static int Shown(DCTab t) { return Array.FindIndex(t.tabs, g => g.activeSelf); }
	// Built as a scene places it: inactive while its fields are set.
	static T Scene<T>(Action<T> set, Transform parent = null) where T : Component
	{
		GameObject g = Go(typeof(T).Name, parent);
		// The object is deactivated first, so Awake and OnEnable wait until set has filled the
		// fields; activating it afterwards runs them with the fields in place.
		g.SetActive(false);
		T c = g.AddComponent<T>();
		set(c);
		g.SetActive(true);
		return c;
	}
	static Transform Anchor { get { return GameObject.FindGameObjectWithTag("UIAnchor").transform; } }
	/// <summary>
	/// Only direct children of the anchor are counted, so a second copy of a dialog shows up as 2.
	/// </summary>
	static int Count(string name) { int n = 0; foreach (Transform t in Anchor) if (t.name == name) n++; return n; }
	static void Key() { Input.PressKey(KeyCode.Escape); Engine.Frame(); Engine.Frame(); }
	static string Toast()
	{
		Transform d = ToasterMessage.Instance.displayAnchor;
		// The newest toast is the display anchor's last child; the result is null when none is
		// showing.
		return d.childCount == 0 ? null : d.GetChild(d.childCount - 1).GetComponentInChildren<Text>().text;
	}
	static List<string> Events { get { return GameControl.Instance.fsm.sentEvents; } }

	[Theory]
	[InlineData("UIDontBack", "back", "shown")]
	[InlineData("UIBackable", null, "shown")]
	[InlineData("UIOverlap", "select1", "hidden")]
	[InlineData("UIInstance", "select1", "gone")]
	public void BackKeyGoesToTheTopmostActiveTaggedPanel(string tag, string got, string state)
	{
		GameBoot.Boot();
		// Added after the boot UI, the panel is the anchor's last tagged active child; the
		// inactive UIDontBack object after it must be passed over.
		Panel p = Add<Panel>(Anchor);
		p.tag = tag;
		Go("off", Anchor).tag = "UIDontBack";
		Anchor.Find("off").gameObject.SetActive(false);

		Key();

		// UIDontBack gets BackEvent and stays shown. UIBackable gets nothing, and BACK goes to the
		// state machine. UIOverlap gets ButtonActSelect(1) and is hidden. UIInstance gets the same
		// and is destroyed, so p compares equal to null.
		Assert.Equal(got, p.got);
		Assert.Equal(state, p == null ? "gone" : p.gameObject.activeSelf ? "shown" : "hidden");
		Assert.Equal(tag == "UIBackable", Events.Contains("BACK"));
		Assert.Equal(0, Count("pause"));
	}

	[Fact]
	public void BackKeyOnTheTitleOpensOneExitDialogThatSavesAndQuits()
	{
		string dir = GameBoot.Boot();
		Key();
		// Asking again while the exit dialog is open still leaves only one, and the open dialog
		// holds the time scale at 0.
		GameControl.Instance.PopAppExitDialogue();
		Assert.Equal(1, Count("pause"));
		Assert.Equal(0f, Time.timeScale);

		Key();
		Assert.Equal(0, Count("pause"));
		Assert.Equal(1f, Time.timeScale);

		Key();
		// Choice 0 saves, toasts and starts the fade within 0.5 s, but quitting waits until the
		// further 0.6 s have passed.
		Anchor.Find("pause").SendMessage("ButtonActSelect", 0);
		Engine.Run(0.5f);
		Assert.True(File.Exists(Path.Combine(dir, "userData.json")));
		Assert.Equal("Saved, exiting the game.", Toast());
		Assert.True(Anchor.Find("transition/fade").gameObject.activeInHierarchy);
		Assert.False(Application.isQuitting);
		Engine.Run(0.6f);
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void InPlayBackKeyPauseButtonAndReturnFromBackgroundOpenTheInGameDialog()
	{
		string dir = GameBoot.Boot();
		// Network time is pointed at port 1 on loopback, where no server is started.
		NTPTime.Instance.timeUrl = "http://127.0.0.1:1/";
		Engine.Pause(true);
		Engine.Pause(false);
		Assert.Equal(0, Count("pause") + Count("pauseInGame"));

		// With the title hidden and the state PLAYING, back opens the in-game dialog instead of
		// the exit one, and back again closes it.
		Anchor.Find("TitleMenu").gameObject.SetActive(false);
		GameBoot.Data.gameData.GameState = GameState.PLAYING;
		Key();
		Assert.Equal(1, Count("pauseInGame"));
		Key();
		Assert.Equal(0, Count("pauseInGame"));

		// With adPause set, the first return from background is passed over; two more round trips
		// still leave a single in-game dialog.
		GameControl.adPause = true;
		Engine.Pause(true);
		Engine.Pause(false);
		Assert.Equal(0, Count("pauseInGame"));
		for (int i = 0; i < 2; i++) { Engine.Pause(true); Engine.Pause(false); }
		Assert.Equal(1, Count("pauseInGame"));
		Key();

		Scene<PauseMenuUI>(_ => { }).SendMessage("ButtonAct_PauseInGame");
		Anchor.Find("pauseInGame").SendMessage("ButtonActSelect", 0);
		Assert.Equal("EXITGAME", Events[^1]);
		Assert.True(File.Exists(Path.Combine(dir, "userData.json")));
	}

	[Theory]
	[InlineData(0, true, true)]
	[InlineData(2, false, true)]
	[InlineData(1, false, false)]
	public void DlgExitQuitsOrSavesThenQuits(int choice, bool atOnce, bool later)
	{
		string dir = GameBoot.Boot();
		// Choice 0 quits by the next frame without saving; 2 writes userData.json and quits within
		// 1.1 s; 1 neither saves nor quits.
		Scene<DlgExit>(_ => { }).ButtonActSelect(choice);
		Engine.Frame();
		Assert.Equal(atOnce, Application.isQuitting);
		Assert.Equal(choice == 2, File.Exists(Path.Combine(dir, "userData.json")));
		Engine.Run(1.1f);
		Assert.Equal(later, Application.isQuitting);
	}

	[Fact]
	public void PausesNestAndResumesRestoreTheTimeScale()
	{
		GameBoot.Boot();
		// Trace from 0.5: two pauses and one resume leave the scale at 0, and ForcedResume sets 1.
		// The two later resumes end at depth 0 and bring back 0.5, the scale held before the first
		// pause.
		Time.timeScale = 0.5f;
		GameControl.PauseGame();
		GameControl.PauseGame();
		GameControl.ResumeGame();
		Assert.Equal(0f, Time.timeScale);
		GameControl.ForcedResume();
		Assert.Equal(1f, Time.timeScale);
		GameControl.ResumeGame();
		GameControl.ResumeGame();
		Assert.Equal(0, GameControl.pauseDepth);
		Assert.Equal(0.5f, Time.timeScale);
		// A scale of 0 held before a pause comes back as 1 on resume, not as 0.
		Time.timeScale = 0f;
		GameControl.PauseGame();
		GameControl.ResumeGame();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ALocalSaveToastsAndTheNextStartReadsItBack()
	{
		string dir = GameBoot.Boot();
		Engine.Run(1f);
		GameBoot.Data.userData.bestScoreEver = 1234;
		GameBoot.Data.userData.SetFlag("tip01", 7);
		DlgSaveLocalAndCloud dlg = Scene<DlgSaveLocalAndCloud>(_ => { }, Anchor);
		// Local save hides the chooser within 0.3 s and shows a toast. A boot from a directory
		// holding only the copied file brings back the score and the tip flag.
		dlg.ButtonAct_LocalSave();
		Engine.Run(0.3f);
		Assert.False(dlg.gameObject.activeSelf);
		Assert.Equal("Saved.", Toast());

		string next = dir + "-next";
		Directory.CreateDirectory(next);
		File.Copy(Path.Combine(dir, "userData.json"), Path.Combine(next, "userData.json"));
		GameBoot.Boot(next);
		Assert.Equal(1234, (long)GameBoot.Data.userData.bestScoreEver);
		Assert.Equal(7, GameBoot.Data.userData.GetFlag("tip01"));
	}

	[Fact]
	public void ACloudSaveAsksFirstAndLoadsBackThroughTheLoadDialog()
	{
		GameBoot.Boot();
		Engine.Run(1f);
		DlgSaveLocalAndCloud chooser = Scene<DlgSaveLocalAndCloud>(_ => { }, Anchor);
		// Cloud save opens no confirmation before signing in. After SignToSocialAction and one
		// frame, it hides the chooser and opens the dlg dialogue.
		chooser.ButtonAct_CloudSave();
		Assert.Equal(0, Count("dlg"));
		SocialManager.Instance.SignToSocialAction(null);
		Engine.Frame();
		chooser.ButtonAct_CloudSave();
		Engine.Frame();
		Assert.False(chooser.gameObject.activeSelf);
		Dialogue dlg = Anchor.Find("dlg").GetComponent<Dialogue>();
		Assert.Equal(new[] { "Cloud Save", "Save your progress to the cloud?", "Save", "Cancel" },
			new[] { dlg.titleText.text, dlg.messageText.text, dlg.yesText.text, dlg.noText.text });
		// The score changes after the dialogue opens, so the 77 read back later is the value at
		// the moment Save was chosen.
		GameBoot.Data.userData.bestScoreEver = 77;
		dlg.ButtonActSelect(0);
		Engine.Frame();
		Assert.Equal("Saved.", Toast());

		// Loading shows load tab 0 first, then tab 1 with a 1280-wide screenshot a frame later.
		// Choice 0 restores 77, makes the loaded data the file manager's userData body, and sends
		// GB_LOAD.
		GameBoot.Data.userData.bestScoreEver = 5;
		SaveGameManager.Instance.LoadSnapshot();
		DialogueLoad load = Anchor.Find("dlgLoad").GetComponent<DialogueLoad>();
		Assert.Equal(0, Shown(load.screenLoadTab));
		Engine.Frame();
		Assert.Equal(1, Shown(load.screenLoadTab));
		Assert.Equal(1280f, load.screenshot.sprite.rect.width);
		load.ButtonActSelect(0);
		Assert.Equal(77, (long)GameBoot.Data.userData.bestScoreEver);
		Assert.Same(GameBoot.Data.userData, DCFileManager.getFileData("userData").FileBody);
		Assert.Equal("GB_LOAD", Events[^1]);
	}

	[Fact]
	public void ACloudSaveOfANewerVersionIsRefused()
	{
		GameBoot.Boot();
		AndroidDialog.dialogs.Clear();
		SocialManager.Instance.SignToSocialAction(null);
		Engine.Frame();
		// The snapshot is saved with version 1. Loading it sets no screenshot and raises a Version
		// Error dialog, and answering NO quits.
		GameBoot.Data.userData.version = 1;
		SaveGameManager.Instance.ActionNewGameSaveRequest(null);
		Engine.Frame();
		SaveGameManager.Instance.LoadSnapshot();
		Engine.Frame();
		Assert.Null(Anchor.Find("dlgLoad").GetComponent<DialogueLoad>().screenshot.sprite);
		Assert.Equal("Version Error", AndroidDialog.dialogs[0].title);
		AndroidDialog.dialogs[0].Answer(AndroidDialogResult.NO);
		Assert.True(Application.isQuitting);
	}

	/// <summary>
	/// Local time shifted by the game's PDT offset; its Date, as an OLE automation date, is what
	/// lastAttendanceDatePDT is compared with.
	/// </summary>
	static DateTime PdtNow { get { return DateTime.Now - GameBoot.Data.timeDiffToPDT; } }

	[Fact]
	public void OfflineANewDayResetsTheDailiesAfterFiveSeconds()
	{
		GameBoot.Boot();
		// With network time not ready, the reset waits five seconds. Today's best is still 100 at
		// 4.9 s and 0 at 5.1 s, when the rank flags and the attendance date are also reset.
		NTPTime.Instance.isReady = false;
		UserData u = GameBoot.Data.userData;
		u.lastAttendanceDatePDT = PdtNow.Date.AddDays(-1).ToOADate();
		u.bestScoreToday = 100;
		RankListUI.alreadyLoaded = new[] { 1, 1, 1, 1, 1 };
		GameBoot.Data.CheckPDTDayPass();
		Engine.Run(4.9f);
		Assert.Equal(100, (long)u.bestScoreToday);
		Engine.Run(0.2f);
		Assert.Equal(0, (long)u.bestScoreToday);
		Assert.Equal(new int[5], RankListUI.alreadyLoaded);
		Assert.Equal(PdtNow.Date.ToOADate(), u.lastAttendanceDatePDT);
	}

	[Fact]
	public void NetworkTimeDecidesTheDay()
	{
		GameBoot.Boot();
		UserData u = GameBoot.Data.userData;
		u.lastAttendanceDatePDT = PdtNow.Date.ToOADate();
		u.bestScoreToday = 100;
		DateTime server = DateTime.UtcNow.AddDays(2);
		// Port 0 asks the system for a free port, which is released before the HttpListener claims
		// it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		HttpListener http = new HttpListener();
		http.Prefixes.Add(url);
		http.Start();
		try
		{
			// The one request is answered with an RFC 1123 Date header two days ahead of UTC now.
			http.GetContextAsync().ContinueWith(c => { c.Result.Response.Headers["Date"] = server.ToString("r"); c.Result.Response.Close(); });
			NTPTime.Instance.timeUrl = url;
			// One frame is enough: network time becomes ready, and the jump resets today's best
			// and stores the server's day at UTC-7. So 03:00 UTC counts as the day before.
			GameBoot.Data.UpdateDiffToPDTTime();
			Engine.Frame();
		}
		finally { http.Stop(); }
		Assert.True(NTPTime.Instance.isReady);
		Assert.Equal(0, (long)u.bestScoreToday);
		Assert.Equal(server.AddHours(-7).Date.ToOADate(), u.lastAttendanceDatePDT);
	}

	[Fact]
	public void LeftTimeCountsDownToTheNextPdtMidnight()
	{
		GameBoot.Boot();
		// With 5000.5 s to the next PDT midnight, the text drops the fraction to 1:23:20, and the
		// gauge shows the elapsed share, 81400/86400.
		GameBoot.Data.timeDiffToPDT = DateTime.Now - DateTime.Today.AddDays(1).AddSeconds(-5000.5);
		LeftTimeToPDTUI ui = Scene<LeftTimeToPDTUI>(l => { l.leftTimeText = Add<Text>(l.transform); l.leftTimeGauge = Go("gauge", l.transform).transform; l.updateInterval = 1; });
		Assert.Equal("-", ui.leftTimeText.text);
		Engine.Frame();
		Assert.Equal("1:23:20", ui.leftTimeText.text);
		Assert.Equal(81400f / 86400f, ui.leftTimeGauge.localScale.x, 3);
		// With updateInterval 1, the text waits a full second: it is unchanged after 0.5 s and
		// shows 01:40 for 100.5 s left.
		GameBoot.Data.timeDiffToPDT = DateTime.Now - DateTime.Today.AddDays(1).AddSeconds(-100.5);
		Engine.Run(0.5f);
		Assert.Equal("1:23:20", ui.leftTimeText.text);
		Engine.Run(0.6f);
		Assert.Equal("01:40", ui.leftTimeText.text);
		// 5039.991 s left shows 1:23:59, not 1:24:00, so fractions are cut off rather than
		// rounded.
		GameBoot.Data.timeDiffToPDT = DateTime.Now - DateTime.Today.AddDays(1).AddSeconds(-5039.991);
		Engine.Run(1.1f);
		Assert.Equal("1:23:59", ui.leftTimeText.text);
		// Without the data the countdown waits.
		DataClass data = GameBoot.Data;
		DataClass.Instance = null;
		string logged = GameBoot.Logged(() => Engine.Run(1.1f));
		// The data is put back before asserting, so a failing assert doesn't leave it missing for
		// later code.
		DataClass.Instance = data;
		Assert.Equal("", logged);
	}

	[Fact]
	public void OptionsSwitchLanguageEffectsAndMusicAndTheNextStartKeepsThem()
	{
		string dir = GameBoot.Boot();
		OptionUI o = Scene<OptionUI>(x =>
		{
			x.langaugeNameText = Add<Text>(x.transform);
			x.soundStateTab = Tabs(x.transform, 2);
			x.musicStateTab = Tabs(x.transform, 2);
			x.lanOption = Go("lan", x.transform);
			x.lanOption.SetActive(false);
		});
		Assert.True(o.lanOption.activeSelf);
		Assert.Equal("English", o.langaugeNameText.text);
		string changed = null;
		SettingData.Instance.OnSettingChange.OnAction += c => changed = c;
		// After one press each, English becomes Korean and Localization follows, OnSettingChange
		// reports effect, and both sound tabs move to index 1.
		o.ButtonAct_Langugage();
		o.ButtonAct_Effect();
		o.ButtonAct_Music();
		Assert.Equal("한국어", o.langaugeNameText.text);
		Assert.Equal("저장", Localization.Get("save"));
		Assert.Equal("effect", changed);
		Assert.Equal(new[] { 1, 1 }, new[] { Shown(o.soundStateTab), Shown(o.musicStateTab) });
		Engine.Run(0.1f);
		Assert.Equal(0f, GameObject.Find("MusicManager").GetComponent<AudioSource>().volume);
		o.gameObject.SetActive(false);

		string next = dir + "-next";
		Directory.CreateDirectory(next);
		File.Copy(Path.Combine(dir, "setting.json"), Path.Combine(next, "setting.json"));
		// A boot reading only the copied setting.json keeps both volumes at 0 and Korean; a plain
		// boot afterwards is English again.
		GameBoot.Boot(next);
		Assert.Equal(new[] { 0f, 0f }, new[] { SettingData.Instance.effectVolume, SettingData.Instance.musicVolume });
		Assert.Equal("저장", Localization.Get("save"));
		GameBoot.Boot();
		Assert.Equal("Save", Localization.Get("save"));
	}

	[Fact]
	public void TheToasterKeepsAtMostFourAndShowsOneASecond()
	{
		GameBoot.Boot();
		Engine.Run(1f);
		// m1 shows at once and m2 to m6 queue. With room for four, m2 is dropped; then one shows
		// each second, sampled half-way: m3, m4, m5, m6.
		for (int i = 1; i <= 6; i++) ToasterMessage.Instance.SetSimpleMessage("m" + i);
		List<string> seen = new List<string> { Toast() };
		Engine.Run(0.5f);
		for (int i = 0; i < 4; i++) { Engine.Run(1f); seen.Add(Toast()); }
		Assert.Equal(new[] { "m1", "m3", "m4", "m5", "m6" }, seen);
		Engine.Run(2f);
		Assert.Null(Toast());
	}

	[Fact]
	public void DelayedMessagesWaitInGameOrRealTime()
	{
		GameBoot.Boot();
		Engine.Run(1f);
		Sprite gem = SpriteProvider.Instance.GetSprite("gem");
		GameControl.PauseGame();
		ToasterMessage.Instance.SetSimpleMessage("game", 1f);
		ToasterMessage.Instance.SetSimpleMessage("real", 1f, true);
		ToasterMessage.Instance.SetImageMessage(gem, "img", 1f, true);
		// While paused, only the real-time messages count down. real shows at 1.1 s and the image
		// one second later; game shows only 1.1 s after the resume.
		Engine.Run(0.9f);
		Assert.Null(Toast());
		Engine.Run(0.2f);
		Assert.Equal("real", Toast());
		Engine.Run(1f);
		Assert.Equal("img", Toast());
		Assert.Same(gem, ToasterMessage.Instance.displayAnchor.GetComponentInChildren<ImgMsgText>().img.sprite);
		Engine.Run(2f);
		Assert.Null(Toast());
		GameControl.ResumeGame();
		Engine.Run(1.1f);
		Assert.Equal("game", Toast());
	}

	[Fact]
	public void ADialogueHasOneOrTwoButtonsAndClosesByItselfAfterFiveSeconds()
	{
		GameBoot.Boot();
		List<int> got = new List<int>();
		Dialogue one = PrefabProvider.Instance.InstancePrefab("dlg").GetComponent<Dialogue>();
		// An empty no label hides the no button, and a null sprite hides the icon. The last
		// argument makes the dialogue report 1 after 5 s and destroy itself.
		one.Init("t", null, "m", "ok", "", got.Add, true);
		Assert.Equal(new[] { true, false, false, true }, new[] { one.yesBtn.activeSelf, one.noBtn.activeSelf, one.iconImage.gameObject.activeSelf, one.autoText.transform.parent.gameObject.activeSelf });
		Engine.Run(4.9f);
		Assert.Empty(got);
		Engine.Run(0.2f);
		Assert.Equal(new[] { 1 }, got);
		Assert.True(one == null);

		Dialogue two = PrefabProvider.Instance.InstancePrefab("dlg").GetComponent<Dialogue>();
		// Without that flag nothing closes by itself: choosing 0 reports 0 once, and six more
		// seconds add nothing.
		two.Init("t", SpriteProvider.Instance.GetSprite("gem"), "m", "yes", "no", got.Add);
		Assert.True(two.noBtn.activeSelf && two.iconImage.gameObject.activeSelf);
		Assert.False(two.autoText.transform.parent.gameObject.activeSelf);
		two.ButtonActSelect(0);
		Engine.Run(6f);
		Assert.Equal(new[] { 1, 0 }, got);
	}

	[Fact]
	public void LevelUpCoverAndTipScreens()
	{
		GameBoot.Boot();
		MsgTownLvUp lv = Scene<MsgTownLvUp>(m => { m.nameTab = Tabs(m.transform, 3); m.imageTab = Tabs(m.transform, 3); m.levelupText = Add<Text>(m.transform); });
		// Init(1, 2) shows tab 1 in both tab sets and the text Lv3, one above the second argument.
		lv.Init(1, 2);
		Assert.Equal(new[] { 1, 1 }, new[] { Shown(lv.nameTab), Shown(lv.imageTab) });
		Assert.Equal("Lv3", lv.levelupText.text);

		CoverForDelay[] covers = { Scene<CoverForDelay>(c => c.msgText = Add<Text>(c.transform)), Scene<CoverForDelay>(c => c.msgText = Add<Text>(c.transform)) };
		covers[0].Init("wait");
		Assert.Equal("wait", covers[0].msgText.text);
		// DestroyCover removes both covers, not only the one given text, once a frame has passed.
		CoverForDelay.DestroyCover();
		Engine.Frame();
		Assert.True(covers[0] == null && covers[1] == null);

		GameObject tip = Scene<TipUI>(_ => { }).gameObject;
		Assert.True(tip.activeSelf);
		// A TipUI stays up the first time it is enabled; enabling it again hides it at once.
		tip.SetActive(false);
		tip.SetActive(true);
		Assert.False(tip.activeSelf);
	}

	[Fact]
	public void HelpPagesWrapBothWays()
	{
		GameBoot.Boot();
		HelpPage h = Scene<HelpPage>(p => { p.pageAnim = p.gameObject.AddComponent<Animator>(); p.pageTab = Tabs(p.transform, 3); p.pageText = Add<Text>(p.transform); });
		// Page 0 shows 1/3. Prev wraps to 3/3, and two Nexts wrap through page 0 to 2/3. The
		// number counts from 1, in yellow over the total.
		List<string> seen = new List<string> { Shown(h.pageTab) + h.pageText.text };
		h.ButtonAct_Prev();
		seen.Add(Shown(h.pageTab) + h.pageText.text);
		h.ButtonAct_Next();
		h.ButtonAct_Next();
		seen.Add(Shown(h.pageTab) + h.pageText.text);
		Assert.Equal(new[] { "0<color=yellow>1</color><size=26>/3</size>", "2<color=yellow>3</color><size=26>/3</size>", "1<color=yellow>2</color><size=26>/3</size>" }, seen);
		Assert.True(h.pageAnim.GetCurrentAnimatorStateInfo(0).IsName("pop"));
	}
}
