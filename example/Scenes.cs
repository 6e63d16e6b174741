// Builds the scenes in code, wired as the engine's scene files would wire them: public fields,
// tags, names, layers and button listeners. Art and sounds are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Builds each scene out of plain GameObjects and sets the fields, tags and listeners the scripts
/// read. BuildPersistent runs once at start; Host hands Build over for every scene load after that.
/// </summary>
public static class Scenes
{
	// the layer of solid blocks and the layer of one-way platforms
	public const int Solid = 8;
	public const int OneWay = 9;

	/// <summary>
	/// Only bit 8 is set (value 256). Everything given this mask collides with blocks and the eye
	/// layer but passes through one-way platforms on layer 9.
	/// </summary>
	static readonly LayerMask solidMask = new LayerMask { value = 1 << Solid };

	// GameManager and AudioHandler, kept across scenes
	public static void BuildPersistent ()
	{
		// AudioHandler.Start looks up the GameManager object by this tag, so the tag must match.
		Make ("GameManager", 0, 0, "GameManager").AddComponent<GameManager> ();
		GameObject audio = Make ("AudioHandler", 0, 0, "AudioHandler");
		AudioHandler audioHandler = audio.AddComponent<AudioHandler> ();
		// Sounds and music use two separate sources, so one-shot effects leave the music's clip,
		// loop and volume alone.
		audioHandler.sfxSource = audio.AddComponent<AudioSource> ();
		audioHandler.musicSource = audio.AddComponent<AudioSource> ();
		audioHandler.musicSource.clip = new AudioClip { name = "music" };
		audioHandler.musicSource.loop = true;
		string[] names = { "jump", "doubleJump", "throwSide", "teleport", "land", "die", "select", "back", "step", "powerPickup", "enemyDie" };
		// The names follow their indices. Sounds' constants 0 to 5 and SoundID.powerPickup = 9
		// land on the named clips. Index 17 is "17:treasure", and 11 to 16 are bare numbers such
		// as "12".
		audioHandler.sfx = new AudioClip[18];
		for (int i = 0; i < audioHandler.sfx.Length; i++) {
			string label = i < names.Length ? ":" + names [i] : i == 17 ? ":treasure" : "";
			audioHandler.sfx [i] = new AudioClip { name = i + label };
		}
	}

	/// <summary>
	/// Level and LevelKeys differ only in their pause options menu. MainMenu holds just a TitleText
	/// sprite with no box. Controls builds nothing. Any other name throws, and Host reports the
	/// error.
	/// </summary>
	public static void Build (string scene)
	{
		if (scene == "Level" || scene == "LevelKeys") {
			Level (scene == "LevelKeys");
		} else if (scene == "Options") {
			Options ();
		} else if (scene == "Outro") {
			Outro ();
		} else if (scene == "MainMenu") {
			Sprite ("TitleText", 0, 3, 0, 0).AddComponent<TitleText> ();
		} else if (scene != "Controls") {
			throw new ArgumentException ("no scene named " + scene);
		}
	}

	/// <summary>
	/// The prefabs are made first, because the player, portals, enemies and pickups take references
	/// to them. The menus are hidden only at the end, after every reference is set.
	/// </summary>
	static void Level (bool keyboardOptions)
	{
		// prefabs
		GameObject puff = Effect ("Puff");
		GameObject pickupGfx = Effect ("PickupGfx");
		GameObject dagger = Prefab ("Dagger");
		dagger.tag = "Dagger";
		// The dagger's renderer starts off; Dagger.SetPosition turns it on at a throw.
		dagger.GetComponent<SpriteRenderer> ().enabled = false;
		dagger.AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.25f);
		dagger.AddComponent<Dagger> ().collisionMask = solidMask;
		GameObject daggerUp = Prefab ("DaggerUp");
		daggerUp.GetComponent<SpriteRenderer> ().enabled = false;
		daggerUp.AddComponent<DaggerUp> ();
		GameObject shield = Prefab ("Shield");
		shield.AddComponent<Shield> ();
		GameObject deathGfx = Prefab ("DeathGfx");
		deathGfx.AddComponent<DeathGfx> ();
		GameObject glow = Prefab ("TorchGlow");
		glow.AddComponent<TorchGlow> ();

		// blocks, left to right
		Block ("LeftWall", -12.5f, 5, 1, 10);
		Block ("Ledge", -8, 0.5f, 2, 1);
		// Only the player gets a oneWayMask. Enemies therefore pass through this platform, while
		// the player lands on it when coming down.
		Block ("OneWayPlatform", -3, 2.75f, 3, 0.5f).layer = OneWay;
		// Ground spans x -13 to 60 and Ground2 spans 62 to 100, both with their top at y 0. This
		// leaves a two-unit gap between them.
		Block ("Ground", 23.5f, -0.5f, 73, 1);
		Block ("UndeadWall", 45.5f, 1, 1, 2);
		Block ("Ground2", 81, -0.5f, 38, 1);
		Block ("CrawlerWall", 70.5f, 3, 1, 6);
		Block ("CrawlerCeiling", 72, 4.5f, 2, 1);
		Block ("Ceiling", 86, 4.5f, 4, 1);
		GameObject eyeLayer = Make ("EyeTileLayer", 37.5f, 3, "EyeTileLayer");
		eyeLayer.layer = Solid;
		eyeLayer.AddComponent<TilemapRenderer> ().enabled = false;
		TilemapCollider2D eyeCollider = eyeLayer.AddComponent<TilemapCollider2D> ();
		eyeCollider.size = new Vector2 (3, 0.5f);
		eyeCollider.enabled = false;

		// The player's 0.8 × 1 box is centred at y 0.5, so its bottom rests on Ground's top at y
		// 0.
		GameObject playerObject = Sprite ("Player", 0, 0.5f, 0.8f, 1, "Player");
		Controller2D controller = playerObject.AddComponent<Controller2D> ();
		controller.collisionMask = solidMask;
		controller.oneWayMask = new LayerMask { value = 1 << OneWay };
		// LevelManager.ActivateStageClearMenu finds the object tagged Player and reads its Timer,
		// so the Timer must sit on the player.
		Timer timer = playerObject.AddComponent<Timer> ();
		Player player = playerObject.AddComponent<Player> ();
		player.dagger = dagger;
		player.daggerUp = daggerUp;
		player.shield = shield;
		player.puff = puff;
		player.jumpPuff = Effect ("JumpPuff");
		player.landingPuff = Effect ("LandingPuff");
		player.doubleJumpPuff = Effect ("DoubleJumpPuff");
		player.deathGfx = deathGfx;
		Make ("Main Camera", 0, 0.5f).AddComponent<CameraFollow> ().player = playerObject;

		Sprite ("Treasure1", 4, 0.5f, 0.5f, 0.5f).AddComponent<Treasure> ().pickupGfx = pickupGfx;
		Sprite ("Treasure2", 6, 0.5f, 0.5f, 0.5f).AddComponent<Treasure> ().pickupGfx = pickupGfx;
		Sprite ("Feather", 10, 0.5f, 0.6f, 0.6f).AddComponent<PowerupFeather> ().pickupGfx = pickupGfx;
		Sprite ("Boots", 13, 0.5f, 0.6f, 0.6f).AddComponent<PowerupBoots> ().pickupGfx = pickupGfx;
		// A width of 0 gives the torch and the turn no box.
		Sprite ("Torch", 16, 2.5f, 0, 0).AddComponent<Torch> ().glow = glow;
		Sprite ("PlatformTurn", 17, 3, 0, 0).AddComponent<PlatformTurn> ();
		PortalPurple purpleA = Sprite ("PurplePortalA", 22, 0.5f, 1, 1).AddComponent<PortalPurple> ();
		PortalPurple purpleB = Sprite ("PurplePortalB", 26, 6, 1, 1).AddComponent<PortalPurple> ();
		purpleA.puff = purpleB.puff = puff;
		// Each portal points to its partner, so the links are set crosswise.
		purpleA.portal = purpleB.gameObject;
		purpleB.portal = purpleA.gameObject;
		PortalOrange orangeA = Sprite ("OrangePortalA", 28, 0.5f, 1, 1).AddComponent<PortalOrange> ();
		PortalOrange orangeB = Sprite ("OrangePortalB", 32, 3, 1, 1).AddComponent<PortalOrange> ();
		orangeA.puff = orangeB.puff = puff;
		orangeA.portal = orangeB.gameObject;
		orangeB.portal = orangeA.gameObject;
		Sprite ("Eye", 34, 0.5f, 0.6f, 0.6f).AddComponent<PowerupEye> ().pickupGfx = pickupGfx;
		TutorialSign sign = Sprite ("TutorialSign", 40, 0.5f, 1, 1).AddComponent<TutorialSign> ();
		sign.type = 2;
		Enemy ("Undead", 52, 0.5f).AddComponent<Undead> ().puff = puff;
		Enemy ("WallCrawler", 71.5f, 1.5f).AddComponent<WallCrawler> ().puff = puff;
		GameObject crawler2 = Enemy ("WallCrawler2", 69.5f, 3);
		crawler2.GetComponent<SpriteRenderer> ().flipX = true;
		crawler2.AddComponent<WallCrawler> ().puff = puff;
		Sprite ("Bean", 86, 0.5f, 0.6f, 0.6f).AddComponent<PowerupBean> ().pickupGfx = pickupGfx;

		// HUD
		GameObject hud = Make ("Hud", 0, 0, "UiCanvas");
		InGameUi inGameUi = hud.AddComponent<InGameUi> ();
		// UpdateHealthBar(health) empties the hearts from index health upwards. For example,
		// health 1 empties Heart2 and Heart3.
		inGameUi.hearts = new UiHeart[3];
		for (int i = 0; i < inGameUi.hearts.Length; i++) {
			GameObject heart = Make ("Heart" + (i + 1), 0, 0, "Untagged", hud);
			heart.AddComponent<Image> ().sprite = new Sprite { name = "heartFull" };
			inGameUi.hearts [i] = heart.AddComponent<UiHeart> ();
			// The sprites field is private, so it is set by reflection.
			SetSerialized (inGameUi.hearts [i], "sprites", new Sprite[] { new Sprite { name = "heartFull" }, new Sprite { name = "heartEmpty" } });
		}
		timer.timeText = Text ("ClockText", hud);
		player.treasureText = Text ("TreasureText", hud);
		GameObject icons = Make ("PowerIcons", 0, 0, "PowerIconManager", hud);
		PowerIconManager iconManager = icons.AddComponent<PowerIconManager> ();
		iconManager.hammerIcon = Icon ("HammerIcon", icons);
		iconManager.featherIcon = Icon ("FeatherIcon", icons);
		iconManager.bootsIcon = Icon ("BootsIcon", icons);
		iconManager.beanIcon = Icon ("BeanIcon", icons);
		iconManager.shieldIcon = Icon ("ShieldIcon", icons);
		iconManager.eyeIcon = Icon ("EyeIcon", icons);

		// on-screen controls and menus
		GameObject controls = Make ("Controls", 0, 0, "ControlCanvas");
		controls.AddComponent<ControlCanvas> ();
		GameObject pauseButton = Make ("PauseButton", 0, 0, "Untagged", controls);
		pauseButton.AddComponent<Button> ();
		pauseButton.AddComponent<PauseButton> ();

		GameObject pauseMenuObject = Make ("PauseMenu", 0, 0, "PauseMenu");
		PauseMenu pauseMenu = pauseMenuObject.AddComponent<PauseMenu> ();
		Button ("PlayButton", pauseMenuObject, pauseMenu.ClickPlay);
		Button ("RestartButton", pauseMenuObject, pauseMenu.ClickRestart);
		Button ("SettingsButton", pauseMenuObject, pauseMenu.ClickSettings);
		Button ("HomeButton", pauseMenuObject, pauseMenu.ClickHome);

		// Both options menus are named OptionsMenu. Only the button version is tagged
		// OptionsMenuInGame.
		GameObject pauseOptions = keyboardOptions ? KeyOptions () : ButtonOptions ();

		GameObject stageClear = Make ("StageClearMenu", 0, 0);
		// ActivateStageClearMenu shows star i when the end time is at most GetStarTime(level, i +
		// 1).
		GameObject[] stars = new GameObject[3];
		for (int i = 0; i < stars.Length; i++) {
			stars [i] = Make ("Star" + (i + 1), 0, 0, "Untagged", stageClear);
			stars [i].AddComponent<Image> ();
		}

		GameObject tutorial = Make ("TutorialMenu", 0, 0);
		TutorialMenu tutorialMenu = tutorial.AddComponent<TutorialMenu> ();
		tutorialMenu.pages = new GameObject[3];
		for (int i = 0; i < tutorialMenu.pages.Length; i++) {
			tutorialMenu.pages [i] = Text ("TutorialPage" + (i + 1), tutorial, "Tutorial page " + (i + 1)).gameObject;
		}
		sign.tutorialMenu = tutorial;

		GameObject manager = Make ("LevelManager", 0, 0, "LevelManager");
		manager.AddComponent<StarTimes> ();
		LevelManager levelManager = manager.AddComponent<LevelManager> ();
		// The level number picks this level's star times from StarTimes.
		levelManager.level = 2;
		levelManager.pauseMenu = pauseMenuObject;
		levelManager.pauseOptionsMenu = pauseOptions;
		levelManager.stageClearMenu = stageClear;
		levelManager.stars = stars;
		// This text sits under the stage clear menu and shows the treasure count as "n/5".
		levelManager.treasureText = Text ("StageTreasureText", stageClear);

		// These four objects start hidden. LevelManager already holds them by reference, because a
		// hidden object can't be found by its tag.
		pauseMenuObject.SetActive (false);
		pauseOptions.SetActive (false);
		stageClear.SetActive (false);
		tutorial.SetActive (false);
	}

	// the pause options menu worked by buttons
	static GameObject ButtonOptions ()
	{
		GameObject menuObject = Make ("OptionsMenu", 0, 0, "OptionsMenuInGame");
		OptionsMenuInGame menu = menuObject.AddComponent<OptionsMenuInGame> ();
		// Each On button passes 1 and each Off button passes 2. The lambdas capture menu, which is
		// already set here.
		menu.musicButton1 = Button ("MusicOnButton", menuObject, () => menu.ClickMusic (1));
		menu.musicButton2 = Button ("MusicOffButton", menuObject, () => menu.ClickMusic (2));
		menu.soundButton1 = Button ("SoundOnButton", menuObject, () => menu.ClickSound (1));
		menu.soundButton2 = Button ("SoundOffButton", menuObject, () => menu.ClickSound (2));
		menu.backButton = Button ("BackButton", menuObject, menu.ClickBack);
		menu.optionsText = Text ("OptionsText", menuObject, "Options");
		return menuObject;
	}

	// the pause options menu worked by keys
	static GameObject KeyOptions ()
	{
		// This menu has no buttons and no tag, only text labels. The two value labels start empty.
		GameObject menuObject = Make ("OptionsMenu", 0, 0);
		PauseOptionsMenu menu = menuObject.AddComponent<PauseOptionsMenu> ();
		menu.optionsText = Text ("OptionsText", menuObject, "Options");
		menu.musicVolText = Text ("MusicText", menuObject, "Music");
		menu.sfxVolText = Text ("SoundText", menuObject, "Sound");
		menu.backText = Text ("BackText", menuObject, "Back");
		menu.musicValueText = Text ("MusicValue", menuObject);
		menu.sfxValueText = Text ("SoundValue", menuObject);
		return menuObject;
	}

	// the main menu's options screen
	static void Options ()
	{
		GameObject menuObject = Make ("OptionsMenu", 0, 0);
		OptionsMenu menu = menuObject.AddComponent<OptionsMenu> ();
		menu.musicButton1 = Button ("MusicOnButton", menuObject, () => menu.ClickMusic (1));
		menu.musicButton2 = Button ("MusicOffButton", menuObject, () => menu.ClickMusic (2));
		menu.soundButton1 = Button ("SoundOnButton", menuObject, () => menu.ClickSound (1));
		menu.soundButton2 = Button ("SoundOffButton", menuObject, () => menu.ClickSound (2));
		menu.backButton = Button ("BackButton", menuObject, menu.ClickBack);
		menu.controlsButton = Button ("ControlsButton", menuObject, menu.ClickControls);
		// These two buttons are only wired up, not stored on the menu.
		Button ("WebsiteButton", menuObject, menu.OpenWebsite);
		Button ("TwitterButton", menuObject, menu.OpenLorlalia);
		menu.optionsText = Text ("OptionsText", menuObject, "Options");
	}

	static void Outro ()
	{
		GameObject outroObject = Make ("Outro", 0, 0);
		// Fadeout's alpha starts at 1 and its direction at 0, so the image stays black until
		// StartFade is called.
		outroObject.AddComponent<Fadeout> ().fadeImage = Make ("FadeImage", 0, 0).AddComponent<Image> ();
		Outro outro = outroObject.AddComponent<Outro> ();
		outro.dialogText = Text ("DialogText", null);
		// a full-screen button
		Button ("OutroButton", null, outro.HandleClick);
	}

	/// <summary>
	/// Each object starts at z 0 and is tagged Untagged unless a tag is given. A null parent leaves
	/// it at the top level.
	/// </summary>
	static GameObject Make (string name, float x, float y, string tag = "Untagged", GameObject parent = null)
	{
		GameObject obj = new GameObject (name);
		obj.tag = tag;
		obj.transform.position = new Vector3 (x, y, 0);
		obj.transform.parent = parent?.transform;
		return obj;
	}

	// a solid block of the given size, centred on x, y
	static GameObject Block (string name, float x, float y, float width, float height)
	{
		// For example, Ledge at (-8, 0.5) with size 2 × 1 spans x -9 to -7 and y 0 to 1.
		GameObject obj = Make (name, x, y);
		obj.layer = Solid;
		obj.AddComponent<BoxCollider2D> ().size = new Vector2 (width, height);
		return obj;
	}

	// a sprite with an animator, and a box when it has a size
	static GameObject Sprite (string name, float x, float y, float width, float height, string tag = "Untagged")
	{
		GameObject obj = Make (name, x, y, tag);
		obj.AddComponent<SpriteRenderer> ();
		obj.AddComponent<Animator> ();
		// When the width is 0 no box is added, and the height is ignored.
		if (width > 0) {
			obj.AddComponent<BoxCollider2D> ().size = new Vector2 (width, height);
		}
		return obj;
	}

	static GameObject Enemy (string name, float x, float y)
	{
		// Enemies get a 1 × 1 box and collide with solid layers only.
		GameObject obj = Sprite (name, x, y, 1, 1);
		obj.AddComponent<Controller2D> ().collisionMask = solidMask;
		return obj;
	}

	// a prefab: kept out of the running scene, since only active objects run
	static GameObject Prefab (string name)
	{
		// A size of 0 means the prefab has no box.
		GameObject obj = Sprite (name, 0, 0, 0, 0);
		obj.SetActive (false);
		return obj;
	}

	// a puff or pickup effect, removed by its clip's RemoveObject event
	static GameObject Effect (string name)
	{
		GameObject obj = Prefab (name);
		obj.AddComponent<TeleportGfx> ();
		return obj;
	}

	static GameObject Icon (string name, GameObject parent)
	{
		GameObject obj = Make (name, 0, 0, "Untagged", parent);
		// With a RectTransform, the icon is described by its anchored position.
		obj.AddComponent<RectTransform> ();
		obj.AddComponent<Image> ();
		return obj;
	}

	static Button Button (string name, GameObject parent, Action onClick)
	{
		Button button = Make (name, 0, 0, "Untagged", parent).AddComponent<Button> ();
		button.onClick.AddListener (onClick);
		return button;
	}

	static Text Text (string name, GameObject parent, string text = "")
	{
		Text label = Make (name, 0, 0, "Untagged", parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	// a private field the script shows to the scene with SerializeField
	static void SetSerialized (object target, string field, object value)
	{
		// GetField finds only a private instance field declared on the target's own type, not one
		// inherited from a base class. If the name is wrong, GetField returns null and SetValue
		// then throws.
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (target, value);
	}
}
