// Plays Unity's part for the scenes: the level list, and one builder a scene that makes the
// objects at the names and paths the scripts look up and wires their inspector fields. Scene
// files are not written; what the editor would have wired is wired here in code.
using System.Linq;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Each scene builder runs while Engine is building a scene, so no Awake or Start runs inside it.
/// Once the builder returns, ApplySceneLoad awakens the active root objects, so every field wired
/// here is set before any script sees it.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Level order matters: Register gives each level its index as its order. MadLevel.Next scans
	/// forward from the current name. From "Stage 3", HasNext(Level) is false and Next(Other) is
	/// "Coming Soon".
	/// </summary>
	public static readonly string[] Levels = { "Splash", "Title", "How To Play", "Level Select", "Stage 1", "Stage 2", "Stage 3", "Coming Soon" };

	/// <summary>Sets the level list and registers a builder for each scene.</summary>
	public static void Register()
	{
		var config = new MadLevelConfiguration();
		// Every level is put in this one group, so MadLevel.currentGroupName gives "Default" for
		// any listed level and null for a name not in the list.
		config.groups.Add(new MadLevelConfiguration.Group { id = 0, name = "Default" });
		for (int i = 0; i < Levels.Length; i++) {
			// Only names starting with "Stage" count as playable levels. "Stage 2" becomes Level,
			// while "Level Select" and "Coming Soon" become Other.
			var type = Levels[i].StartsWith("Stage") ? MadLevel.Type.Level : MadLevel.Type.Other;
			config.levels.Add(new MadLevelConfiguration.Level { name = Levels[i], type = type, groupId = 0, order = i });
		}
		// Replaces MadLevel's empty default, so Program.Start must call Register before the first
		// LoadLevelByName for level lookups to find anything.
		MadLevel.activeConfiguration = config;
		// Builder names must match level names exactly. LoadLevelByName hands the name to
		// Engine.LoadScene, and ApplySceneLoad indexes the builder dictionary with it, which
		// throws for a name never registered.
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("Title", Title);
		Engine.RegisterScene("How To Play", HowToPlay);
		Engine.RegisterScene("Level Select", LevelSelect);
		Engine.RegisterScene("Coming Soon", ComingSoon);
		// All three stages share one builder, so they are built identically.
		foreach (string stage in Levels.Where(l => l.StartsWith("Stage"))) Engine.RegisterScene(stage, Stage);
	}

	// ---- helpers ----
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		// An inactive object and its children are skipped when the scene is awakened, because
		// Awaken only descends into children whose activeSelf is true.
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Each component gets its own new, active object, named as given.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Fills the inspector fields still empty: a GameObject field gets a child of the script's
	/// object named after the field (inactive for a prefab), an AudioClip field a clip of that name.
	/// </summary>
	static T Fill<T>(T script, params string[] inactive) where T : Component
	{
		foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			// Skips private fields without SerializeField, and fields that already hold a value.
			// Fields wired by hand before Fill are therefore kept, which is why each builder sets
			// references first and calls Fill last.
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.GetValue(script) != null) continue;
			if (f.FieldType == typeof(GameObject)) {
				// For example, a field "arrowPrefab" gets an inactive child named "arrowPrefab". A
				// name listed in inactive also gets an inactive child. A listed name that matches
				// no field changes nothing.
				f.SetValue(script, Make(f.Name, script.gameObject, !f.Name.EndsWith("Prefab") && !inactive.Contains(f.Name)));
			} else if (f.FieldType == typeof(AudioClip)) {
				f.SetValue(script, new AudioClip(f.Name));
			}
		}
		return script;
	}

	static GameObject[] Prefabs(string name, int count, GameObject parent)
	{
		// Prefabs("fishLeft", 3, p) gives inactive children fishLeft0, fishLeft1 and fishLeft2
		// under p.
		return Enumerable.Range(0, count).Select(i => Make(name + i, parent, false)).ToArray();
	}

	static AudioClip[] Clips(string name)
	{
		// One clip per character, named by index: selectVoice0, selectVoice1 and so on.
		return Enumerable.Range(0, SaveDataManager.NUM_OF_CHAR).Select(i => new AudioClip(name + i)).ToArray();
	}

	/// <summary>StageBase with the sound controller, the save data and the music speaker.</summary>
	static GameObject Base(out SaveDataManager save, out BGMSpeakerScript bgm)
	{
		// Every scene but Coming Soon builds this, so each scene has its own SaveDataManager and
		// music speaker. The old ones go with the old roots on scene load.
		var stageBase = Make("StageBase");
		Add<SoundController>("SoundController", stageBase);
		save = Add<SaveDataManager>("SaveDataManager", stageBase);
		// Fill gives the speaker's three AudioClip fields clips named after the fields, such as
		// titleBGM.
		bgm = Fill(Add<BGMSpeakerScript>("BGMSpeaker", stageBase));
		// A root of its own rather than a child of StageBase.
		Add<AdfurikunUtility>("AdfurikunUtility");
		return stageBase;
	}

	static CoinDisplayScript CoinDisplay(GameObject canvas, SaveDataManager save, GameObject shop, bool active)
	{
		var coins = Add<CoinDisplayScript>("CoinDisplay", canvas);
		coins.saveData = save.gameObject;
		coins.shopWindow = shop;
		Fill(coins);
		// Deactivated only after Fill, so the children Fill made keep their own active state; an
		// inactive display is skipped when the scene is awakened.
		coins.gameObject.SetActive(active);
		return coins;
	}

	/// <summary>The duck shop: items Item0 to Item23 with every part the shop script looks up.</summary>
	static ShopWindowScript Shop(GameObject canvas, SaveDataManager save, GameObject star)
	{
		var shop = Add<ShopWindowScript>("ShopWindow", canvas);
		// Starts with zero x and y scale.
		shop.transform.localScale = new Vector3(0, 0, 1);
		shop.saveData = save.gameObject;
		shop.star = star;
		// Item 0 costs 0, item 3 costs 300.
		shop.price = Enumerable.Range(0, SaveDataManager.NUM_OF_CHAR).Select(i => 100 * i).ToArray();
		var content = Make("Content", Make("ScrollView", shop.gameObject));
		for (int i = 0; i < SaveDataManager.NUM_OF_CHAR; i++) {
			var item = Make("Item" + i, content);
			foreach (string part in new[] { "BackgroundSliced", "Icon", "Circle" }) Make(part, item);
			Make("HeadlineText", item).AddComponent<Text>().text = "Duck " + i;
			var button = Make("BuyButton", item);
			foreach (string part in new[] { "Left", "Center", "Right", "PriceText", "Coin" }) Make(part, button);
		}
		var voices = shop.gameObject.AddComponent<DuckyVoiceManager>();
		voices.selectVoice = Clips("selectVoice");
		voices.deadVoice = Clips("deadVoice");
		// Fill comes after star and saveData are set, so they are kept.
		Fill(shop);
		return shop;
	}

	static GameObject Camera(out GameObject liquidum, out RainEffect rain, out RainEffect rain2)
	{
		var camera = Make("Main Camera");
		// The tag makes this the camera Camera.main returns. Engine.TouchDown projects the touched
		// object's position through it to set Input.mousePosition.
		camera.tag = "MainCamera";
		// Qualified because this method is itself named Camera.
		camera.AddComponent<UnityEngine.Camera>();
		// The drops and both rain effects are separate roots, handed back through out parameters
		// for the scene's water manager.
		liquidum = Make("Liquidum");
		liquidum.AddComponent<Liquidum>();
		rain = Add<RainEffect>("Rain");
		rain2 = Add<RainEffect>("Rain2");
		return camera;
	}

	// ---- scenes ----
	static void Splash()
	{
		Base(out _, out _);
		Fill(Add<SplashManagerScript>("SplashManager"));
	}

	static void Title()
	{
		// Made first so that it wakes first: on the show build its Awake wipes the save before
		// the save manager reads it.
		var titleManager = Make("TitleManager");
		Base(out var save, out var bgm);
		var canvas = Make("Canvas");
		var prize = Make("PrizeButton", canvas);
		var shop = Shop(canvas, save, Make("Star", prize));
		var coins = CoinDisplay(canvas, save, shop.gameObject, true);
		// The coin display needs the shop and the shop needs the coin display, so the shop is
		// built first and this reference is set afterwards.
		shop.coinDisplay = coins.gameObject;
		// One inactive Text that both TitleManagerScript and LiquidumManagerTitle write to.
		var debugText = Make("DebugText", canvas, false);
		debugText.AddComponent<Text>();

		var title = titleManager.AddComponent<TitleManagerScript>();
		title.canvas = canvas;
		title.saveData = save.gameObject;
		title.logo = Make("Logo", canvas);
		// MultiStrokeBehaviour.Recognise finds this object with FindObjectOfType and raises a
		// shape only while its isEnabled is true.
		title.multiStriokeRecognizer = Add<MultiStrokeBehaviour>("MultiStrokeRecognizer").gameObject;
		title.shopWindow = shop.gameObject;
		title.backFade = Make("BackFade", canvas);
		title.BGMSpeaker = bgm.gameObject;
		title.debugText = debugText;
		var toys = Make("Toys");
		// The football gets only a circle fixture; the others get a polygon and a circle.
		foreach (string toy in new[] { "duck1", "duck2", "duck3", "sub", "boat", "football" }) {
			var go = Make(toy, toys);
			go.AddComponent<LPBody>();
			if (toy != "football") go.AddComponent<LPFixturePoly>();
			go.AddComponent<LPFixtureCircle>();
			// Each toy is stored in the TitleManagerScript field with the same name, so the
			// strings must match those public fields.
			typeof(TitleManagerScript).GetField(toy).SetValue(title, go);
		}
		Fill(title);

		Add<TitleDuckScript>("TitleDuck").transform.localPosition = new Vector3(-3, -4, 0);
		Add<TitleCoDuckyScript>("TitleCoDucky").transform.localPosition = new Vector3(3, -4, 0);
		Add<UrawazaButtonScript>("UrawazaButton", canvas).titleManager = title.gameObject;
		var fish = Add<FishForTitleScript>("FishForTitle");
		// The title gets 49 left and 48 right fish; the stages get 48 of each.
		fish.fishLeftPrefab = Prefabs("fishLeft", 49, fish.gameObject);
		fish.fishRightPrefab = Prefabs("fishRight", 48, fish.gameObject);

		var camera = Camera(out var liquidum, out var rain, out var rain2);
		var manager = camera.AddComponent<LiquidumManagerTitle>();
		manager.luquidum = liquidum;
		manager.saveData = save.gameObject;
		manager.debugText = debugText;
		manager.rain = rain;
		manager.rain2 = rain2;
		// LPManager opens the contact listener in Start and polls it on every Update.
		Add<LPManager>("LPManager");
	}

	static void HowToPlay()
	{
		Base(out var save, out var bgm);
		var canvas = Make("Canvas");
		var howTo = Add<HowToPlayScript>("HowToPlayManager");
		howTo.saveData = save.gameObject;
		howTo.BGMSpeaker = bgm.gameObject;
		howTo.helpMess = Make("HelpMess", canvas);
		howTo.helpMess.AddComponent<Text>();
		// The movie player is its own object; its Play and Pause only print.
		howTo.scrMedia = Add<MediaPlayerCtrl>("VideoManager");
		howTo.white = Make("White", canvas);
		howTo.logo = Make("Logo", canvas);
		Fill(howTo);
	}

	static void LevelSelect()
	{
		Base(out var save, out var bgm);
		var select = Add<LevelSerectManagerScript>("LevelSelectManager");
		select.canvas = Make("Canvas");
		// Program's icon command works only where a LevelSerectManagerScript exists, and this is
		// the one scene that makes it.
		select.reviewButton = Make("ReviewButton", select.canvas, false);
		select.saveData = save.gameObject;
		select.BGMSpeaker = bgm.gameObject;
		Fill(select);
	}

	static void ComingSoon()
	{
		// No StageBase here, so this scene has no save manager or music speaker.
		Add<TimerScript>("ComingSoonManager");
	}

	static void Stage()
	{
		var stageBase = Base(out var save, out var bgm);
		// The UI sits at StageBase/OffForEdit/Canvas, so host commands name it by that path, as in
		// "show StageBase/OffForEdit/Canvas/CoinDisplay".
		var canvas = Make("Canvas", Make("OffForEdit", stageBase));
		// The count circle starts empty.
		Make("CountCircle", Make("CountCircleBase", canvas)).AddComponent<Image>().fillAmount = 0;
		var prize = Make("PrizeButton", canvas, false);
		var shop = Shop(canvas, save, Make("Star", prize));
		var coins = CoinDisplay(canvas, save, shop.gameObject, false);
		coins.transform.localPosition = new Vector3(0, 600, 0);
		shop.coinDisplay = coins.gameObject;
		var bonus = Add<BonusDisplayScript>("BonusDisplay", canvas);
		bonus.transform.localPosition = new Vector3(0, -1200, 0);
		bonus.coinDisplay = coins.gameObject;
		// Fill returns the script, so the display is wired and then deactivated in one step.
		Fill(bonus).gameObject.SetActive(false);

		var camera = Camera(out var liquidum, out var rain, out var rain2);
		var water = camera.AddComponent<LiquidumManager>();
		water.luquidum = liquidum;
		water.rain = rain;
		water.rain2 = rain2;
		camera.AddComponent<Bloom>();

		var gm = Add<GameManagerScript>("GameManager", stageBase);
		gm.MainCamera = camera;
		gm.saveData = save.gameObject;
		gm.shopWindow = shop.gameObject;
		gm.PrizeButton = prize;
		gm.backFade = Make("BackFade", canvas, false);
		gm.coinDisplay = coins.gameObject;
		gm.bonusDisplay = bonus.gameObject;
		gm.skipDisplay = Make("SkipDisplay", canvas, false);
		gm.BGMSpeaker = bgm.gameObject;
		// Made by hand so it keeps this name; Fill would otherwise name it funParticlePrefab.
		gm.funParticlePrefab = Make("SU Fun Confetti Snow", gm.gameObject, false);
		Fill(gm, "RetryButtonConer", "BackButtonConer", "NextButtonFlash", "LogoSmall", "arrow", "clearPanel", "deadPanel",
			"star1", "star2", "star3", "picShareButton", "videoShareButton", "picShareButton2", "videoShareButton2",
			"picShareButtonText", "videoShareButtonText", "picShareButtonIcon", "videoShareButtonIcon",
			"picShareButtonText2", "videoShareButtonText2", "picShareButtonIcon2", "videoShareButtonIcon2");
		// NextButtonDead is not set by hand, so this line relies on Fill having made it and must
		// stay after Fill.
		gm.NextButtonDead.GetComponent<Selectable>().interactable = false;
		// Both panels come from Fill as inactive children; here they are placed at y 800.
		gm.clearPanel.transform.localPosition = gm.deadPanel.transform.localPosition = new Vector3(0, 800, 0);
		Add<LPManager>("LPManager");
		// Reward videos answer through MovieRewardCallback: StartPlaying at once, then
		// FinishedPlaying three seconds later, sent to whatever object registered with
		// setMovieRewardSrcObject.
		Add<AdfurikunMovieRewardUtility>("AdfurikunMovieRewardUtility");

		var data = Make("StageData");
		var ducky = Make("ducky", data);
		ducky.tag = "Ducky";
		// The duck starts at y 5, above the goal at y −6.
		ducky.transform.localPosition = new Vector3(0, 5, 0);
		var duck = ducky.AddComponent<DuckyScript>();
		duck.duckyPicture = Enumerable.Range(0, SaveDataManager.NUM_OF_CHAR)
			.Select(i => { var s = Sprite.Create(null, new Rect(), new Vector2(), 1); s.name = "duckyPicture" + i; return s; }).ToArray();
		Fill(duck);
		// The duck has its own voice manager, separate from the shop's.
		var voices = ducky.AddComponent<DuckyVoiceManager>();
		voices.selectVoice = Clips("selectVoice");
		voices.deadVoice = Clips("deadVoice");

		var goal = Add<GoalScript>("goal", data);
		goal.transform.localPosition = new Vector3(0, -6, 0);
		Fill(goal, "goalFlash");
		var goalScale = goal.gameObject.AddComponent<ScaleManagerForGoal>();
		goalScale.defaultScale = new Vector3(1, 1, 1);
		goalScale.defaultMargin = new Vector3(0.1f, 0.1f, 0);

		var block = Add<DragManager>("Block", data);
		block.transform.localPosition = new Vector3(2, 0, 0);
		var scale = block.gameObject.AddComponent<ScaleManager>();
		scale.defaultScale = new Vector3(2, 1, 1);
		scale.defaultMargin = new Vector3(0.1f, 0.1f, 0);
		Add<ScaleManagerForShadow>("Shadow", block.gameObject);
		// BoxColl and Stopper are siblings under StageData, not children of Block, so each is
		// given Block's position (and BoxColl its scale) by hand.
		block.boxColl = Add<ScaleManagerForBoxColl>("BoxColl", data).gameObject;
		block.boxColl.transform.localPosition = new Vector3(2, 0, 0);
		block.boxColl.transform.localScale = new Vector3(2, 1, 1);
		block.stopper = Make("Stopper", data);
		block.stopper.transform.localPosition = new Vector3(2, 0, 0);
		block.stopper.AddComponent<LPBody>();
		block.stopper.AddComponent<LPFixtureBox>();
		// Fill makes stopperPrefab an inactive child because its name ends in Prefab, and that
		// child then gets a body.
		Fill(block).stopperPrefab.AddComponent<LPBody>();

		var unDrug = Add<ScalemanagerForUnDrugArea>("UnDrugArea", data);
		unDrug.transform.localScale = new Vector3(3, 3, 1);
		// i runs 1 to 3, so CoDucky1, CoDucky2 and CoDucky3 sit at x −2, 0 and 2, all at y 2, each
		// with an inactive starParticle.
		for (int i = 1; i <= 3; i++) Fill(Add<CoDuckyScript>("CoDucky" + i, data), "starParticle").transform.localPosition = new Vector3(-4 + 2 * i, 2, 0);
		Fill(Add<ObjDestroyerScript>("Hazard", data));
		Add<OutCollScript>("OutArea", data);
		Add<ScaleManagerForAccelerator>("Accelerator", data).transform.localScale = new Vector3(2, 2, 1);
		var smoke = Add<SmokeManager>("SmokeManager", data);
		// Five inactive puffs, Smoke0 to Smoke4.
		smoke.smoke = Enumerable.Range(0, 5).Select(i => Make("Smoke" + i, smoke.gameObject, false)).ToArray();
		var fish = Add<FishForStageScript>("FishForStage", data);
		fish.fishLeftPrefab = Prefabs("fishLeft", 48, fish.gameObject);
		fish.fishRightPrefab = Prefabs("fishRight", 48, fish.gameObject);
		var particles = Add<PriolityManager>("Particles", data);
		Make("Drops", particles.gameObject);
		Make("Splash", particles.gameObject);
	}
}
