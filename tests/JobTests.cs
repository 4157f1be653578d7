// One short test a job (../shared/JOBS.md), through the scenes host/ builds and the commands it takes.
using System.Linq;
using TutorialUtility;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test inherits GameTest's setup, so it starts on a freshly loaded Title, with a prefs file
/// of its own and the ranking server already running; tests run one at a time because they share
/// the engine and the redirected Console.
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void J1_StartKeepsTheManagersAndTheStartButtonGoesOn()
	{
		Assert.Equal("Title", Scene);
		// The single frame that GameTest's constructor runs must already have logged an ad
		// request; Log holds everything written to Console since the test began.
		Assert.Contains("ad requested", Log);
		GameManager gm = GameManager.Inst;
		Run("click Start", "frames 10");
		Assert.Equal("PlayerName", Scene);
		// The same GameManager instance must survive the scene change rather than being rebuilt.
		Assert.Same(gm, GameManager.Inst);
		Assert.True(Loading.Inst && AdMob.Inst);

		// Title opened again keeps the first AdMob and its one banner view.
		Run("load Title", "frames 2");
		Assert.Single(Engine.AllObjects, o => o.name == "AdMob");
		// Splitting gives one more piece than there are matches, so 2 pieces means exactly one "ad
		// requested" line across both Title loads.
		Assert.Equal(2, Log.Split("ad requested").Length);
	}

	[Fact]
	public void J2_PlayerNameIsProposedSavedShownAndEdited()
	{
		Run("click Start", "frames 10");
		string name = Text("Name");
		// The proposed name is "Player" followed by one to four digits, e.g. Player42.
		Assert.Matches(@"^Player\d{1,4}$", name);
		Run("click OK", "frames 3");
		Assert.Equal("RootMenu", Scene);
		Assert.Equal(name, PlayerPrefs.GetString("PlayerName"));
		Assert.Equal(name, Text("PlayerName"));
		Run("load Option", "frames 2", "type Name Bomber", "frames 1");
		// Text typed into the Option screen's Name field must reach the saved name that
		// LoadPlayerName reads.
		Assert.Equal("Bomber", GameManager.Inst.LoadPlayerName());
	}

	[Fact]
	public void J3_ButtonsWaitForTheirSoundAndBackWaitsForTheInterstitial()
	{
		Run("load RootMenu", "frames 2", "click Option", "frames 1");
		// One frame after the click, the scene must still be RootMenu with the loading screen
		// showing, so the switch is deferred; it must complete within five more frames.
		Assert.Equal("RootMenu", Scene);
		Assert.Contains("loading on", Run("show"));
		Run("frames 5");
		Assert.Equal("Option", Scene);
		Run("click Back", "frames 6");
		Assert.Equal("RootMenu", Scene);
		Assert.Equal("bgm_menu", GameManager.Inst.BGMSource.clip.name);
		Assert.True(GameManager.Inst.BGMSource.isPlaying);

		Play(3);
		Run("click Back");
		bool shown = false;
		// shown is overwritten on every pass, so it ends up holding the value from the last
		// GamePlay frame; the interstitial must still be showing then. The loop stops after 30
		// frames even if the scene never changes.
		for (int i = 0; i < 30 && Scene == "GamePlay"; i++) {
			shown = _AdMobInterstitial.Inst && _AdMobInterstitial.Inst.isShowed;
			Engine.Frame();
		}
		Assert.Equal("SelectMission", Scene);
		Assert.True(shown);

		Run("load Credit", "frames 2");
		Assert.Equal("bgm_credits", GameManager.Inst.BGMSource.clip.name);
		Run("load Test", "frames 2", "click Next", "frames 2");
		Assert.Equal("AdmobTest2", Scene);
		Run("load RootMenu", "frames 2", "click EXIT", "frames 5");
		// EXIT is expected to ask the engine to quit rather than load a scene.
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void J4_OptionsFollowGameManagerAreSavedAndReadBack()
	{
		Run("load Option", "frames 2");
		Assert.Equal(GameManager.Inst.SEVolume, Find<UISlider>("SE").value);
		// Clicking Shadow and Language once each is expected to move them from their defaults to 0
		// and 1, with the button labels switching to the Japanese text checked below.
		Run("slide BGM 0.25", "frames 1", "click Shadow", "click Language", "frames 1");
		Assert.Equal(0.25f, GameManager.Inst.BGMVolume);
		Assert.Equal(0, GameManager.Inst.ShadowVolume);
		Assert.Equal(1, GameManager.Inst.LanguageID);
		Assert.Equal("オフ", Find("Shadow").transform.FindChild("Label").GetComponent<UILabel>().text);
		Assert.Equal("日本語", Find("Language").transform.FindChild("Label").GetComponent<UILabel>().text);
		Run("click SAVE");
		// Restart builds a fresh engine on the same prefs file, so these values can only come from
		// what SAVE wrote.
		Restart();
		Assert.Equal(0.25f, GameManager.Inst.BGMVolume);
		Assert.Equal(0, GameManager.Inst.ShadowVolume);
		Assert.Equal(1, GameManager.Inst.LanguageID);
	}

	[Fact]
	public void J5_ClearDataAsksFirstAndYesErases()
	{
		GameManager.Inst.SaveStageScore("001", 300);
		Run("load Option", "frames 2", "click ClearData");
		Assert.True(Find("ClearDataWindow").activeSelf);
		Run("click NO");
		Assert.False(Find("ClearDataWindow").activeSelf);
		// NO must close the window and leave the score untouched; YES closes it and resets the
		// score to 0.
		Assert.Equal(300, GameManager.Inst.LoadStageScore("001"));
		Run("click ClearData", "click YES");
		Assert.False(Find("ClearDataWindow").activeSelf);
		Assert.Equal(0, GameManager.Inst.LoadStageScore("001"));
	}

	[Fact]
	public void J6_StageSelectShowsScoresLocksAndOpensTheBriefing()
	{
		GameManager.Inst.SaveStageScore("001", 250);
		GameManager.Inst.SaveStageBadge("001", 2);
		Run("load SelectMission", "frames 3");
		Assert.Equal("250", Find("001").transform.FindChild("Score").GetComponent<UILabel>().text);
		// A saved badge value of 2 is expected to show as badge_gold.
		Assert.Equal("badge_gold", Find("001").transform.FindChild("Badge").GetComponent<UISprite>().spriteName);
		// Only stage 001 has a score, so 002 must be open and 003 locked.
		Assert.Null(Find("002").transform.FindChild("Lock(Clone)"));
		Assert.NotNull(Find("003").transform.FindChild("Lock(Clone)"));

		Run("click 003");
		// Clicking a locked stage is expected to create its sound object instead of opening the
		// briefing.
		Assert.NotNull(Find("SE_LockedStage"));
		Run("click 002", "frames 40");
		// Stage indices are zero-based, so stage "002" is index 1, while StageID shows "2".
		Assert.Equal(1, GameManager.Inst.GetStageIndex());
		Assert.Equal("2", Text("StageID"));
		Assert.Equal("STAGE 002", Text("StageName"));
		Transform stage = GameManager.Inst.StagePrefabs[1].transform;
		// Counts the stage prefab's direct children named WoodenBox, Glass and Dynamite, in that
		// order, as strings to compare with the briefing's three labels.
		string[] counts = new[] { "WoodenBox", "Glass", "Dynamite" }.Select(n => Enumerable.Range(0, stage.childCount).Count(i => stage.GetChild(i).name == n).ToString()).ToArray();
		Assert.Equal(counts, new[] { Text("NumWoodenBox"), Text("NumGlass"), Text("NumDynamite") });
		Run("click PLAY", "frames 5");
		Assert.Equal("GamePlay", Scene);
	}

	[Fact]
	public void J7_DynamiteGoesFromTrayToStageAndBack()
	{
		Play(3);
		ManageStage stage = ManageStage.Inst;
		// Index 3 is stage "004", whose tray is expected to start with two dynamite sprites.
		Assert.Equal(2, Engine.AllObjects.Count(o => o.name == "DynamiteSprite(Clone)"));
		PlaceDynamite(new Vector3(1.5f, 0, -1));
		DynamiteController placed = stage.Dynamites.First(d => d && d.isOnStage);
		// The placed dynamite must land within 0.3 units of the world point it was released over.
		Assert.True(Vector3.Distance(placed.transform.position, new Vector3(1.5f, 0, -1)) < 0.3f);

		Run("press DynamiteSprite(Clone) 320 600", "frames 2", "touch 320 60", "frames 2", "release", "frames 2");
		// After this second drag, the test expects one dynamite still in the box and one sprite
		// left in the tray.
		Assert.Equal(1, stage.Dynamites.Count(d => d && d.isInBox));
		Assert.Equal(1, Engine.AllObjects.Count(o => o.name == "DynamiteSprite(Clone)"));

		Run("touch " + At(placed.transform.position), "frames 1");
		// Touching the placed dynamite's screen point must pick it up again.
		Assert.Same(placed, GamePlay.Inst.HoldingDynamite);

		// A stage with exactly as many dynamites as the stage holds, then a box.
		GameObject full = Engine.Prefab("Full");
		full.AddComponent<ManageStage>();
		foreach (string e in Enumerable.Repeat("Dynamite", stage.Dynamites.Length).Append("WoodenBox")) {
			new GameObject(e).transform.parent = full.transform;
		}
		GameManager.Inst.StagePrefabs[3] = full;
		Play(3);
		Assert.Equal(10, ManageStage.Inst.NumDynamites);
		Assert.Equal(1, ManageStage.Inst.NumBoxParents);
	}

	[Fact]
	public void J8_CameraRotatesZoomsAndPans()
	{
		Play(3);
		Transform cam = Camera.main.transform;
		float yaw = cam.eulerAngles.y;
		// A one-finger drag of 100 px to the right must change the camera's yaw.
		Run("touch 320 500", "frames 1", "touch 420 500", "frames 1", "release", "frames 10");
		Assert.NotEqual(yaw, cam.eulerAngles.y);
		float dist = CameraController.Inst.CurrentDistance;
		// Two fingers 100 px apart spread to 400 px apart, which must shorten the camera distance.
		Run("touch 270 568 370 568", "frames 1", "touch 120 568 520 568", "frames 1", "release", "frames 10");
		Assert.True(CameraController.Inst.CurrentDistance < dist);
		Vector3 focus = FocusController.Inst.transform.position;
		// Both fingers shift 20 px right and keep their 100 px spacing, so there is no zoom and
		// the focus point must move instead; the camera must stay above y 0.
		Run("touch 270 568 370 568", "frames 1", "touch 290 568 390 568", "frames 1", "release", "frames 10");
		Assert.NotEqual(focus, FocusController.Inst.transform.position);
		Assert.True(cam.position.y > 0);
	}

	[Fact]
	public void J9_BlastBreaksBoxesAndTheResultIsSavedAndUploaded()
	{
		// The player name is confirmed first, so the upload has a name to send.
		Run("click Start", "frames 10", "click OK", "frames 3");
		Play(3);
		PlaceDynamite(new Vector3(1.5f, 0, -1));
		Run("click Explode", "frames 10");
		Assert.True(GamePlay.Inst.calcWoodenboxPts() > 0);
		Run("press ShowResult 320 868", "release", "frames 40");
		// Total is box points plus dynamite points minus glass points, and it must match the
		// label, the saved best for "004" and the server record.
		int total = GamePlay.Inst.calcWoodenboxPts() + GamePlay.Inst.calcDynamitePts() - GamePlay.Inst.calcGlassPts();
		Assert.Equal(total.ToString(), Text("TotalPts"));
		Assert.True(Find("NewRecord").activeSelf);
		Assert.Equal(total, GameManager.Inst.LoadStageScore("004"));
		FramesUntil(() => Log.Contains("wwwUploadScore"));
		// The ranking text holds records separated by '#' with fields separated by ':'; field 3 of
		// this device's record is the score.
		string record = RankingServer.Ranking().Split('#').First(r => r.Contains(SystemInfo.deviceUniqueIdentifier));
		Assert.Equal(total.ToString(), record.Split(':')[3]);

		Run("click Retry", "frames 10");
		Assert.True(GamePlay.Inst.isOnPlaying);
		// Retry must restart play with both dynamites back in the box.
		Assert.Equal(2, ManageStage.Inst.Dynamites.Count(d => d && d.isInBox));
	}

	[Fact]
	public void J10_TutorialLetsThroughOnlyWhatItTeaches()
	{
		Play(0);
		Run("frames 30");
		Assert.Contains("01-1:", Find("Popup").transform.FindChild("label").GetComponent<UILabel>().text);
		// At the first tutorial step, both the switch and picking up a dynamite are blocked; after
		// the popup's button, pickup is allowed but placing is not yet.
		Assert.False(SwitchManager.Inst.PressActive);
		Assert.False(TutorialIF.Inst.canPickupDynamite);
		Run("click button", "frames 40");
		Assert.True(TutorialIF.Inst.canPickupDynamite);
		Assert.False(TutorialIF.Inst.canSetDynamite);
		Assert.Contains("01-2:", Find("Message").transform.FindChild("label").GetComponent<UILabel>().text);
	}

	[Fact]
	public void J11_RankingScreensShowTheServersList()
	{
		string me = SystemInfo.deviceUniqueIdentifier;
		RankingServer.Upload("j11-other", "Other", 1000000, "FR");
		// The other player scores 1000000 and this device 999999, so this device must rank 2.
		RankingServer.Upload(me, "Me", 999999, "JP");
		Run("load Ranking");
		// Row1's Rank turning active is taken as the sign that the server's answer has been shown.
		FramesUntil(() => Find("Row1").transform.FindChild("Rank").gameObject.activeSelf);
		Assert.Equal("Other", Find("Row1").transform.FindChild("Name").GetComponent<UILabel>().text);
		Assert.Equal("FR", Find("Row1").transform.FindChild("Area").GetComponent<UISprite>().spriteName);
		Assert.Equal("2", Text("MyRank"));
		Assert.Equal("999999", Text("MyScore"));
		// The total shown must equal the number of '#'-separated records the server returns.
		Assert.Equal(RankingServer.Ranking().Split('#').Length.ToString(), Text("Total"));
		// Own row 2 and top row 1 are told apart by their background colour: full red on one, full
		// green on the other.
		Assert.True(Find("Row2").transform.FindChild("BG").GetComponent<UISprite>().color.r >= 1);
		Assert.True(Find("Row1").transform.FindChild("BG").GetComponent<UISprite>().color.g >= 1);

		Run("load RankingList");
		FramesUntil(() => Engine.AllObjects.Any(o => o.name == "Record(Clone)"));
		// The list must show one active Record clone per server record.
		Assert.Equal(RankingServer.Ranking().Split('#').Length, Engine.AllObjects.Count(o => o.name == "Record(Clone)" && o.activeSelf));
	}

	[Fact]
	public void J12_AdsReportWhatWasDoneToThem()
	{
		AdMob ad = AdMob.Inst;
		ad.Banner_FixedPos(0, TextAnchor.LowerCenter, AdMob.BannerSize.BANNER);
		ad.Banner_CustomPos(1, 10, 20, AdMob.BannerSize.SMART_BANNER);
		Run("frames 1");
		Assert.True(ad.Banner_isLoaded(0) && ad.Banner_isOnScreen(1));
		ad.Banner_Hide(0);
		Assert.False(ad.Banner_isOnScreen(0));
		ad.Banner_Show(0);
		ad.Banner_Refresh(0);
		Assert.True(ad.Banner_isOnScreen(0));
		ad.Banner_Destroy(1);
		Assert.False(ad.Banner_isLoaded(1));
		ad.Banner_CustomPos(1, 10, 20, AdMob.BannerSize.SMART_BANNER);
		Assert.True(ad.Banner_isLoaded(1));

		ad.Interstitial_Load();
		// An interstitial is only ready one frame after Load, and Show uses it up.
		Assert.False(ad.Interstitial_isReady);
		Run("frames 1");
		Assert.True(ad.Interstitial_isReady);
		ad.Interstitial_Show();
		Assert.False(ad.Interstitial_isReady);

		ad.ShowUnityAd();
		Assert.Contains("The ad was successfully shown.", Log);
		// After the Unity ad, the GameManager's audio object must be active again.
		Assert.True(GameManager.Inst.AudioObject.activeSelf);
	}

	[Fact]
	public void J13_TestSceneScriptsLogWhatTheySee()
	{
		string output = Run("load Test", "frames 3", "gui 60 20", "frames 1", "show");
		Assert.Contains("Damaged!! 1.2", output);
		// Only the 1.2 damage report may appear, not the 0.8 one.
		Assert.DoesNotContain("Damaged!! 0.8", output);
		Assert.Contains("OnCollisionEnter", output);
		Assert.Contains("contact.otherCollider.gameObject.name = CubeB", output);
		Assert.NotNull(Find("BigExplosion(Clone)"));
		// The GUI pass must draw exactly the labels LevelName 1 to 20, in order.
		Assert.Equal(Enumerable.Range(1, 20).Select(i => "label LevelName: " + i), output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("label LevelName")));
		Assert.Equal(10000, Find<UISprite>("ScrollBG").width);
		Assert.NotNull(Find("TestStage(Clone)"));
		Assert.Null(Find("Sound"));
		Assert.NotEqual(new Rect(0, 0, 1, 1), Find<Camera>("ViewportCamera").rect);
		Run("load AdmobTest2", "frames 1");
		Assert.Contains("AdMob.Inst.AdMobBannerHandle:", GUILayout.DrawnLabels);
	}
}
