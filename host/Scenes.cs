// The start program's scenes: each builder makes a scene's objects from the project's components
// and sets their fields (the inspector values), with placeholder art: sprite names and silent clips.
using System.Globalization;
using System.Linq;
using TutorialUtility;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		/// <summary>
		/// Set by every UI() call and read by Tutorial for its triggers, so Tutorial must run after
		/// UI() in the same scene builder, as GamePlayScene does.
		/// </summary>
		static GameObject uiCamera;

		public static void Register()
		{
			// Each name is what Engine.LoadScene and the "load" command take; the builder runs
			// when that scene is loaded.
			Engine.RegisterScene("Title", TitleScene);
			Engine.RegisterScene("PlayerName", PlayerNameScene);
			Engine.RegisterScene("RootMenu", RootMenuScene);
			Engine.RegisterScene("Option", OptionScene);
			Engine.RegisterScene("SelectMission", SelectMissionScene);
			Engine.RegisterScene("GamePlay", GamePlayScene);
			Engine.RegisterScene("Ranking", RankingScene);
			Engine.RegisterScene("RankingList", RankingListScene);
			Engine.RegisterScene("Credit", CreditScene);
			Engine.RegisterScene("AdmobTest2", () => Obj("AdMobTest").AddComponent<_AdMobTest>());
			Engine.RegisterScene("Test", TestScene);
		}

		//---------- helpers ----------//
		/// <summary>
		/// An object at a local position. While a scene is built the engine holds back Awake, so
		/// fields set after AddComponent are in place when it runs, as in a loaded scene.
		/// </summary>
		static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject g = new GameObject(name);
			if (parent != null) {
				g.transform.parent = parent.transform;
			}
			// Position, rotation and scale are set as local values, so a child sits at (x, y, z)
			// from its parent with no turn or stretch.
			g.transform.localPosition = new Vector3(x, y, z);
			g.transform.localRotation = Quaternion.identity;
			g.transform.localScale = Vector3.one;
			return g;
		}

		static UILabel Label(string name, GameObject parent, float x, float y, string text)
		{
			UILabel l = Obj(name, parent, x, y).AddComponent<UILabel>();
			l.text = text;
			return l;
		}

		static GameObject Sprite(string name, GameObject parent, float x, float y, string sprite)
		{
			GameObject g = Obj(name, parent, x, y);
			g.AddComponent<UISprite>().spriteName = sprite;
			return g;
		}

		static AudioClip[] Clips(params string[] names)
		{
			// Each clip holds 4410 samples of one channel at 44100 Hz, so it lasts 0.1 seconds.
			return names.Select(n => AudioClip.Create(n, 4410, 1, 44100, false)).ToArray();
		}

		static AudioSource Sound(GameObject g)
		{
			AudioSource s = g.AddComponent<AudioSource>();
			s.clip = Clips("click")[0];
			return s;
		}

		/// <summary>
		/// A button: a sprite with the click sound and a "Label" child.
		/// </summary>
		static GameObject Button(string name, GameObject parent, float x, float y, string text)
		{
			GameObject b = Sprite(name, parent, x, y, "button");
			Sound(b);
			// Named "Label" because OptionScene finds this child by that name to tag it and add
			// LabelManager.
			Label("Label", b, 0, 0, text);
			return b;
		}

		static void Back(GameObject ui, string scene, bool restartBGM, GameObject interstitial = null)
		{
			// The back button sits at (-240, 500), near the top left of the 640x1136 screen.
			BackButton b = Button("Back", ui, -240, 500, "BACK").AddComponent<BackButton>();
			b.BackStageName = scene;
			b.isRestartBGM = restartBGM;
			b.interstitialAd = interstitial;
		}

		/// <summary>
		/// "UI Root" and its camera: a UI object's local position, in pixels from the screen's
		/// centre, falls on that screen point (640x1136).
		/// </summary>
		static GameObject UI()
		{
			GameObject root = Obj("UI Root", null, 0, 0, -1000);
			uiCamera = Obj("UI Camera", root, 0, 0, -10);
			Camera c = uiCamera.AddComponent<Camera>();
			c.orthographic = true;
			// 568 is half of the 1136-pixel screen height, so one world unit under the root is one
			// pixel.
			c.orthographicSize = 568;
			return root;
		}

		static GameObject MainCamera(float x, float y, float z, float pitch)
		{
			GameObject g = Obj("Main Camera", null, x, y, z);
			// The tag is what Unity's Camera.main looks for.
			g.tag = "MainCamera";
			g.transform.rotation = Quaternion.Euler(pitch, 0, 0);
			g.AddComponent<Camera>().fieldOfView = 60;
			return g;
		}

		static GameObject Interstitial()
		{
			// Each call makes a new prefab, so every caller holds its own interstitial.
			GameObject p = Engine.Prefab("Interstitial");
			p.AddComponent<_AdMobInterstitial>();
			return p;
		}

		//---------- Title: GameManager, Loading, AdMob, the stages ----------//
		static void TitleScene()
		{
			GameObject ui = UI();
			Label("Title", ui, 0, 200, "DYNAMITE PUZZLE");
			Button("Start", ui, 0, -300, "START").AddComponent<ButtonController>().SceneName = "PlayerName";

			GameObject gm = Obj("GameManager");
			GameObject audio = Obj("AudioObject", gm);
			// The fields below are filled after AddComponent; Awake sees them because the builder
			// holds it back.
			GameManager g = gm.AddComponent<GameManager>();
			g.AudioObject = audio;
			g.BGMSource = Obj("BGMSource", audio).AddComponent<AudioSource>();
			g.JingleSource = Obj("JingleSource", audio).AddComponent<AudioSource>();
			// The clip order must follow the enums that GameManager indexes by: BGM RootMenu,
			// GamePlay, Credits; SE SetDynamite, LockedStage, ExpButton; JINGLE NewRec.
			g.BGMClips = Clips("bgm_menu", "bgm_play", "bgm_credits");
			g.SEClips = Clips("se_set", "se_locked", "se_explode");
			g.JingleClips = Clips("jingle_newrec");
			g.StageElementPrefabs = Elements();
			g.StagePrefabs = Stages();

			GameObject ld = Obj("Loading");
			Loading loading = ld.AddComponent<Loading>();
			loading.overlay = Sprite("overlay", ld, 0, 0, "loading");
			// Hidden at start, so "show" reports the loading overlay as "off".
			loading.overlay.SetActive(false);

			Obj("AdMob").AddComponent<AdMob>().UnityAdsRate = 100;
		}

		/// <summary>
		/// The element prefabs that ManageStage puts in place of the stages' placeholders.
		/// </summary>
		static GameObject[] Elements()
		{
			GameObject floor = Engine.Prefab("Floor");
			BoxCollider fc = floor.AddComponent<BoxCollider>();
			// With its centre 0.1 below the origin and a height of 0.2, the floor's top face lies
			// at y 0, where the stages' boxes stand.
			fc.center = new Vector3(0, -0.1f, 0);
			fc.size = new Vector3(20, 0.2f, 20);

			GameObject fx = Engine.Prefab("Explosion");
			fx.AddComponent<AudioSource>().clip = Clips("explosion")[0];
			fx.AddComponent<HTSpriteSheet>().spriteCount = 20;
			fx.AddComponent<UISprite>().spriteName = "explosion";
			fx.AddComponent<EffectManager>();

			GameObject tray = Engine.Prefab("DynamiteSprite");
			tray.AddComponent<UISprite>().spriteName = "dynamite";
			tray.AddComponent<DynamiteSprite>();

			// Affect points: four quarters of a wooden box, two halves of the others.
			float[] quarters = { -.25f, 0, -.25f, .25f, 0, -.25f, -.25f, 0, .25f, .25f, 0, .25f };
			// Two (x, y, z) triples: one affect point at x -0.25 and one at x 0.25.
			float[] halves = { -.25f, 0, 0, .25f, 0, 0 };
			GameObject gunpowder = Box("GunpowderBox", 2, new Vector3(.5f, 1, 1), halves);
			// The charge is a direct child of the box, which is where BoxParent.ExplodeKayaku
			// looks for a DynamiteController; its "shape" child holds no BoxPieces, so
			// ExplodeDynamite's scan skips it.
			Dynamite(Obj("Charge", gunpowder), DynamiteController.Type.Kayaku, fx, tray, false);
			GameObject fragile = Box("FragileBox", 3, new Vector3(.5f, 1, 1), halves);
			// The fragile box has a body of its own, while Box makes its pieces kinematic.
			fragile.AddComponent<Rigidbody>();
			// GameManager.GetStagePrefabDB finds these by name, so their order does not matter;
			// the names match the placeholders that Stages makes, "Floor" included.
			return new GameObject[] {
				floor,
				Dynamite(Engine.Prefab("Dynamite"), DynamiteController.Type.Normal, fx, tray, true),
				Dynamite(Engine.Prefab("KayakuDynamite"), DynamiteController.Type.Kayaku, fx, tray, true),
				Box("WoodenBox", 0, new Vector3(.5f, 1, .5f), quarters),
				Box("Glass", 1, new Vector3(.5f, 1, .1f), halves),
				gunpowder,
				fragile,
			};
		}

		static GameObject Dynamite(GameObject g, DynamiteController.Type type, GameObject fx, GameObject tray, bool collider)
		{
			g.layer = 8;
			if (collider) {
				// Only free-standing dynamites get a collider; the charge inside a gunpowder box
				// has none.
				g.AddComponent<BoxCollider>().size = new Vector3(.15f, .5f, .15f);
			}
			Obj("shape", g);
			DynamiteController d = g.AddComponent<DynamiteController>();
			d.dynamiteType = type;
			d.explodeDynamite = fx;
			d.SpriteObject = tray;
			return g;
		}

		/// <summary>
		/// A box of a kind (0 wooden, 1 glass, 2 gunpowder, 3 fragile): an affect point at each
		/// position (x, y, z triples) holding one piece of the given size.
		/// </summary>
		static GameObject Box(string name, int kind, Vector3 size, float[] at)
		{
			GameObject b = Engine.Prefab(name);
			BoxParent p = b.AddComponent<BoxParent>();
			// Kinds 0 to 3 set exactly one flag; any other kind sets none.
			p.isWoodenBox = kind == 0;
			p.isGlass = kind == 1;
			p.isKayaku = kind == 2;
			p.isFragile = kind == 3;
			// One affect point per triple, named AP0, AP1 and so on: the halves array gives AP0 at
			// (-0.25, 0, 0) and AP1 at (0.25, 0, 0). An array whose length is not a multiple of
			// three throws on its last, partial triple.
			for (int i = 0; i < at.Length; i += 3) {
				GameObject ap = Obj("AP" + i / 3, b, at[i], at[i + 1], at[i + 2]);
				ap.AddComponent<BoxAffectPoints>();
				GameObject piece = Obj("Piece", ap);
				piece.AddComponent<BoxCollider>().size = size;
				// Pieces are kinematic only in a fragile box.
				piece.AddComponent<Rigidbody>().isKinematic = kind == 3;
				piece.AddComponent<BoxPieces>();
			}
			return b;
		}

		/// <summary>
		/// Stage placeholders: W wooden box, G glass, P gunpowder box, X fragile box, D dynamite,
		/// then x,y,z (none: the origin). Each stage also has the floor. The camera starts 7 units
		/// in front of (0, 0.5, 0): stage 1's stack in the middle takes the tutorial's drop point,
		/// stage 2 spans far enough for its tutorial's 7-unit pan, stage 4 has a box in the camera's
		/// way.
		/// </summary>
		static readonly string[] StageSpecs = {
			"W0,.5,1 W0,1.5,1 W1.5,.5,1 W-1.5,.5,1 D D",
			"W0,.5,1 W1.2,.5,1 W-1.2,.5,1 G0,.5,2.5 W-7,.5,1 W7,.5,1 D D",
			"W0,.5,1 W0,1.5,1 P1.2,.5,1 W2.4,.5,1 W-1.2,.5,1 D D D",
			"W0,.5,1 W1.2,.5,1 G-1.2,.5,1 W0,.5,-2.5 D D",
			"W-1,.5,1 W1,.5,1 W0,.5,1 W0,1.5,1 X0,.5,2.5 D D",
			"P0,.5,1 W1.2,.5,1 W-1.2,.5,1 W0,1.5,1 G0,.5,-1.5 D D",
			"W-2,.5,0 W2,.5,0 W0,.5,2 G0,.5,-1.5 D D D",
			"W0,.5,1 W0,1.5,1 W0,2.5,1 G1.2,.5,1 G-1.2,.5,1 D D",
			"P-1.2,.5,1 W0,.5,1 P1.2,.5,1 W2.4,.5,1 W-2.4,.5,1 D D D",
			"W-1,.5,-1 W1,.5,-1 W-1,.5,1 W1,.5,1 G0,.5,2.5 D D D D",
			"W0,.5,1 W1,.5,1 W-1,.5,1 W0,1.5,1 W.5,2.5,1 G0,.5,-1 P2,.5,1 D D",
			"W-1.5,.5,2 W1.5,.5,2 W0,.5,3 W0,1.5,3 P0,.5,2 G-1.5,.5,0 G1.5,.5,0 D D D",
		};

		static GameObject[] Stages()
		{
			// Ordered as the letters "WGPXD" below, so a letter's index picks the name; an unknown
			// letter gives -1 and an index exception.
			string[] names = { "WoodenBox", "Glass", "GunpowderBox", "FragileBox", "Dynamite" };
			GameObject[] stages = new GameObject[StageSpecs.Length];
			for (int n = 0; n < stages.Length; n++) {
				// The "00" format gives Stage01 to Stage12.
				GameObject s = stages[n] = Engine.Prefab("Stage" + (n + 1).ToString("00"));
				ManageStage m = s.AddComponent<ManageStage>();
				// Only stages 1 to 6 get these thresholds; the later stages keep ManageStage's own
				// values.
				if (n < 6) {
					// The first stages (the tutorials among them) give a badge to a modest blast.
					m.bronze = 100;
					// BadgeManager takes the highest threshold reached: 230 points pass 100, 160
					// and 220 but not 280, giving gold (id 2); 99 points give none.
					m.silver = 160;
					m.gold = 220;
					m.platinum = 280;
					m.diamond = 340;
				}
				// Each stage has a "Floor" placeholder at the origin, matching the floor prefab's
				// name.
				Obj("Floor", s);
				foreach (string e in StageSpecs[n].Split(' ')) {
					// "W1.5,.5,1" becomes "1.5,.5,1" and so (1.5, 0.5, 1); a bare "D" has no
					// coordinates and is read as "0,0,0", the origin.
					float[] p = (e.Length > 1 ? e.Substring(1) : "0,0,0").Split(',')
						.Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
					// Only a named placeholder is made here; the matching element prefab is found
					// later by that name.
					Obj(names["WGPXD".IndexOf(e[0])], s, p[0], p[1], p[2]);
				}
			}
			return stages;
		}

		//---------- menus ----------//
		static void PlayerNameScene()
		{
			GameObject ui = UI();
			Label("Prompt", ui, 0, 200, "YOUR NAME");
			Label("Name", ui, 0, 100, "").gameObject.AddComponent<playerNameManager>();
			Button("OK", ui, 0, -100, "OK").AddComponent<playerNameOK>();
		}

		static void RootMenuScene()
		{
			GameObject ui = UI();
			Obj("RootMenu").AddComponent<RootMenu>();
			Label("PlayerName", ui, 0, 420, "").gameObject.AddComponent<ShowPlayerName>();
			string[] to = { "SelectMission", "Option", "Ranking", "RankingList", "Credit", "EXIT" };
			for (int i = 0; i < to.Length; i++) {
				// The name, the label and the target scene are the same string; the buttons stand
				// 110 apart, at y 250, 140, 30, -80, -190 and -300.
				ButtonController b = Button(to[i], ui, 0, 250 - i * 110, to[i]).AddComponent<ButtonController>();
				b.SceneName = to[i];
				if (to[i] == "Credit") {
					// Only the Credit button gets an interstitial.
					b.interstitialAd = Interstitial();
				}
			}
		}

		static void OptionScene()
		{
			GameObject ui = UI();
			Obj("OptionManager").AddComponent<OptionManager>();
			Label("Name", ui, 0, 500, "").gameObject.AddComponent<editNameManager>();
			string[] sliders = { "BGM", "SE", "Effect", "HSpeedSlider", "VSpeedSlider" };
			for (int i = 0; i < sliders.Length; i++) {
				GameObject s = Sprite(sliders[i], ui, 0, 400 - i * 80, "slider");
				s.AddComponent<UISlider>();
				// The slider's type is its index, so this array must follow the SliderType order;
				// the checkbox array below must follow CheckboxTyte the same way.
				s.AddComponent<SlidebarManager>().typeID = (SlidebarManager.SliderType)i;
			}
			string[] boxes = { "Shadow", "Language", "HSpeed", "VSpeed", "CameraType" };
			for (int i = 0; i < boxes.Length; i++) {
				GameObject c = Button(boxes[i], ui, 0, -20 - i * 80, "");
				c.AddComponent<CheckboxManager>().typeID = (CheckboxManager.CheckboxTyte)i;
				// The "Label" child that Button made.
				GameObject l = c.transform.FindChild("Label").gameObject;
				l.tag = "dummy";
				l.AddComponent<LabelManager>();
			}
			Button("SAVE", ui, 150, -440, "SAVE").AddComponent<SaveOptions>();
			GameObject win = Sprite("ClearDataWindow", ui, 0, 0, "window");
			Label("Confirm", win, 0, 60, "CLEAR ALL DATA?");
			Button("YES", win, -100, -60, "YES").AddComponent<ClearDataConfirm>().typeID = ClearDataConfirm.ButtonType.YES;
			Button("NO", win, 100, -60, "NO").AddComponent<ClearDataConfirm>().typeID = ClearDataConfirm.ButtonType.NO;
			// The window is hidden only after its children are made, so it is complete when
			// ClearDataButton shows it.
			win.SetActive(false);
			Button("ClearData", ui, -150, -440, "CLEAR DATA").AddComponent<ClearDataButton>().ClearDataWindow = win;
			Back(ui, "RootMenu", true);
		}

		static void SelectMissionScene()
		{
			GameObject ui = UI();
			MainCamera(0, 3, -8, 20);
			GameObject holder = Obj("ScrollHolder", ui);
			Sound(holder);
			GameObject view = Obj("ScrollView", holder);
			view.AddComponent<UIPanel>();
			view.AddComponent<UIScrollView>();
			view.AddComponent<ScrollManager>();
			GameObject grid = Obj("Grid", view);
			// Pages are 700 apart, wider than the 640-pixel screen.
			grid.AddComponent<UIGrid>().cellWidth = 700;
			GridManager gm = grid.AddComponent<GridManager>();
			// A page of 12 icons; IconClick finds the click sound four parents up, on ScrollHolder.
			gm.missionIcon = Engine.Prefab("Page");
			for (int i = 0; i < 12; i++) {
				// Three columns and four rows: i % 3 picks x -200, 0 or 200, and i / 3 picks y
				// 300, 100, -100 or -300; icon_08 (i 7) sits at (0, 100).
				GameObject icon = Sprite("icon_" + (i + 1).ToString("00"), gm.missionIcon, -200 + i % 3 * 200, 300 - i / 3 * 200, "icon");
				icon.AddComponent<IconClick>();
				Label("LevelName", icon, 0, 50, "");
				Sprite("Badge", icon, 0, 0, "badge_none").AddComponent<BadgeManager>();
				Label("Score", icon, 0, -50, "0");
			}
			gm.lockObject = Engine.Prefab("Lock");
			gm.lockObject.AddComponent<UISprite>().spriteName = "lock";

			GameObject info = Obj("BriefingInfo", ui);
			GameObject smo = Obj("SelectMissionManager");
			Sound(smo);
			SelectMissionManager sm = smo.AddComponent<SelectMissionManager>();
			sm.briefingInfo = info;
			sm.scrollView = holder;
			sm.stageID = Label("StageID", info, 0, 450, "").gameObject;
			Label("StageName", info, 0, 380, "").gameObject.AddComponent<StagenameManager>();
			sm.numWoodenBox = Label("NumWoodenBox", info, -200, -300, "0").gameObject;
			sm.numGlass = Label("NumGlass", info, 0, -300, "0").gameObject;
			sm.numDynamite = Label("NumDynamite", info, 200, -300, "0").gameObject;
			Button("PLAY", info, 150, -450, "PLAY").AddComponent<briefingButton>().buttonType = briefingButton.Type.PLAY;
			Button("CANCEL", info, -150, -450, "CANCEL").AddComponent<briefingButton>().buttonType = briefingButton.Type.CANCEL;
			// BriefingInfo is hidden only after all its parts are in place.
			info.SetActive(false);
			sm.stageObject = Engine.Prefab("StagePreview");
			sm.stageObject.AddComponent<Briefing>();
			Back(ui, "RootMenu", false);
		}

		//---------- GamePlay ----------//
		static void GamePlayScene()
		{
			GameObject ui = UI();
			// Made first, so that the stage exists before GamePlay first counts it.
			Obj("StageDataController").AddComponent<StageDataController>();
			GameObject light = Obj("Light", null, 0, 10, 0);
			light.transform.rotation = Quaternion.Euler(50, -30, 0);
			GameObject gp = Obj("GamePlay");
			gp.AddComponent<TouchPanel>();
			// The light is handed to GamePlay, which holds it as lg.
			gp.AddComponent<GamePlay>().lg = light.AddComponent<Light>();
			// The camera starts at (0, 1, -7), seven units in front of the focus below, tilted
			// down by 2 degrees.
			MainCamera(0, 1, -7, 2).AddComponent<CameraController>();
			GameObject focus = Obj("_focus", null, 0, .5f, 0);
			focus.AddComponent<Renderer>();
			focus.AddComponent<FocusController>();
			Obj("TutorialIF").AddComponent<TutorialIF>();

			// The tray and the blast button slide away with IndBtm once the blast is set off.
			GameObject ind = Obj("IndBtm", ui);
			ind.AddComponent<IndBtmManager>();
			// At y -500 the tray and the switch sit near the bottom edge, which lies at -568.
			Sprite("Tray", ind, 0, -500, "tray").AddComponent<DynamiteBoxManager>();
			Sprite("Explode", ind, -310, -500, "switch").AddComponent<SwitchManager>();
			Button("ShowResult", ui, 0, 300, "").AddComponent<ShowResultButton>();

			GameObject res = Sprite("Result", ui, 0, 100, "window");
			ResultManager rm = res.AddComponent<ResultManager>();
			// Wooden boxes and dynamite count as plus points, glass as minus, and the total as
			// neither.
			rm.woodenboxPts = Points("WoodenBoxPts", res, 250, true, false);
			rm.dynamitePts = Points("DynamitePts", res, 180, true, false);
			rm.glassText = Label("GlassText", res, -150, 110, "GLASS").gameObject;
			rm.glassPts = Points("GlassPts", res, 110, false, true);
			rm.totalPts = Points("TotalPts", res, 40, false, false);
			Sprite("Badge", res, 0, -60, "badge_none").AddComponent<BadgeManager>();
			rm.unLockedMsg = Label("Unlocked", res, 0, -150, "UNLOCKED!").gameObject;
			rm.newRecordMsg = Label("NewRecord", res, 0, -200, "NEW RECORD!").gameObject;
			// The unlock and new-record messages start hidden.
			rm.unLockedMsg.SetActive(false);
			rm.newRecordMsg.SetActive(false);
			Button("Retry", res, 0, -280, "RETRY").AddComponent<RetryButton>();
			// Leaving a game goes back to SelectMission and carries an interstitial.
			Back(ui, "SelectMission", false, Interstitial());
			// Called after UI(), so the tutorial's triggers get this scene's UI camera.
			Tutorial(ui);
		}

		static GameObject Points(string name, GameObject parent, float y, bool plus, bool minus)
		{
			GameObject g = Label(name, parent, 150, y, "0").gameObject;
			Pts p = g.AddComponent<Pts>();
			p.isPlus = plus;
			p.isMinus = minus;
			return g;
		}

		/// <summary>
		/// The tutorial's objects in eResourceID order, all inactive until a tutorial uses them.
		/// </summary>
		static void Tutorial(GameObject ui)
		{
			// Slot 0 is the shadow, slots 1 to 3 the fingers, 4 and 5 the masks, 6 the message and
			// 7 the popup.
			GameObject[] r = new GameObject[(int)eResourceID.Max];
			r[0] = Sprite("Shadow", ui, 0, 0, "shadow");
			string[] fingers = { "Finger_R", "Finger_L", "Finger_2" };
			for (int i = 0; i < 3; i++) {
				r[1 + i] = Sprite(fingers[i], ui, 0, 0, "finger");
				// The finger tweens are made but disabled.
				r[1 + i].AddComponent<TweenPosition>().enabled = false;
			}
			for (int i = 0; i < 2; i++) {
				r[4 + i] = Sprite("Mask_0" + i, ui, 0, 0, "mask");
				GameObject t = Obj("Trigger", r[4 + i]);
				TriggerBehavior tb = t.AddComponent<TriggerBehavior>();
				// Each mask's trigger uses the UI camera with a range of 60.
				tb._camera = uiCamera;
				tb._range = 60;
				r[4 + i].AddComponent<MaskBehavior>().obTrigger = t;
			}
			r[6] = Obj("Message", ui, 0, -300);
			r[7] = Obj("Popup", ui);
			// The message and the popup each get a window, an empty label and a disabled
			// TweenScale; only the popup also gets a button.
			for (int i = 6; i < 8; i++) {
				Sprite("window", r[i], 0, 0, "window");
				Label("label", r[i], 0, 0, "");
				r[i].AddComponent<TweenScale>().enabled = false;
			}
			Sprite("button", r[7], 0, -150, "button").AddComponent<TutorialButton>();
			foreach (GameObject g in r) {
				// Deactivated only after every child is added, so each resource is complete when a
				// tutorial turns it on.
				g.SetActive(false);
			}
			Obj("TutorialResource").AddComponent<TutorialResource>().rsrc = r;
			GameObject mo = Obj("TutorialManager");
			mo.AddComponent<AudioSource>();
			TutorialManager tm = mo.AddComponent<TutorialManager>();
			tm.m_Se = Clips("beep", "correct", "inaccurate");
			tm.m_obShadow = r[0];
			tm.m_obFingers = new GameObject[] { r[1], r[2], r[3] };
			tm.m_obMasks = new GameObject[] { r[4], r[5] };
			tm.m_obMessage = r[6];
		}

		//---------- Ranking, RankingList, Credit ----------//
		/// <summary>
		/// A ranking row's parts: background, rank, score, name, area flag.
		/// </summary>
		static GameObject[] Row(GameObject row)
		{
			// The order here is the order in which RankingScene and RankingListScene read c[0] to
			// c[4].
			return new GameObject[] {
				Sprite("BG", row, 0, 0, "row"),
				Label("Rank", row, -250, 0, "").gameObject,
				Label("Score", row, -100, 0, "").gameObject,
				Label("Name", row, 100, 0, "").gameObject,
				Sprite("Area", row, 250, 0, ""),
			};
		}

		static void RankingScene()
		{
			GameObject ui = UI();
			for (int i = 0; i < 10; i++) {
				// Ten rows, 70 apart from y 380 down to y -250, with line numbers 0 to 9.
				RankingRecord r = Obj("Row" + (i + 1), ui, 0, 380 - i * 70).AddComponent<RankingRecord>();
				GameObject[] c = Row(r.gameObject);
				r.lineNo = i;
				r.bgObject = c[0];
				r.RankObject = c[1];
				r.ScoreObject = c[2];
				r.NameObject = c[3];
				r.AreaObject = c[4];
			}
			// Made after the rows, which its Awake looks up.
			RankingManager m = Obj("RankingManager").AddComponent<RankingManager>();
			m.myRankObject = Label("MyRank", ui, -200, -400, "-").gameObject;
			m.myScoreObject = Label("MyScore", ui, 0, -400, "-").gameObject;
			m.totalObject = Label("Total", ui, 200, -400, "-").gameObject;
			Back(ui, "RootMenu", false);
		}

		static void RankingListScene()
		{
			GameObject ui = UI();
			UIGrid grid = Obj("Grid", ui, 0, 380).AddComponent<UIGrid>();
			// One column with 70-pixel cells, the same spacing as the rows in the Ranking scene.
			grid.columns = 1;
			grid.cellHeight = 70;
			// The record prefab is the row template that ShowRanking is given.
			GameObject rec = Engine.Prefab("Record");
			RankingRecordManager r = rec.AddComponent<RankingRecordManager>();
			GameObject[] c = Row(rec);
			r.bgObject = c[0];
			r.RankObject = c[1];
			r.ScoreObject = c[2];
			r.NameObject = c[3];
			r.AreaObject = c[4];
			Obj("ShowRanking").AddComponent<ShowRanking>().rankingRecord = rec;
			Back(ui, "RootMenu", false);
		}

		static void CreditScene()
		{
			GameObject ui = UI();
			Obj("Credit").AddComponent<Creditscript>();
			Label("Credits", ui, 0, 200, "DYNAMITE PUZZLE");
			Back(ui, "RootMenu", true);
		}

		//---------- Test: the test scripts (J13) ----------//
		static void TestScene()
		{
			GameObject ui = UI();
			Camera main = MainCamera(0, 1, -10, 0).GetComponent<Camera>();

			// raycast: a test dynamite, one target in reach and one behind a shield.
			Obj("TestDynamite").AddComponent<DynamiteController_test>();
			// x 4 gives OpenTarget and x -6 ShieldedTarget; the shield at x -3 lies between the
			// shielded target and the origin.
			foreach (float x in new float[] { 4, -6 }) {
				GameObject t = Obj(x > 0 ? "OpenTarget" : "ShieldedTarget", null, x, 0, 0);
				t.AddComponent<BoxCollider>();
				Obj("Raycast", t).AddComponent<raycast>();
			}
			Obj("Shield", null, -3, 0, 0).AddComponent<BoxCollider>();

			// collision, collision2: two bodies that overlap, and a trigger on the first.
			for (int i = 0; i < 2; i++) {
				// CubeA stands at (0, 20, 0) and CubeB 0.5 to its right, high above everything
				// else; only CubeA gets the collision script.
				GameObject c = Obj(i == 0 ? "CubeA" : "CubeB", null, i * .5f, 20, 0);
				c.AddComponent<BoxCollider>();
				c.AddComponent<Rigidbody>();
				if (i == 0) {
					c.AddComponent<collision>();
				}
				c.AddComponent<collision2>();
			}
			Obj("TriggerZone", null, -.8f, 20, 0).AddComponent<BoxCollider>().isTrigger = true;

			// demoGUI: buttons spawning explosion prefabs.
			demoGUI d = Obj("demoGUI").AddComponent<demoGUI>();
			// Four prefabs, each with a ten-frame HTExplosion and a sprite named after the prefab.
			d.explosions = new string[] { "BigExplosion", "SmallExplosion", "Fireball", "Smoke" }.Select(n => {
				GameObject p = Engine.Prefab(n);
				p.AddComponent<HTExplosion>().spriteCount = 10;
				p.AddComponent<UISprite>().spriteName = n;
				return p;
			}).ToArray();

			// grid: rows of four icons.
			GameObject row = Engine.Prefab("IconRow");
			for (int i = 1; i <= 4; i++) {
				// The four icons sit at x -180, -60, 60 and 180 within the row.
				Label("LevelName", Obj("icon" + i, row, i * 120 - 300, 0), 0, 0, "");
			}
			GameObject g = Obj("IconGrid", ui, 0, 500);
			UIGrid ug = g.AddComponent<UIGrid>();
			ug.columns = 1;
			ug.cellHeight = 100;
			g.AddComponent<grid>().icon = row;

			// ngui_scroll, stage34, UIViewport, AudioManager, next.
			Sprite("ScrollBG", ui, 0, -300, "scroll_bg");
			Obj("Scroll", ui).AddComponent<ngui_scroll>();
			GameObject stage = Engine.Prefab("TestStage");
			stage.AddComponent<UISprite>().spriteName = "stage";
			Obj("Stage34").AddComponent<stage34>().obj = stage;
			GameObject vc = Obj("ViewportCamera", null, 0, 0, -10);
			vc.AddComponent<Camera>();
			UIViewport v = vc.AddComponent<UIViewport>();
			v.sourceCamera = main;
			v.topLeft = Obj("TopLeft", null, -2, 2, 0).transform;
			// The viewport's corners are (-2, 2) and (2, -2), a 4x4 square around the origin.
			v.bottomRight = Obj("BottomRight", null, 2, -2, 0).transform;
			GameObject snd = Sprite("Sound", ui, 0, 0, "sound");
			// The click sound starts playing as soon as the scene is built.
			Sound(snd).Play();
			snd.AddComponent<AudioManager>();
			Button("Next", ui, 200, -500, "NEXT").AddComponent<next>();
		}
	}
}
