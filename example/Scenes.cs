/*
 * Builds each scene's objects in code so that the scene scripts find them by name. Build picks a
 * layout by scene name, and Persistent makes the two objects that outlive scenes. The helpers
 * below do the repeated work: Obj places an object, Sprite and Box give it art and a hit area, and
 * Button and Body combine these with a script. Every sprite name is checked against Atlas, so a
 * misspelled name fails when the scene is built rather than later in a script.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds, in code, the objects that each scene's scripts look up (see shared/scenes.md). Art and
/// sound are blank placeholders: the atlas is a list of sprite names, a clip is a name and a length.
/// </summary>
public static class Scenes
{
	/// <summary>Every sprite name the scenes and scripts ask for.</summary>
	public static readonly exAtlas Atlas = new exAtlas(SpriteNames());

	/// <summary>
	/// Runs from Atlas's static initializer, so the list is fixed the first time Scenes is used.
	/// </summary>
	static string[] SpriteNames()
	{
		// Four digit sets of ten give 40 names, from "nums1_0" to "nums4_9".
		List<string> names = new List<string>();
		for (int set = 1; set <= 4; set++)
			for (int d = 0; d <= 9; d++) names.Add("nums" + set + "_" + d);
		// Only food1 to food4 exist, so StartMenu's food button wraps from 4 back to 1, because
		// "food5" has no index.
		for (int i = 1; i <= 4; i++) names.Add("food" + i);
		for (int i = 1; i <= 3; i++) names.Add("ms_level_map" + i);
		for (int i = 0; i <= 3; i++) names.Add("ms_star" + i);
		// Each of the ten buttons gets an "_up" and a "_down" sprite, 20 names in all.
		foreach (string button in new string[] { "ms_btn_back", "com_btn_next", "com_btn_skip", "lcf_btn_retry", "lcf_btn_next",
			"lcf_btn_menu", "st_btn_play", "sce_btn_menu", "sce_btn_replay", "sce_btn_hint" })
		{
			names.Add(button + "_up");
			names.Add(button + "_down");
		}
		names.AddRange(new string[] { "st_btn_music_on", "st_btn_music_off", "st_btn_sound_on", "st_btn_sound_off", "st_title",
			"ms_signal", "ms_level_normal", "ms_level_click", "ms_level_lock", "intro_bg1", "intro_bg2",
			"sce_bg", "dino", "plate", "sphere", "rope", "enemy", "avoid_intro", "hint_bg", "hint_half", "hint_step", "hint_light",
			"hint_hand", "hint_tap", "hint_level", "lcf_bg", "lcf_panel", "lcf_panel_failed", "lcf_star", "rate_panel", "rate_yes", "rate_no" });
		return names.ToArray();
	}

	/// <summary>Each sound the scripts play, with its length in seconds.</summary>
	static readonly string[] Clips = {
		"button 0.3", "start 30", "scebg 30", "TapGrass 0.3", "DinoMf 1.5", "DinoOpen 0.5", "starteat 0.4", "eat1 0.3",
		"eat2 0.3", "eat3 0.3", "EatOver 0.4", "DinoDis 0.8", "DinoEatW 0.8", "fat 0.5", "DinoDizzy2 0.8", "DinoTap 0.5",
		"happy1 0.8", "happy2 0.8", "FoodDis 0.5", "fall2 0.3", "LevelCompelte 2", "star 0.5", "ShotPs 1", "unlocklevel 1" };

	/// <summary>
	/// "level" is the result screen, not a playable level. Any other name starting with "sce" has
	/// its suffix parsed as the level number, so "sce12" gives Level(12); a suffix that is not a
	/// number makes int.Parse throw. None of the exact names above starts with "sce", so their
	/// order does not matter.
	/// </summary>
	public static void Build(string name)
	{
		if (name == "start") Start();
		else if (name == "biglevel") BigLevel();
		else if (name == "smalllevel") SmallLevel();
		else if (name == "intro") Intro();
		else if (name == "level") Result();
		else if (name.StartsWith("sce")) Level(int.Parse(name.Substring(3)));
		else throw new ArgumentException("no scene " + name);
	}

	/// <summary>MapData and ManSound, kept across scenes once their Start has run.</summary>
	public static void Persistent()
	{
		// Both objects are later found by these exact names, for example by Host.Data and
		// Host.Sound.
		new GameObject("MapData").AddComponent(typeof(ManageData));
		Sound sound = (Sound)new GameObject("ManSound").AddComponent(typeof(Sound));
		foreach (string clip in Clips)
		{
			// Each entry is "name seconds", so "DinoMf 1.5" becomes a clip named DinoMf that lasts
			// 1.5 seconds. The length is parsed with the invariant culture so that the dot reads
			// the same on every machine.
			string[] parts = clip.Split(' ');
			GameObject prefab = new GameObject(parts[0]);
			AudioSource aus = (AudioSource)prefab.AddComponent(typeof(AudioSource));
			aus.clip = new AudioClip(parts[0], float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
			Sound.AudioData data = new Sound.AudioData();
			data.AudioName = parts[0];
			// The object Engine.MakePrefab returns, not the one built above, is the one stored in
			// AudioList.
			data.go = Engine.MakePrefab(prefab);
			sound.AudioList.Add(data);
		}
	}

	// ---- helpers ----

	static GameObject Obj(string name, float x, float y, Transform parent = null, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so x, y and z count from the parent; with a null
		// parent they are world coordinates.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static exSprite Sprite(GameObject go, string sprite, float width = 100)
	{
		exSprite sp = (exSprite)go.AddComponent(typeof(exSprite));
		int index = Atlas.GetIndexByName(sprite);
		// A name missing from Atlas gives a negative index, and this throws rather than showing a
		// blank sprite.
		if (index < 0) throw new ArgumentException("no sprite " + sprite);
		sp.SetSprite(Atlas, index, false);
		sp.width = width;
		return sp;
	}

	static BoxCollider Box(GameObject go, float w, float h, bool tap = true)
	{
		BoxCollider box = (BoxCollider)go.AddComponent(typeof(BoxCollider));
		box.size = new Vector3(w, h, 10);
		// Layer 8 is the only layer StartMenu's raycast hits (mask 1<<8). Boxes built with tap
		// false, such as triggers and the enemy, stay off it and cannot be pressed.
		if (tap) go.layer = 8;
		return box;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	static exSpriteAnimation Anim(GameObject go, params exSpriteAnimClip[] clips)
	{
		exSpriteAnimation anim = Add<exSpriteAnimation>(go);
		anim.animations.AddRange(clips);
		// The first clip becomes the default, so at least one clip is required; an empty list
		// throws at clips[0].
		anim.defaultAnimation = clips[0];
		return anim;
	}

	static GameObject Camera(params Type[] scripts)
	{
		// The name must be "Main Camera", because Host.Press and SuperObject.InitMes look the
		// camera up by that name. StartMenu expects the SplashScreen added here on the same
		// object.
		GameObject cam = Obj("Main Camera", 0, 0, null, -100);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<SplashScreen>(cam);
		foreach (Type t in scripts) cam.AddComponent(t);
		return cam;
	}

	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Add<ParticleEmitter>(go);
		// The returned object, not go, is what callers store as the prefab.
		return Engine.MakePrefab(go);
	}

	static void ParticleSystems()
	{
		// The "Left" system is placed at x -200 and the other three at x 200, all at y 300.
		foreach (string name in new string[] { "Particle System Left", "Particle System Right B2", "Particle System Right B1", "Particle System Right B21" })
			Add<ParticleEmitter>(Obj(name, name.Contains("Left") ? -200 : 200, 300));
	}

	static T Button<T>(string name, float x, float y, string sprite) where T : Component
	{
		GameObject go = Obj(name, x, y);
		Sprite(go, sprite);
		Box(go, 90, 60);
		// Each button gets the sprite, a 90 by 60 box on the tap layer and then the script; the
		// script is returned so callers can set its sprite names.
		return Add<T>(go);
	}

	// ---- start ----

	static void Start()
	{
		Camera(typeof(StartMenu));
		// These object names are the ones StartMenu's release handler compares against.
		ButtonMy play = Button<ButtonMy>("ButtonPlay", 0, -80, "st_btn_play_up");
		play.NormalName = "st_btn_play_up";
		play.ClickName = "st_btn_play_down";
		// ShowToggles shows NormalName while a setting is on and ClickName while it is off.
		BottonMusic music = Button<BottonMusic>("ButtonMusic", -150, -330, "st_btn_music_on");
		music.NormalName = "st_btn_music_on";
		music.ClickName = "st_btn_music_off";
		ButtonSound sound = Button<ButtonSound>("ButtonSound", 150, -330, "st_btn_sound_on");
		sound.NormalName = "st_btn_sound_on";
		sound.ClickName = "st_btn_sound_off";
		// food1 is replaced in StartMenu.Start by "food" plus the saved FoodType.
		Button<FoodClick>("FoodAnim", 0, -200, "food1");
		GameObject title = Obj("Title", 0, 200);
		Sprite(title, "st_title", 400);
		Add<BreakMenu>(title);
	}

	// ---- biglevel: the world map ----

	const float Dis = 380;

	/// <summary>
	/// Dis is the spacing between map tiles. MapSel1 to MapSel4 sit at x 0, 380, 760 and 1140 under
	/// the strip at z 10. Only worlds 2 and 3 get locks, and only worlds 1 to 3 get signals and
	/// star counters.
	/// </summary>
	static void BigLevel()
	{
		Camera();
		GameObject strip = Obj("ManageMap", 0, 0, null, 10);
		ManageMap map = Add<ManageMap>(strip);
		map.LockSel2 = new Texture("ms_map2_lock");
		map.LockSel3 = new Texture("ms_map3_lock");
		for (int i = 0; i < 4; i++)
		{
			GameObject tile = Obj("MapSel" + (i + 1), i * Dis, 0, strip.transform);
			Add<Renderer>(tile).material.mainTexture = new Texture("ms_map" + (i + 1) + "_gray");
			Box(tile, 300, 400);
			SelClick sel = Add<SelClick>(tile);
			sel.MapIndex = i;
			sel.txtMap = new Texture("ms_map" + (i + 1));
		}
		for (int i = 2; i <= 3; i++)
		{
			// Lock2 and Lock3 sit over MapSel2 and MapSel3, at z -5 in front of the tiles.
			GameObject lockObj = Obj("Lock" + i, (i - 1) * Dis, 0, strip.transform, -5);
			Add<Renderer>(lockObj);
			Anim(lockObj, new exSpriteAnimClip("lock", 0.5f));
		}
		for (int i = 1; i <= 3; i++)
		{
			float x = (i - 1) * Dis;
			Sprite(Obj("Sel" + i + "singal", x, -150, strip.transform, -5), "ms_signal");
			for (int j = 1; j <= 2; j++)
			{
				// For world i at x, j = 1 and j = 2 put the G digits at x-40 and x-20 and the T
				// digits at x+40 and x+60.
				Sprite(Obj("GSel" + i + "Num" + j, x - 60 + j * 20, -220, strip.transform, -5), "nums4_0");
				Sprite(Obj("TSel" + i + "Num" + j, x + 20 + j * 20, -220, strip.transform, -5), "nums4_0");
			}
		}
		Button<MapBack>("back", -180, 370, "ms_btn_back_up");
		for (int i = 1; i <= 3; i++)
		{
			// Three G digits sit at x -80, -60 and -40, and three T digits at 40, 60 and 80.
			Sprite(Obj("GNum" + i, -100 + i * 20, 370), "nums3_0");
			Sprite(Obj("TNum" + i, 20 + i * 20, 370), "nums3_0");
		}
		Add<MapStar>(Obj("MapStar", 0, 370));
		ParticleSystems();
	}

	// ---- smalllevel: the levels of a world ----

	static void SmallLevel()
	{
		Camera();
		Add<RecvTouch>(Obj("RecvClick", 0, 0));
		Sprite(Obj("GNum1", 100, 370), "nums3_0");
		Sprite(Obj("GNum2", 120, 370), "nums3_0");
		Sprite(Obj("TNum1", 160, 370), "nums3_0");
		Sprite(Obj("TNum2", 180, 370), "nums3_0");
		Sprite(Obj("map", 0, 370), "ms_level_map1");
		for (int i = 0; i < 12; i++)
		{
			// A grid of 3 columns: Level(i+1) is at x -150 + (i%3)*150 and y 250 - (i/3)*150, so i
			// = 4 gives Level5 at (0, 100). The level field is zero-based while the name is
			// one-based. Each cell starts showing the lock sprite.
			LevelCheck cell = Button<LevelCheck>("Level" + (i + 1), -150 + i % 3 * 150, 250 - i / 3 * 150, "ms_level_lock");
			cell.level = i;
			cell.NormalName = "ms_level_normal";
			cell.ClickName = "ms_level_click";
			cell.LockName = "ms_level_lock";
			cell.starName = new string[] { "ms_star0", "ms_star1", "ms_star2", "ms_star3" };
			// The star rank and the lock animation are children of the cell at z -1, so they
			// follow it and draw in front of it.
			Sprite(Obj("LevelRank", 0, -45, cell.transform, -1), "ms_star0");
			Anim(Obj("LockAnimal", 0, 0, cell.transform, -1), new exSpriteAnimClip("lock", 0.5f));
		}
		Button<LevelBack>("LevelBack", -180, 370, "ms_btn_back_up");
	}

	// ---- intro ----

	static void Intro()
	{
		// The intro's scripts sit on the camera; its two backgrounds hang under ManBg, 600 apart.
		Camera(typeof(Intro), typeof(ManIntro));
		GameObject bg = Obj("ManBg", 0, 0, null, 800);
		Sprite(Obj("bg1", 0, 0, bg.transform), "intro_bg1", 480);
		Sprite(Obj("bg2", 600, 0, bg.transform), "intro_bg2", 480);
		// Box uses its default tap setting, so the Next and Skip buttons are on layer 8 even
		// though they carry no button script.
		Sprite(Box(Obj("ButtonNext", 150, -370), 120, 60).gameObject, "com_btn_next_up");
		Sprite(Box(Obj("ButtonSkip", -150, -370), 120, 60).gameObject, "com_btn_skip_up");
	}

	// ---- sce1..sce36: a level ----

	static GameObject Body<T>(string name, float x, float y, Transform phi, string sprite, float w, float h) where T : Component
	{
		// Every body gets a sprite and a w by h box on the tap layer, then a Rigidbody, a
		// FixedJoint and the script T, in that order.
		GameObject go = Obj(name, x, y, phi);
		Sprite(go, sprite, w);
		Box(go, w, h);
		Add<Rigidbody>(go);
		Add<FixedJoint>(go);
		Add<T>(go);
		return go;
	}

	/// <summary>
	/// The pairs list alternates a GameObject and an int, and pair i fills slot i. For example,
	/// (sphere1, 2, sphere1, 1) fills slot 0 with (sphere1, 2) and slot 1 with (sphere1, 1). A
	/// wrongly typed item fails its cast, and more pairs than the arrays hold run past their end.
	/// </summary>
	static void Pair(GameObject[] srcs, int[] ids, params object[] pairs)
	{
		for (int i = 0; i < pairs.Length / 2; i++)
		{
			srcs[i] = (GameObject)pairs[i * 2];
			ids[i] = (int)pairs[i * 2 + 1];
		}
	}

	static GameObject Food(string name, float x, float y, Transform phi, params object[] pairs)
	{
		GameObject food = Body<FoodScr>(name, x, y, phi, "food1", 40, 40);
		Add<FoodOver>(food);
		FoodScr scr = (FoodScr)food.GetComponent(typeof(FoodScr));
		// The pairs name the source and the message id this food answers.
		Pair(scr.SrcOjbArray, scr.MesidArray, pairs);
		return food;
	}

	static void Sends(GameObject holder, GameObject particle, params int[] ids)
	{
		SuperObject so = (SuperObject)holder.GetComponent(typeof(SuperObject));
		// The ids are copied from slot 0 on; the slots after them keep their values, and
		// Sends(plate2, particle) with no ids copies nothing.
		ids.CopyTo(so.MesArray, 0);
		// A holder that is not a Plate gets its particle through a cast to Shpere.
		if (so is Plate) ((Plate)so).particle = particle;
		else ((Shpere)so).particle = particle;
	}

	static void Answers(GameObject body, params object[] pairs)
	{
		SuperObject so = (SuperObject)body.GetComponent(typeof(SuperObject));
		// These are the slots SuperObject.JointMessage matches: the source and the id must both be
		// equal.
		Pair(so.SrcOjbArray, so.MesidArray, pairs);
	}

	/// <summary>
	/// One layout serves every level: a food on "Plate1" under "Rope1" and a food on "PlateCheck1",
	/// both over the mouth; "Sphere1" holds "Plate2" over the mouth; from the second level on,
	/// "Food3" hangs from "Sphere2" over the "PlateEnemy".
	/// </summary>
	static void Level(int number)
	{
		// The leaf prefabs go to the camera's Click script; the one TapParticle prefab is shared
		// by every holder through Sends.
		Click click = (Click)Camera(typeof(Click)).GetComponent(typeof(Click));
		click.Leaf1 = Prefab("Leaf1");
		click.Leaf2 = Prefab("Leaf2");
		GameObject particle = Prefab("TapParticle");

		// The level digits start as nums3_1, nums3_0 and nums3_1 whatever the number is; only
		// number > 1 changes the layout.
		Sprite(Obj("MNum", 150, 400), "nums3_1");
		Sprite(Obj("Num1", 180, 400), "nums3_0");
		Sprite(Obj("Num2", 200, 400), "nums3_1");
		GameObject bg = Obj("SceBg", 0, 0, null, 900);
		Sprite(bg, "sce_bg", 400);
		Add<ShiPei>(bg);
		Add<DrawBorder>(Obj("Border", 0, 0));
		Add<SGizmos>(Obj("Marker", 0, -230));

		// PhiMan sits at the origin, so the local positions of the bodies under it equal their
		// world positions.
		GameObject phi = Obj("PhiMan", 0, 0);
		GameObject plate1 = Body<Plate>("Plate1", -30, 190, phi.transform, "plate", 100, 20);
		GameObject food1 = Food("Food1", -30, 230, phi.transform, plate1, 2);
		GameObject rope = Body<RopeCheck>("Rope1", -30, 290, phi.transform, "rope", 10, 80);
		GameObject check = Body<PlateCheck>("PlateCheck1", 40, 40, phi.transform, "plate", 80, 40);
		((PlateCheck)check.GetComponent(typeof(PlateCheck))).mType = 1;
		GameObject food2 = Food("Food2", 40, 80, phi.transform, check, 2);
		GameObject sphere1 = Body<Shpere>("Sphere1", 0, 390, phi.transform, "sphere", 30, 30);
		GameObject plate2 = Body<Plate>("Plate2", 0, 350, phi.transform, "plate", 30, 20);
		// Plate1, Rope1 and PlateCheck1 send 2, Sphere1 sends 2 and 1, and Plate2 sends nothing.
		// With the pairs set here, message 2 from Plate1 matches a slot of both Rope1 and Food1,
		// and message 1 or 2 from Sphere1 matches Plate2.
		Sends(plate1, particle, 2);
		Sends(rope, particle, 2);
		Sends(check, particle, 2);
		Sends(sphere1, particle, 2, 1);
		Sends(plate2, particle);
		Answers(rope, plate1, 2);
		Answers(plate2, sphere1, 2, sphere1, 1);

		// The dino is at z 50, and its box is on the tap layer.
		GameObject dinoObj = Obj("Dino", 0, -340, null, 50);
		Sprite(dinoObj, "dino", 200);
		Box(dinoObj, 200, 120);
		Dino dino = Add<Dino>(dinoObj);
		DinoClips(dinoObj);
		// FoodList holds two foods, or three from level 2 on.
		List<GameObject> foods = new List<GameObject> { food1, food2 };
		if (number > 1)
		{
			GameObject sphere2 = Body<Shpere>("Sphere2", -160, 300, phi.transform, "sphere", 40, 40);
			Sends(sphere2, particle, 2);
			foods.Add(Food("Food3", -160, 250, phi.transform, sphere2, 2));
		}
		foreach (GameObject f in foods)
		{
			Dino.FoodStruct fs = new Dino.FoodStruct();
			fs.Food = f;
			dino.FoodList.Add(fs);
		}
		GameObject open = Obj("Open", 0, -150, null, 50);
		// Open and Eat are trigger boxes kept off the tap layer, at y -150 and -230 above the
		// dino.
		Box(open, 160, 60, false).isTrigger = true;
		Add<DinoTrigger>(open);
		GameObject eat = Obj("Eat", 0, -230, null, 50);
		Box(eat, 120, 60, false).isTrigger = true;
		Add<DinoTrigger>(eat);

		GameObject enemy = Obj("PlateEnemy", -160, -60);
		Sprite(enemy, "enemy", 80);
		Box(enemy, 80, 60, false);
		Add<Enemy>(enemy).particle = Prefab("EnemyParticle");
		// The attack clip fires AttackOver at its end, one second in; PlayDefault starts it as
		// soon as the scene is built.
		Anim(enemy, new exSpriteAnimClip("attack", 1f).At(1f, "AttackOver")).PlayDefault();
		Anim(Sprite(Obj("AvoidIntro", -160, 0, null, -10), "avoid_intro").gameObject, new exSpriteAnimClip("avoid", 1f));
		Add<EnemyIntro>(Obj("EnemyIntro", 0, 0));

		MenuBut menu = Button<MenuBut>("MenuButton", -200, 400, "sce_btn_menu_up");
		menu.downName = "sce_btn_menu_down";
		menu.upName = "sce_btn_menu_up";
		MenuBut replay = Button<MenuBut>("ReplayButton", -130, 400, "sce_btn_replay_up");
		replay.downName = "sce_btn_replay_down";
		replay.upName = "sce_btn_replay_up";
		MenuBut hints = Button<MenuBut>("HintsButton", 200, 400, "sce_btn_hint_up");
		hints.downName = "sce_btn_hint_down";
		hints.upName = "sce_btn_hint_up";
		// The hint overlay is handed the hint button so it can refer to it.
		Hints(hints.gameObject);
	}

	static void DinoClips(GameObject dino)
	{
		// Every clip ends with an AnimalOver event at its full length, and "stand", listed first,
		// is the default.
		Anim(dino,
			new exSpriteAnimClip("stand", 1f).At(1f, "AnimalOver"),
			new exSpriteAnimClip("disapoint", 1f).At(0.2f, "DinoDis").At(1f, "AnimalOver"),
			new exSpriteAnimClip("dizzy1", 1f).At(0f, "DinoDizzy").At(1f, "AnimalOver"),
			new exSpriteAnimClip("dizzy2", 1f).At(0.1f, "DinoDizzy2").At(0.9f, "DinoDizzyOver").At(1f, "AnimalOver"),
			new exSpriteAnimClip("eating", 1f).At(0f, "StartEat").At(0.2f, "Eat1").At(0.4f, "Eat2").At(0.6f, "Eat3")
				.At(0.8f, "EatOver").At(0.9f, "DinoFat").At(1f, "AnimalOver"),
			new exSpriteAnimClip("happy", 1f).At(0.1f, "DinoHappy1").At(1f, "AnimalOver"),
			new exSpriteAnimClip("happy2", 1f).At(0.1f, "DinoHappy2").At(1f, "AnimalOver"),
			new exSpriteAnimClip("openmouth", 0.5f).At(0f, "StartOpen").At(0.5f, "AnimalOver"),
			new exSpriteAnimClip("tap", 0.6f).At(0f, "DinoTap").At(0.6f, "AnimalOver"),
			new exSpriteAnimClip("unwell", 1f).At(0.1f, "DinoUnwell").At(1f, "AnimalOver"));
	}

	/// <summary>The hint overlay: two steps over the two food holders, and the hand that walks them.</summary>
	static void Hints(GameObject button)
	{
		GameObject hint = Obj("Hint", 0, 0, null, -50);
		HintMan hm = Add<HintMan>(hint);
		// The two steps sit at the positions of Plate1 (-30, 190) and PlateCheck1 (40, 40). The
		// overlay is at z -50, in front of the level.
		hm.ChildrenObj = new GameObject[] { Obj("HintStep1", -30, 190, hint.transform), Obj("HintStep2", 40, 40, hint.transform) };
		foreach (GameObject step in hm.ChildrenObj)
		{
			Sprite(step, "hint_step");
			Add<Renderer>(step);
		}
		hm.BgObj = Sprite(Obj("HintBg", 0, 0, hint.transform, 10), "hint_bg", 400).gameObject;
		hm.HalfObj = Sprite(Obj("HintHalf", 0, -300, hint.transform, 5), "hint_half", 400).gameObject;
		hm.LightObj = Sprite(Obj("HintLight", 0, 0, hint.transform, 4), "hint_light").gameObject;
		hm.HintBut = button;
		hm.LevelDis = Sprite(Obj("LevelDis", 0, -480), "hint_level", 200).gameObject;
		GameObject hand = Obj("AniObj", 0, 0, hint.transform, -5);
		Sprite(hand, "hint_hand");
		Add<Renderer>(hand);
		// The hand's one-second clip ends with HintAniOver.
		Anim(hand, new exSpriteAnimClip("hand", 1f).At(1f, "HintAniOver"));
		Add<HintAnimor>(hand);
		hm.AniObj = hand;
		hm.TapObj = Sprite(Obj("HintTap", 0, 0, hand.transform), "hint_tap").gameObject;
		// ManHint lives on its own object, separate from the overlay it is given.
		Add<ManHint>(Obj("ManHint", 0, 0)).HintObj = hint;
	}

	// ---- level: the result ----

	static void Result()
	{
		Camera(typeof(LevelMan));
		Sprite(Obj("bg", 0, 0, null, 800), "lcf_bg", 480);
		GameObject level = Obj("Level", 0, 0);
		Add<Level>(level).bomb = Prefab("Bomb");
		for (int i = 1; i <= 3; i++)
		{
			// LevStar1 to LevStar3 sit at x -100, 0 and 100 under Level; each star clip fires
			// starover at 0.6 seconds.
			GameObject star = Obj("LevStar" + i, -200 + i * 100, 150, level.transform);
			Sprite(star, "lcf_star");
			Anim(star, new exSpriteAnimClip("star", 0.6f).At(0.6f, "starover"));
		}
		Sprite(Obj("LevPanel", 0, 0, null, 100), "lcf_panel", 400);
		Sprite(Obj("LevMNum", -60, 250), "nums1_1");
		Sprite(Obj("LevNum1", 0, 250), "nums1_0");
		Sprite(Obj("LevNum2", 20, 250), "nums1_1");
		for (int i = 1; i <= 4; i++)
		{
			// Two rows of four digits at x 20 to 80: LevBNum at y 50 and LevSNum at y 0.
			Sprite(Obj("LevBNum" + i, i * 20, 50), "nums2_0");
			Sprite(Obj("LevSNum" + i, i * 20, 0), "nums2_0");
		}
		// Each entry is "name x y sprite", so "RetryButton -120 -250 lcf_btn_retry" makes a button
		// at (-120, -250) showing lcf_btn_retry_up, or lcf_btn_retry_down when pressed.
		string[] buttons = { "RetryButton -120 -250 lcf_btn_retry", "NextButton 120 -250 lcf_btn_next", "LevMenu 0 -350 lcf_btn_menu" };
		foreach (string b in buttons)
		{
			string[] p = b.Split(' ');
			ButtonLevel bl = Button<ButtonLevel>(p[0], float.Parse(p[1]), float.Parse(p[2]), p[3] + "_up");
			bl.NormalName = p[3] + "_up";
			bl.ClickName = p[3] + "_down";
		}
		ParticleSystems();
		GameObject rate = Obj("RateMan", 0, 0, null, 50);
		Sprite(rate, "rate_panel", 300);
		// The box is added before the sprite, and both rate buttons are on the tap layer under
		// RateMan.
		Sprite(Box(Obj("ButtonYes", -80, -50, rate.transform), 100, 60).gameObject, "rate_yes");
		Sprite(Box(Obj("ButtonNO", 80, -50, rate.transform), 100, 60).gameObject, "rate_no");
	}
}
