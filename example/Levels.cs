/*
 * Builds every level's scene out of plain GameObjects whose components are the game scripts. Start
 * hands Build to the host as its level builder, sets the resolution list and loads a level. Build
 * picks the content by level index: 3 gets the whole world with the player rig, 0 and 1 get a
 * camera with the logo or menu component, and any other index gets only that camera and the fade
 * object. Small helpers place objects at world coordinates, attach components, add box colliders
 * or triggers, and fill asset fields with named placeholders.
 */
using UnityEngine;

/// <summary>
/// Builds the game's levels from the scripts, as the engine does from the game's scenes. Each place
/// of the world level is an object whose position is where the player stands to use it. Textures,
/// clips, skins and texts are blank placeholders named after their field.
/// </summary>
public static class Levels
{
	public static void Start(int level)
	{
		// Registered before the first Load so that the builder is already in place when that load
		// runs.
		Host.LevelBuilder = Build;
		// Only width and height are set on each of the five resolutions, from 640x480 up to
		// 1920x1080.
		Host.SetResolutions(Size(640, 480), Size(800, 600), Size(1024, 768), Size(1280, 720), Size(1920, 1080));
		Host.Load(level);
	}

	static Resolution Size(int width, int height)
	{
		return new Resolution { width = width, height = height };
	}

	static void Build(int level)
	{
		// The world returns early, so it has no object named "Camera"; its view comes from the
		// player's "Main Camera".
		if(level == 3)
		{
			World();
			return;
		}
		Camera("Camera", 0, 1, -10);
		// Index 2 matches neither branch and gets only the camera and the fade object.
		if(level == 0)
		{
			var logo = Add<StudioLogo>(Make("StudioLogo", 0, 0, 0));
			logo.studioLogo = Tex("studioLogo");
			logo.customSkin = Skin("customSkin");
			// Texs numbers its names from 0, so this is "saveTexture0" and "saveTexture1".
			logo.saveTexture = Texs("saveTexture", 2);
			logo.audioSelect = Clip("audioSelect");
			logo.audioHover = Clip("audioHover");
		}
		if(level == 1)
		{
			var menu = Add<MainMenu>(Make("MainMenu", 0, 0, 0));
			menu.logo = Texs("logo", 2);
			menu.customSkin = Skin("customSkin");
			menu.customSkin2 = Skin("customSkin2");
			menu.configBackground = Tex("configBackground");
			menu.blackBackground = Tex("blackBackground");
			menu.vignettingTexture = Tex("vignettingTexture");
			menu.audioSelect = Clip("audioSelect");
			menu.audioHover = Clip("audioHover");
		}
		FadeObject();
	}

	static void World()
	{
		Add<World>(Make("World", 0, 0, 0));
		FadeObject();
		// A 300x1x300 box centred at y -0.5 spans y -1 to 0, so its top is the floor at height 0,
		// and it spans x and z from -150 to 150.
		Solid(Make("Ground", 0, -0.5f, 0), 300, 1, 300);
		var player = Player();
		var playerTransform = player.transform;

		var music = Make("Music", 0, 0, 0);
		Add<AudioSource>(music);
		// Nine clips, named "music0" to "music8".
		Add<Music>(music).music = Clips("music", 9);

		// Water: a pool east of the ground's edge, its surface at height 0.
		var water = Make("Water", 160, 0, 0);
		water.tag = "Water";
		Add<Renderer>(water);
		// Centred 4 below the object at y 0, the 8-high trigger spans y -8 to 0, and x 150 to 170
		// just past the ground's edge at 150.
		Trigger(water, 20, 8, 20, -4);
		// Parented to the water at the same position, so it moves with it.
		Add<Renderer>(Make("ReverseWater", 160, 0, 0, water.transform));
		Add<FPCUnderwaterJS>(water);
		// Spans y -9 to -8, so its top meets the bottom of the water trigger.
		Solid(Make("PoolFloor", 160, -8.5f, 0), 20, 1, 20);
		// A place with no components; only its position matters.
		Make("Shore", 140, 1, 0);

		// The yard: a crate ahead, a wall on the left, a low ceiling behind, an enemy to land on.
		Make("Yard", -20, 1, 0);
		// At y 0.5 the 1x1x1 box rests on the floor at 0.
		var crate = Make("Crate", -20, 0.5f, 2.2f);
		Solid(crate, 1, 1, 1);
		// The Rigidbody makes the crate a moving body; FPCObjectPushOptionsJS then overrides the
		// player's push powers for it.
		Add<Rigidbody>(crate);
		Add<FPCObjectPushOptionsJS>(crate);
		// Spans x -22 to -21, y 0 to 4 and z -3 to 3.
		Solid(Make("Wall", -21.5f, 2, 0), 1, 4, 6);
		Make("Tunnel", -20, 1, -6);
		// Spans y 1.2 to 1.7, so its underside is 0.2 above the Tunnel point.
		Solid(Make("LowCeiling", -20, 1.45f, -6), 3, 0.5f, 3);
		// Directly above the kick target, 3 units higher.
		Make("EnemyDrop", -30, 4, 0);
		var enemy = Make("KickTarget", -30, 1, 0);
		enemy.layer = LayerMask.NameToLayer("Enemy");
		Add<CharacterController>(enemy).radius = 0.4f;
		// HighDrop is 20 units above standing height at y 1, LowDrop 3 units.
		Make("HighDrop", -40, 21, 0);
		Make("LowDrop", -50, 4, 0);

		var respawnPoints = new Transform[8];
		// Eight points along z -40 at x 0, 10, ... 70; World.respawn indexes this array, so it
		// must stay between 0 and 7.
		for(int i = 0; i < respawnPoints.Length; i++) respawnPoints[i] = Make("RespawnPoint" + i, 10 * i, 1, -40).transform;
		Add<Respawn>(player).respawnPoints = respawnPoints;
		// Respawn.OnTriggerEnter on the player reacts to a collider with this tag.
		var respawnZone = Make("RespawnZone", 0, 1, 80);
		respawnZone.tag = "Respawn";
		Trigger(respawnZone, 4, 2, 4, 0);

		var sundial = Zone("Sundial", 0, 20);
		Add<AudioSource>(sundial);
		var dial = Add<Sundial>(sundial);
		dial.interact = Texs("interact", 2);
		// Target adds a child point, here at (0, 2, 23).
		dial.target = Target(sundial);
		dial.audioEffect = Clip("audioEffect");
		dial.sundial = Make("SundialModel", 0, 1, 20, sundial.transform);
		dial.sundialActivated = Make("SundialActivated", 0, 1, 20, sundial.transform);
		// The model and its activated twin share a position; only the model starts active.
		dial.sundialActivated.SetActive(false);

		var energy = Zone("Glasses_Energy", 10, 20);
		Add<Renderer>(energy);
		var pickup = Add<Glasses_Energy>(energy);
		pickup.glasses = Make("GlassesModel", 10, 1, 20, energy.transform);
		Add<Renderer>(pickup.glasses);
		// Texts always returns two strings, "gotGlassesText0" and "gotGlassesText1".
		pickup.gotGlassesText = Texts("gotGlassesText");
		pickup.energyText = Texts("energyText");
		pickup.interact = Texs("interact", 2);
		pickup.audioEffect = Clips("audioEffect", 3);
		pickup.target = Target(energy);
		pickup.customSkin = Skin("customSkin");

		var telescope = Add<Tree_Telescope>(Zone("Tree_Telescope", 20, 20));
		telescope.mainController = player;
		telescope.telescopeCamera = Camera("TelescopeCamera", 20, 8, 20);
		// Every camera from the Camera helper is tagged MainCamera, so the extra cameras start
		// inactive.
		telescope.telescopeCamera.SetActive(false);
		telescope.interact = Texs("interact", 2);
		telescope.target = Target(telescope.gameObject);

		var sunZone = Zone("sunEnergy", 30, 20);
		// Rotation turns the zone itself, and the Target point made below is its child, so that
		// point circles the zone.
		Add<Rotation>(sunZone);
		var sun = Add<sunEnergy>(sunZone);
		sun.mainController = player;
		sun.energyCamera = Camera("EnergyCamera", 30, 8, 20);
		Add<Animation>(sun.energyCamera);
		sun.energyCamera.SetActive(false);
		sun.fg = Make("fg", 30, 3, 20);
		sun.interact = Texs("interact", 2);
		sun.target = Target(sunZone);

		string[] portals = { "MoonPortal", "SunPortal", "GearPortal" };
		// Exactly one of the three flags is true for each zone at x 40, 50 and 60; all three send
		// the player to the last respawn point.
		for(int i = 0; i < 3; i++)
		{
			var zone = Zone(portals[i], 40 + 10 * i, 20);
			Add<Animation>(zone);
			var portal = Add<ActivatePortals>(zone);
			portal.isMoon = i == 0;
			portal.isSun = i == 1;
			portal.isGear = i == 2;
			portal.audioComplete = Clip("audioComplete");
			portal.interact = Texs("interact", 2);
			portal.target = Target(zone);
			portal.respawnPoint = respawnPoints[7];
			portal.mainController = playerTransform;
		}
		var controller = Add<Portals_Controller>(Make("Portals_Controller", 80, 1, 60));
		controller.moonPortalObject = Make("MoonPortalObject", 100, 1, 20);
		controller.sunPortalObject = Make("SunPortalObject", 105, 1, 20);
		controller.gearPortalObject = Make("GearPortalObject", 110, 1, 20);
		// Only the gear portal object starts inactive.
		controller.gearPortalObject.SetActive(false);
		controller.monumentSymbols = Make("MonumentSymbols", 100, 1, 30);
		controller.monumentLight = Make("MonumentLight", 105, 1, 30);
		controller.gearPlatform = Make("GearPlatform", 100, 1, 40);
		controller.sunPlatform = Make("SunPlatform", 105, 1, 40);
		controller.moonPlatform = Make("MoonPlatform", 110, 1, 40);

		var teleport = Add<PortalTeleport>(Zone("PortalTeleport", 70, 20));
		teleport.targetPlace = Make("PortalTarget", 70, 1, 30).transform;
		teleport.mainController = playerTransform;
		Add<finalPortal>(Zone("finalPortal", 80, 20));
		// Pad's trigger spans y 0 to 0.5 here, at the player's feet.
		var teleporter = Pad("Teleporter", 90, 1, 20);
		Add<AudioSource>(teleporter).clip = Clip("teleporterSound");
		Add<Teleporter>(teleporter).teleportLocation = Make("TeleportLocation", 90, 1, 30).transform;

		var bridge = Add<crystalBridgeController>(Make("crystalBridgeController", 15, 1, 45));
		// Both arrays are sized before the loop fills them by the same index.
		bridge.crystalBridge = new GameObject[3];
		bridge.bridgeGear = new GameObject[3];
		bridge.audioComplete = Clip("audioComplete");
		for(int i = 0; i < 3; i++)
		{
			var crystal = Make("crystalBridge" + i, 5 * i, 1, 40);
			Trigger(crystal, 2, 2, 2, 0);
			Add<Animation>(crystal);
			// gearNumber ties each crystal to the gear of the same index, and both sit at slot i
			// of the controller's arrays.
			Add<crystalBridge>(crystal).gearNumber = i;
			bridge.crystalBridge[i] = crystal;
			var gear = Make("gearsToActivateBridge" + i, 5 * i, 4, 45);
			Add<Renderer>(gear);
			Add<Rotation>(gear);
			Add<Render_Objects>(gear);
			Add<gearsToActivateBridge>(gear).gearNumber = i;
			bridge.bridgeGear[i] = gear;
		}

		// Panels count from 1, not 0; they sit at x 30, 35 and 40, each with its gear child and
		// its platform at z 50.
		for(int n = 1; n <= 3; n++)
		{
			var zone = Make("Final_Panel" + n, 25 + 5 * n, 1, 40);
			Trigger(zone, 2, 2, 2, 0);
			Add<AudioSource>(zone);
			var panel = Add<Final_Panel>(zone);
			panel.panelNumber = n;
			panel.timeCount = 5;
			// For example "Final_Panel2Gear" at (35, 3.5, 41).
			panel.gear = Make("Final_Panel" + n + "Gear", 25 + 5 * n, 3.5f, 41, zone.transform);
			Add<Renderer>(panel.gear);
			panel.ticTac = Clip("ticTac");
			panel.ticTacFast = Clip("ticTacFast");
			panel.interact = Texs("interact", 2);
			panel.target = Target(zone);
			var platforms = Make("Final_PlatformGear1_" + n, 25 + 5 * n, 0, 50);
			Make("Final_PlatformGear1_" + n + "Piece", 25 + 5 * n, 0, 50, platforms.transform);
			var gears = Add<Final_PlatformGear1>(platforms);
			gears.panelNumber = n;
			gears.waitTime = 0.5f;
		}
		// All three coloured steps sit at the pad's position under it; Respawn raises
		// Final_Steps.resetColor on each respawn.
		var steps = Pad("Final_Steps", 50, 1, 40);
		var step = Add<Final_Steps>(steps);
		step.blueStep = Make("BlueStep", 50, 0, 40, steps.transform);
		step.yellowStep = Make("YellowStep", 50, 0, 40, steps.transform);
		step.redStep = Make("RedStep", 50, 0, 40, steps.transform);

		Add<Platform_Loop>(Pad("Platform_Loop", 0, 1, -20));
		// Add returns the component, so .gameObject gets the pad back to give it an Animation.
		Add<Animation>(Add<Platform_Move>(Pad("Platform_Move", 10, 1, -20)).gameObject);
		Add<Animation>(Add<Platform_Lift>(Pad("Platform_Lift", 20, 1, -20)).gameObject);
		var final = Pad("platformFinal", 30, 1, -20);
		Add<Animation>(final);
		// The moved position is 10 units above the pad.
		Add<platformFinal>(final).movedPlatform = Make("platformFinalMoved", 30, 11, -20);
		var falling = Make("Tree_fallingPlatform", 40, 6, -20);
		// Solid returns its box, so the centre can be moved: the solid part spans y 4.5 to 5.0.
		Solid(falling, 3, 0.5f, 3).center = new Vector3(0, -1.25f, 0);
		// The trigger spans y 5.0 to 5.5, just on top of the solid part, where a standing player's
		// feet are.
		Trigger(falling, 3, 0.5f, 3, -0.75f);
		Add<Renderer>(falling);
		Add<Tree_fallingPlatform>(falling);

		Add<Lightning>(Zone("Lightning", 0, 60)).targetLightning = 1;
		Add<Light_Support>(Lit("Light_Support", 10));
		Add<Light_Variation>(Lit("Light_Variation", 20));
		Add<Render_Light>(Lit("Render_Light", 30));
		var particles = Make("Render_Particles", 40, 3, 60);
		Add<ParticleSystem>(particles);
		Add<Render_Particles>(particles);
		var visible = Make("Render_Objects", 50, 3, 60);
		Add<Renderer>(visible);
		Add<Render_Objects>(visible);
		var objects = Make("Objects", 60, 1, 60);
		Make("ObjectsChild0", 60, 1, 62, objects.transform);
		Make("ObjectsChild1", 62, 1, 62, objects.transform);
		Add<Objects>(objects).enableOnGlasses = true;
		var stone = Make("Tree_floatingStone", 70, 3, 60);
		Add<Renderer>(stone);
		Add<Tree_floatingStone>(stone).enableOnGlasses = true;
	}

	static GameObject Player()
	{
		var player = Make("Player", 0, 1, 0);
		player.tag = "Player";
		player.layer = LayerMask.NameToLayer("Player");
		// Added before the motor, whose RequireComponent then finds this controller with radius
		// 0.4.
		Add<CharacterController>(player).radius = 0.4f;
		Add<FPCCharacterMotorJS>(player);
		var status = Add<FPCStatusJS>(player);
		var swim = Add<FPCSwimJS>(player);
		// Without verticalLook this one yaws the whole player; the camera's copy pitches.
		Add<FPCMouseLookJS>(player);

		var camera = Camera("Main Camera", 0, 1.8f, 0);
		// Setting the parent keeps the world position, so the camera stays 0.8 above the player's
		// origin.
		camera.transform.parent = player.transform;
		Add<AudioSource>(camera);
		// The 0.2 box spans y 1.7 to 1.9; Unity reports trigger contacts only when one side has a
		// Rigidbody, and kinematic keeps physics from moving the camera.
		Trigger(camera, 0.2f, 0.2f, 0.2f, 0);
		Add<Rigidbody>(camera).isKinematic = true;
		Add<FPCMouseLookJS>(camera).verticalLook = true;
		var glasses = Add<Glasses>(camera);
		glasses.glassesIcon = Texs("glassesIcon", 3);
		glasses.glassesSound = Clip("glassesSound");
		glasses.menuSound = Clip("menuSound");
		glasses.menuHover = Clip("menuHover");
		glasses.pauseBackground = Tex("pauseBackground");
		glasses.pauseLogo = Tex("pauseLogo");
		glasses.pauseSymbol = Tex("pauseSymbol");
		glasses.vignettingTexture = Tex("vignettingTexture");
		glasses.customSkin = Skin("customSkin");
		glasses.mainController = player;

		// Both planes hang in front of the camera, the lens at 0.3 and the underwater plane at
		// 0.35.
		var lens = Make("DirtyLensPlane", 0, 1.8f, 0.3f, camera.transform);
		Add<Renderer>(lens).material = new Material("dirtyLens");
		Add<FPCDirtyLensEffectJS>(lens);
		Add<FPCAnimatedRendererJS>(lens);
		var underwater = Make("UnderWaterPlane", 0, 1.8f, 0.35f, camera.transform);
		// The underwater plane starts hidden.
		Add<Renderer>(underwater).enabled = false;
		Add<FPCOceanTexMovementJS>(underwater);
		Add<AudioSource>(Make("UnderWaterSound", 0, 1.8f, 0.35f, underwater.transform)).clip = Clip("underwaterSound");

		// Bar returns the front part, which carries the bar component, at heights 20, 40 and 60.
		status.healthGUI = Bar("HealthBar", 20);
		status.sprint.SprintGUI = Bar("SprintBar", 40);
		swim.SwimGUI = Bar("SwimBar", 60);
		status.damageGUI = Make("DamageOverlay", 0, 0, 0);
		Add<GUITexture>(status.damageGUI);
		Add<FPCDamageEffectJS>(status.damageGUI);
		var help = Make("KeyboardHelp", 0, 0, 0);
		Add<GUITexture>(help).enabled = false;
		Add<FPCKeyboardGUI>(help);
		swim.watersplashEffect = Make("WaterSplash", 0, 0, 0);
		Add<ParticleSystem>(swim.watersplashEffect);
		// The splash effect starts inactive.
		swim.watersplashEffect.SetActive(false);
		return player;
	}

	/// <summary>
	/// A HUD bar: a parent holding the bar, which shows the value, and the bar behind it.
	/// </summary>
	static GameObject Bar(string name, float y)
	{
		var parent = Make(name, 0, 0, 0);
		// Back and front share the same 200x16 rect, so the front is drawn over the back.
		Add<GUITexture>(Make(name + "Back", 0, 0, 0, parent.transform)).pixelInset = new Rect(20, y, 200, 16);
		var bar = Make(name + "Front", 0, 0, 0, parent.transform);
		Add<GUITexture>(bar).pixelInset = new Rect(20, y, 200, 16);
		Add<FPCVariableBarJS>(bar);
		return bar;
	}

	/// <summary>
	/// The point a prompt is drawn at: above the place, ahead of a player who faces forward.
	/// </summary>
	static Transform Target(GameObject place)
	{
		var p = place.transform.position;
		// Sundial at (0, 1, 20) gives "SundialTarget" at (0, 2, 23); Make places it in world
		// coordinates before parenting.
		return Make(place.name + "Target", p.x, p.y + 1, p.z + 3, place.transform).transform;
	}

	static GameObject Zone(string name, float x, float z)
	{
		var zone = Make(name, x, 1, z);
		// The 4x2x4 trigger around y 1 spans y 0 to 2.
		Trigger(zone, 4, 2, 4, 0);
		return zone;
	}

	/// <summary>
	/// A trigger at the player's feet only, so that the camera's collider does not enter it.
	/// </summary>
	static GameObject Pad(string name, float x, float y, float z)
	{
		var pad = Make(name, x, y, z);
		Trigger(pad, 3, 0.5f, 3, -0.75f);
		return pad;
	}

	static GameObject Lit(string name, float x)
	{
		// All lights stand in a row at y 5, z 60.
		var lit = Make(name, x, 5, 60);
		Add<Light>(lit);
		return lit;
	}

	static GameObject Camera(string name, float x, float y, float z)
	{
		var camera = Make(name, x, y, z);
		// Every camera made here is tagged MainCamera, including the telescope and energy cameras.
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		return camera;
	}

	static void FadeObject()
	{
		Add<Fade>(Make("Fade", 0, 0, 0)).fadeTexture = Tex("fadeTexture");
	}

	static GameObject Make(string name, float x, float y, float z, Transform parent = null)
	{
		var go = new GameObject(name);
		// The parent is set first, so the position below is in world coordinates for children too.
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	static BoxCollider Solid(GameObject go, float x, float y, float z)
	{
		// Returns the box so callers can move its centre afterwards.
		var box = Add<BoxCollider>(go);
		box.size = new Vector3(x, y, z);
		return box;
	}

	static void Trigger(GameObject go, float x, float y, float z, float centreY)
	{
		var box = Solid(go, x, y, z);
		box.center = new Vector3(0, centreY, 0);
		// Trigger builds on Solid, then turns the box into a trigger, centred centreY above or
		// below the object.
		box.isTrigger = true;
	}

	static Texture Tex(string name)
	{
		return new Texture { name = name };
	}

	static Texture[] Texs(string name, int count)
	{
		var textures = new Texture[count];
		// Names are the base name plus index, e.g. "interact0" and "interact1".
		for(int i = 0; i < count; i++) textures[i] = Tex(name + i);
		return textures;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static AudioClip[] Clips(string name, int count)
	{
		var clips = new AudioClip[count];
		for(int i = 0; i < count; i++) clips[i] = Clip(name + i);
		return clips;
	}

	static GUISkin Skin(string name)
	{
		return new GUISkin { name = name };
	}

	static string[] Texts(string name)
	{
		// Always exactly two entries.
		return new[] { name + "0", name + "1" };
	}
}
