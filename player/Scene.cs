/*
 * Builds the level named "monster" in code when Host loads it. Register only hands Build to Host;
 * Build then creates the managers, backgrounds, title and prologue itself, and the five Build
 * helpers add the fix, repair, flight, crash-repair and ending scenes, each a root that starts
 * inactive. Every sprite shares one collection and every sound one cache. Both are static fields
 * replaced at the start of Build, so Sprite and Clip need Build to have set them first. Objects
 * are linked by assigning fields on the managers and components added to them, and MainManager
 * receives each scene root and the part slots.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds scene "monster" in code, as the editor would have saved it: only the objects, names,
/// tags, components and inspector values that the scripts use. Art and sound are blank
/// placeholders with names (and, for sounds, lengths).
/// </summary>
public static class Scene
{
	/// <summary>
	/// Each name is a root built below with no parent; Program reports only these roots turning on
	/// or off, so a new scene root must be listed here to be reported.
	/// </summary>
	public static readonly string[] Roots = { "Title", "PrologScene", "FixScene", "FixUFOScene", "GameScene", "FixUFOScene2", "EndingScene", "SkyBG", "SpaceBG", "ADDDUNG" };

	/// <summary>
	/// One collection for every sprite in the level; Sprite adds each name it has not met before
	/// looking up its id.
	/// </summary>
	static tk2dSpriteCollectionData sprites;
	/// <summary>
	/// Keyed by name: a second request for a name returns the first clip and ignores the new
	/// length, so one name always means one shared clip.
	/// </summary>
	static Dictionary<string, AudioClip> clips;

	public static void Register()
	{
		// Only hands Build to Host under the name that Program.Main loads next.
		Host.RegisterLevel("monster", Build);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent; objects
	/// with no parent are placed in world space.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x, float y, float z, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	static tk2dSprite Sprite(GameObject go, string name)
	{
		return Sprite<tk2dSprite>(go, name);
	}

	/// <summary>
	/// Generic so that clipped sprites are built the same way. The name is added to the collection
	/// first, so the id lookup always finds it.
	/// </summary>
	static T Sprite<T>(GameObject go, string name) where T : tk2dSprite
	{
		T s = go.AddComponent<T>();
		s.Collection = sprites;
		if (!sprites.spriteNames.Contains(name)) sprites.spriteNames.Add(name);
		s.spriteId = sprites.GetSpriteIdByName(name);
		return s;
	}

	static BoxCollider Box(GameObject go, float w, float h, bool trigger = false)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = new Vector3(w, h, 1);
		c.isTrigger = trigger;
		return c;
	}

	static AudioClip Clip(string name, float seconds = 1f)
	{
		AudioClip c;
		// Mono at 44100 samples a second, with the length truncated to whole samples: 0.3 seconds
		// gives 13230.
		if (!clips.TryGetValue(name, out c)) clips[name] = c = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false);
		return c;
	}

	static AudioSource Audio(GameObject go, AudioClip clip = null)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = clip;
		return a;
	}

	/// <summary>
	/// Clicks send the named method to target. Callers pass null and an empty name where the object
	/// only needs to be clickable or draggable, as with props, drinks and fins.
	/// </summary>
	static tk2dUIItem Button(GameObject go, GameObject target, string method, float w, float h)
	{
		Box(go, w, h);
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = method;
		return item;
	}

	/// <summary>
	/// With CLICK the actions wait for a call to Action. With ENABLE they play every time the
	/// object is enabled, after it is put back to its first pose.
	/// </summary>
	static InterActionController Controller(GameObject go, INTERACTION interaction = INTERACTION.CLICK)
	{
		InterActionController c = go.AddComponent<InterActionController>();
		c.interaction = interaction;
		return c;
	}

	/// <summary>
	/// fEndTime -1 lets a repeating play run until stopped; a positive value ends it after that
	/// many seconds, as the face in Part does after 0.8.
	/// </summary>
	static T Action<T>(GameObject go, float time, LOOPTYPE loop = LOOPTYPE.none, float end = -1f) where T : ActionScript
	{
		T a = go.AddComponent<T>();
		a.fTime = time;
		a.looptype = loop;
		a.fEndTime = end;
		return a;
	}

	static MoveActionScript Move(GameObject go, Vector3 target, float time, LOOPTYPE loop = LOOPTYPE.none, float end = -1f)
	{
		MoveActionScript m = Action<MoveActionScript>(go, time, loop, end);
		m.vMoveTargetPosition = target;
		return m;
	}

	static RotateActionScript Rotate(GameObject go, float amount, float time, LOOPTYPE loop = LOOPTYPE.none)
	{
		RotateActionScript r = Action<RotateActionScript>(go, time, loop);
		r.Amount = amount;
		return r;
	}

	static tk2dSpriteAnimator Animator(GameObject go, bool loop = false)
	{
		tk2dSpriteAnimator a = go.AddComponent<tk2dSpriteAnimator>();
		a.loop = loop;
		return a;
	}

	/// <summary>
	/// An inactive sprite named after the object in lower case, such as "Burst" giving "burst",
	/// with a non-looping animator.
	/// </summary>
	static GameObject Effect(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent, x, y, z, false);
		Sprite(go, name.ToLowerInvariant());
		Animator(go);
		return go;
	}

	// A launch pad shared by both repair scenes: the ship, its fire and body lights, the walls and
	// the background.
	static GameObject Ship(string name, Transform scene, float flyTo, out GameObject fire, out GameObject lights)
	{
		// Sits at z 150 and flies up to y flyTo over 2 seconds when its controller acts.
		GameObject ship = Obj(name, scene, 0, 0, 150);
		Sprite(ship, "ship");
		ship.AddComponent<InterActionPlay>();
		Controller(ship);
		Move(ship, new Vector3(0, flyTo, 150), 2f);
		Audio(ship, Clip("ufo_engine", 2f));
		fire = Obj("Fire", ship.transform, 0, -6, -1, false);
		Sprite(fire, "fire");
		lights = Obj("BodyLight", ship.transform, 0, 2, -2, false);
		List<Renderer> lamps = new List<Renderer>();
		for (int i = 0; i < 3; i++)
		{
			// Three lamps at x -4, 0 and 4 under the lights group, their renderers switched off,
			// handed in order to UFO_Light.
			GameObject lamp = Obj("Light" + i, lights.transform, i * 4 - 4, 0, 0);
			Sprite(lamp, "light");
			lamps.Add(lamp.AddComponent<Renderer>());
			lamps[i].enabled = false;
		}
		lights.AddComponent<UFO_Light>().BodyLight = lamps.ToArray();
		return ship;
	}

	static InterActionController Wall(string name, Transform scene, float x, float openX)
	{
		// Slides from x to openX in one second when acted, such as -30 to -60 for the left wall.
		GameObject wall = Obj(name, scene, x, 0, 120);
		Sprite(wall, "wall");
		InterActionController c = Controller(wall);
		Move(wall, new Vector3(openX, 0, 120), 1f);
		return c;
	}

	static InterActionController Background(string name, Transform scene)
	{
		GameObject bg = Obj(name, scene, 0, 0, 300);
		Sprite(bg, "repair_bg");
		InterActionController c = Controller(bg);
		// Sinks 20 units over 3 seconds when acted.
		Move(bg, new Vector3(0, -20, 300), 3f);
		return c;
	}

	static tk2dSprite[] Decorations(Transform parent, float x, float y, float z)
	{
		tk2dSprite[] deco = new tk2dSprite[3];
		// Three inactive sprites devil01 to devil03 spaced 3 apart from x, so x -3 gives -3, 0 and
		// 3.
		for (int i = 0; i < 3; i++) deco[i] = Sprite(Obj("Deco" + (i + 1), parent, x + i * 3, y, z, false), "devil0" + (i + 1));
		return deco;
	}

	static AudioClip[] Clips(string name, int count, float seconds)
	{
		AudioClip[] list = new AudioClip[count];
		// Names count from 0, so Clips("fix", 2, 0.5f) gives fix0 and fix1; both repair scenes get
		// these same clips from the cache.
		for (int i = 0; i < count; i++) list[i] = Clip(name + i, seconds);
		return list;
	}

	static void Build()
	{
		// Set before any helper runs, since Sprite and Clip read these fields.
		sprites = new tk2dSpriteCollectionData();
		// Registered up front, so that angel01 to angel03 and the later drink variants have ids
		// although no object here is built with them; Sprite adds every other name as it meets it.
		foreach (string set in new[] { "devil0", "angel0" }) for (int i = 1; i <= 3; i++) sprites.spriteNames.Add(set + i);
		foreach (string drink in new[] { "can0", "bottle0" }) for (int i = 1; i <= 5; i++) sprites.spriteNames.Add(drink + i);
		clips = new Dictionary<string, AudioClip>();

		// Always there: the background camera, the pointer dispatcher and the managers.
		GameObject bgCamera = Obj("BGCamera", null, 0, 0, -100, true, "MainCamera");
		// This camera is also the drag camera for robot parts and fins, and it is handed to the
		// flight scene's UFO_Move.
		bgCamera.AddComponent<Camera>();
		Obj("tk2dUIManager", null, 0, 0, 0).AddComponent<tk2dUIManager>();

		GameObject mainObject = Obj("MainManager", null, 0, 0, 0);
		AudioSource music = Audio(mainObject);
		music.loop = true;
		MainManager main = mainObject.AddComponent<MainManager>();
		main.TitleBGM = Clip("title_bgm", 30f);
		main.PlayBGM = Clip("fix_bgm", 30f);
		main.GameBGM = Clip("game_bgm", 30f);
		main.ModBGM = Clip("mod_bgm", 30f);
		main.FixClip = Clips("robot_voice", 2, 1f);

		GameObject eatAudioObject = Obj("EatAudioManager", null, 0, 0, 0);
		Audio(eatAudioObject);
		EatAudioManager eatAudio = eatAudioObject.AddComponent<EatAudioManager>();
		eatAudio.EatClip = Clips("can", 2, 0.5f);
		eatAudio.EatEndClip = Clips("burp", 2, 0.5f);
		eatAudio.BottleClip = Clip("bottle", 0.5f);
		eatAudio.ThankyouClip = Clips("thankyou", 2, 2f);
		eatAudio.Catch = Clip("catch", 0.3f);
		eatAudio.Hungry = Clip("hungry", 1f);

		DecoManager decoManager = Obj("DecoManager", null, 0, 0, 0).AddComponent<DecoManager>();
		GameObject recycle = Obj("RecycleManager", null, 0, 0, 0);
		GameObject[] suction = new GameObject[3];
		for (int i = 0; i < 3; i++) suction[i] = Effect("Such_Eff", recycle.transform, 0, 0, 0);
		recycle.AddComponent<RecycleManager>().SuchEffect = suction;

		// Backgrounds.
		GameObject sky = Obj("SkyBG", null, 0, 0, 400, false);
		Sprite(sky, "sky");
		sky.AddComponent<Renderer>();
		sky.AddComponent<BG_Offset>();
		GameObject space = Obj("SpaceBG", null, 0, 0, 400, false);
		Sprite(space, "space");
		Transform[] stars = new Transform[8];
		// Eight stars, all built at the space background's origin and handed to StarPos.
		for (int i = 0; i < stars.Length; i++) stars[i] = Sprite(Obj("Star", space.transform, 0, 0, -1), "star").transform;
		StarPos starPos = space.AddComponent<StarPos>();
		starPos.BG_Star = stars;
		starPos.ScreenY_min = -1;
		GameObject adddung = Obj("ADDDUNG", null, 0, 16, 50, false);
		Sprite(adddung, "adddung");
		main.SkyBG = sky;
		main.SpaceBG = space;
		main.ADDDUNG = adddung;

		// Title.
		GameObject title = Obj("Title", null, 0, 0, 0);
		Sprite(Obj("Logo", title.transform, 0, 6, 100), "title");
		TitleManager titleManager = title.AddComponent<TitleManager>();
		// The start button starts hidden; a click sends Btn_Start to the Title object.
		titleManager.Btn = Obj("Btn", title.transform, 0, -10, 90, false);
		Sprite(titleManager.Btn, "btn_start");
		Button(titleManager.Btn, title, "Btn_Start", 10, 4);
		titleManager.UFO_beep = Audio(Obj("UFO_beep", title.transform, 0, 0, 0), Clip("ufo_beep", 0.6f));
		main.Title = title;

		// Prologue: the UFO flies toward Earth.
		GameObject prolog = Obj("PrologScene", null, 0, 0, 0, false);
		prolog.AddComponent<PrologManager>();
		GameObject earth = Obj("Earth", prolog.transform, 25, 12, 60);
		Sprite(earth, "earth");
		GameObject ufo = Obj("UFO", prolog.transform, -25, -12, 50);
		Sprite(ufo, "ufo");
		// With ENABLE, whenever PrologScene is turned on the UFO returns to (-25, -12) and flies
		// to (20, 9) over 5 seconds.
		Controller(ufo, INTERACTION.ENABLE);
		Move(ufo, new Vector3(20, 9, 50), 5f);
		Audio(ufo, Clip("ufo_fly", 2f));
		UFO prologUFO = ufo.AddComponent<UFO>();
		prologUFO.Earth = earth.transform;
		prologUFO.UFOParticle = Obj("Particle", ufo.transform, -3, 0, 1).AddComponent<ParticleEmitter>();
		main.PrologScene = prolog;

		// The fix scene is built first; the other helpers reuse the managers and camera made
		// above.
		BuildFixScene(main, bgCamera);
		BuildRepair(main);
		BuildFlight(main, decoManager, bgCamera);
		BuildCrashRepair(main, decoManager, bgCamera);
		BuildEnding(main, decoManager);
	}

	static void BuildFixScene(MainManager main, GameObject bgCamera)
	{
		GameObject fix = Obj("FixScene", null, 0, 0, 0, false);
		FixManager manager = fix.AddComponent<FixManager>();
		main.FixScene = fix;
		Transform t = fix.transform;

		// Starts 40 units up and, with ENABLE, drops to y 0 over 2 seconds each time it is
		// enabled.
		GameObject subCamera = Obj("SubCamera", t, 0, 40, -100, false);
		subCamera.AddComponent<Camera>();
		Controller(subCamera, INTERACTION.ENABLE);
		Move(subCamera, new Vector3(0, 0, -100), 2f);
		manager.SubCamera = subCamera;

		GameObject such = Obj("Such", t, 0, 0, 0);
		// The source's clip and LeafSound are one clip, since Clip caches by name.
		Audio(such, Clip("leaf", 0.5f));
		Such suchScript = such.AddComponent<Such>();
		suchScript.LeafSound = Clip("leaf", 0.5f);
		suchScript.Stone = Clip("stone", 0.5f);
		suchScript.SuchItem = Clip("such", 0.5f);

		// The scenery the parts hide behind: props slide aside, leaves rustle.
		float[,] spots = { { -20, -5 }, { 5, -8 }, { 22, -4 }, { -30, 8 }, { 12, 10 } };
		string[] props = { "Tree", "Rock", "Box" };
		for (int i = 0; i < 3; i++)
		{
			GameObject prop = Obj(props[i], t, spots[i, 0], spots[i, 1], 110, true, "Object");
			Sprite(prop, props[i].ToLowerInvariant());
			// Props are clickable without sending a message; each moves toward (0, 0, 0) in 0.3
			// seconds when acted.
			Button(prop, null, "", 8, 8);
			Controller(prop);
			Move(prop, Vector3.zero, 0.3f);
			Audio(prop, Clip("rustle", 0.4f));
			prop.AddComponent<ObjectMove>();
		}
		for (int i = 3; i < 5; i++)
		{
			GameObject leaf = Obj("Leaf", t, spots[i, 0], spots[i, 1], 120, true, "Leaf");
			Sprite(leaf, "leaf");
			Box(leaf, 8, 8);
			Animator(leaf);
		}
		manager.HidePos = new Transform[5];
		for (int i = 0; i < 5; i++) manager.HidePos[i] = Obj("HidePos" + i, t, spots[i, 0], spots[i, 1], 150).transform;

		// The robot being fixed: the parts join it, then it is fed.
		GameObject robotFix = Obj("Robot_FIX", t, 0, 0, 200);
		// A touch sends RobotTouch to MainManager's object; while acting, the robot scales to 1.05
		// and back, 0.2 seconds each way.
		Button(robotFix, main.gameObject, "RobotTouch", 12, 20);
		robotFix.AddComponent<InterActionPlay>();
		Controller(robotFix);
		Action<ScaleActionScript>(robotFix, 0.2f, LOOPTYPE.pingpong).vTargetScale = new Vector3(1.05f, 1.05f, 1);
		manager.Robot_FIX = robotFix.transform;
		main.FixRobot = robotFix.transform;

		manager.mouse = Obj("Mouth", t, 0, 6, 180, false);
		Sprite(manager.mouse, "mouth");
		// Two eating effects either side of the mouth, at x -2 and 2.
		manager.EatEff = new[] { Effect("Eat_Eff", t, -2, 6, 170), Effect("Eat_Eff", t, 2, 6, 170) };

		// The outlines, one a part; arms and head are a group over their sprites.
		GameObject shadow = Obj("Shadow_Robot", t, 0, 0, 190, false);
		ShadowParts shadowParts = shadow.AddComponent<ShadowParts>();
		// Outline offsets equal the part offsets in Part, so each part lines up with its outline:
		// arms at x -7 and 7 with y 2, head at y 9, body at y 1 and foot at y -7.
		GameObject armL = Obj("ARM_LEFT", shadow.transform, -7, 2, 0);
		shadowParts.S_ARM_LEFT = Sprite(Obj("arm", armL.transform, 0, 0, 0), "arm_left0");
		shadowParts.S_ARM_LEFT_HAND = Sprite(Obj("hand", shadowParts.S_ARM_LEFT.transform, 0, -3, 0), "hand_left0");
		GameObject armR = Obj("ARM_RIGHT", shadow.transform, 7, 2, 0);
		shadowParts.S_ARM_RIGHT = Sprite(Obj("arm", armR.transform, 0, 0, 0), "arm_right0");
		shadowParts.S_ARM_RIGHT_HAND = Sprite(Obj("hand", shadowParts.S_ARM_RIGHT.transform, 0, -3, 0), "hand_right0");
		GameObject head = Obj("HEAD", shadow.transform, 0, 9, 0);
		shadowParts.S_HEAD0 = Sprite(Obj("Head_0", head.transform, 0, 0, 0), "head0_0");
		shadowParts.S_HEAD1 = Sprite(Obj("Head_1", head.transform, 0, 2, 0), "head1_0");
		shadowParts.S_BODY = Sprite(Obj("BODY", shadow.transform, 0, 1, 0), "body0");
		shadowParts.S_FOOT = Sprite(Obj("FOOT", shadow.transform, 0, -7, 0), "foot0");
		GameObject bursts = Obj("Bursts", t, 0, 0, 170);
		// One burst per outline, at the same offsets, in a separate active group.
		shadowParts.E_Left = new[] { Effect("Burst", bursts.transform, -7, 2, 0) };
		shadowParts.E_Right = new[] { Effect("Burst", bursts.transform, 7, 2, 0) };
		shadowParts.E_Head = new[] { Effect("Burst", bursts.transform, 0, 9, 0) };
		shadowParts.E_Body = new[] { Effect("Burst", bursts.transform, 0, 1, 0) };
		shadowParts.E_Foot = new[] { Effect("Burst", bursts.transform, 0, -7, 0) };
		manager.Shadow_Robot = shadow;
		manager.ShadowPartsManager = shadow.transform;

		// The part slots, each over its variants.
		GameObject robot = Obj("Robot", t, 0, 0, 0, false);
		manager.Robot = robot.transform;
		Transform[] slots = new Transform[5];
		string[] slotNames = { "ArmLeft", "ArmRight", "Head", "Body", "Foot" };
		// Arm and head parts target their outline groups, but body and foot target the outline
		// sprites themselves.
		Transform[] targets = { armL.transform, armR.transform, head.transform, shadowParts.S_BODY.transform, shadowParts.S_FOOT.transform };
		for (int s = 0; s < 5; s++)
		{
			slots[s] = Obj(slotNames[s], robot.transform, 0, 0, 0).transform;
			Transform[] variants = new Transform[2];
			// Two variants a slot, ten parts in all, each dragged with the background camera.
			for (int v = 0; v < 2; v++) variants[v] = Part(s, v, slots[s], targets[s], bgCamera.GetComponent<Camera>());
			slots[s].gameObject.AddComponent<RobotParts>().PartsCOUNT = variants;
		}
		// The same five slot transforms go to MainManager and to ShadowParts.
		main.ArmLeft = slots[0];
		main.ArmRight = slots[1];
		main.Head = slots[2];
		main.Body = slots[3];
		main.Foot = slots[4];
		shadowParts.ARM_LEFT = slots[0];
		shadowParts.ARM_RIGHT = slots[1];
		shadowParts.HEAD = slots[2];
		shadowParts.BODY = slots[3];
		shadowParts.FOOT = slots[4];

		// The guide and its button, and the button on to the UFO repair.
		GameObject menualButton = Obj("Btn_Menual", t, 30, 15, 100);
		Sprite(menualButton, "btn_menual");
		Button(menualButton, fix, "Btn_menual", 6, 6);
		// With ENABLE, the guide button pulses to 1.2 scale whenever the fix scene is enabled.
		manager.Menual = Controller(menualButton, INTERACTION.ENABLE);
		Action<ScaleActionScript>(menualButton, 0.4f, LOOPTYPE.pingpong).vTargetScale = new Vector3(1.2f, 1.2f, 1);
		// The guide waits hidden 40 units up and moves toward the origin in 0.5 seconds; its X
		// button sends Btn_X to the fix scene.
		GameObject guide = Obj("Monster_Menual", t, 0, 40, 165, false);
		Sprite(guide, "menual");
		manager.Monster_Menual = guide.AddComponent<InterActionPlay>();
		Controller(guide);
		Move(guide, Vector3.zero, 0.5f);
		GameObject close = Obj("Btn_X", guide.transform, 14, 10, -5);
		Sprite(close, "btn_x");
		Button(close, fix, "Btn_X", 4, 4);
		GameObject fixButton = Obj("Btn_FIX", t, 45, -14, 100);
		Sprite(fixButton, "btn_fix");
		Button(fixButton, fix, "Btn_FixUFO", 8, 4);
		manager.Btn_FIX = Controller(fixButton);
		// Btn_FIX slides from x 45 to x 28 when acted.
		Move(fixButton, new Vector3(28, -14, 100), 0.5f);

		// Feeding: each visit spawns the drinks from the prefab.
		GameObject drinks = Obj("Drinks", null, 0, 0, 0);
		string[] drinkNames = { "can", "bottle", "can" };
		float[,] drinkSpots = { { -25, -13 }, { -5, -13 }, { 12, 10 } };
		for (int i = 0; i < 3; i++)
		{
			GameObject drink = Obj(drinkNames[i], drinks.transform, drinkSpots[i, 0], drinkSpots[i, 1], 130, true, "Eat");
			Sprite(drink, drinkNames[i] + "01");
			Button(drink, null, "", 4, 6);
			Audio(drink, Clip("pick", 0.3f));
			drink.AddComponent<EatItem>();
		}
		Host.MakePrefab(drinks);
		Obj("EatManager", t, 0, 0, 0).AddComponent<EatManager>().pf_EatObject = drinks;
	}

	// A part variant: named as Robot_FIX's children are looked up, tagged Robot, draggable onto its
	// outline. It is built where it stands on the robot (Robot_FIX is at z 200).
	static Transform Part(int slot, int variant, Transform parent, Transform target, Camera uiCamera)
	{
		// Indexed by slot in the order ArmLeft, ArmRight, Head, Body, Foot; the offsets equal the
		// outline offsets in BuildFixScene.
		string[] names = { "ARM_LEFT", "ARM_RIGHT", "Head", "Body", "Foot" };
		float[] x = { -7, 7, 0, 0, 0 };
		float[] y = { 2, 2, 9, 1, -7 };
		// Placed at z -20 under its slot, tagged Robot, with a 6 by 6 box and a UI item so it can
		// be grabbed.
		GameObject part = Obj(names[slot], parent, x[slot], y[slot], -20, true, "Robot");
		Box(part, 6, 6);
		part.AddComponent<tk2dUIItem>();
		Audio(part, Clip("attach", 0.5f));
		AttachItem attach = part.AddComponent<AttachItem>();
		attach.target = target;
		attach.uiCamera = uiCamera;
		if (slot < 2)
		{
			string side = slot == 0 ? "left" : "right";
			// sign mirrors the motions: the left arm swings 40 and the right -40, each then
			// wobbling 10 back and forth, and the hands likewise 60 and 15. Both Rotate scripts on
			// one object play together when its controller acts.
			float sign = slot == 0 ? 1 : -1;
			GameObject arm = Obj("arm", part.transform, 0, 0, 0);
			// The variant suffix gives arm_left1 and hand_left1 for slot 0 variant 1; variant 0
			// matches the outline sprites.
			Sprite(arm, "arm_" + side + variant);
			Controller(arm);
			Rotate(arm, 40 * sign, 0.3f);
			Rotate(arm, 10 * sign, 0.25f, LOOPTYPE.pingpong);
			GameObject hand = Obj("hand", arm.transform, 0, -3, 0);
			Sprite(hand, "hand_" + side + variant);
			Controller(hand);
			Rotate(hand, 60 * sign, 0.3f);
			Rotate(hand, 15 * sign, 0.25f, LOOPTYPE.pingpong);
		}
		else if (slot == 2)
		{
			Controller(part);
			Rotate(part, 8, 0.3f, LOOPTYPE.pingpong);
			Sprite(Obj("Head_0", part.transform, 0, 0, 0), "head0_" + variant);
			GameObject face = Obj("Head_1", part.transform, 0, 2, -1);
			Sprite(face, "head1_" + variant);
			Controller(face);
			// The face bobs between y 2 and 2.5, 0.2 seconds each way, and stops after 0.8 seconds
			// because fEndTime is set.
			Move(face, new Vector3(0, 2.5f, -1), 0.2f, LOOPTYPE.pingpong, 0.8f);
			for (int e = 0; e < 2; e++)
			{
				// Two eyes at x -1.5 and 1.5 with looping animators.
				GameObject eye = Obj("Eye" + e, part.transform, e * 3 - 1.5f, 2, -2);
				Sprite(eye, "eye");
				Animator(eye, true);
			}
		}
		else if (slot == 3)
		{
			Sprite(part, "body" + variant);
			tk2dClippedSprite energe = Sprite<tk2dClippedSprite>(Obj("energe", part.transform, 0, 0, -1), "energe");
			// A clip height of 0 starts the gauge empty; Program's look prints it as "clipped
			// 0.00".
			energe.ClipRect = new Rect(0, 0, 1, 0);
		}
		else
		{
			Sprite(part, "foot" + variant);
		}
		return part.transform;
	}

	static void BuildRepair(MainManager main)
	{
		GameObject scene = Obj("FixUFOScene", null, 0, 0, 0, false);
		Audio(scene, Clip("launch", 2f));
		FixUFOManager manager = scene.AddComponent<FixUFOManager>();
		manager.FixAudioClip = Clips("fix", 2, 0.5f);
		manager.CatchClip = Clip("catch_tool", 0.3f);
		main.FixUFOScene = scene;
		Transform t = scene.transform;

		GameObject fire, lights;
		// Flies up to y 40; the crash repair uses the same builder with 45.
		GameObject ship = Ship("Ship", t, 40, out fire, out lights);
		manager.tUFO = ship.GetComponent<InterActionPlay>();
		manager.UFOFIRE = fire;
		manager.BodyLight = lights;
		manager.BG = Background("UFO_BG", t);
		manager.Wall_left = Wall("Wall_Left", t, -30, -60);
		manager.Wall_Right = Wall("Wall_Right", t, 30, 60);

		// The damage: sparks (each with a child where its suction shows), dirt and bolts.
		manager.tBody = Obj("Sparks", ship.transform, 0, 0, -10).transform;
		manager.tDirty = Obj("Dirts", ship.transform, 0, 0, -10).transform;
		manager.tBolt = Obj("Bolts", ship.transform, 0, 0, -10).transform;
		float[] sparkX = { -10, 0, 10 };
		manager.BrokenBody = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Three sparks at x -10, 0 and 10; each Point child sits 1 above its spark.
			GameObject spark = Obj("Spark", manager.tBody, sparkX[i], 4, 0, true, "Spark");
			Sprite(spark, "spark");
			Box(spark, 3, 3);
			Obj("Point", spark.transform, 0, 1, 0);
			manager.BrokenBody[i] = spark;
		}
		for (int i = 0; i < 2; i++)
		{
			// Two dirt spots at x -6 and 6 and two bolts at x -12 and 12, each with a 3 by 3 box.
			GameObject dirt = Obj("Dirty", manager.tDirty, i * 12 - 6, -2, 0, true, "Dirty");
			Sprite(dirt, "dirty");
			Box(dirt, 3, 3);
			GameObject bolt = Obj("Bolt", manager.tBolt, i * 24 - 12, -4, 0, true, "Bolt");
			Sprite(bolt, "bolt");
			Box(bolt, 3, 3);
		}

		// The tools; each tip sits where the pointer holds its tool.
		string[] tools = { "FixMechine", "Cleaner", "Monkey" };
		string[] tags = { "Mechine", "Cleaner", "Monkey" };
		float[,] tips = { { 2, -4 }, { 0, -2 }, { 7, -1 } };
		for (int i = 0; i < 3; i++)
		{
			// Tools lie at x 12, 20 and 28, each tagged for its job and wobbling 15 back and forth
			// when acted.
			GameObject tool = Obj(tools[i], t, 12 + i * 8, -15, 90, true, tags[i]);
			Sprite(tool, tools[i].ToLowerInvariant());
			Box(tool, 5, 5);
			Controller(tool);
			Rotate(tool, 15, 0.1f, LOOPTYPE.pingpong);
			GameObject tip = Obj("Tip", tool.transform, tips[i, 0], tips[i, 1], 0);
			// The tip is a 2 by 2 trigger at the offset from tips; every tip gets all three sound
			// sets, which the cache makes shared.
			Box(tip, 2, 2, true);
			Audio(tip);
			FixMechine mechine = tip.AddComponent<FixMechine>();
			mechine.MechineClip = Clip("welder", 1f);
			mechine.CleanerClip = Clips("cleaner", 2, 1f);
			mechine.MonkeyClip = Clip("wrench", 1f);
		}
	}

	static void BuildFlight(MainManager main, DecoManager decoManager, GameObject bgCamera)
	{
		GameObject scene = Obj("GameScene", null, 0, 0, 0, false);
		main.GameScene = scene;
		Transform t = scene.transform;
		// A second camera tagged MainCamera besides BGCamera, inside GameScene; UFO_Move gets its
		// transform and the background camera.
		GameObject gameCamera = Obj("GameCamera", t, 0, 0, -10, true, "MainCamera");
		gameCamera.AddComponent<Camera>();

		GameObject ufo = Obj("UFO", t, 0, -16, 0);
		Sprite(ufo, "ufo");
		Box(ufo, 8, 4, true);
		Audio(ufo);
		Controller(ufo);
		Rotate(ufo, 0, 0.3f, LOOPTYPE.pingpong);
		UFO_Move move = ufo.AddComponent<UFO_Move>();
		move.GameCamera = gameCamera.transform;
		move.BGCamera = bgCamera;
		// The flame's animator loops; its sprite is added afterwards on the same object.
		move.Fire = Animator(Obj("Fire", ufo.transform, 0, -3, 1), true);
		Sprite(move.Fire.gameObject, "fire");
		move.UFO_Parts = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject part = Obj("UFO_Part" + i, ufo.transform, i * 3 - 3, 1, -1);
			Sprite(part, "ufo_part");
			part.AddComponent<InterActionPlay>();
			Controller(part);
			// Three parts at x -3, 0 and 3 that move to (-30, -60), (0, -60) and (30, -60) over
			// 1.5 seconds when acted.
			Move(part, new Vector3(i * 30 - 30, -60, 0), 1.5f);
			move.UFO_Parts[i] = part.transform;
		}
		move.Smoke = new[] { Obj("Smoke", ufo.transform, 0, 0, 2, false), Obj("Smoke_Big", ufo.transform, 0, 0, 2, false) };
		foreach (GameObject smoke in move.Smoke) Sprite(smoke, smoke.name.ToLowerInvariant());
		// The same three decoration sprites are held by DecoManager.GameDeco and by UFO_Move.
		decoManager.GameDeco = Decorations(ufo.transform, -3, 2, -2);
		move.Deco1 = decoManager.GameDeco[0].gameObject;
		move.Deco2 = decoManager.GameDeco[1].gameObject;
		move.Deco3 = decoManager.GameDeco[2].gameObject;
		move.ThudnerClip = Clips("thunder", 2, 1f);
		move.Drop = Clip("drop", 1f);
		move.UFO_UP = Clip("ufo_up", 1f);
		move.ClothClip = Clip("cloth", 0.5f);

		// Clouds across the way up, then the manager that places them (after them, so that they
		// wake first).
		GameObject clouds = Obj("Clouds", t, 0, 0, 0);
		Transform[] cloud = new Transform[6];
		for (int i = 0; i < cloud.Length; i++)
		{
			// Six clouds, 20 apart from y 15 to 115.
			GameObject c = Obj("Cloud", clouds.transform, 0, 15 + i * 20, 0, true, "Cloud");
			Sprite(c, "cloud");
			Box(c, 10, 5);
			Controller(c);
			Action<ScaleActionScript>(c, 1f, LOOPTYPE.pingpong);
			cloud[i] = c.transform;
		}
		Obj("CloudManager", t, 0, 0, 0).AddComponent<CloudManager>().Cloud = cloud;

		decoManager.DecoItem = new tk2dSprite[3];
		for (int i = 0; i < 3; i++)
		{
			// Pickups at y 25, 65 and 105, tagged Deco1 to Deco3, moving toward the origin and
			// back from the moment GameScene is enabled.
			GameObject pickup = Obj("Deco" + (i + 1), t, 0, 25 + i * 40, 0, true, "Deco" + (i + 1));
			decoManager.DecoItem[i] = Sprite(pickup, "devil0" + (i + 1));
			Box(pickup, 4, 4);
			Controller(pickup, INTERACTION.ENABLE);
			Move(pickup, Vector3.zero, 0.5f, LOOPTYPE.pingpong);
		}
	}

	static void BuildCrashRepair(MainManager main, DecoManager decoManager, GameObject bgCamera)
	{
		// Follows BuildRepair with the ship flying to 45, decorations on the ship, and fins in
		// place of damage and tools.
		GameObject scene = Obj("FixUFOScene2", null, 0, 0, 0, false);
		Audio(scene, Clip("launch", 2f));
		FixUFO2 manager = scene.AddComponent<FixUFO2>();
		manager.FixAudioClip = Clips("fix", 2, 0.5f);
		main.FixUFOScene2 = scene;
		Transform t = scene.transform;

		GameObject fire, lights;
		GameObject ship = Ship("Ship", t, 45, out fire, out lights);
		manager.tUFO = ship.GetComponent<InterActionPlay>();
		manager.UFOFIRE = fire;
		manager.BodyLight = lights;
		manager.BG = Background("UFO_BG", t);
		manager.Wall_left = Wall("Wall_Left", t, -30, -60);
		manager.Wall_Right = Wall("Wall_Right", t, 30, 60);
		// Decorations ride the ship at x -3, 0 and 3, y 5.
		decoManager.FixUFO2Deco = Decorations(ship.transform, -3, 5, -3);
		manager.Deco1 = decoManager.FixUFO2Deco[0].gameObject;
		manager.Deco2 = decoManager.FixUFO2Deco[1].gameObject;
		manager.Deco3 = decoManager.FixUFO2Deco[2].gameObject;

		manager.Ship_Fin = Obj("Ship_Fin", ship.transform, 0, 0, -5).transform;
		GameObject fins = Obj("Fins", t, 0, 0, 100);
		for (int i = 0; i < 3; i++)
		{
			// Slots sit at x -8, 0 and 8 under Ship_Fin; every fin is built at the Fins origin and
			// targets its own slot, dragged with the background camera.
			GameObject slot = Obj("FinSlot", manager.Ship_Fin, i * 8 - 8, -4, 0);
			Sprite(slot, "fin_slot");
			GameObject fin = Obj("Fin", fins.transform, 0, 0, 0);
			Sprite(fin, "fin");
			Button(fin, null, "", 5, 5);
			Audio(fin, Clip("fin_attach", 0.5f));
			UFOAttachItem attach = fin.AddComponent<UFOAttachItem>();
			attach.target = slot.transform;
			attach.uiCamera = bgCamera.GetComponent<Camera>();
			attach.Catch = Clip("catch", 0.3f);
		}
	}

	static void BuildEnding(MainManager main, DecoManager decoManager)
	{
		GameObject scene = Obj("EndingScene", null, 0, 0, 0, false);
		main.EndingScene = scene;
		Transform t = scene.transform;
		EndingManager manager = scene.AddComponent<EndingManager>();
		// The back-to-title button starts hidden; a click sends Btn_Title to the ending scene.
		manager.Btn_GoTitle = Obj("Btn_GoTitle", t, 28, -15, 50, false);
		Sprite(manager.Btn_GoTitle, "btn_title");
		Button(manager.Btn_GoTitle, scene, "Btn_Title", 8, 4);

		GameObject postCard = Obj("PostCard", t, 5, 0, 150);
		Sprite(postCard, "postcard");
		Audio(postCard, Clip("postcard", 1f));
		manager.PostCard = postCard.AddComponent<InterActionPlay>();
		Controller(postCard);
		Rotate(postCard, 5, 0.5f, LOOPTYPE.pingpong);

		GameObject endingUFO = Obj("EndingUFO", t, -15, 10, 120);
		Sprite(endingUFO, "ufo");
		manager.EndingUFO = endingUFO.transform;
		manager.UFOState = new GameObject[3];
		// Three part sprites at x -3, 0 and 3 on the ending UFO.
		for (int i = 0; i < 3; i++) manager.UFOState[i] = Sprite(Obj("UFOState", endingUFO.transform, i * 3 - 3, 1, -1), "ufo_part").gameObject;

		decoManager.EndingDeco = Decorations(t, 10, 12, 100);
		manager.Deco1 = decoManager.EndingDeco[0].gameObject;
		manager.Deco2 = decoManager.EndingDeco[1].gameObject;
		manager.Deco3 = decoManager.EndingDeco[2].gameObject;

		GameObject recorder = Obj("Recorder", t, 0, 0, 0);
		AudioTest audioTest = recorder.AddComponent<AudioTest>();
		audioTest.Btn_Rec = Obj("Btn_Rec", recorder.transform, -28, -15, 50);
		Sprite(audioTest.Btn_Rec, "btn_rec");
		// The record button sends BeginRec to the recorder; the gauge below is a clipped sprite
		// with no clip rect set here.
		Button(audioTest.Btn_Rec, recorder, "BeginRec", 6, 6);
		audioTest.micTimeClipped = Sprite<tk2dClippedSprite>(Obj("MicGauge", recorder.transform, -28, -8, 50), "mic_gauge");
	}
}
