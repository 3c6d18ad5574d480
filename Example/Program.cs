// The start: does the engine's host part. It builds the scenes in code, makes the startup objects,
// reads typed commands as the player's touches and keys, and runs frames.
using System;
using System.Globalization;
using System.Linq;
using Chartboost;
using UnityEngine;

public static class Game
{
	public static void Main()
	{
		// Start builds the menu at once, so the loop only feeds commands. Engine.quit is tested
		// before each ReadLine, so a command that quits ends the loop, and so does the end of
		// input.
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Start()
	{
		// Reset empties the object list, the scene table, pending invokes and prefs, and reseeds
		// Random. Calling Start again, as the tests do, therefore begins a fresh game.
		Engine.Reset();
		// Keys are the names that scripts pass to Application.LoadLevel. When the load runs at the
		// end of a frame, the matching action rebuilds that scene from nothing.
		Engine.scenes["acc_mainMenuScene"] = MainMenuScene;
		// The three instruction screens differ only in the name of their next button.
		Engine.scenes["acc_instructionsScreen"] = () => InstructionsScene("nextButton_is");
		Engine.scenes["acc_instructionsScreenPowerMeter"] = () => InstructionsScene("nextButton_ispm");
		Engine.scenes["acc_instructionsScreen2"] = () => InstructionsScene("nextButton_is2");
		Engine.scenes["acc_mainGameScene"] = MainGameScene;

		// These objects are made once here rather than by any scene builder.
		GameObject musicObject = new GameObject("Music") { tag = "Music" };
		Music music = musicObject.AddComponent<Music>();
		music.mainLoop = Add<AudioSource>("mainLoop", musicObject.transform);
		music.powerModeLoop = Add<AudioSource>("powerModeLoop", musicObject.transform);
		musicObject.AddComponent<InputHandler>();
		Add<ChartboostAds>("ChartboostPersistentObject");
		AppStoreSettings store = new GameObject("AppStoreSettings").AddComponent<AppStoreSettings>();
		store.appstore = AppStores.google;
		store.moreGamesPage = "https://play.example.com/store/apps/developer?id=climb";
		store.rateGameLink = "https://play.example.com/store/apps/details?id=climb";
		// Awake ran as the component was added, before the fields were set as a scene file sets them.
		store.Awake();
		// The first scene is built directly rather than through LoadLevel, so it appears without a
		// frame and its load time stays 0.
		MainMenuScene();
	}

	// One command a line: tap NAME, doubletap, key NAME, wait SECONDS, show.
	public static void Command(string line)
	{
		// The split gives at most two parts, so the name after the command keeps any spaces. tap,
		// key and wait read words[1], so they need a second word.
		string[] words = line.Trim().Split(' ', 2);
		switch (words[0])
		{
			// A blank or all-space line trims to one empty word and does nothing.
			case "":
				break;
			case "tap":
				// Only active objects with a box count, so hidden popups and templates can't be
				// tapped. If several objects share a name, the first in the engine's list wins.
				GameObject target = Engine.objects.FirstOrDefault(g => g.name == words[1] && g.activeInHierarchy && g.GetComponent<BoxCollider>() != null);
				if (target == null)
				{
					Console.WriteLine("nothing named " + words[1] + " is on screen");
					break;
				}
				// The touch point is the target's offset from the camera. For example, nextButton
				// at local (6, -6, 1) under a camera at (0, 0, -10) sits at world (6, -6, -9),
				// which gives a touch at (6, -6).
				Vector3 offset = target.transform.position - Camera.main.transform.position;
				Engine.Touch(offset.x, offset.y);
				break;
			case "doubletap":
				// Two touches at one fixed point take four frames in a row, with no wait between
				// them.
				Engine.Touch(30, 30);
				Engine.Touch(30, 30);
				break;
			case "key":
				// Parsing throws on a key name that KeyCode lacks.
				Engine.Key(Enum.Parse<KeyCode>(words[1]));
				break;
			case "wait":
				// The invariant culture keeps the dot as the decimal mark on any machine. Wait
				// rounds to 0.02 s frames, so "wait 0.1" runs 5 frames.
				Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy))
				{
					TextMesh text = go.GetComponent<TextMesh>();
					// Text hidden by a disabled renderer, such as the power mode banner, is left
					// out, and line breaks print as spaces.
					if (text != null && (go.renderer == null || go.renderer.enabled)) Console.WriteLine(go.name + ": " + text.text.Replace("\n", " "));
					BoxCollider box = go.GetComponent<BoxCollider>();
					// Only Button makes non-trigger boxes here, and it always adds a MeshRenderer.
					// A button without art prints an empty texture name.
					if (box != null && !box.isTrigger) Console.WriteLine("[" + go.name + "] " + go.renderer.material.mainTexture?.name);
				}
				break;
			default:
				// Lines starting with # are taken as remarks and skipped silently.
				if (!words[0].StartsWith("#")) Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>
	/// The position is set after parenting, so x, y and z are local to the parent, or world
	/// coordinates when parent is null.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component, new() => Obj(name, parent, x, y).AddComponent<T>();

	/// <summary>
	/// A button sits one unit in front of its parent on z and carries a solid 3 by 1 box, which is
	/// what tap and show look for. Its texture is null when none is named or no PNG exists for it.
	/// </summary>
	static GameObject Button(string name, Transform parent, float x, float y, string texture = null)
	{
		GameObject go = Obj(name, parent, x, y, 1);
		go.AddComponent<BoxCollider>().size = new Vector3(3, 1, 1);
		go.AddComponent<MeshRenderer>().material.mainTexture = texture == null ? null : Resources.Load("Textures/Buttons/" + texture) as Texture;
		return go;
	}

	static TextMesh Text(string name, Transform parent, string text)
	{
		TextMesh mesh = Add<TextMesh>(name, parent);
		mesh.text = text;
		return mesh;
	}

	/// <summary>
	/// The box is centred on the object, as wide as width along x and 1 high. It raises
	/// OnTriggerEnter on both objects once it starts to overlap another box.
	/// </summary>
	static BoxCollider Trigger(GameObject go, float width)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(width, 1, 1);
		return box;
	}

	/// <summary>
	/// The MainCamera tag lets Camera.main find this object. At z -10 it sits behind the buttons,
	/// which are placed at local z 1 under it.
	/// </summary>
	static Transform MainCamera(Transform parent = null)
	{
		GameObject camera = Obj("Main Camera", parent, 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera.transform;
	}

	/// <summary>
	/// The textures follow the prefs as they stand when the scene is built. A missing pref reads as
	/// an empty string, so the switch shows as on.
	/// </summary>
	static void ToggleButtons(Transform camera)
	{
		Button("fx", camera, -8, 8, PlayerPrefs.GetString("fx") == "off" ? "fxOff" : "fx");
		Button("music", camera, -4, 8, PlayerPrefs.GetString("music") == "off" ? "musicOff" : "music");
	}

	/// <summary>
	/// Each audio source is a child object named after the field it fills.
	/// </summary>
	static Sounds SoundsObject()
	{
		Sounds sounds = Add<Sounds>("Sounds");
		sounds.bonusCollectSound = Add<AudioSource>("bonusCollectSound", sounds.transform);
		sounds.swordSwipeSound = Add<AudioSource>("swordSwipeSound", sounds.transform);
		sounds.DangerObjectDieSound1 = Add<AudioSource>("DangerObjectDieSound1", sounds.transform);
		sounds.DangerObjectDieSound2 = Add<AudioSource>("DangerObjectDieSound2", sounds.transform);
		sounds.DangerObjectDieSound3 = Add<AudioSource>("DangerObjectDieSound3", sounds.transform);
		sounds.PowerModeOnSound = Add<AudioSource>("PowerModeOnSound", sounds.transform);
		return sounds;
	}

	/// <summary>
	/// Each scene that needs Play Games, the menu and the game, builds a fresh object for it.
	/// </summary>
	static void PlayGamesObject()
	{
		GameObject go = Obj("Google Play Game Services");
		go.AddComponent<GPGSAuthScript>();
		go.AddComponent<GPGSReportingScript>().leaderboardId = "LEADERBOARD_ID_BEST_SCORES";
	}

	static void MainMenuScene()
	{
		Transform camera = MainCamera();
		camera.gameObject.AddComponent<MainMenu>();
		SoundsObject();
		PlayGamesObject();
		Button("startButton", camera, 0, 0);
		ToggleButtons(camera);
	}

	static void InstructionsScene(string nextButton)
	{
		Button(nextButton, MainCamera(), 6, -6);
	}

	/// <summary>
	/// The controller holds MainGame and PowerMode. The rig carries the camera, the spawners and
	/// the character, so all of them climb together. Templates are cut out of the scene at the end.
	/// </summary>
	static void MainGameScene()
	{
		GameObject controller = Obj("MainGame");
		MainGame mainGame = controller.AddComponent<MainGame>();
		PowerMode powerMode = controller.AddComponent<PowerMode>();
		Sounds sounds = SoundsObject();
		PlayGamesObject();

		GameObject rig = Obj("CharacterAndMainCamera");
		CharacterAndMainCamera climb = rig.AddComponent<CharacterAndMainCamera>();
		Transform camera = MainCamera(rig.transform);
		mainGame.scoreInGame3DText = Text("score", camera, "0");
		mainGame.DistanceInGame3DText = Text("distance", camera, "");
		mainGame.levelNumber3DText = Text("level", camera, "");
		Text("scoreShadow", camera, "").gameObject.AddComponent<CopyText>().textToCopy = mainGame.scoreInGame3DText;
		ToggleButtons(camera);
		powerMode.PowerMeterRoot = Obj("powerMeterRoot", camera, 0, 9).transform;
		powerMode.PowerMeter = Obj("powerMeter", powerMode.PowerMeterRoot);
		TextMesh bustemUp = Text("bustEmUpText", camera, "Bust 'em up!");
		// The banner starts hidden through a disabled renderer.
		powerMode.bustemUpText = bustemUp.gameObject.AddComponent<MeshRenderer>();
		powerMode.bustemUpText.enabled = false;
		powerMode.bustemUpAnimator = bustemUp.gameObject.AddComponent<Animator>();
		mainGame.PostGamePopUp = Obj("PostGamePopUp", camera);
		Button("playAgainButton", mainGame.PostGamePopUp.transform, 0, 2);
		Button("moreGamesButton", mainGame.PostGamePopUp.transform, 0, 0);
		Button("leaderboardsButton", mainGame.PostGamePopUp.transform, 0, -2);
		Button("rateGameButton", mainGame.PostGamePopUp.transform, 0, -4);
		mainGame.exitGameButton = Button("exitGameButton", mainGame.PostGamePopUp.transform, 0, -6);
		mainGame.bestScore3DText = Text("bestScore", mainGame.PostGamePopUp.transform, "");
		// LevelCompletePopUp is switched off below, unlike PostGamePopUp, which is left active as
		// built.
		mainGame.LevelCompletePopUp = Obj("LevelCompletePopUp", camera);
		Button("nextLevelButton", mainGame.LevelCompletePopUp.transform, 0, 4);
		mainGame.LevelCompletePopUp.SetActive(false);

		TerrainSpawner terrain = Add<TerrainSpawner>("TerrainSpawner", rig.transform);
		// The projectile spawner sits one unit above the rig's origin.
		ProjectileSpawner projectiles = Add<ProjectileSpawner>("ProjectileSpawner", rig.transform, 0, 1);
		projectiles.characterAndMainCamera = climb;
		GameObject body = Obj("CharacterObject", rig.transform);
		// The body's box spans x from -0.5 to 0.5. The sword's box, centred at 2.5 and 3 wide,
		// spans 1 to 4, so an object 2.5 to the right meets only the sword.
		Trigger(body, 1);
		CharacterObject character = body.AddComponent<CharacterObject>();
		character.mainGame = mainGame;
		powerMode.animator = body.AddComponent<Animator>();
		GameObject blade = Obj("Sword", body.transform, 2.5f);
		Trigger(blade, 3);
		Sword sword = blade.AddComponent<Sword>();
		sword.swordImageAnimation = blade.AddComponent<Animation>();
		sword.swordTrail = Obj("swordTrail", blade.transform);
		sword.swordTrail.SetActive(false);
		sword.sounds = sounds;
		sword.mainGame = mainGame;

		mainGame.soundsObject = sounds;
		mainGame.CharacterAndMainCameraTransform = rig.transform;
		mainGame.powerMode = powerMode;
		mainGame.swordObject = sword;
		// The power mode curve is a straight line from (0, 0) to (1, 1).
		powerMode.PowerModeEffect = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		powerMode.character = character;
		powerMode.sword = sword;
		powerMode.characterMainCameraScript = climb;
		powerMode.sounds = sounds;

		// The three skins are in this order, and the tests see forest in level 1 and cave in level
		// 2.
		terrain.listOfTerrainTextures = new[] { new Texture("terrain_forest"), new Texture("terrain_cave"), new Texture("terrain_river") };
		// Terrain_first has no parent, so it stays put at z 20 while the rig climbs.
		terrain.Terrain_first_MainImageRenderer = Add<MeshRenderer>("mainImage", Obj("Terrain_first", null, 0, 0, 20).transform);
		GameObject segment = Obj("TerrainObject");
		Add<MeshRenderer>("mainImage", segment.transform);
		// Template drops the segment and its child from the engine's list, so the original is
		// never updated, found or hit.
		terrain.TerrainObject = Engine.Template(segment);
		terrain.DangerObject = Hazard("DangerObject");
		terrain.DangerObject2 = Hazard("DangerObject2");
		terrain.DangerObject3 = Hazard("DangerObject3");
		GameObject bonus = Obj("BonusObject");
		// CharacterObject checks this tag on contact.
		bonus.tag = "BonusObject";
		Trigger(bonus, 1);
		Rotate rotate = bonus.AddComponent<Rotate>();
		// The bonus turns at 90 per second about the z axis.
		rotate.rotationSpeed = 90;
		rotate.rotateAroundVector = new Vector3(0, 0, 1);
		terrain.BonusObject = Engine.Template(bonus);
		Projectile projectile = Add<Projectile>("Projectile");
		projectile.moveSpeed = 5;
		projectiles.projectile = Engine.Template(projectile.gameObject);
	}

	static GameObject Hazard(string name)
	{
		GameObject hazard = Obj(name);
		// All three hazards share the DangerObject tag that CharacterObject tests for; only their
		// names differ.
		hazard.tag = "DangerObject";
		Trigger(hazard, 1);
		return Engine.Template(hazard);
	}
}
