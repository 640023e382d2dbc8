/*
 * Hands the engine one builder per scene name, and each builder creates that scene's objects
 * through small helpers such as Box, Ground, Pickup, Walker, Prop and Spot. Registration order
 * sets the build index: Splash, MainMenu, Menu, Lobby, the levels in LevelManager order, then
 * Bonus. Every play scene goes through Common for the shared managers, HUD and camera, and through
 * Player for the player template. Objects made with Engine.Prefab stay out of the running scene.
 * Scene objects only refer to them through fields, so they serve as templates.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene the game loads from the real classes, wired as the scene files would hold
/// them. Scenes, models and art are not here: objects are plain boxes and textures are blank.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Read once from a LevelManager made with new, not AddComponent, so it belongs to no object
	/// and is never woken. This order sets both the lobby door positions and the level build
	/// indices.
	/// </summary>
	public static readonly string[] levels = new LevelManager().publicLevelNames.ToArray();
	public const string bonusLevel = "Bonus";

	public static void Register() {
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("Lobby", Lobby);
		foreach (string level in levels) {
			string name = level;
			// Each level's builder is the shared Level method called with that level's name.
			Engine.AddScene(name, () => Level(name));
		}
		Engine.AddScene(bonusLevel, () => Level(bonusLevel));
	}

	static void Splash() {
		LoadingScreen();
		GameObject logo = Box("Splash Logo", new Vector3(0f, 0f, 0f), new Vector3(4f, 2f, 0.1f), false);
		logo.GetComponent<Renderer>().material.name = "SplashLogo";
		// The Splash script gets the logo box's own material.
		new GameObject("Splash").AddComponent<Splash>().SplashMaterial = logo.GetComponent<Renderer>().material;
	}

	static void MainMenu() {
		LoadingScreen();
		new GameObject("LevelManager").AddComponent<LevelManager>();
		new GameObject("Store").AddComponent<Purchase>();
		new GameObject("Screen Overlay").AddComponent<PlayerAnimations>();
		// Three menu texts stacked at y 1, 0 and -1. The cursor starts at (-1, 1, 0), beside the
		// top entry.
		MainMneu menu = new GameObject("Cursor").AddComponent<MainMneu>();
		menu.storyMode = Text("Play", "story", new Vector3(0f, 1f, 0f));
		menu.donate = Text("Purchase", "purchase", new Vector3(0f, 0f, 0f));
		menu.language = Text("Language", "language", new Vector3(0f, -1f, 0f));
		menu.transform.position = new Vector3(-1f, 1f, 0f);
	}

	static void Menu() {
		LoadingScreen();
		// This scene holds only a loading screen and an object that names MainMenu to load.
		new GameObject("LoadLevelOnStart").AddComponent<LoadLevelOnStart>().levelName = "MainMenu";
	}

	static void Lobby() {
		Common(Player(false, false), new Vector3(0f, 0f, 0f));
		// Ground(-45, 60) spans the cellar area on the left and all level doors on the right.
		Ground(-45f, 60f);
		// One lock template is shared by every door.
		GameObject lockPrefab = Prop("Lock");
		for (int i = 0; i < levels.Length; i++) {
			// Level i's door stands at x = 6 + 4i, so the first doors are at 6, 10 and 14.
			DoorEnterLevel door = Box("Door " + levels[i], new Vector3(6f + 4f * i, 1.5f, 0f), new Vector3(2f, 3f, 1f), true).AddComponent<DoorEnterLevel>();
			// Setting a component's name renames its GameObject, so "Door X" becomes "X", and
			// "look" must use the level name.
			door.name = levels[i];
			door.lockObject = lockPrefab;
		}
		// The bonus door is at x 50, and its PurchaseLock box sits 2 further along z in front of
		// it.
		DoorEnterBonusLevel bonus = Box("Door Bonus", new Vector3(50f, 1.5f, 0f), new Vector3(2f, 3f, 1f), true).AddComponent<DoorEnterBonusLevel>();
		bonus.name = bonusLevel;
		bonus.lanternsRequired = 3;
		bonus.lockObject = lockPrefab;
		Box("PurchaseLock", new Vector3(50f, 1.5f, 2f), new Vector3(2f, 3f, 0.1f), false).AddComponent<PurchaseLock>();
		new GameObject("WebLock").AddComponent<WebLock>();

		// Three lobby doors lead to spots in the same scene: the cellar door at -6 targets -30,
		// the secret door at -34 targets -10, and the world one door at -18 targets -42.
		Box("Door Cellar", new Vector3(-6f, 1.5f, 0f), new Vector3(2f, 3f, 1f), true).AddComponent<DoorEnter>().target = Spot("Cellar Spot", new Vector3(-30f, 0f, 0f));
		Box("Secret Door", new Vector3(-34f, 1.5f, 0f), new Vector3(2f, 3f, 1f), true).AddComponent<DoorEnterSecret>().target = Spot("Lobby Spot", new Vector3(-10f, 0f, 0f));
		DoorEnterWorldOne worldOne = Box("World One Door", new Vector3(-18f, 1.5f, 0f), new Vector3(2f, 3f, 1f), true).AddComponent<DoorEnterWorldOne>();
		worldOne.target = Spot("World One Spot", new Vector3(-42f, 0f, 0f));
		worldOne.diamond = Pickup("Diamond", Vector3.zero, true);
	}

	/// <summary>
	/// Every level holds the managers, a ground and a crystal at its end; between them the levels
	/// hold one of each gameplay part.
	/// </summary>
	static void Level(string name) {
		// Only AcidRain uses the circle controller and its own start at (-10, 0, 0), and only
		// LivngLibrary gets zero gravity.
		bool circle = name == "AcidRain";
		Common(Player(circle, name == "LivngLibrary"), circle ? new Vector3(-10f, 0f, 0f) : Vector3.zero);
		if (circle) {
			// The circle level is a 40 by 40 floor with one crystal, and it returns before the
			// switch.
			Box("Floor", new Vector3(0f, -0.5f, 0f), new Vector3(40f, 1f, 40f), false);
			Pickup("Crystal", new Vector3(10f, 1f, 0f), false);
			return;
		}
		// Any level name not listed here falls to default: ground from -10 to 60 and a crystal at
		// 20.
		switch (name) {
		case "ForestEntrance":
			Ground(-10f, 60f);
			Pickup("Coin", new Vector3(4f, 1f, 0f), false);
			Pickup("Diamond", new Vector3(6f, 1f, 0f), false);
			Pickup("Ruby", new Vector3(8f, 1f, 0f), false);
			Pickup("Lantern", new Vector3(10f, 1f, 0f), false);
			Pickup("Key", new Vector3(12f, 1f, 0f), false).tag = "Key";
			Box("Target", new Vector3(16f, 1.5f, 0f), new Vector3(1f, 3f, 1f), true);
			Pickup("Heart", new Vector3(22f, 1f, 0f), false);
			Box("Die", new Vector3(31f, 0.5f, 0f), new Vector3(2f, 1f, 4f), true);
			Pickup("Crystal", new Vector3(40f, 1f, 0f), false);
			break;
		case "WhiteOakTrees":
			// The ground pieces leave 2-wide gaps at 5–7, 15–17, 45–47 and 70–72. The jump pad,
			// book, magic plate and propellor, each 2 wide, fill those gaps exactly. Centred at y
			// -0.25 and 0.5 high, their tops sit at 0, level with the ground.
			Ground(-10f, 5f);
			Box("Jump Pad", new Vector3(6f, -0.25f, 0f), new Vector3(2f, 0.5f, 4f), false, "JumpPad").AddComponent<JumpPad>();
			Ground(7f, 15f);
			GameObject book = Box("Book", new Vector3(16f, -0.25f, 0f), new Vector3(2f, 0.5f, 4f), false, "ThrowPad");
			book.AddComponent<Animation>();
			book.AddComponent<BookThrow>().target = Spot("Throw Target", new Vector3(30f, 8f, 0f));
			Ground(17f, 45f);
			MagicBoxController plate = Box("Magic Plate", new Vector3(46f, -0.25f, 0f), new Vector3(2f, 0.5f, 4f), false, "MagicPlate").AddComponent<MagicBoxController>();
			plate.box = Box("Magic Box", new Vector3(50f, 3f, 0f), new Vector3(2f, 1f, 2f), false);
			// The zone covers x 47 to 57 and y 1 to 7, and the magic box starts inside it at (50,
			// 3).
			plate.zone = new Rect(47f, 1f, 10f, 6f);
			Ground(47f, 70f);
			BoxMoveSine ride = Box("Moving Block", new Vector3(62f, 1.5f, 0f), new Vector3(3f, 0.5f, 2f), false).AddComponent<BoxMoveSine>();
			ride.speed = new Vector3(0.25f, 0f, 0f);
			ride.distance = new Vector3(3f, 0f, 0f);
			Box("Propellor", new Vector3(71f, -0.25f, 0f), new Vector3(2f, 0.5f, 4f), false, "Propellor");
			Ground(72f, 120f);
			Pickup("Crystal", new Vector3(90f, 1f, 0f), false);
			break;
		case "MoonlightForest":
			Ground(-10f, 100f);
			// Thin trigger boxes bracket each walker: 8 and 20 around the walker at 14, 20 and 30
			// around Spoofy at 26, 30 and 44 around Jabber at 37, 50 and 64 around the grasshopper
			// at 57.
			Turn(8f); Turn(20f);
			Enemy walker = Walker<Enemy>("Walker", 14f, "Untagged");
			walker.walkAnimation = "walk";
			walker.dieAnimation = "die";
			Spoofy spoofy = Walker<Spoofy>("Spoofy", 26f, "Untagged");
			// Overrides Walker's y of 0 and turns Spoofy's controller into a trigger.
			spoofy.transform.position = new Vector3(26f, 1f, 0f);
			spoofy.GetComponent<CharacterController>().isTrigger = true;
			Turn(30f); Turn(44f);
			Walker<Jabber>("Jabber", 37f, "Monster");
			Box("Log", new Vector3(41f, 0.5f, 0f), Vector3.one, false);
			Turn(50f); Turn(64f);
			GameObject bullet = Prop("Grasshopper Bullet");
			GrasshopperTwo grasshopper = Walker<GrasshopperTwo>("Grasshopper", 57f, "Untagged");
			grasshopper.bulletObject = bullet;
			grasshopper.transform.position = new Vector3(57f, 0.6f, 0f);
			// Replaces Body's centre of 0.6 with the pivot itself.
			grasshopper.GetComponent<CharacterController>().center = Vector3.zero;
			Pickup("Crystal", new Vector3(80f, 1f, 0f), false);
			break;
		case "TroublingTrees":
			Ground(-10f, 44f);
			Box("Falling Stone", new Vector3(10f, 8f, 0f), Vector3.one, false).AddComponent<BoxFall>();
			GameObject flicker = Box("Flicker Block", new Vector3(15f, 3f, 0f), new Vector3(2f, 0.5f, 2f), false);
			flicker.AddComponent<Light>();
			BoxFlicker flick = flicker.AddComponent<BoxFlicker>();
			flick.onMaterial = new Material { name = "lit" };
			flick.offMaterial = new Material { name = "dark" };
			BoxMoveSine sine = Box("Sine Block", new Vector3(22f, 3f, 0f), new Vector3(2f, 0.5f, 2f), false).AddComponent<BoxMoveSine>();
			sine.speed = new Vector3(0f, 0.5f, 0f);
			sine.distance = new Vector3(0f, 1f, 0f);
			BoxWheelMove wheel = Box("Wheel Block", new Vector3(30f, 4f, 0f), new Vector3(2f, 0.5f, 2f), false).AddComponent<BoxWheelMove>();
			wheel.speed = 1f;
			wheel.radius = 2f;
			Box("Secret Block", new Vector3(38f, 1.5f, 0f), new Vector3(3f, 3f, 2f), true).AddComponent<BoxSecret>().inMaterial = new Material { name = "inside" };
			// The falling box fills the gap between the ground pieces at 44 and 47. A 10-wide
			// "Die" trigger lies 12 below it.
			Box("Falling Box", new Vector3(45.5f, -0.5f, 0f), new Vector3(3f, 1f, 4f), false, "FallingBox").AddComponent<FallingBox>();
			Box("Die", new Vector3(45.5f, -12f, 0f), new Vector3(10f, 1f, 4f), true);
			Ground(47f, 100f);
			// Event objects stand every 2 units from x 60 to 72, each at y 4, z 2.
			Prop<Event>("Event Block", 60f);
			Prop<DestroyEvent>("Destroy Event", 62f);
			Prop<MoveEvent>("Move Event", 64f);
			Prop<LerpDestroyEvent>("LerpDestroy Event", 66f);
			Prop<LerpPositionEvent>("LerpPosition Event", 68f).target = Spot("Event Target", new Vector3(68f, 8f, 2f));
			Prop<MoveSineEvent>("MoveSine Event", 70f);
			Prop<AppearMoveSineEvent>("AppearMoveSine Event", 72f);
			Pickup("Crystal", new Vector3(90f, 1f, 0f), false);
			break;
		case "DarkRoots":
			Ground(-10f, 100f);
			// The boss is built by hand, so it has a Renderer but no collider.
			GameObject bossObject = new GameObject("Darkness");
			bossObject.transform.position = new Vector3(30f, 6f, 0f);
			bossObject.AddComponent<Renderer>();
			DarknessTwo boss = bossObject.AddComponent<DarknessTwo>();
			boss.speed = 0.5f;
			boss.shadowHeartFull = new Texture2D(64, 64) { name = "shadowHeartFull" };
			boss.shadowHeartEmpty = new Texture2D(64, 64) { name = "shadowHeartEmpty" };
			boss.explosion = Prop("Explosion");
			// The crystal here is a template outside the scene, held by the boss.
			boss.crystal = Pickup("Crystal", Vector3.zero, true);
			GameObject lightBullet = Prop("Light Bullet");
			lightBullet.AddComponent<LightBullet>();
			for (int i = 0; i < 5; i++) {
				// Five peace powers at x 5, 9, 13, 17 and 21 share the light bullet template and
				// the boss transform.
				PeacePower power = Box("Peace Power", new Vector3(5f + 4f * i, 1f, 0f), Vector3.one, true).AddComponent<PeacePower>();
				power.LightBulletObject = lightBullet;
				power.monster = bossObject.transform;
			}
			break;
		default:
			Ground(-10f, 60f);
			Pickup("Crystal", new Vector3(20f, 1f, 0f), false);
			break;
		}
	}

	/// <summary>
	/// The loading screen, the managers, the HUD and the camera every play scene holds.
	/// </summary>
	static void Common(GameObject player, Vector3 start) {
		// The loading screen comes first in every play scene, as in the menu scenes.
		LoadingScreen();
		new GameObject("LevelManager").AddComponent<LevelManager>();
		SpriteManager sprites = new GameObject("SpriteManager").AddComponent<SpriteManager>();
		// Every HUD sprite is a blank 64×64 texture named after its field.
		sprites.eheartFull = Image("heartFull"); sprites.eheartHalf = Image("heartHalf"); sprites.eheartNone = Image("heartNone");
		sprites.elanternObtained = Image("lanternObtained"); sprites.elanternNone = Image("lanternNone"); sprites.ecoin = Image("coin");
		sprites.ebuttonLUp = Image("buttonLUp"); sprites.ebuttonLDown = Image("buttonLDown"); sprites.ebuttenU = Image("buttonU");
		sprites.ebuttonR = Image("buttonR"); sprites.elocked = Image("locked"); sprites.ecrystal = Image("crystal"); sprites.ecrystalOff = Image("crystalOff");
		new GameObject("HUDManager").AddComponent<HUDManager>();
		PlayerManager manager = new GameObject("PlayerManager").AddComponent<PlayerManager>();
		// PlayerManager's own position carries the scene's start point.
		manager.transform.position = start;
		manager.playerObject = player;
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The camera type follows the player's controller, so only AcidRain gets
		// TwoPlayerCircleCamera.
		if (player.GetComponent<PlayerControlCircle>() != null) {
			cam.AddComponent<TwoPlayerCircleCamera>();
		} else {
			cam.AddComponent<TwoPlayerCamera>();
		}
	}

	/// <summary>
	/// The player prefab: CharacterController, Animation, Renderer, a controller, PlayerHit and
	/// PlayerAnimations.
	/// </summary>
	static GameObject Player(bool circle, bool zeroGravity) {
		// The player is a template outside the scene; the scene refers to it only through
		// PlayerManager.playerObject.
		GameObject p = Engine.Prefab("Player");
		p.tag = "Player";
		Body(p, 2f);
		if (circle) {
			PlayerControlCircle control = p.AddComponent<PlayerControlCircle>();
			control.circleRadius = 10f;
			control.jumpSound = Clip("jump");
		} else {
			PlayerControlTwo control = p.AddComponent<PlayerControlTwo>();
			control.jumpSound = Clip("jump");
			control.jumpPadSound = Clip("jumpPad");
			if (zeroGravity) {
				control.gravity = 0f;
			}
		}
		PlayerHit hit = p.AddComponent<PlayerHit>();
		// The tanzanite sound gets the clip named "ruby".
		hit.coinSound = Clip("coin"); hit.diamondSound = Clip("diamond"); hit.tanzaniteSound = Clip("ruby");
		hit.heartSound = Clip("heart"); hit.lanternSound = Clip("lantern"); hit.keySound = Clip("key");
		hit.flare = Prop("Flare");
		p.AddComponent<PlayerAnimations>();
		return p;
	}

	static void LoadingScreen() {
		new GameObject("LoadingScreen").AddComponent<LoadingScreen>().texture = new Texture2D(512, 128) { name = "Loading" };
	}

	static Transform Text(string name, string word, Vector3 position) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<TextMesh>();
		go.AddComponent<Renderer>();
		go.AddComponent<TextMeshSwitcher>().identifier = word;
		return go.transform;
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		// Tags default to "Untagged", and every box gets a Renderer.
		go.tag = tag;
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		go.AddComponent<Renderer>();
		return go;
	}

	static void Ground(float from, float to) {
		// Example: Ground(-10, 60) is centred at x 25, 70 wide, with its top face at y 0.
		Box("Ground", new Vector3((from + to) / 2f, -0.5f, 0f), new Vector3(to - from, 1f, 4f), false);
	}

	static void Turn(float x) {
		// A 0.5-wide, 2-high trigger whose bottom sits on the ground.
		Box("Turn", new Vector3(x, 1f, 0f), new Vector3(0.5f, 2f, 2f), true);
	}

	static T Walker<T>(string name, float x, string tag) where T : MonoBehaviour, new() {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, 0f, 0f);
		// Body(go, 1.2) puts the controller centre at y 0.6.
		Body(go, 1.2f);
		return go.AddComponent<T>();
	}

	/// <summary>A CharacterController standing on its pivot, an Animation and a Renderer.</summary>
	static void Body(GameObject go, float height) {
		CharacterController cc = go.AddComponent<CharacterController>();
		// Half the height as centre puts the capsule's bottom on the pivot: height 2 gives a
		// centre at y 1.
		cc.center = new Vector3(0f, height / 2f, 0f);
		cc.height = height;
		cc.radius = 0.5f;
		go.AddComponent<Animation>();
		go.AddComponent<Renderer>();
	}

	/// <summary>A trigger the player picks up by its name; a prefab when it is instantiated later.</summary>
	static GameObject Pickup(string name, Vector3 position, bool prefab) {
		// A template keeps its position for later copies; a scene pickup is live at once.
		GameObject go = prefab ? Engine.Prefab(name) : new GameObject(name);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().isTrigger = true;
		go.AddComponent<Renderer>();
		return go;
	}

	static GameObject Prop(string name) {
		GameObject go = Engine.Prefab(name);
		go.AddComponent<Renderer>();
		return go;
	}

	static T Prop<T>(string name, float x) where T : MonoBehaviour, new() {
		GameObject go = new GameObject(name);
		// Always placed at y 4, z 2, so only x varies.
		go.transform.position = new Vector3(x, 4f, 2f);
		go.AddComponent<Renderer>();
		return go.AddComponent<T>();
	}

	static Transform Spot(string name, Vector3 position) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go.transform;
	}

	static Texture Image(string name) {
		// Blank textures named for the art they replace; Clip does the same for sounds.
		return new Texture2D(64, 64) { name = name };
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}
}
