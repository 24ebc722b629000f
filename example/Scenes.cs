// The host's scenes, built in code where Unity would load scene files: the objects the scripts find by
// name, the values the inspector would hold, and the prefabs. Art is a blank placeholder with a size.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The same nine names serve two places. On the collection screen each becomes an object with a
	/// collected component at x = i - 4, from -4 to 4. In a level each becomes a collectable
	/// prefab.
	/// </summary>
	static readonly string[] items = { "banana1", "banana2", "banana3", "fish1", "fish2", "fish3", "tako1", "tako2", "tako3" };

	/// <summary>
	/// Each builder runs inside Engine.Load, which clears the old scene and sets loading. So the
	/// objects made here get no Awake, OnEnable or printed show and hide until the whole scene
	/// exists.
	/// </summary>
	public static void Register(string[] setupFlags)
	{
		Engine.Scenes["boot"] = () => {
			var boot = Make("setup").AddComponent<setup>();
			// Each flag must name a public field of setup that takes a bool, and reflection sets
			// it to true. An unknown name makes GetField return null, so SetValue throws.
			foreach (var flag in setupFlags) typeof(setup).GetField(flag).SetValue(boot, true);
		};
		Engine.Scenes["mainMenu"] = MainMenu;
		Engine.Scenes["level01"] = () => Level(1);
		Engine.Scenes["level02"] = () => Level(2);
		Engine.Scenes["level03"] = () => Level(3);
	}

	/// <summary>
	/// The parent is set before the position because the parent setter keeps the local position, so
	/// x and y count from the parent. An object made with active false starts hidden.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	/// <summary>A blank placeholder of the given size, its centre at (cx, cy) from the object's pivot.</summary>
	static GameObject Art(GameObject go, float width, float height, float cx = 0, float cy = 0)
	{
		// Only the renderer's bounds are set, with zero depth. For example, PlatformPrefab's
		// Art(go, 14, 1, 7, -0.5f) spans x 0 to 14 and y -1 to 0 from the pivot.
		go.AddComponent<Renderer>().localBounds = new Bounds(new Vector3(cx, cy, 0), new Vector3(width, height, 0));
		return go;
	}

	static GameObject Trigger(GameObject go)
	{
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	static void MainMenu()
	{
		var helper = Make("_scriptHelper");
		var anim = helper.AddComponent<collectedItemAnim>();
		var menu = Make("menu").AddComponent<mainMenu>();
		// bg, screenCollection, cut2 and cut3 are each one object held by both menu and anim, so a
		// change either script makes to one is what the other sees.
		menu.bg = anim.background = Make("bg");
		menu.screenTitle = Make("screenTitle");
		var title = menu.screenTitle.AddComponent<languageAssetSwitcher>();
		title.JapaneseAsset = Make("titleJapanese", menu.screenTitle);
		title.EnglishAsset = Make("titleEnglish", menu.screenTitle);
		menu.skipButton = Make("skipButton");
		menu.audioLogic = Make("audioLogic");
		menu.audioLogicReverse = Make("audioLogicReverse", active: false);

		menu.screenLevels = Make("screenLevels", active: false);
		var buttons = new List<GameObject>();
		for (int world = 1; world <= 3; world++)
			for (int level = 1; level <= 3; level++)
			{
				// Buttons form a 3 by 3 grid with x = 3 * level - 6 and y = 3 - 2 * world, so W2L3
				// sits at (3, -1). They are added world by world, which puts W{w}L{l} at
				// levelSelectButtons[3 * (w - 1) + l - 1].
				buttons.Add(Make("LoadLevelW" + world + "L" + level, menu.screenLevels, level * 3 - 6, 3 - world * 2));
				var label = Make(world + "-" + level, menu.screenLevels, level * 3 - 6, 2.5f - world * 2);
				label.AddComponent<scores>().scoreMesh = label.AddComponent<tk2dTextMesh>();
			}
		menu.levelSelectButtons = buttons.ToArray();

		var collection = anim.collectionScreen = menu.screenCollection = Make("screenCollection", active: false);
		// Both bowls sit at (0, -2): the empty one starts shown and the full one hidden.
		anim.hideItems = new[] { Make("emptyBowl", collection, 0, -2) };
		anim.showItems = new[] { Make("fullBowl", collection, 0, -2, false) };
		anim.texts = Enumerable.Range(1, 5).Select(i => Make("caption" + i, collection, 0, 3, false)).ToArray();
		for (int i = 0; i < items.Length; i++) Make(items[i], collection, i - 4, 1).AddComponent<collected>();
		// The three cats stand at x = 2 * i - 8, that is -6, -4 and -2, and each moveCats is given
		// the empty bowl's transform as its target.
		anim.cats = Enumerable.Range(1, 3).Select(i => Make("hungryCat" + i, collection, i * 2 - 8, -2)).ToArray();
		foreach (var cat in anim.cats)
		{
			var move = cat.AddComponent<moveCats>();
			move.target = anim.hideItems[0].transform;
			move.smooth = 2;
		}
		anim.button = Make("spellButton", collection, 5, -3, false);

		menu.screenCredits = Make("screenCredits", active: false);
		Make("credits", menu.screenCredits, 0, 0.46f).AddComponent<creditsScroll>();

		menu.cut1 = Make("cut1", active: false);
		menu.cut2 = anim.cut2 = Make("cut2", active: false);
		menu.cut3 = anim.cut3 = Make("cut3", active: false);
		Make("cut3Anchor", anim.cut3).AddComponent<tk2dCameraAnchor>();
		anim.cut3Caption = Make("cut3Caption", active: false);
		anim.catCreditsHolder = Make("catCreditsHolder", null, 0, -2.42995f);
		anim.catCredits = Make("catCredits", anim.catCreditsHolder, 0, 0, false);
		anim.fallEffect = Make("fallEffect", active: false);
	}

	/// <summary>
	/// The world number only picks the music and the background names; every gameplay value below
	/// is the same for all three worlds.
	/// </summary>
	static void Level(int world)
	{
		var helper = Make("script helper");
		var settings = helper.AddComponent<gameSettings>();
		var logic = helper.AddComponent<logicEvents>();
		var builder = helper.AddComponent<levelBuilder>();
		helper.AddComponent<SCR_SubmitHighscore>();

		var view = Make("Main Camera");
		view.tag = "MainCamera";
		view.transform.localPosition = new Vector3(0, 0, -10);
		view.AddComponent<Camera>().orthographicSize = 5;
		view.AddComponent<camera>();
		var sounds = view.AddComponent<gameSounds>();
		view.AddComponent<AudioSource>().clip = new AudioClip("music" + world, 60);
		var lengths = new Dictionary<string, float> { { "welcome", 1.5f }, { "countdown", 3 }, { "levelComplete", 3 }, { "gameOver", 2 } };
		// Every public AudioClip field of gameSounds gets a clip named after the field. It lasts
		// the seconds listed in lengths, or 1 second for a name not listed there.
		foreach (var field in typeof(gameSounds).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(sounds, new AudioClip(field.Name, lengths.TryGetValue(field.Name, out var length) ? length : 1));

		settings.speed = 4;
		settings.gravitySet = -20;
		settings.countDown = 3;
		settings.travelBarOriginalWidth = 400;
		settings.progressbar = Make("progressbar").AddComponent<GUITexture>();
		// The bar's inset is 400 wide, the same as travelBarOriginalWidth.
		settings.progressbar.pixelInset = new Rect(0, 0, 400, 16);
		settings.nekoMarker = Make("nekoMarker").AddComponent<GUITexture>();
		settings.nekoMarker.pixelInset = new Rect(-466, 0, 96, 96);
		logic.scoreMesh = Make("score").AddComponent<tk2dTextMesh>();
		logic.starsMesh = Make("stars").AddComponent<tk2dTextMesh>();
		logic.jumpsleftHolder = Make("lives").AddComponent<GUIText>();
		logic.spawner = Make("spawner").transform;
		logic.leaderList = new List<GameObject>();
		// The player is a prefab kept outside the scene, not a live runner.
		logic.playerObj = PlayerPrefab();

		builder.spawner = Make("platform spawner", null, -8).transform;
		builder.minGap = new Vector3(1, 0, 0);
		// Five platform prefabs, platform6 to platform14, are 6 to 14 wide in steps of 2; the safe
		// and end platforms are 16 wide.
		builder.prefab = new[] { 6, 8, 10, 12, 14 }.Select(w => PlatformPrefab("platform" + w, w)).ToArray();
		builder.safePlatform = PlatformPrefab("safePlatform", 16);
		builder.endPlatform = PlatformPrefab("endPlatform", 16);
		// The turkey is a child at x 8, the middle of the 16-wide end platform, and 0.5 above the
		// platform's top surface at y 0.
		var goal = Art(Make("turkey", builder.endPlatform, 8, 0.5f), 1, 1);
		goal.AddComponent<turkey>();
		// Its trigger reaches high, so a runner jumping over the turkey still gets there.
		var reach = goal.AddComponent<BoxCollider>();
		reach.isTrigger = true;
		// Centre 3.5 and height 8 give y from -0.5 to 7.5 about the turkey, so 0 to 8 above the
		// platform top.
		reach.center = new Vector3(0, 3.5f, 0);
		reach.size = new Vector3(1, 8, 1);
		// Prefab is called again because the turkey, made after PlatformPrefab returned, joined
		// the scene when created; this takes the whole tree out once more.
		builder.endPlatform.Prefab();
		// n is Select's index, so the patterns are stars0 and stars1, each with three stars at x
		// 1, 2 and 3 at the listed heights. stars0 peaks at 1.2 in the middle.
		builder.starPatterns = new[] { new[] { 0.8f, 1.2f, 0.8f }, new[] { 0.8f, 0.8f, 0.8f } }.Select((heights, n) => {
			var pattern = Make("stars" + n);
			for (int i = 0; i < heights.Length; i++) Trigger(Art(Make("star", pattern, i + 1, heights[i]), 0.5f, 0.5f)).AddComponent<star>();
			return pattern.Prefab();
		}).ToArray();
		builder.collectableObjects = items.Select(name => {
			var item = Trigger(Art(Make(name), 0.5f, 0.5f));
			item.AddComponent<collectable>();
			return item.Prefab();
		}).ToArray();
		builder.pileOfCats = Enumerable.Range(1, 5).Select(i => {
			var cat = Art(Make("cat" + i), 0.8f, 0.6f);
			cat.AddComponent<lifeCat>().frameCountRunning = 7;
			return cat.Prefab();
		}).ToList();

		// The box, 2000 wide and 4 high about (250, -12), covers x from -750 to 1250 and y from
		// -14 to -10.
		var zone = Make("killzone", null, 250, -12);
		zone.AddComponent<BoxCollider>().size = new Vector3(2000, 4, 1);
		zone.collider.isTrigger = true;
		zone.AddComponent<killzone>();

		var ground = Art(Make("foreground" + world, null, 0, -4), 30, 2);
		var scroll = ground.AddComponent<foreground>();
		scroll.factor = 0.05f;
		scroll.Yoff = true;
		for (int i = 0; i < 2; i++)
		{
			// Two pieces 20 wide, at x 0 and 20, lie end to end.
			var hills = Art(Make("midground" + world + "-" + i, null, i * 20, 0), 20, 6).AddComponent<midground>();
			hills.offset = 1;
			hills.fixToCamera = true;
		}
		var sky = Make("gradient" + world);
		sky.AddComponent<MeshFilter>().mesh.vertices = new Vector3[4];
		sky.AddComponent<gradient>();
		var glow = Make("gradientbg" + world);
		glow.AddComponent<MeshFilter>().mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
		var glowColours = glow.AddComponent<gradientbg>();
		glowColours.color1 = new Color(1, 0.8f, 0.4f);
		glowColours.color2 = new Color(0.3f, 0.5f, 1);

		var hint = Make("hint").AddComponent<timedMessage>();
		hint.playOnce = true;
		hint.displayTime = 3;
	}

	/// <summary>The runner: 0.8 by 1, pivot at its centre.</summary>
	static GameObject PlayerPrefab()
	{
		var go = Art(Make("player"), 0.8f, 1);
		var runner = go.AddComponent<player>();
		runner.jumpSpeed = new Vector3(0, 10, 0);
		runner.doubleJumpSpeed = new Vector3(0, 8, 0);
		runner.frameCountRunning = 7;
		runner.frameCountJumping = 5;
		runner.frameCountLanding = 5;
		go.renderer.material = runner.materialRunning = new Material("running");
		runner.materialJumping = new Material("jumping");
		runner.materialLanding = new Material("landing");
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>();
		return go.Prefab();
	}

	/// <summary>A platform of that width, its pivot at the top left; the collider on a child tagged "platform".</summary>
	static GameObject PlatformPrefab(string name, float width)
	{
		// For width 10 the bounds are centred at (5, -0.5) with size (10, 1), spanning x 0 to 10
		// and y -1 to 0, so the pivot is the top left corner.
		var go = Art(Make(name), width, 1, width / 2, -0.5f);
		go.AddComponent<platform>();
		var top = Make("ground", go);
		top.tag = "platform";
		var box = top.AddComponent<BoxCollider>();
		// The collider on the ground child has the same centre and size as the art, so the tagged
		// collider covers exactly the drawn platform.
		box.center = new Vector3(width / 2, -0.5f, 0);
		box.size = new Vector3(width, 1, 1);
		return go.Prefab();
	}
}
