// The scenes, built in code as the Unity editor would have made them: each object that a script
// finds by name, and each public field that a script reads wired to an object or a prefab.
using UnityEngine;
using static Example.Parts;

namespace Example
{
	/// <summary>
	/// Builders are registered by name and called when that scene loads; they only create objects
	/// and set script fields.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// These names are what Program passes to Engine.LoadScene; "intro" is the default start.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterScene("intro", Intro);
			Engine.RegisterScene("roller", Roller);
			Engine.RegisterScene("menu", Menu);
			Engine.RegisterScene("saveselect", SaveSelect);
			Engine.RegisterScene("generators", Generators);
		}

		static void Intro()
		{
			// Both logos share one spot, above the background's centre.
			Intro intro = Obj("Intro", null, V(0, 0, 0)).AddComponent<Intro>();
			intro.telrinia = Sprite("Telrinia Logo", null, V(480, 380, 0), "telrinia").gameObject;
			intro.ixteren = Sprite("Ixteren Logo", null, V(480, 380, 0), "ixteren").gameObject;
			// Alpha 0 makes both logos start fully transparent.
			intro.telrinia.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
			intro.ixteren.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
			intro.bg = Sprite("Intro BG", null, V(480, 320, 10), "intro_bg").gameObject;
			intro.loading = Sprite("Loading", null, V(480, -200, 0), "loading").gameObject;
		}

		/// <summary>
		/// A root-level object with a sprite and a 1-unit box collider, the shape most generated
		/// items share here; the tag defaults to Untagged.
		/// </summary>
		static GameObject Prefab(string name, string sprite, string tag = "Untagged", float scale = 1)
		{
			GameObject go = Obj(name, null, V(0, 0, 0), tag);
			Sprite(go, sprite, scale);
			Box(go, 1);
			return go;
		}

		/// <summary>
		/// Returns the same object so it can wrap a Prefab call inline.
		/// </summary>
		static GameObject Scrolling(GameObject go)
		{
			go.AddComponent<ObjectScroller>();
			return go;
		}

		static void Roller()
		{
			// ---- the road ----
			GameObject player = Obj("Player", null, V(0, 1, -3), "Player");
			Sprite(player, "Billy");
			player.AddComponent<tk2dSpriteAnimator>();
			// The collider is 3 units tall along y.
			player.AddComponent<BoxCollider>().size = V(1, 3, 1);
			Player playerScript = player.AddComponent<Player>();

			GameObject gameCamera = Obj("Game Camera", null, V(10, -10, -3), "MainCamera");
			gameCamera.transform.rotation = Quaternion.LookRotation(V(0, 1, 0), V(1, 0, 0));    // screen x along z, screen y along x
			// Orthographic size 15 shows 30 units along the screen's height, which this rotation
			// maps onto world x.
			gameCamera.AddComponent<Camera>().orthographicSize = 15;
			gameCamera.AddComponent<tk2dCamera>();
			gameCamera.AddComponent<BoundsMarker>();

			// The shadow pool's root, tagged Pool and parked away from the road.
			Obj("Shadows", null, V(100, 100, 100), "Pool");
			// The small coin stays in the scene below view at y -500 and is handed to the
			// generator as it is, while the big coin goes through Engine.Prefab.
			GameObject coin = Obj("Coin", null, V(0, -500, 0), "Coin");
			Sprite(coin, "coin", 0.04f);
			Box(coin, 1);

			GenerationManager generation = Obj("Generation Manager", null, V(0, 0, 0)).AddComponent<GenerationManager>();
			generation.specialObjParent = Obj("Special Objects", null, V(0, 0, 0));
			generation.roadsideObjParent = Obj("Roadside Objects", null, V(0, 0, 0));
			generation.obstacle = Engine.Prefab(Prefab("Roadside Object", "lampost"));
			generation.parkObject = Engine.Prefab(Prefab("Park Object", "ball"));
			generation.rainbowObject = Engine.Prefab(Prefab("Rainbow Object", "rainbow_cloud"));
			// The rainbow particles start inactive.
			generation.rainbowParticles = Obj("Rainbow Particles", null, V(40, 5, -3));
			generation.rainbowParticles.AddComponent<ParticleSystem>();
			generation.rainbowParticles.SetActive(false);
			// Needs Assets.Register to have added Prefabs/Shadow before this scene loads.
			generation.shadow = (GameObject)Resources.Load("Prefabs/Shadow");
			// Tyre and squirrel get their scripts after Scrolling and only then are passed to
			// Engine.Prefab below; the fields hold these scene objects.
			generation.tyre = Scrolling(Prefab("Tyre", "tyre", "General Obstacle"));
			generation.tyre.AddComponent<Tyre>();
			generation.squirrel = Scrolling(Prefab("Squirrel", "squirrel", "General Obstacle"));
			generation.squirrel.AddComponent<Squirrel>();
			generation.coinBig = Engine.Prefab(Prefab("Coin", "coin", "Coin", 0.06f));
			generation.coin = coin;
			generation.fence = Engine.Prefab(Scrolling(Prefab("Fence", "fence", "General Obstacle")));
			generation.manhole = Engine.Prefab(Prefab("Manhole", "manhole"));
			Engine.Prefab(generation.tyre);
			Engine.Prefab(generation.squirrel);

			// FingerPress is given the rider's transform.
			Obj("Finger Press", null, V(0, 0, 0)).AddComponent<FingerPress>().player = player.transform;
			GameObject flurry = Obj("Flurry Tracker", null, V(0, 0, 0));
			// The same object is given to MenuManager as its flurryTracker below.
			flurry.AddComponent<FlurryInitialiser>();

			// ---- the HUD, in screen units ----
			GameObject hud = Obj("HUD", null, V(0, 0, 500));
			Transform h = hud.transform;
			HudManager hudManager = hud.AddComponent<HudManager>();
			UIControl ui = hud.AddComponent<UIControl>();
			Camera uiCamera = Obj("HUD Camera", h, V(480, 320, -10)).AddComponent<Camera>();
			// One HUD camera serves HudManager, UIControl and, below, MenuManager.
			hudManager.uiCamera = uiCamera;
			ui.uiCamera = uiCamera;
			hudManager.cashometer = Sprite("Coin Counter", h, V(40, 600, 0), "coin_icon").gameObject;
			hudManager.cashBox = Text("Coins Text", h, V(80, 600, 0));
			hudManager.questometer = Sprite("Quest Counter", h, V(40, 550, 0), "quest_icon").gameObject;
			hudManager.questBox = Text("Quest Text", h, V(80, 550, 0));
			// at the scale HudManager's pulse returns them to
			hudManager.cashometer.transform.localScale = hudManager.questometer.transform.localScale = V(0.125f, 0.125f, 0.125f);
			hudManager.questTitleBox = Text("Quest Title", h, V(80, 520, 0));
			Clickable("Pause Button", h, V(920, 600, 0)).AddComponent<Buttons>().btype = Buttons.ButtonType.pause;
			// The arrows are plain sprites with a Buttons script and no collider, unlike the pause
			// button.
			Sprite("Left Arrow", h, V(60, 100, 0), "arrow_left").gameObject.AddComponent<Buttons>().btype = Buttons.ButtonType.leftArrow;
			Sprite("Right Arrow", h, V(900, 100, 0), "arrow_right").gameObject.AddComponent<Buttons>().btype = Buttons.ButtonType.rightArrow;
			GameObject pauseMenu = Obj("Pause Menu", h, V(480, 320, 0));
			ui.pauseMenu = pauseMenu;
			// The pause menu's buttons report to the HUD object, which carries both UIControl and
			// HudManager.
			ui.continueButton = Button("continue", pauseMenu.transform, V(0, 80, 0), hud);
			ui.optionsButton = Button("pauseoptions", pauseMenu.transform, V(0, 0, 0), hud);
			ui.quitButton = Button("quit", pauseMenu.transform, V(0, -80, 0), hud);
			Clickable("Quest Notification", h, V(480, 770, 0)).AddComponent<QuestNotification>();
			// Find succeeds here because the notification was just made and is active.
			playerScript.questNotification = GameObject.Find("Quest Notification");
			GameObject speech = Obj("Speech Bubble", null, V(0, 0, 0));
			Sprite(speech, "speech");
			speech.AddComponent<SpeechBubble>().textBox = Text("Speech Text", speech.transform, V(0, 0, 0));
			// Player instantiates this prefab three units above the rider on each obstacle hit.
			playerScript.speechBubble = Engine.Prefab(speech);

			EnvironmentManager environment = Obj("Environment Manager", null, V(0, 0, 0)).AddComponent<EnvironmentManager>();
			// The road template stands at x 7, z -3, the rider's starting z.
			environment.template = Obj("Road Template", null, V(7, 0, -3));
			environment.roadSection = Engine.Prefab(RoadSection());
			environment.noteBox = Sprite("Zone Note", h, V(480, -150, 0), "street").gameObject;
			// The zone notes after street, registered so those names exist in the placeholder
			// collection.
			Art("park", "industrial", "rainbow");

			// ---- the menus, far above the road: a camera rig that moves between points ----
			GameObject rig = Obj("Menu Rig", null, V(0, 0, 0));
			Transform r = rig.transform;
			GameObject menuCamera = Obj("Menu Camera", r, V(0, 1000, -10));
			MenuManager menu = menuCamera.AddComponent<MenuManager>();
			menu.menuCamera = menuCamera.AddComponent<Camera>();
			menu.uiCamera = uiCamera;
			menu.pauseMenu = pauseMenu;
			menu.flurryTracker = flurry;
			// Screens to the side step 400 along x, those above step 200 along y, all at z -10
			// like the menu camera.
			menu.centrePoint = Obj("Centre Point", r, V(0, 1000, -10));
			menu.startPoint = Obj("Start Point", r, V(0, 1000, -10));
			menu.charPoint = Obj("Char Point", r, V(0, 1200, -10));
			menu.crashPoint = Obj("Crash Point", r, V(0, 1400, -10));
			menu.optionsPoint = Obj("Options Point", r, V(400, 1000, -10));
			menu.recPoint = Obj("Rec Point", r, V(800, 1000, -10));
			menu.howToPlayPoint = Obj("How To Play Point", r, V(1200, 1000, -10));
			menu.creditsPoint = Obj("Credits Point", r, V(1600, 1000, -10));
			// End Point is no MenuManager field; HudManager and UIControl get it below.
			GameObject endPoint = Obj("End Point", r, V(0, 1600, -10));

			Obj("Menu BG", r, V(0, 1000, 20)).AddComponent<MenuBGScroller>();
			Sprite("Logo", r, V(0, 1080, 0), "logo").gameObject.AddComponent<MenuLogoRotator>();
			// Menu buttons report to the menu camera, which carries MenuManager.
			menu.goButton = Button("go", r, V(0, 1000, 0), menuCamera);
			menu.rewardsButton = Button("rewards", r, V(-100, 950, 0), menuCamera);
			menu.optionsButton = Button("options", r, V(0, 950, 0), menuCamera);
			menu.howToPlayButton = Button("howtoplay", r, V(100, 950, 0), menuCamera);

			menu.billyButton = Button("billy", r, V(-150, 1200, 0), menuCamera);
			menu.boButton = Button("bo", r, V(-50, 1200, 0), menuCamera);
			menu.dingaButton = Button("dinga", r, V(50, 1200, 0), menuCamera);
			menu.luluButton = Button("lulu", r, V(150, 1200, 0), menuCamera);
			menu.backButton = Button("back", r, V(0, 1120, 0), menuCamera);

			menu.backButton2 = Button("back2", r, V(800, 920, 0), menuCamera);
			menu.recButton = Button("rec", r, V(800, 900, 0), menuCamera);
			// Each progress bar starts on its 0 sprite.
			menu.stanBar = Sprite("Stan Bar", r, V(700, 1050, 0), "stan0");
			menu.soniaBar = Sprite("Sonia Bar", r, V(750, 1050, 0), "sonia0");
			menu.meenaBar = Sprite("Meena Bar", r, V(800, 1050, 0), "meena0");
			menu.macBar = Sprite("Mac Bar", r, V(850, 1050, 0), "mac0");
			menu.myrtleBar = Sprite("Myrtle Bar", r, V(900, 1050, 0), "myrtle0");
			menu.farmGraphic = Sprite("Farm", r, V(800, 1000, 0), "farm_progress_0");
			menu.cashometer = Obj("Rewards Cashometer", r, V(800, 960, 0));
			Text("Text", menu.cashometer.transform, V(0, 10, 0));
			Sprite("Bar", menu.cashometer.transform, V(0, 0, 0), "bar");
			// For each name, sprites 0 to 5 and a gold one, such as "stan0" to "stan5" and
			// "stangold"; Art skips the five repeats of the gold name.
			foreach (string setter in new[] { "stan", "sonia", "meena", "mac", "myrtle" })
				for (int n = 0; n <= 5; n++) Art(setter + n, setter + "gold");
			for (int n = 0; n <= 5; n++) Art("farm_progress_" + n);

			menu.backButton3 = Button("back3", r, V(400, 920, 0), menuCamera);
			// Volume sliders; the host's slide command sets their Value.
			menu.musicVol = Obj("Music Volume", r, V(400, 1050, 0)).AddComponent<tk2dUIScrollbar>();
			menu.sfxVol = Obj("Sound Volume", r, V(400, 1020, 0)).AddComponent<tk2dUIScrollbar>();
			menu.clearDataButton = Button("cleardata", r, V(400, 960, 0), menuCamera);
			menu.clearDataConfirm = Button("confirm", r, V(370, 960, 0), menuCamera);
			menu.clearDataReject = Button("reject", r, V(430, 960, 0), menuCamera);
			// Confirm and reject start hidden; UIControl's clearDataPanel is the clear-data button
			// itself.
			menu.clearDataConfirm.gameObject.SetActive(false);
			menu.clearDataReject.gameObject.SetActive(false);
			ui.clearDataPanel = menu.clearDataButton.gameObject;
			// The four toggles report to the HUD object rather than the menu camera; the god
			// button carries a tick icon child.
			ui.godButton = Button("god", r, V(340, 1000, 0), hud);
			Sprite("Toggle Icon", ui.godButton.transform, V(10, 0, 0), "tick");
			ui.oneTouchButton = Button("onetouch", r, V(380, 1000, 0), hud);
			ui.accelButton = Button("accel", r, V(420, 1000, 0), hud);
			ui.modeTogglerButton = Button("modetoggle", r, V(460, 1000, 0), hud);
			// The mode text starts as "Control Mode B".
			Text("Mode Text", ui.modeTogglerButton.transform, V(0, 0, 0)).text = "Control Mode B";
			// At z 30, behind the options buttons.
			hudManager.optionsBG = Sprite("Options BG", r, V(400, 1000, 30), "normal");
			Art("confirm", "cleared", "acc");

			menu.backButtonHowToPlay = Button("back4", r, V(1200, 920, 0), menuCamera);
			menu.backButtonCredits = Button("back5", r, V(1600, 920, 0), menuCamera);
			menu.norralioButton = Button("norralio", r, V(1550, 1000, 0), menuCamera);
			menu.brasavexButton = Button("brasavex", r, V(1600, 1000, 0), menuCamera);
			menu.ixterenButton = Button("ixteren", r, V(1650, 1000, 0), menuCamera);

			// ---- the end of a run: a box that slides up to its point ----
			GameObject endBox = Obj("End Box", null, V(0, 1565, 0));
			Transform e = endBox.transform;
			GameObject cashometer = Obj("Cashometer", e, V(0, 40, 0));
			hudManager.nextUnlockBar = Sprite("Bar", cashometer.transform, V(0, 0, 0), "bar");
			// Two empty markers either side of the bar.
			Obj("BarBang", cashometer.transform, V(50, 0, 0));
			Obj("FarmBang", cashometer.transform, V(-50, 0, 0));
			hudManager.nextUnlockMesh = Text("Next Unlock Text", cashometer.transform, V(0, 10, 0));
			hudManager.nextUnlockSprite = Sprite("Next Unlock", cashometer.transform, V(60, 10, 0), "farm_icon");
			hudManager.endMesh = Text("End Text", e, V(0, 80, 0));
			ui.endMesh = Text("Quit Text", e, V(0, 120, 0));
			hudManager.endFarm = Sprite("End Farm", e, V(-60, 40, 0), "farm_progress_0").gameObject;
			hudManager.fillBox = Sprite("Fill Box", e, V(0, 40, 1), "fill").gameObject;
			// Play-again takes the crash point and the menu button the start point; both then
			// share the menu camera and HUD.
			MenuActivityRestart playAgain = Clickable("playagain", e, V(-40, -20, 0)).AddComponent<MenuActivityRestart>();
			playAgain.gamePoint = menu.crashPoint;
			MenuActivityRestart toMenu = Clickable("menu", e, V(40, -20, 0)).AddComponent<MenuActivityRestart>();
			toMenu.gamePoint = menu.startPoint;
			foreach (MenuActivityRestart restart in new[] { playAgain, toMenu })
			{
				restart.menuManager = menuCamera;
				restart.hud = hud;
			}
			endBox.SetActive(false);

			GameObject effect = Obj("Level Up Effect", null, V(0, 0, 0));
			effect.AddComponent<ParticleSystem>();
			hudManager.nextLevelEffect = Engine.Prefab(effect);
			// HudManager and UIControl get the same end box, menu camera and end point, so both
			// act on one set of objects.
			hudManager.endBox = endBox;
			hudManager.menuManager = menuCamera;
			hudManager.endPoint = endPoint;
			hudManager.boxEndPoint = Obj("Box End Point", null, V(0, 1600, 0));
			hudManager.menu = rig;
			ui.endBox = endBox;
			ui.menuManager = menuCamera;
			ui.endPoint = endPoint;
			ui.optionPoint = menu.optionsPoint;
		}

		// a slice of road with the surfaces RoadSectionScroller looks up by name
		static GameObject RoadSection()
		{
			GameObject section = Obj("Road Section", null, V(0, 0, 0));
			Transform s = section.transform;
			section.AddComponent<RoadSectionScroller>();
			foreach (string bounder in new[] { "WallBounder", "WallBounder2" })
			{
				// WallBounder at z 10, WallBounder2 at z -17, both 3 up; each holds a wall surface
				// and a building side 10 back along x.
				Transform b = Obj(bounder, s, V(0, 3, bounder == "WallBounder" ? 10 : -17)).transform;
				Sprite(bounder == "WallBounder" ? "Wall Surface" : "Wall Surface 2", b, V(0, 0, 0), "wall_blank");
				Sprite("Building Side", b, V(-10, 0, 0), "side_house");
			}
			string[] surfaces = { "Road", "Curb", "Curb2", "CurbSide", "CurbR", "CurbR2", "BG", "BGR" };
			// Eight flat surfaces, one per z from -4 to 3, all starting on the blank sprite.
			for (int i = 0; i < surfaces.Length; i++) Sprite(surfaces[i], s, V(0, 0, i - 4), "blank");
			foreach (string bounder in new[] { "RoofBounder", "RoofBounder2" })
				Sprite("RoofPlane", Obj(bounder, s, V(0, 6, 0)).transform, V(0, 0, 0), "blank");
			// Sprite names park0 to park6.
			for (int n = 0; n <= 6; n++) Art("park" + n);
			return section;
		}

		static void Menu()
		{
			// A standalone go button that reports to the MenuActivity object itself.
			GameObject menu = Obj("Menu Activity", null, V(0, 0, 0));
			menu.AddComponent<MenuActivity>().goButton = Button("go", null, V(0, 0, 0), menu);
		}

		static void SaveSelect()
		{
			// The same four characters and back button as the roller menu, reporting to the Save
			// Select object.
			GameObject select = Obj("Save Select", null, V(0, 0, 0));
			MenuActivityChar chars = select.AddComponent<MenuActivityChar>();
			chars.billyButton = Button("billy", null, V(-150, 0, 0), select);
			chars.boButton = Button("bo", null, V(-50, 0, 0), select);
			chars.dingaButton = Button("dinga", null, V(50, 0, 0), select);
			chars.luluButton = Button("lulu", null, V(150, 0, 0), select);
			chars.backButton = Button("back", null, V(0, -100, 0), select);
		}

		static void Generators()
		{
			// A scene holding three generators and a camera.
			Obj("Camera", null, V(0, 10, -20), "MainCamera").AddComponent<Camera>();
			CoinGenerator coins = Obj("Coin Generator", null, V(0, 0, 0)).AddComponent<CoinGenerator>();
			// The coin generator gets delay 1 and probability 0.5.
			coins.delay = 1;
			coins.probability = 0.5f;
			coins.coinObjParent = Obj("Coins", null, V(0, 0, 0)).transform;
			coins.coin = Engine.Prefab(Prefab("Coin", "coin", "Coin", 0.04f)).transform;

			// Two empty roots not assigned to any field here.
			Obj("Good Objects", null, V(0, 0, 0));
			Obj("Bad Objects", null, V(0, 0, 0));
			WildcardObjectGenerator wildcards = Obj("Wildcard Generator", null, V(0, 0, 0)).AddComponent<WildcardObjectGenerator>();
			wildcards.roadsideObjParent = Obj("Roadside Objects", null, V(0, 0, 0)).transform;
			wildcards.goodObj = Engine.Prefab(Prefab("Good Object", "noola", "Special"));
			wildcards.badObj = Engine.Prefab(Prefab("Bad Object", "stan", "General Obstacle"));
			wildcards.roadsideObj = Engine.Prefab(Prefab("Roadside Object", "lampost", "Roadside"));
			Art("myrtle", "sonianerves", "meenameander", "councilorcowdrey", "mussutussimus", "mac", "bustop", "bin1", "bin2");

			// The sequence generator sits at y 1, its parts under Power Ups.
			SequenceGenerator sequences = Obj("Sequence Generator", null, V(0, 1, 0)).AddComponent<SequenceGenerator>();
			sequences.powerParent = Obj("Power Ups", null, V(0, 0, 0)).transform;
			sequences.coinObj = Engine.Prefab(Prefab("Coin", "coin", "Coin", 0.04f));
			sequences.bollardObj = Engine.Prefab(Prefab("Bollard", "bollard", "Bollard"));
			sequences.standardObj = Engine.Prefab(Prefab("Cone", "cone", "General Obstacle"));
		}
	}
}
