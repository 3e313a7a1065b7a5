/*
 * Builds the running game from code, in an order where each step finds what it needs. isStart is
 * set first, so the managers that check it keep themselves. SpriteProvider exists before the
 * achievements ask it for their icon, and every object exists before DataInit and TitleMenuStart
 * run. Objects whose fields must be filled before they wake are made inactive with Hidden, filled,
 * then activated. Templates sit under one inactive holder, so they never wake there; the ones
 * under it when NewProviders ends become PrefabProvider's list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HutongGames.PlayMaker;

/// <summary>
/// The first object the engine wakes. It sets isStart, builds what the scenes hold (the singletons,
/// the data holders, the prefabs and the title menu, each a blank placeholder with the components
/// and fields the scripts read), then initialises the data and shows the title.
/// </summary>
public class StartFlag : MonoBehaviour {
	/// <summary>
	/// Read by the Awake of SaveGameManager, SocialManager and ScoreUpload, each of which destroys
	/// its own object while this is false.
	/// </summary>
	public static bool isStart;

	/// <summary>
	/// These are flagged local and get no Play Games id; the online names below get one.
	/// </summary>
	static readonly string[] localAchieves = { "gamePlay10times", "gamePlay100times", "boost5Times", "boost50Times", "boost100Times",
		"recovery10Times", "recovery50Times", "recovery100Times", "getCoin500", "getCoin1000" };
	static readonly string[] onlineAchieves = { "arrive100m", "arrive200m", "arrive300m", "arrive500m", "arrive1000m", "collectAllChar", "collectAllBg" };

	/// <summary>
	/// Inactive parent of the templates; children keep their own active flag but do not wake until
	/// copied out of it.
	/// </summary>
	Transform holder;

	void Awake () {
		// Must come before the New calls of the managers that check it in their Awake.
		isStart = true;
		// Deactivated before any child is added, so no template's Awake runs while it sits here.
		holder = new GameObject("prefabs").transform;
		holder.gameObject.SetActive(false);

		New("DataClass", typeof(DataClass));
		New("SettingData", typeof(SettingData));
		NewAppData();
		New("NTPTime", typeof(NTPTime));
		NewProviders();
		NewToaster();
		NewData();
		New("DCAchievementManager", typeof(DCAchievementManager));
		// The object is active from the start, so GameControl's Awake has already run when fsm is
		// assigned on the next line.
		GameControl control = New("GameControl", typeof(GameControl), typeof(PlayMakerFSM)).GetComponent<GameControl>();
		control.fsm = control.GetComponent<PlayMakerFSM>();
		New("SocialManager", typeof(SocialManager));
		New("SaveGameManager", typeof(SaveGameManager));
		New("ScoreUpload", typeof(ScoreUpload));
		New("ArrowSupplyTimer", typeof(ArrowSupplyTimer));
		New("AdManager", typeof(AdManager));
		// Hidden keeps the manager asleep until the zone is set, so its Awake on SetActive sees
		// "reward".
		AdColonySupportMgr ad = Hidden("AdColonySupportMgr", null).AddComponent<AdColonySupportMgr>();
		ad.zoneString_Android = "reward";
		ad.gameObject.SetActive(true);
		New("PermissionManager", typeof(PermissionManager));
		New("EventSystem", typeof(EventSystem));
		// The MainCamera tag is what Camera.main looks up, and PreviewScreenUtil reads
		// Camera.main.
		New("MainCamera", typeof(Camera)).tag = "MainCamera";
		NewMenu();
		NewPlayer();

		// Runs last, once every holder, provider and manager above exists and has woken.
		DataClass.Instance.DataInit();
		DataClass.Instance.TitleMenuStart();
	}

	/// <summary>
	/// The object is active at once: each component's Awake runs as it is added, so fields set
	/// afterwards are not seen by Awake.
	/// </summary>
	GameObject New (string name, params System.Type[] components) {
		return new GameObject(name, components);
	}

	/// <summary>
	/// An inactive object, so its fields can be set before Awake runs at its activation.
	/// </summary>
	GameObject Hidden (string name, Transform parent) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>
	/// Components are added while the object is inactive, and SetActive wakes them together; under
	/// an inactive parent they keep sleeping until that parent is activated.
	/// </summary>
	GameObject Child (string name, Transform parent, params System.Type[] components) {
		GameObject go = Hidden(name, parent);
		foreach (System.Type type in components) {
			go.AddComponent(type);
		}
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// The template is active itself but sleeps under holder; PrefabProvider's copies leave the
	/// holder and wake at once.
	/// </summary>
	T Prefab<T> (string name) where T : Component {
		return Child(name, holder, typeof(T)).GetComponent<T>();
	}

	void NewAppData () {
		AppData app = Hidden("AppData", null).AddComponent<AppData>();
		// Costs pair a type with an amount: 5 gems here, 1 arrow for startGameCost, 10 gems for
		// recoverCost.
		app.arrowSupplyCost = Cost(DCCostType.gem, 5);
		app.startGameCost = Cost(DCCostType.arrow, 1);
		app.recoverCost = Cost(DCCostType.gem, 10);
		app.powerArrowCoinCost = 50;
		app.spreadArrowCoinCost = 100;
		app.bombArrowCoinCost = 150;
		app.shieldImmCoinCost = 100;
		app.spreadImmCoinCost = 150;
		app.bombSpreadImmCoinCost = 200;
		// Straight line from key 0 at value 1 to key 1000 at value 2, so key 500 gives 1.5.
		app.runningBGSpeed = AnimationCurve.Linear(0f, 1f, 1000f, 2f);
		app.gameObject.SetActive(true);
	}

	static DCCost Cost (DCCostType type, int amount) {
		DCCost cost = new DCCost();
		cost.type = type;
		cost.amount = amount;
		return cost;
	}

	void NewProviders () {
		PrefabProvider prefabs = New("PrefabProvider", typeof(PrefabProvider)).GetComponent<PrefabProvider>();
		New("GameObjectProvider", typeof(GameObjectProvider));
		SpriteProvider sprites = New("SpriteProvider", typeof(SpriteProvider)).GetComponent<SpriteProvider>();
		foreach (string name in new string[] { "googleplayicon", "gem", "arrow", "achieve" }) {
			// Blank 8x8 texture at 48 pixels per unit, so each icon is 8/48 = 1/6 unit across,
			// with its pivot at the lower left corner.
			Sprite sprite = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero, 48);
			sprite.name = name;
			sprites.sprites.Add(sprite);
		}

		foreach (string name in new string[] { "arrow", "arrow++", "arrow-spread", "arrow-bomb", "arrow-power" }) {
			Prefab<Rigidbody2D>(name).gameObject.AddComponent<ArrowControl>();
		}
		foreach (string name in new string[] { "arrow-showcase", "arrow++-showcase", "arrowSpread-showcase", "arrowBomb-showcase",
				"arrowPower-showcase", "ptc-recover", "ptc-explo", "ptc-shieldExplo", "ptc-bombSpreadArray" }) {
			// Empty templates: their copies carry only a Transform.
			Child(name, holder);
		}
		Prefab<RectTransform>("tadaEffect");
		Prefab<ClickPoint>("clickPoint");
		Prefab<CoinProperty>("coinPop-prefab").tag = "Coin";
		Prefab<DlgButtonUI>("pause").tag = "UIInstance";
		Prefab<DlgButtonUI>("pauseInGame").tag = "UIInstance";

		Dialogue dlg = Prefab<Dialogue>("dlg");
		dlg.tag = "UIInstance";
		// The fields point at children of the template, so Instantiate remaps them to the copy's
		// own children.
		dlg.titleText = Child("title", dlg.transform, typeof(Text)).GetComponent<Text>();
		dlg.messageText = Child("message", dlg.transform, typeof(Text)).GetComponent<Text>();
		dlg.yesBtn = Child("yes", dlg.transform, typeof(Button));
		dlg.yesText = Child("text", dlg.yesBtn.transform, typeof(Text)).GetComponent<Text>();
		dlg.noBtn = Child("no", dlg.transform, typeof(Button));
		dlg.noText = Child("text", dlg.noBtn.transform, typeof(Text)).GetComponent<Text>();
		dlg.autoText = Child("text", Child("auto", dlg.transform).transform, typeof(Text)).GetComponent<Text>();
		dlg.iconImage = Child("icon", dlg.transform, typeof(Image)).GetComponent<Image>();

		DialogueLoad load = Prefab<DialogueLoad>("dlgLoad");
		load.tag = "UIInstance";
		load.screenshot = Child("screenshot", load.transform, typeof(Image)).GetComponent<Image>();
		load.screenLoadTab = Child("tab", load.transform, typeof(DCTab)).GetComponent<DCTab>();
		load.screenLoadTab.tabs = new GameObject[] { Child("loading", load.screenLoadTab.transform), Child("loaded", load.screenLoadTab.transform) };

		foreach (string name in new string[] { "rankFoldin", "rankFoldout" }) {
			RankFoldControl fold = Prefab<RankFoldControl>(name);
			fold.tag = "UIOverlap";
			// Points at the template itself, so each copy's parentObj is remapped to that copy.
			fold.parentObj = fold.gameObject;
			fold.fold = name == "rankFoldout";
		}

		// Only the current children are listed, so the toaster templates and the background
		// templates added later cannot be found by name through PrefabProvider.
		for (int i = 0; i < holder.childCount; i++) {
			prefabs.prefabs.Add(holder.GetChild(i).gameObject);
		}
	}

	void NewToaster () {
		// A container under holder, so the message templates sleep there and stay out of
		// PrefabProvider's list.
		Transform prefabs = Child("toasterPrefabs", holder).transform;
		ToasterMessage toaster = Hidden("ToasterMessage", null).AddComponent<ToasterMessage>();
		toaster.anim = toaster.gameObject.AddComponent<Animator>();
		toaster.storeAnchor = Child("store", toaster.transform).transform;
		toaster.displayAnchor = Child("display", toaster.transform).transform;

		MsgSimpleText simple = Child("simpleMsg", prefabs, typeof(MsgSimpleText)).GetComponent<MsgSimpleText>();
		simple.msgText = Child("text", simple.transform, typeof(Text)).GetComponent<Text>();
		toaster.simpleMsgObj = simple.gameObject;

		ImgMsgText img = Child("imgMsg", prefabs, typeof(ImgMsgText)).GetComponent<ImgMsgText>();
		img.img = Child("image", img.transform, typeof(Image)).GetComponent<Image>();
		img.msgText = Child("text", img.transform, typeof(Text)).GetComponent<Text>();
		toaster.imgMsgObj = img.gameObject;
		// Activated only after anim, both anchors and both templates are set, so its Awake sees
		// them all.
		toaster.gameObject.SetActive(true);
	}

	/// <summary>
	/// The achievements, boosts, characters and backgrounds, as data holders that register
	/// themselves when they wake.
	/// </summary>
	void NewData () {
		foreach (string name in localAchieves) {
			NewAchieve(name, true);
		}
		foreach (string name in onlineAchieves) {
			NewAchieve(name, false);
		}

		// Ids count from 1 in the order Enum.GetValues gives and pad to two digits: the first
		// option becomes boost01 and the tenth boost10.
		int index = 1;
		foreach (BoostOption.Option option in System.Enum.GetValues(typeof(BoostOption.Option))) {
			BoostStatic boost = Hidden("boost", null).AddComponent<BoostStatic>();
			boost.id = "boost" + (index++).ToString("00");
			boost.option.option = option;
			boost.option.opValue = BoostValue(option);
			boost.isNormal = boost.isRunning = true;
			boost.gameObject.SetActive(true);
		}

		foreach (string id in new string[] { "ch01", "ch02" }) {
			CharStatic ch = Hidden(id, null).AddComponent<CharStatic>();
			ch.id = id;
			ch.gameObject.SetActive(true);
		}

		foreach (string id in new string[] { "bg01", "bg02" }) {
			BackgroundStatic bg = Hidden(id, null).AddComponent<BackgroundStatic>();
			bg.id = id;
			bg.showcasePrefab = Child(id + "-showcase", holder, typeof(SpriteGroupRenderAnim), typeof(SpriteRenderer));
			SpriteGroupRenderAnim group = bg.showcasePrefab.GetComponent<SpriteGroupRenderAnim>();
			group.renders = new SpriteRenderer[] { bg.showcasePrefab.GetComponent<SpriteRenderer>() };
			// A grayscale material goes into deactiveMat, and the single renderer draws with the
			// default sprite material.
			group.renders[0].sharedMaterial = new Material(Shader.Find("Sprites/Default"));
			group.deactiveMat = new Material[] { new Material(Shader.Find("Sprites/Grayscale")) };
			bg.playablePrefab = Child(id + "-playable", holder, typeof(BackgroundMove));
			bg.gameObject.SetActive(true);
		}
	}

	void NewAchieve (string name, bool isLocal) {
		DCAchievementOriginalData data = Hidden(name, null).AddComponent<DCAchievementOriginalData>();
		data.achieveName = name;
		data.achieveDesc = name + "-desc";
		data.isLocalAchieve = isLocal;
		// Local achievements get an empty id, and online ones get "achievement_" plus their name,
		// e.g. "achievement_arrive100m".
		data.identifierGPG = isLocal ? "" : "achievement_" + name;
		// Needs SpriteProvider.Instance, which exists because NewProviders runs before NewData.
		data.achieveSprite = SpriteProvider.Instance.GetSprite("achieve");
		data.goalStep = 1;
		data.fireImmediatly = true;
		data.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hearts and restart points are counts or flags; distances are in metres.
	/// </summary>
	static float BoostValue (BoostOption.Option option) {
		// StartDistance and CoinSupplyPerDist get 50 m, CoinAtGrave and HealthPackSupplyPerDist
		// 100, and Reflect 3; any option not named here gets 1.
		switch (option) {
		case BoostOption.Option.StartDistance: return 50f;
		case BoostOption.Option.Reflect: return 3f;
		case BoostOption.Option.CoinAtGrave: return 100f;
		case BoostOption.Option.HealthPackSupplyPerDist: return 100f;
		case BoostOption.Option.CoinSupplyPerDist: return 50f;
		default: return 1f;
		}
	}

	/// <summary>
	/// The UI root and the title menu, whose buttons start a run.
	/// </summary>
	void NewMenu () {
		GameObject anchor = New("UIAnchor");
		// PrefabProvider.InstancePrefab(name) puts dialog copies under the object with this tag.
		anchor.tag = "UIAnchor";
		GameObject title = Child("TitleMenu", anchor.transform);
		title.tag = "UIBase";
		Child("StartGameUI", title.transform, typeof(StartGameUI));
		Child("SelectGameUI", title.transform, typeof(SelectGameUI));
		// The transition hides itself with its fade at its Start, until the exit starts it up again.
		GameObject transition = Hidden("transition", anchor.transform);
		transition.AddComponent<SceneTransition>().activeObj = transition;
		Child("fade", transition.transform);
		transition.SetActive(true);
	}

	/// <summary>
	/// The player's archer under the CharAnchor, with the parts CharControl reads.
	/// </summary>
	void NewPlayer () {
		GameObject anchor = New("CharAnchor");
		anchor.tag = "CharAnchor";
		// Stays hidden until every CharControl field is set; the parts made by Child sleep under
		// it, and all of them wake together at SetActive below.
		GameObject archer = Hidden("archer", anchor.transform);
		archer.AddComponent<Animator>();
		// Its OnEnable at activation finds no SpriteRenderer under the archer, so that first blink
		// changes no colour.
		archer.AddComponent<MatAnimation>();
		CharControl control = archer.AddComponent<CharControl>();
		control.charAnim = Child("body", archer.transform, typeof(Animator)).GetComponent<Animator>();
		control.arrowAnchor = Child("arrowAnchor", archer.transform).transform;
		control.arrowShowCaseAnchor = Child("arrowShowcase", archer.transform);
		control.gauge = Child("gauge", archer.transform).transform;
		archer.AddComponent<CharPlayerable>();
		archer.SetActive(true);
	}
}
