using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The field: the archer's shots, the in-game shop and actions, targets, coins and backgrounds.
/// </summary>
public class FieldTests
{
	/// <summary>
	/// Read through DataClass.Instance on every use, so nothing from an earlier boot is held here.
	/// </summary>
	static GameData gd { get { return GameBoot.Data.gameData; } }

	/// <summary>The title's button and the FSM's run start; the archer's start flourish takes 0.5 s.</summary>
	static void StartRun(string game = "GAME_NORMAL", bool enter = true)
	{
		GameBoot.Boot();
		GameObject.Find("SelectGameUI").SendMessage("ButtonAct_StartGame", game);
		GameBoot.Data.GameStart();
		if (enter) GameControl.Instance.PlayerEnterGame();
		// 0.6 s leaves 0.1 s of margin after the archer's 0.5 s start flourish.
		Engine.Run(0.6f);
	}

	/// <summary>World point to screen pixels for the start's camera (at the origin, 1280x720, size 5).</summary>
	static Vector3 Pos(float x, float y) { return new Vector3(640 + x * 72, 360 + y * 72, 0); }

	/// <summary>
	/// Holds the press for two frames and releases on a third. Tap(8, 2) presses pixel (1216, 504):
	/// 720 pixels over a camera 2 x 5 units high gives 72 pixels per unit, measured from the centre
	/// (640, 360).
	/// </summary>
	static void Tap(float x, float y, bool editor = false)
	{
		// The flag is left set after the tap, and Press reads it to choose between mouse and touch
		// input.
		Application.isEditor = editor;
		Press(x, y, true);
		Engine.Frame();
		Engine.Frame();
		Press(x, y, false);
		Engine.Frame();
	}

	static void Press(float x, float y, bool down)
	{
		// The touch path sends a single touch that is Began on the press and Ended on the release.
		if (Application.isEditor) Input.SetMouse(Pos(x, y), down);
		else Input.SetTouches(new Touch { position = Pos(x, y), phase = down ? TouchPhase.Began : TouchPhase.Ended });
	}

	static ArrowControl[] Arrows() { return Object.FindObjectsOfType<ArrowControl>(); }
	static HpProperty[] Targets() { return Object.FindObjectsOfType<HpProperty>(); }

	/// <summary>A scene object: its references are wired (three of each array) before it wakes.</summary>
	static T Scene<T>(Action<T> set = null) where T : MonoBehaviour { return (T)Scene(typeof(T), c => set?.Invoke((T)c)); }

	static Component Scene(Type type, Action<Component> set)
	{
		GameObject go = new GameObject(type.Name);
		// While the object is inactive the component does not wake, so Wire and the test's setter
		// run before its start-up code.
		go.SetActive(false);
		Component c = go.AddComponent(type);
		Wire(c);
		set(c);
		go.SetActive(true);
		return c;
	}

	static void Wire(object c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			object v = f.GetValue(c);
			// Skips fields that are neither a GameObject nor a Component, and fields that already
			// hold a value, unless that value is an empty array.
			if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t) || v != null && !(v is Array { Length: 0 })) continue;
			Func<object> make = () =>
			{
				GameObject go = new GameObject(f.Name);
				// A Transform field gets the new object's own transform, since a Transform cannot
				// be added as a component. A GameObject field gets the object itself.
				object part = t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : go.AddComponent(t);
				// Only DCTab parts are wired in turn, which is how fields such as
				// activeMarkTab.tabs get three objects of their own.
				if (part is DCTab) Wire(part);
				return part;
			};
			// Array fields get three new parts and single fields get one. For example,
			// fillGaugeImage ends up with the three Images checked in the shop test.
			Array parts = Array.CreateInstance(t, f.FieldType.IsArray ? 3 : 1);
			for (int i = 0; i < parts.Length; i++) parts.SetValue(make(), i);
			f.SetValue(c, f.FieldType.IsArray ? parts : parts.GetValue(0));
		}
	}

	/// <summary>A target prefab with hp, as the field scene keeps it.</summary>
	static GameObject TargetPrefab(int hp = 1)
	{
		GameObject holder = new GameObject("prefabs");
		// The holder is inactive, so the prefab under it is not active in the hierarchy, yet its
		// own active flag stays on.
		holder.SetActive(false);
		HpProperty target = new GameObject("target").AddComponent<HpProperty>();
		target.hp = hp;
		target.transform.SetParent(holder.transform);
		return target.gameObject;
	}

	static HpProperty PlaceTarget(float x, float y, int hp = 1)
	{
		// Spawned through the pool with no parent, so the target sits in world space at (x, y).
		return PoolManagerUtility.Spawn("", TargetPrefab(hp), new Vector3(x, y, 0), Quaternion.identity, null).GetComponent<HpProperty>();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ATapFiresFromTheArcherTowardIt(bool editor)
	{
		StartRun();
		Tap(8, 2, editor);

		ArrowControl arrow = Assert.Single(Arrows());
		// The arrow is a clone of the prefab named "arrow", which is why its name has the Clone
		// suffix.
		Assert.Equal("arrow(Clone)", arrow.name);
		// From 2 above the archer, straight at the tap, power 5 x 8.2 clamped to 30.
		Vector2 v = arrow.GetComponent<Rigidbody2D>().velocity;
		Assert.Equal(30f, v.x, 3);
		Assert.InRange(v.y, -0.2f, 0f);
		Assert.Equal(1, gd.ShotCount);
	}

	[Fact]
	public void FastTapsShrinkTheHitArea()
	{
		StartRun();
		FieldInfo size = typeof(ArrowControl).GetField("hitAreaSize", BindingFlags.NonPublic | BindingFlags.Instance);
		Tap(8, 2);
		Tap(8, 2);
		// Sorted by size, so index 1 is the first shot, still at full size, and index 0 is the
		// second shot, at about 0.511.
		float[] sizes = Arrows().Select(a => (float)size.GetValue(a)).OrderBy(s => s).ToArray();
		// The second gap of 0.05 s moves the smoothed interval 30% of the way from 1: 0.715^2.
		Assert.Equal(1f, sizes[1]);
		Assert.InRange(sizes[0], 0.5f, 0.52f);
	}

	[Theory]
	[InlineData(1, "arrow-power(Clone)", 1)]
	[InlineData(2, "arrow-spread(Clone)", 9)]
	[InlineData(3, "arrow-bomb(Clone)", 1)]
	public void ASpecialArrowFiresOnceThenNormal(int type, string name, int count)
	{
		StartRun();
		gd.SelectedArrowType = type;
		Tap(8, 2);
		// The spread arrow puts nine arrows on the field from one shot. The power and bomb arrows
		// each put one.
		Assert.Equal(count, Arrows().Count(a => a.name == name));
		// Firing once resets the choice to 0, so the next tap shoots the plain arrow.
		Assert.Equal(0, gd.SelectedArrowType);
		Tap(8, 2);
		Assert.Single(Arrows(), a => a.name == "arrow(Clone)");
	}

	[Fact]
	public void InRunningEachShotSpendsAnArrow()
	{
		StartRun("GAME_RUNNING");
		Assert.Equal(3, gd.RemainArrow);
		Tap(8, 2);
		// Running launches 1.5 times harder.
		Assert.Equal(45f, Arrows()[0].GetComponent<Rigidbody2D>().velocity.x, 3);
		Tap(8, 2);
		Tap(8, 2);
		Assert.Equal(0, gd.RemainArrow);
		// A fourth tap with no arrows left fires nothing and is not counted as a shot.
		Tap(8, 2);
		Assert.Equal(3, Arrows().Length);
		Assert.Equal(3, gd.ShotCount);
	}

	[Theory]
	[InlineData("notEntered")]
	[InlineData("dead")]
	[InlineData("cutscene")]
	public void NoShotBeforeEntryWhileDeadOrInTheCutScene(string state)
	{
		// The "notEntered" case skips PlayerEnterGame, so the archer never enters the run.
		StartRun(enter: state != "notEntered");
		if (state == "dead") gd.HeartNum = 0;
		if (state == "cutscene")
		{
			// Setting both the saved last distance and the run's distance to 5 is the cut-scene
			// case. The test expects it to block taps for less than 0.5 s.
			GameBoot.Data.userData.lastDistance = 5f;
			gd.Distance = 5f;
		}
		Tap(8, 2);
		Assert.Empty(Arrows());
		if (state != "cutscene") return;
		Engine.Run(0.5f);
		Tap(8, 2);
		Assert.Single(Arrows());
	}

	[Fact]
	public void TheArrowShopChargesRefundsAndSwitches()
	{
		StartRun();
		InGameAction shop = Scene<InGameAction>();
		gd.CoinNum = 200;
		shop.ButtonAct_PowArrow(1);
		Assert.Equal((150, 1), (gd.CoinNum, gd.SelectedArrowType));
		Assert.True(shop.activeMarkTab.tabs[0].activeSelf);
		// Pressing the selected arrow again refunds its 50 coins and clears the choice.
		shop.ButtonAct_PowArrow(1);
		Assert.Equal((200, 0), (gd.CoinNum, gd.SelectedArrowType));
		shop.ButtonAct_PowArrow(1);
		// Switching from the power arrow to the bomb charges 100 more without refunding the 50, so
		// 150 coins become 50.
		shop.ButtonAct_PowArrow(3);
		Assert.Equal((50, 3), (gd.CoinNum, gd.SelectedArrowType));
		Assert.True(shop.activeMarkTab.tabs[2].activeSelf);
		// 50 coins cover the power arrow only; the chosen one shows full.
		Assert.Equal(new[] { 0f, 0.5f, 0f }, shop.fillGaugeImage.Select(i => i.fillAmount));
		Assert.Equal(new[] { true, false, true }, shop.activeMark.Select(m => m.activeSelf));

		// Too few coins: nothing changes. The shot spends the bomb arrow.
		shop.ButtonAct_PowArrow(2);
		Assert.Equal((50, 3), (gd.CoinNum, gd.SelectedArrowType));
		Tap(8, 2);
		Assert.Equal(50, gd.CoinNum);
		// Spending the bomb clears only its own mark. The power arrow's mark stays on.
		Assert.Equal(new[] { true, false, false }, shop.activeMark.Select(m => m.activeSelf));
		Assert.False(shop.activeMarkTab.tabs[2].activeSelf);
	}

	[Theory]
	[InlineData(1, 100, 0)]
	[InlineData(2, 150, 45)]
	[InlineData(3, 200, 0)]
	public void ARunningActionIsPaidOnceAndClearsAroundTheArcher(int type, int cost, int arrows)
	{
		StartRun("GAME_RUNNING");
		InGameActionRunning actions = Scene<InGameActionRunning>();
		HpProperty near = PlaceTarget(2, 0), far = PlaceTarget(30, 0);
		gd.CoinNum = 400;
		actions.ButtonAct_PowArrow(type);
		// A second press during the cool time is not charged, so 400 drops by a single cost.
		actions.ButtonAct_PowArrow(type);
		Assert.Equal(400 - cost, gd.CoinNum);
		Assert.True(actions.activeMarkTab.tabs[type - 1].activeSelf);

		// 1.1 s runs past the cool time. Only the target 2 away from the archer is cleared, for 10
		// points; the one at 30 stays.
		Engine.Run(1.1f);
		Assert.False(near.gameObject.activeSelf);
		Assert.True(far.gameObject.activeSelf);
		Assert.Equal(10, gd.Score);
		// Only action 2 leaves arrows on the field, 45 of them.
		Assert.Equal(arrows, Arrows().Length);
		// The cool time is over: the mark is cleared and the next press is paid.
		Assert.False(actions.activeMarkTab.tabs[type - 1].activeSelf);
		actions.ButtonAct_PowArrow(type);
		Assert.Equal(400 - 2 * cost, gd.CoinNum);
	}

	[Theory]
	[InlineData(1, 3, 3)]
	[InlineData(0, 5, 1)]
	public void ASplashHitsEachTargetOnceASweep(int damage, int hp, int sweepsToKill)
	{
		StartRun();
		HpProperty target = PlaceTarget(4, 0, hp);
		// Radius 5/3 growing to 5 in 10 ticks (one a frame, 11 a sweep), swept 5 times; 0 damage kills.
		GameControl.Instance.ForceDestroyTarget(5f, 0.1f, 5, damage);
		// With damage 1 on hp 3, three sweeps are needed. 2 x 11/60 + 0.1, about 0.467 s, is
		// before the third sweep ends at 0.55 s, and 0.1 s more passes it. With damage 0 on hp 5,
		// 0.1 s is before the first sweep ends at about 0.183 s.
		Engine.Run((sweepsToKill - 1) * 11 / 60f + 0.1f);
		Assert.True(target.gameObject.activeSelf);
		Engine.Run(0.1f);
		Assert.False(target.gameObject.activeSelf);
		Assert.Equal(10, gd.Score);
		// Without the archer there is nothing to centre a splash on.
		int splashes = Object.FindObjectsOfType<SplashEffectControl>().Length;
		Object.DestroyImmediate(GameObject.FindGameObjectWithTag("CharAnchor"));
		GameControl.Instance.ForceDestroyTarget(5f, 0.1f, 5, damage);
		// Both overloads are tried. The count of splash effects must not change from before the
		// archer's anchor was destroyed.
		GameControl.Instance.ForceDestroyTarget(5f, 0.1f, null, 5, damage);
		Assert.Equal(splashes, Object.FindObjectsOfType<SplashEffectControl>().Length);
	}

	[Fact]
	public void GeneratorsBringTargetsThatAnArrowKillsForScore()
	{
		StartRun();
		GameObject prefab = TargetPrefab();
		Transform field = new GameObject("field").transform;
		Scene<TargetGenerate>(g => { g.targetPrefabs = new[] { prefab }; g.targetAnchor = field; g.transform.position = new Vector3(5, 2, 0); });
		Scene<TargetGenerateStep>(g => { g.targetPrefabs = new[] { prefab }; g.targetAnchor = field; g.transform.position = new Vector3(9, 2, 0); });
		Scene<TargetGenerateStepPos>(g => { g.targetPrefabs = new[] { prefab }; g.targetAnchor = field; g.positions = new[] { 5f, 30f }; });
		// Before TargetGenStart, none of the three generators brings a target, even after 2.1 s.
		Engine.Run(2.1f);
		Assert.Empty(Targets());

		GameControl.Instance.TargetGenStart();
		Engine.Frame();
		// The placed one: 5 m ahead is 10 along the field.
		Assert.Equal(new Vector3(10, 0, 0), Assert.Single(Targets()).transform.position);
		gd.Distance = 5f;
		Engine.Run(2f);
		// At 5 m, the generators at x 5 and 9 have each brought one target. The position at 30 m
		// is not reached.
		Assert.Equal(new[] { 5f, 9f, 10f }, Targets().Select(t => t.transform.position.x).OrderBy(x => x));
		Assert.All(Targets(), t => Assert.Same(field, t.transform.parent));

		// The tap at (5, 2) kills the target at x 5, leaving two, and scores 10.
		Tap(5, 2);
		Engine.Run(0.3f);
		Assert.Equal(2, Targets().Length);
		Assert.Equal(10, gd.Score);
	}

	[Theory]
	[InlineData("dontMove")]
	[InlineData("dead")]
	[InlineData("over")]
	public void NoTargetWhileHeldDeadOrAfterTheRun(string state)
	{
		StartRun();
		Scene<TargetGenerate>(g => { g.targetPrefabs = new[] { TargetPrefab() }; g.transform.position = new Vector3(5, 2, 0); });
		GameControl.Instance.TargetGenStart();
		if (state == "dontMove") gd.dontMove = true;
		if (state == "dead") gd.HeartNum = 0;
		// READY stands for the run being over. The third case expects generation to stay stopped
		// after the state returns to PLAYING.
		if (state == "over") gd.GameState = GameState.READY;
		Engine.Run(2.1f);
		Assert.Empty(Targets());
		// Held or dead it waits; once the run is over it has stopped for good.
		gd.dontMove = false;
		gd.HeartNum = 3;
		gd.GameState = GameState.PLAYING;
		Engine.Run(2.1f);
		Assert.Equal(state != "over", Targets().Any());
	}

	[Fact]
	public void ACoinPackPopsCoinsThatTheGathererTakes()
	{
		StartRun();
		gd.AddBoost(BoostStatic.list.Find(b => b.option.option == BoostOption.Option.CoinSupplyPerDist));
		GameBoot.Data.GameStartBoostAdjust();
		gd.CoinNum = 400;
		// No frame runs between setting Distance and the next assertion, so the pack's ten coins
		// of 10 must already exist after the assignment alone.
		gd.Distance = 50f;
		CoinProperty[] coins = Object.FindObjectsOfType<CoinProperty>();
		Assert.Equal(Enumerable.Repeat(10, 10), coins.Select(c => c.coinNum));
		Assert.Equal(100f, (float)gd.nextCoinPackPoint);

		CoinGather gather = Scene<CoinGather>();
		// A collision with an object that has no coin adds nothing.
		gather.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("stone")));
		Assert.Equal(400, gd.CoinNum);
		foreach (CoinProperty coin in coins) gather.SendMessage("OnCollisionEnter2D", new Collision2D(coin.gameObject));
		// Ten coins of 10 raise 400 to 500, which also completes the getCoin500 achievement.
		Assert.Equal(500, gd.CoinNum);
		Assert.True(DCAchievementManager.Instance.GetAchieveEntityByName("getCoin500").isComplete);
		Assert.Empty(Object.FindObjectsOfType<CoinProperty>());
		// The next pack reuses the pooled coins.
		gd.Distance = 100f;
		// The coins counted are the same instances as the first pack's, checked with
		// coins.Contains.
		Assert.Equal(10, Object.FindObjectsOfType<CoinProperty>().Count(coins.Contains));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheFieldIsTheSelectedBackgroundWhenBought(bool bought)
	{
		GameBoot.Boot();
		if (bought) GameBoot.Data.userData.purchasedItemList.Add("bg02");
		GameBoot.Data.userData.SelectedBg = "bg02";
		Transform anchor = Scene<BackgroundPlayable>().targetAnchor;
		Assert.Equal(1, anchor.childCount);
		// Without the purchase, the selection falls back to bg01's playable background.
		Assert.Equal(bought ? "bg02-playable(Clone)" : "bg01-playable(Clone)", anchor.GetChild(0).name);
	}

	[Theory]
	[InlineData(typeof(BackgroundTileControl))]
	[InlineData(typeof(BackgroundPanelControl))]
	[InlineData(typeof(BackgroundRunningPanelControl))]
	public void TilesPastTheLeftAnchorMoveForward(Type type)
	{
		GameBoot.Boot();
		Transform field = Scene<BackgroundMove>().transform;
		Transform[] tiles = new[] { 0f, 40f, 80f }.Select(x =>
		{
			Transform t = new GameObject("tile").transform;
			t.SetParent(field);
			t.localPosition = new Vector3(x, 0, 0);
			return t;
		}).ToArray();
		// dynamic lets one lambda set the same field names on all three control types.
		dynamic control = Scene(type, c => { dynamic d = c; d.leftAnchorPos = -20f; d.rendersTrans = tiles; d.moveOffset = new Vector3(120, 0, 0); });
		// 150 m puts the field at -300: the tiles jump 3, 2 and 2 steps.
		gd.Distance = 150f;
		Engine.Run(0.1f);
		// A tile moves by 120 while its x is below -20. Tile 0 goes from -300 to 60. Tile 40 goes
		// from -260 to -20 and stays there, so the test is strict.
		Assert.Equal(new[] { 60f, -20f, 20f }, tiles.Select(t => t.position.x));
		if (type == typeof(BackgroundTileControl)) return;
		TextMesh[] labels = control.panelTextMesh;
		// Each label is the tile's local x halved. The tile at world 60 is at 360 on a field
		// shifted to -300, which gives 180.
		Assert.Equal(new[] { "180<size=64>m</size>", "140<size=64>m</size>", "160<size=64>m</size>" }, labels.Select(l => l.text));
		Assert.Equal(0.085f, labels[0].transform.localScale.x, 4);
	}

	[Fact]
	public void TheShowcaseSlidesToANewlySelectedBackground()
	{
		GameBoot.Boot();
		UserData user = GameBoot.Data.userData;
		Transform anchor = Scene<BackgroundShowcase>().targetAnchor;
		GameObject old = anchor.GetChild(0).gameObject;
		SpriteGroupRenderAnim prefab = BackgroundStatic.dict["bg02"].showcasePrefab.GetComponent<SpriteGroupRenderAnim>();

		user.SelectedBg = "bg02";
		SpriteRenderer shown = anchor.GetChild(1).GetComponent<SpriteRenderer>();
		Assert.Equal("bg02-showcase(Clone)", shown.name);
		// Before the background is bought, the new showcase uses the prefab's inactive material.
		Assert.Same(prefab.deactiveMat[0], shown.sharedMaterial);
		Engine.Run(0.15f);
		Assert.InRange(shown.color.a, 0.2f, 0.8f);
		Assert.InRange(shown.transform.localPosition.x, -14f, -1f);
		Engine.Run(0.25f);
		// Compared with == rather than Assert.Null because, in Unity, a destroyed object equals
		// null only through its overloaded == while the reference itself is still set.
		Assert.True(old == null);
		Assert.Equal((0f, 1f), (shown.transform.localPosition.x, shown.color.a));

		Transform ui = GameObject.FindGameObjectWithTag("UIAnchor").transform;
		Assert.Null(ui.Find("tadaEffect(Clone)"));
		user.purchasedItemList.Add("bg02");
		user.SelectedBg = "bg02";
		// Selecting a background again after buying it spawns the tada effect under the UI anchor
		// and switches the showcase to the prefab's normal material.
		Assert.NotNull(ui.Find("tadaEffect(Clone)"));
		Assert.Same(prefab.renders[0].sharedMaterial, shown.sharedMaterial);
	}
}
