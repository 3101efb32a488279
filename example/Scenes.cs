/*
 * Builds in code every scene and prefab the game loads, and registers each with Host under the
 * scene name or resource path that the game's scripts load it by. Register first creates the
 * prefabs, keeping the cow and the blood decal in static fields for the level builder, and then
 * maps each scene name to a builder method. The builders share small helpers (Go, Ui, Button, Box
 * and others) that create named objects under a parent, so object paths match what the scripts and
 * Program.Find look for. Each level comes in four kinds, and the Enf kind builds the free-play
 * variant of that level.
 */
using System;
using System.Collections.Generic;
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The scenes and prefabs the game loads, built as the engine would load them from its scene and
	/// prefab files: the objects the scripts look up, named as the scripts write them, with the fields
	/// a scene file would set. Register once, then Host.Start("MainMenu").
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Two levels times four kinds gives eight level scenes; the maps show one group per level.
		/// </summary>
		public const int Levels = 2;
		/// <summary>
		/// Set by Prefabs and read by Level and EditorHelpers, so Register must have run before any
		/// level scene is built.
		/// </summary>
		static GameObject cow, bloodDecal;

		public static void Register()
		{
			// Once per world: Host.Reset forgets the registrations.
			if (Resources.Load<GameObject>("TrainsPrefabs/Train_Classic"))
				return;
			// The train prefab that the check above loads is registered here, so a second Register
			// finds it and returns before registering anything twice.
			Prefabs();
			Host.RegisterScene("MainMenu", MainMenu);
			Host.RegisterScene("Map", () => Map(false));
			Host.RegisterScene("MapInfinity", () => Map(true));
			Host.RegisterScene("ShopTrains", Shop);
			for (int n = 1; n <= Levels; n++)
				foreach (var kind in new[] { "Easy", "Medium", "Hard", "Enf" })
				{
					// Copied per iteration, because all the closures share the for variable;
					// without the copy every level scene would see its value after the loop, 3.
					int level = n;
					// Enf builds the free-play level; Easy, Medium and Hard all build the same
					// standard level.
					Host.RegisterScene("Level_" + n + "_" + kind, () => Level(level, kind == "Enf"));
				}
			// The rate-me offer brings its own dialog.
			Host.RegisterScene("RateMeScene", () => { });
		}

		// Cars, trains with their wagon slots and star, wagons of each type, effects, the cow.
		static void Prefabs()
		{
			for (int i = 1; i <= 8; i++)
			{
				var car = Host.NewPrefab("Car (" + i + ")");
				car.layer = 8;
				car.AddComponent<CarEngine>();
				car.AddComponent<Rigidbody>().isKinematic = true;
				// Box sizes are in world units: a car is 2 wide, 1.5 high and 4 long along z.
				Box(car, 2, 1.5f, 4);
				Host.RegisterPrefab("CarsPrefabs/" + car.name, car);
			}
			var kinds = new[] { "Classic", "Cartoon", "Electro" };
			for (int i = 0; i < kinds.Length; i++)
			{
				var train = Host.NewPrefab("Train_" + kinds[i]);
				var tc = train.AddComponent<TrainController>();
				// Classic (i 0) and Cartoon (i 1) carry a star; Electro does not.
				tc.isHasStar = i < 2;
				// Classic draws from its two classic wagon types, Cartoon from its two cartoon
				// types, and Electro only from cartoonElectro.
				tc.list_possibleVagonTypes.AddRange(i == 0 ? new[] { Vagon.VagonType.classicGoods, Vagon.VagonType.classicPassanger }
					: i == 1 ? new[] { Vagon.VagonType.cartoonGoods, Vagon.VagonType.cartoonPassanger } : new[] { Vagon.VagonType.cartoonElectro });
				var item = train.AddComponent<ShopItemParams>();
				// Prices by index: Classic costs 0 and is owned from the start, Cartoon costs 15
				// and Electro 60 stars.
				item.price = new[] { 0, 15, 60 }[i];
				item.isUnlockedByDefault = i == 0;
				item.probability = 0.5f;
				train.AddComponent<AudioSource>();
				train.AddComponent<Rigidbody>().isKinematic = true;
				Box(train, 3, 3, 10);
				// A sensor ahead of the train and wider than it: a car about to be hit enters it first.
				Box(Go("CrashTrigger", train.transform, 0, 0, 3), 7, 3, 16).isTrigger = true;
				// The first wagon position sits five units behind the train's center; the three
				// Pos slots are left at the center, since Go defaults every coordinate to zero.
				Go("startVagonPos", train.transform, 0, 0, -5);
				for (int p = 1; p <= 3; p++)
					Go("Pos (" + p + ")", train.transform).AddComponent<TrainVagonPos>();
				var star = Go("Star", train.transform, 0, 5, 0);
				star.AddComponent<ExtraStar>();
				Box(star, 2, 2, 2).isTrigger = true;
				Host.RegisterPrefab("TrainsPrefabs/" + train.name, train);
			}
			// One wagon prefab for each VagonType value, named after it, so every type the trains
			// list has a prefab under VagonsPrefabs.
			foreach (Vagon.VagonType type in Enum.GetValues(typeof(Vagon.VagonType)))
			{
				var wagon = Host.NewPrefab("Vagon_" + type);
				var v = wagon.AddComponent<Vagon>();
				v.currentVagonType = type;
				// The step and the LastVagonBorder both lie 4 units behind the wagon's center
				// along z.
				v.deltaStepZ = -4;
				Box(wagon, 3, 3, 7);
				Go("LastVagonBorder", wagon.transform, 0, 0, -4);
				Host.RegisterPrefab("VagonsPrefabs/" + wagon.name, wagon);
			}
			Host.RegisterPrefab("Effects/3D_PickItem_04 (S=3.00)", Host.NewPrefab("3D_PickItem_04 (S=3.00)"));
			Host.RegisterPrefab("Effects/BestScoreEffects/Confetti", Host.NewPrefab("Confetti"));
			// A quad with a Standard material named Blood; the level's single cow and the editors'
			// blood spray both receive this same object.
			bloodDecal = Quad(Host.NewPrefab("BloodDecal"), new Material(Shader.Find("Standard")) { name = "Blood" });
			// The cow template stands at (25, 0, -12) and is kept inactive. It is not registered
			// as a resource; each level hands it to its CowManager instead.
			cow = Cow(Host.NewPrefab("Cow"), 25, -12);
			cow.AddComponent<CowController>();
			cow.SetActive(false);
		}

		static void MainMenu()
		{
			var canvas = Canvas();
			Buttons(canvas, "ButtonLevels", "ButtonFreePlay", "ButtonShop");
			Go("MainMenu", null).AddComponent<MainMenuController>();
			// Settings with the quality menu, the update button (shown while the store has a newer version), a spinner.
			var settings = Dialogue<SettingsPanel>(canvas, "Settings", "SettingsBlocker", "PanelSettings");
			settings.blocker.AddComponent<CanvasBlocker>();
			// The settings button is wired to open the dialog in code, since no scene file sets
			// the listener.
			Button("ButtonSettings", canvas).GetComponent<Button>().onClick.AddListener(settings.OpenSettingsPannel);
			// The quality controls sit inside the settings panel, so they stay hidden with it
			// until it opens.
			var quality = Ui("Quality", settings.pannel.gameObject).AddComponent<QualitySettingsMenu>();
			quality.levelName = Label("TextQuality", quality.gameObject);
			quality.fillProgress = Ui("QualityFill", Ui("QualityBar", quality.gameObject)).GetComponent<RectTransform>();
			quality.decreaseLevel = Button("ButtonQualityDown", quality.gameObject).AddComponent<PointerClickHandler>();
			quality.increaseLevel = Button("ButtonQualityUp", quality.gameObject).AddComponent<PointerClickHandler>();
			Button("ButtonUpdate", canvas).AddComponent<UpdateAppButton>();
			Ui("Spinner", canvas).AddComponent<EndlessRotation>();
		}

		// The level map (a rotor of level groups, each with its three difficulties) or the free-play map.
		static void Map(bool freePlay)
		{
			Camera2D();
			var controller = Go("MapController", null);
			controller.AddComponent<Swipe>();
			var canvas = Canvas();
			canvas.AddComponent<MapButtons>();
			Label("TextLevelNumber", canvas);
			Buttons(canvas, "ButtonMenu", "ButtonShop", "ButtonPrev", "ButtonNext");
			var scroller = Ui("MapScroller", canvas);
			Ui("Point_Center", scroller);
			// In free play the level groups sit directly under the scroller; otherwise they sit
			// under a Rotor object, which gets the Rotor script after the loop.
			var holder = freePlay ? scroller : Ui("Rotor", scroller);
			for (int n = 1; n <= Levels; n++)
			{
				var group = Ui("Level (" + n + ")", holder);
				group.AddComponent<Image>();
				// Centered at zero instead of at Box's lifted center, so the collider surrounds
				// the group's middle.
				Box(group, 4, 8, 1).center = Vector3.zero;
				if (freePlay)
					Label("TextScore", group);
				var play = Button("ButtonPlay", group);
				Ui("Image", play).AddComponent<Image>();
				play.AddComponent<MapButtonPlay>();
				if (!freePlay)
					foreach (MapItem.Difficulty hard in Enum.GetValues(typeof(MapItem.Difficulty)))
					{
						var item = Button(hard.ToString(), group);
						for (int s = 1; s <= 3; s++)
							Ui("Star (" + s + ")", item).AddComponent<Animator>();
						Ui("LockerObj", item).AddComponent<Animator>();
						item.AddComponent<MapItem>().currentHard = hard;
					}
				// Standard groups get GameType.easy whatever difficulty is later picked; free-play
				// groups get infinity.
				group.AddComponent<MapScrollItem>().currentGameType = freePlay ? GameType.infinity : GameType.easy;
				if (!freePlay)
					group.AddComponent<MapLevelsGroup>();
			}
			if (!freePlay)
				holder.AddComponent<Rotor>();
			scroller.AddComponent<MapScroller>();
			if (freePlay)
			{
				controller.AddComponent<MapControllerInfinity>();
				// Free play gets no rotor, no award panel and no MapController.
				return;
			}
			controller.AddComponent<MapController>();
			var award = canvas.AddComponent<MapPurchaseController>();
			award.PurchasePanel = Ui("PanelAward", canvas);
			award.Difficulty = Label("TextDifficulty", award.PurchasePanel);
			award.PurchaseButton = Button("ButtonWatchAd", award.PurchasePanel).GetComponent<Button>();
			Button("ButtonClose", award.PurchasePanel).GetComponent<Button>().onClick.AddListener(award.HidePanel);
			// The award panel starts hidden; its close button is wired to HidePanel.
			award.PurchasePanel.SetActive(false);
		}

		static void Shop()
		{
			var canvas = Canvas();
			var stars = Label("TextStars", canvas);
			var price = Label("TextPrice", canvas);
			Buttons(canvas, "ButtonMenu", "ButtonPrev", "ButtonNext", "ButtonBuy");
			var poses = Go("TrainPoses", null);
			// Three train slots along x, at -20, 0 and 20.
			Go("trBefore", poses.transform, -20);
			Go("trCenter", poses.transform);
			Go("trAfter", poses.transform, 20);
			var award = Go("StarsPurchase", null).AddComponent<StarsPurchaseController>();
			award.PurchaseButton = Button("ButtonFreeStars", canvas).GetComponent<Button>();
			award.StarsPerAward = 10;
			var shop = Go("Shop", null).AddComponent<ShopTrains>();
			// The shop loads its trains from the same TrainsPrefabs folder that Prefabs registered
			// them under.
			shop.srcFolder = "TrainsPrefabs";
			shop.PurchaseController = award;
			shop.TextStars = stars;
			shop.TextPrice = price;
			var noMoney = Ui("PanelNoMoney", canvas);
			var panel = Ui("PanelNoMoneyObj", noMoney);
			Label("TextNotEnoughMoney", panel);
			Buttons(panel, "ButtonOK");
			// Only the inner panel is hidden; its parent stays active, so the align and panel
			// scripts added below are present from the start.
			panel.SetActive(false);
			noMoney.AddComponent<UIPanelAlign>();
			noMoney.AddComponent<ShopPanelNoMoney>();
		}

		// A crossing seen from above: a rail along x through the origin, two roads along z with a
		// barrier each before the rail, cows walking over the rail, and the level's UI.
		static void Level(int n, bool freePlay)
		{
			var rig = Go("GameController", null);
			var game = freePlay ? rig.AddComponent<ControllerFreePlay>() : rig.AddComponent<GameController>();
			game.currentLevelNumber = n;
			// Free play uses ControllerFreePlay with GameType.infinity; every other kind uses
			// GameController with easy.
			game.currentGameType = freePlay ? GameType.infinity : GameType.easy;
			game.list_Cars = new List<CarEngine>();
			game.list_Trains = new List<TrainController>();
			// Two camera stops above and behind the origin, each turned toward it; the camera
			// starts at the first stop, 45 up and 30 back.
			var look = Go("LookPointFirst", rig.transform, 0, 45, -30);
			look.transform.LookAt(Vector3.zero);
			Go("LookPointSecond", rig.transform, 0, 20, -25).transform.LookAt(Vector3.zero);
			var cam = Go("Main Camera", null);
			cam.tag = "MainCamera";
			cam.transform.position = look.transform.position;
			cam.transform.rotation = look.transform.rotation;
			cam.AddComponent<Camera>();
			cam.AddComponent<SmoothFollow2>();
			Go("Sounds", null).AddComponent<SoundEffectsController>();

			var roads = new List<WayPath>();
			for (int w = 1; w <= 2; w++)
			{
				// Road 1 at x -2 runs toward +z and road 2 at x 2 toward -z. On road 1 cars start
				// at z -40 and -48, drive from waypoint z -30 to z 40, and pass their barrier at z
				// -6, six units before the rail at z 0. Road 2 mirrors this.
				float x = w == 1 ? -2 : 2, dir = w == 1 ? 1 : -1;
				var way = Go("Way (" + w + ")", null);
				Go("StartPos (1)", way.transform, x, 0, -40 * dir);
				Go("StartPos (2)", way.transform, x, 0, -48 * dir);
				Go("WayPoint (1)", way.transform, x, 0, -30 * dir).AddComponent<WayPoint>().maxSpeed = 6;
				Go("WayPoint (2)", way.transform, x, 0, 40 * dir).AddComponent<WayPoint>().maxSpeed = 6;
				roads.Add(way.AddComponent<WayPath>());
				var barrier = Go("Barrier (" + w + ")", null, x, 0, -6 * dir);
				barrier.AddComponent<Barrier>();
				Box(barrier, 3, 3, 1);
			}

			// Only level 2 gets the side street and its crossing rules.
			if (n == 2)
				Crossing(roads);

			var rails = Go("TrainWay (1)", null);
			// The two rails mirror each other along x: LeftRail runs from x 70 to -70, and
			// RightRail from -70 to 70.
			foreach (var (rail, dir) in new[] { ("LeftRail", 1), ("RightRail", -1) })
			{
				var r = Go(rail, rails.transform);
				Go("WayPoint (1)", r.transform, 70 * dir).AddComponent<WayPoint>();
				Go("WayPoint (2)", r.transform, -70 * dir).AddComponent<WayPoint>();
				Go("RawHelper", r.transform).AddComponent<Animator>();
				Go("3D_Savepoint", r.transform).SetActive(false);
				// On LeftRail the start trigger is at x 55, 15 units in from the first waypoint,
				// and the hide trigger at x -20, past the crossing; RightRail has them at -55 and
				// 20. The show flag tells each trigger which of the two it is.
				foreach (var (name, at, show) in new[] { ("RawStartTrigger", 55, true), ("RawHideTrigger", -20, false) })
				{
					var trigger = Go(name, r.transform, at * dir);
					Box(trigger, 2, 3, 4).isTrigger = true;
					trigger.AddComponent<RawEventTrigger>().show = show;
				}
			}
			// An 8 by 4 trigger centered on the crossing at the origin.
			var sound = Go("RailSound", rails.transform);
			Box(sound, 8, 3, 4).isTrigger = true;
			sound.AddComponent<RailSoundCollider>();
			rails.AddComponent<TrainWay>();

			var herd = Go("Cows", null).AddComponent<CowManager>();
			herd.CowPrefab = cow;
			// The herd walks between z -8 and 8 at x 25, crossing the rail at z 0; the single cow
			// does the same at x -25.
			herd.Way = new List<Transform> { Go("CowPoint (1)", herd.transform, 25, 0, -8).transform, Go("CowPoint (2)", herd.transform, 25, 0, 8).transform };
			var single = Cow(Go("Cow", null), -25, -8).AddComponent<SingleCowController>();
			single.BloodDecal = bloodDecal;
			single.MovePoints = new List<Transform> { Go("CowStop (1)", null, -25, 0, -8).transform, Go("CowStop (2)", null, -25, 0, 8).transform };

			var canvas = Canvas();
			var top = Ui("TopPanel", canvas);
			Label("CarsCounter", top);
			Label("TextTimer", top);
			// Of the top labels, only TextMoney gets an Animator.
			Label("TextMoney", top).gameObject.AddComponent<Animator>();
			Buttons(top, "ButtonPause");
			var timer = Ui("PanelTimer", top);
			for (int i = 1; i <= 3; i++)
			{
				var bar = Ui("Timer (" + i + ")", timer);
				Ui("ProgressBar", bar).AddComponent<Image>();
				// Cast from 0, 1 and 2, so the three timer bars take the first three PanelType
				// values in order.
				bar.AddComponent<PanelTimerItem>().currentPanelType = (PanelTimerItem.PanelType)(i - 1);
				Ui("Star (" + i + ")", timer).AddComponent<Image>();
			}
			timer.AddComponent<PanelTimer>();
			top.AddComponent<UIPanelAlign>();

			var win = Panel(canvas, "PanelWin", "Panel_WinObjs", "ButtonNext", "ButtonAgain", "ButtonMenu");
			for (int i = 1; i <= 3; i++)
			{
				// Child 0 is the shown part that Panel creates first, Panel_WinObjs, so the star
				// holders sit beside that panel's buttons.
				var star = Ui("StarHolder (" + i + ")", win.transform.GetChild(0).gameObject);
				star.AddComponent<Animator>();
				Ui("StarIimge", star).AddComponent<Image>();
				Ui("Firework", star).SetActive(false);
			}
			win.AddComponent<PanelWin>();
			var loose = Panel(canvas, "PanelLoose", "Panel_GameOverObj", "ButtonAgain", "ButtonMenu");
			// Panel_GameOverObj, which is child 0 for the same reason as in the win panel.
			var lost = loose.transform.GetChild(0).gameObject;
			Ui("BGDark", lost).AddComponent<Image>();
			var score = Ui("PanelInfinity", lost);
			Label("TextScore", score);
			Label("TextBestScore", score);
			Buttons(score, "ButtonRating");
			loose.AddComponent<PanelLoose>();
			Panel(canvas, "PanelPause", "Panel_PauseObj", "ButtonPauseNext", "ButtonAgain", "ButtonMenu").AddComponent<PanelPause>();
			// The developers' panel: train speed range and live speeds.
			var debug = Ui("Debugger", canvas);
			Label("TextInfo", debug);
			Label("TextInfoTrains", debug);
			Buttons(debug, "ButtonMinValMinus", "ButtonMinValPlus", "ButtonMaxValMinus", "ButtonMaxValPlus", "ButtonActiveValMinus", "ButtonActiveValPlus");
			debug.AddComponent<Core.Debugger>();
			canvas.AddComponent<GameButtons>();
			canvas.AddComponent<UIPanelAlignController>();
			// A shade while the game is paused (by its pause button or Escape); tapping it resumes.
			Dialogue<PausePanel>(canvas, "PauseOverlay", "PauseBlocker", "PauseSign").pannel.gameObject.AddComponent<Image>();
			EditorHelpers();
		}

		// A street along x crossing the road beyond the rails of Way (1), where Way (2)'s cars start:
		// its cars yield to the road's at the crossing.
		static void Crossing(List<WayPath> roads)
		{
			// Runs at z 32. Road 1's cars reach it after crossing the rail; road 2's cars start at
			// z 40 and 48 and reach it just after leaving.
			var street = Go("Way (3)", null);
			Go("StartPos (1)", street.transform, -40, 0, 32);
			Go("StartPos (2)", street.transform, -48, 0, 32);
			Go("WayPoint (1)", street.transform, 40, 0, 32).AddComponent<WayPoint>().maxSpeed = 6;
			var way = street.AddComponent<WayPath>();
			var crossing = Go("Intersection", null, 0, 0, 32);
			// 12 wide around x 0, so it spans both roads at x -2 and 2.
			Box(crossing, 12, 3, 6).isTrigger = true;
			var rules = crossing.AddComponent<Intersection>();
			rules.currentIntersectionType = Intersection.IntersectionType.onlyRules;
			foreach (var road in roads)
				rules.list_Rules.Add(new Intersection.IntersectionRule { mainWay = road, list_OtherWays = { way } });
		}

		// The level designers' helpers, away from the crossing: a fence post copied on Q, houses combined into one
		// mesh per material, rocks merged under one collider, blood sprayed at a wall leaving a decal.
		static void EditorHelpers()
		{
			var wood = new Material(Shader.Find("Standard")) { name = "Wood" };
			// Copies wood's shader and settings under a new name, so the houses and the shed use
			// two distinct materials.
			var brick = new Material(wood) { name = "Brick" };
			var fence = Go("Fence", null, -150, 0, 100);
			fence.AddComponent<Clone>().src = Quad(Go("Post", fence.transform), wood);
			var houses = Go("Houses", null, 60, 0, 100);
			Quad(Go("House (1)", houses.transform), brick);
			// The houses are at local x 0 and 3 and the shed at 6, so the one-unit quads don't
			// overlap.
			Quad(Go("House (2)", houses.transform, 3), brick);
			Quad(Go("Shed", houses.transform, 6), wood);
			houses.AddComponent<MeshCombine>();
			// Merged in world space, so the group stays at the origin.
			var rocks = Go("Rocks", null);
			for (int i = 1; i <= 3; i++)
				Quad(Go("Rock (" + i + ")", rocks.transform, 100 + i * 2, 0, 100), wood);
			rocks.AddComponent<mergeMeshes>();
			Box(Go("Wall", null, 150, 0, 104), 4, 2, 1);
			// The spray starts 1 unit up and 4 units in front of the wall at z 104.
			var blood = Go("Blood", null, 150, 1, 100);
			blood.AddComponent<ParticleSystem>();
			blood.AddComponent<ParticleCollision>().BloodDecal = bloodDecal;
		}

		// The object made a flat one-by-one square with its renderer's material.
		static GameObject Quad(GameObject go, Material material)
		{
			// Vertices span the xz plane from (0,0,0) to (1,0,1); triangles 0,1,2 and 0,2,3 split
			// the square along its diagonal.
			go.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(1, 0, 0) }, triangles = new[] { 0, 1, 2, 0, 2, 3 } };
			go.AddComponent<MeshRenderer>().sharedMaterial = material;
			return go;
		}

		// A dialogue panel with its blocker and its panel, both hidden until it shows.
		static T Dialogue<T>(GameObject canvas, string name, string blocker, string pannel) where T : DialoguePanel
		{
			// The blocker and the panel are both children of the dialog object and are handed to
			// its script through these fields.
			var panel = Ui(name, canvas).AddComponent<T>();
			panel.blocker = Ui(blocker, panel.gameObject);
			panel.blocker.AddComponent<Image>();
			panel.pannel = Ui(pannel, panel.gameObject).GetComponent<RectTransform>();
			panel.blocker.SetActive(false);
			panel.pannel.gameObject.SetActive(false);
			return panel;
		}

		static GameObject Go(string name, Transform parent, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		static GameObject Ui(string name, GameObject parent)
		{
			// Created with a RectTransform, so UI objects lay out under a canvas.
			var go = new GameObject(name, typeof(RectTransform));
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			return go;
		}

		static GameObject Canvas()
		{
			var canvas = Ui("Canvas", null);
			canvas.AddComponent<Canvas>();
			return canvas;
		}

		static Text Label(string name, GameObject parent)
		{
			return Ui(name, parent).AddComponent<Text>();
		}

		static GameObject Button(string name, GameObject parent)
		{
			var go = Ui(name, parent);
			go.AddComponent<Image>();
			go.AddComponent<Button>();
			return go;
		}

		static void Buttons(GameObject parent, params string[] names)
		{
			foreach (var name in names)
				Button(name, parent);
		}

		// A panel object holding the part its script shows and hides, with that part's buttons.
		static GameObject Panel(GameObject canvas, string name, string shown, params string[] buttons)
		{
			var panel = Ui(name, canvas);
			// The shown part is created before its buttons, so it is always the panel's child 0,
			// which Level reads with GetChild(0).
			Buttons(Ui(shown, panel), buttons);
			return panel;
		}

		static BoxCollider Box(GameObject go, float x, float y, float z)
		{
			var box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(x, y, z);
			// Centered at half the height, so the box rests on the object's origin: a height of 3
			// spans y 0 to 3.
			box.center = new Vector3(0, y / 2, 0);
			return box;
		}

		static GameObject Cow(GameObject go, float x, float z)
		{
			go.layer = 9;
			go.transform.position = new Vector3(x, 0, z);
			// Only rotation is frozen; the cow's position still moves under physics.
			go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			go.AddComponent<Animator>();
			Box(go, 1, 1.5f, 2);
			return go;
		}

		// A camera looking down on the map, for the swipe and its click.
		static void Camera2D()
		{
			// Ten units back along -z, orthographic, facing the map's UI.
			var cam = Go("Main Camera", null, 0, 0, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>().orthographic = true;
		}
	}
}
