// The rules the jobs rest on: points, badges, locks, records, the tray, the dynamite's states,
// the blast's reach, the camera, the tutorial's control bits, ranking records, settings.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	/// <summary>
	/// Break detaches every child of the affect point at the given child index, so that point
	/// counts as broken by having a childCount of zero, the same measure the blast assertions below
	/// read.
	/// </summary>
	static void Break(BoxParent box, int affectPoint)
	{
		Transform ap = box.transform.GetChild(affectPoint);
		// Child 0 is always taken while any remain, because detaching a child reindexes the rest,
		// and walking the indexes upward would skip every other child.
		while (ap.childCount > 0) {
			ap.GetChild(0).parent = null;
		}
	}

	/// <summary>
	/// Position, destination and isOnStage are set together. The drag test below expects the
	/// dynamite to come back to this exact point after a move that lands on nothing.
	/// </summary>
	static void SetOnStage(DynamiteController dc, Vector3 at)
	{
		dc.transform.position = at;
		dc.SetDestination(at);
		dc.isOnStage = true;
	}

	[Fact]
	public void PointsFollowTheirFormulasAndTheTotalSubtractsGlass()
	{
		Play(3);
		ManageStage stage = ManageStage.Inst;
		BoxParent[] wooden = stage.BoxParents.Where(b => b && b.isWoodenBox).ToArray();
		// Three wooden affect points and one glass point are broken across two wooden boxes and
		// one glass box.
		Break(wooden[0], 0);
		Break(wooden[0], 1);
		Break(wooden[1], 3);
		Break(stage.BoxParents.First(b => b && b.isGlass), 0);
		DynamiteController[] dynamites = stage.Dynamites.Where(d => d).ToArray();
		dynamites[0].isOnStage = true;
		// One dynamite on stage gives 200 dynamite points and a second lowers them to 100.
		Assert.Equal(200, GamePlay.Inst.calcDynamitePts());
		dynamites[1].isOnStage = true;
		Assert.Equal(100, GamePlay.Inst.calcDynamitePts());
		// The result screen adds 60 for the three broken wooden points and 100 for the two placed
		// dynamites, then subtracts 20 for the one broken glass point: 60 + 100 - 20 = 140.
		Run("press ShowResult 320 868", "release", "frames 2");
		Assert.Equal("+60", Text("WoodenBoxPts"));
		Assert.Equal("+100", Text("DynamitePts"));
		Assert.Equal("-20", Text("GlassPts"));
		Assert.Equal("140", Text("TotalPts"));
		Assert.True(Find("GlassPts").activeSelf);
	}

	[Fact]
	public void BadgeThresholdsComeFromTheStage()
	{
		Play(3);
		BadgeManager badge = Find<BadgeManager>("Badge");
		ManageStage stage = ManageStage.Inst;
		// ShowBadge returns -1 one point below the stage's bronze threshold and shows badge_none.
		// It returns 0 at bronze, 3 one point below diamond and 4 at diamond.
		Assert.Equal(-1, badge.ShowBadge(stage.bronze - 1));
		Assert.Equal("badge_none", Find<UISprite>("Badge").spriteName);
		Assert.Equal(0, badge.ShowBadge(stage.bronze));
		Assert.Equal(3, badge.ShowBadge(stage.diamond - 1));
		Assert.Equal(4, badge.ShowBadge(stage.diamond));
		Assert.Equal("badge_diamond", Find<UISprite>("Badge").spriteName);
	}

	[Fact]
	public void AStageOpensWhenThePreviousHasABadgeAndTheFirstIsAlwaysOpen()
	{
		// Only 005 holds a badge. That opens 006 but not 007, leaves 002 locked because 001 has
		// none, and 001 is open regardless.
		GameManager.Inst.SaveStageBadge("005", 0);
		Run("load SelectMission", "frames 3");
		// A stage counts as locked when a Lock(Clone) child sits under its button.
		bool Locked(string n) { return Find(n).transform.FindChild("Lock(Clone)") != null; }
		Assert.False(Locked("001"));
		Assert.True(Locked("002"));
		Assert.False(Locked("005"));
		Assert.False(Locked("006"));
		Assert.True(Locked("007"));
		Assert.True(Find("006").transform.FindChild("Score").gameObject.activeSelf);
	}

	[Fact]
	public void TheScrollViewSnapsToPagesAndComesBackAtThePageLastUsed()
	{
		// A 100-pixel drag to the left followed by 60 idle frames must leave the view resting at x
		// -700. After opening 001 and coming back, the view is already at -700 one frame after the
		// load.
		Run("load SelectMission", "frames 3", "touch 400 600", "frames 1", "touch 300 600", "frames 1", "release", "frames 60");
		Transform view = Find("ScrollView").transform;
		Assert.Equal(-700, view.localPosition.x, 0);
		Run("click 001", "load SelectMission", "frames 1");
		Assert.Equal(-700, Find("ScrollView").transform.localPosition.x, 0);
	}

	[Fact]
	public void ALowerScoreIsNotSavedAndUnlockedShowsOnlyTheFirstTime()
	{
		// Play(3) plays stage 004, as the score and badge reads below show. Its saved 100000
		// exceeds this run's score, so NewRecord stays hidden and the saved score is unchanged,
		// while Unlocked shows because 004 still has no badge (-1).
		GameManager.Inst.SaveStageScore("004", 100000);
		Play(3);
		SetOnStage(ManageStage.Inst.Dynamites[0], new Vector3(0, 0, -1.8f));
		Run("press ShowResult 320 868", "release", "frames 2");
		Assert.False(Find("NewRecord").activeSelf);
		Assert.True(Find("Unlocked").activeSelf);
		Assert.Equal(100000, GameManager.Inst.LoadStageScore("004"));
		Assert.Equal(-1, GameManager.Inst.LoadStageBadgeID("004"));

		// Once 004 holds a badge, a second result no longer shows Unlocked.
		GameManager.Inst.SaveStageBadge("004", 0);
		Run("press ShowResult 320 868", "release", "frames 2");
		Assert.False(Find("Unlocked").activeSelf);
	}

	[Fact]
	public void TheTrayIsTheBottomMiddleOfTheScreen()
	{
		Play(3);
		// The tray spans x 224 to 416 inclusive, 192 pixels centred on 320, and y up to 136; one
		// pixel beyond any edge misses it.
		bool Over(string at) { Run("touch " + at, "frames 1"); return DynamiteBoxManager.Inst.isOverFinger; }
		Assert.True(Over("320 136"));
		Assert.False(Over("320 137"));
		Assert.True(Over("224 10"));
		Assert.False(Over("223 10"));
		Assert.True(Over("416 10"));
		Assert.False(Over("417 10"));
	}

	[Fact]
	public void ADynamiteLetGoOverNothingGoesBackWhereItCameFrom()
	{
		Play(3);
		DynamiteController dc = ManageStage.Inst.Dynamites[0];
		Assert.True(dc.isInBox);
		// Pressing the sprite at y 1100 picks the dynamite out of the box. Releasing it at 320
		// 1120, over nothing, puts it back in the box.
		Run("press DynamiteSprite(Clone) 320 1100", "frames 2");
		Assert.True(dc.isOnFinger);
		Run("touch 320 1120", "frames 2", "release", "frames 2");
		Assert.True(dc.isInBox);

		SetOnStage(dc, new Vector3(1.5f, 0, -1));
		// A dynamite already on stage is grabbed at its own screen position, held over nothing for
		// 30 frames and released. It must stay on stage within 0.01 of where SetOnStage put it.
		Run("frames 2", "touch " + At(dc.transform.position), "frames 1", "touch 320 1120", "frames 30", "release", "frames 40");
		Assert.True(dc.isOnStage);
		Assert.True(Vector3.Distance(dc.transform.position, new Vector3(1.5f, 0, -1)) < 0.01f);
	}

	[Fact]
	public void TheBlastBreaksOnlyUnshieldedPiecesInReach()
	{
		Play(3);
		DynamiteController dc = ManageStage.Inst.Dynamites[0];
		// A range of 1.5 from z -1.8 reaches only the box whose z is below -2.
		dc.ExplodeRange = 1.5f;
		SetOnStage(dc, new Vector3(0, 0, -1.8f));
		Run("click Explode", "frames 5");
		BoxParent near = ManageStage.Inst.BoxParents.First(b => b && b.transform.position.z < -2);
		// Front affect points (toward the dynamite) break, the ones behind them are shielded.
		Assert.Equal(new[] { 1, 1, 0, 0 }, Enumerable.Range(0, 4).Select(i => near.transform.GetChild(i).childCount));
		// Every other box keeps one piece under each of its affect points.
		Assert.All(ManageStage.Inst.BoxParents.Where(b => b && b != near), b => Assert.All(Enumerable.Range(0, b.transform.childCount), i => Assert.Equal(1, b.transform.GetChild(i).childCount)));
	}

	[Fact]
	public void AGunpowderBoxTakesItsNeighboursWithIt()
	{
		Play(5);
		DynamiteController dc = ManageStage.Inst.Dynamites[0];
		// At range 1.1 from z 0.2, the wooden box to the right (x > 1) only has to lose at least
		// one of its four points; which ones is not fixed.
		dc.ExplodeRange = 1.1f;
		SetOnStage(dc, new Vector3(0, 0, 0.2f));
		Run("click Explode", "frames 5");
		BoxParent right = ManageStage.Inst.BoxParents.First(b => b && b.isWoodenBox && b.transform.position.x > 1);
		Assert.Contains(Enumerable.Range(0, 4), i => right.transform.GetChild(i).childCount == 0);
	}

	[Fact]
	public void CameraTypeOnePullsTheCameraInFrontOfAnObstacle()
	{
		Play(3);
		Run("frames 30");
		// With CameraVolume 1, the distance drops from over 6 to under 3 within 30 frames.
		Assert.True(CameraController.Inst.CurrentDistance > 6);
		GameManager.Inst.CameraVolume = 1;
		Run("frames 30");
		Assert.True(CameraController.Inst.CurrentDistance < 3);
	}

	[Fact]
	public void TouchPanelTakesPanOrPinchNotBoth()
	{
		Play(3);
		TouchPanel tp = TouchPanel.Inst;
		// Both fingers move right by 30 while staying 100 apart, which reads as a pan with no
		// pinch. Spreading them to 170 apart then reads as a pinch and zeroes both pan and flick.
		Run("touch 270 568 370 568", "frames 1", "touch 300 568 400 568", "frames 1");
		Assert.NotEqual(0, tp.PanSpeedHorizontal);
		Assert.Equal(0, tp.PinchSpeed);
		Run("touch 250 568 420 568", "frames 1");
		Assert.NotEqual(0, tp.PinchSpeed);
		Assert.Equal(0, tp.PanSpeedHorizontal);
		Assert.Equal(0, tp.FlickSpeedHorizontal);
	}

	[Fact]
	public void ATutorialOpensItsControlsStepByStepAndItsEndFreesThemAll()
	{
		Play(2);
		// After 30 frames press, pickup and rotate are all still shut. Each tutorial button click
		// opens more controls, the explosion shuts press again, and the last click ends the
		// tutorial with press, set and scale open.
		Run("frames 30");
		Assert.False(SwitchManager.Inst.PressActive || TutorialIF.Inst.canPickupDynamite || CameraController.Inst.RotateActive);
		Run("click button", "frames 30");
		Assert.True(SwitchManager.Inst.PressActive && TutorialIF.Inst.canPickupDynamite && FocusController.Inst.PanActive);
		SetOnStage(ManageStage.Inst.Dynamites[0], new Vector3(1.5f, 0, -1));
		Run("click Explode", "frames 30");
		Assert.False(SwitchManager.Inst.PressActive);
		Run("click button", "frames 30");
		Assert.False(TutorialManager.Inst.isPlaying);
		Assert.True(SwitchManager.Inst.PressActive && TutorialIF.Inst.canSetDynamite && CameraController.Inst.ScaleActive);
	}

	[Fact]
	public void RankingRecordsOfAnotherShapeAreSkipped()
	{
		string me = SystemInfo.deviceUniqueIdentifier;
		// Records are split on '#' and fields on ':'. Only the two five-field records survive,
		// since one, three and six fields are skipped. MyRank shows 2, the record's place among
		// those kept, not its own last field of 8.
		Relay.Canned = "JP:x:Top:900:1#bad record#FR:" + me + ":Me:800:8#a:b:c#US:y:Third:700:7:extra";
		try {
			Run("load Ranking");
			FramesUntil(() => Text("Total") != "-");
		} finally {
			// Clearing Canned in finally keeps the canned reply from reaching later tests, even
			// when the wait fails.
			Relay.Canned = null;
		}
		Assert.Equal("2", Text("Total"));
		Assert.Equal("2", Text("MyRank"));
		Assert.Equal("800", Text("MyScore"));
		Run("frames 1");
		Assert.False(Find("Row3").transform.FindChild("Rank").gameObject.activeSelf);
	}

	[Fact]
	public void EverySettingIsReadBackUnderTheKeyItIsSavedWith()
	{
		// Each slider gets a distinct value, so reading any setting under the wrong key would show
		// up as a mismatch after Restart.
		Run("load Option", "frames 2", "slide BGM 0.1", "slide SE 0.2", "slide Effect 0.3", "slide HSpeedSlider 0.4", "slide VSpeedSlider 0.6", "frames 1");
		Run("click Shadow", "click Language", "click HSpeed", "click VSpeed", "click CameraType", "click SAVE");
		Restart();
		GameManager gm = GameManager.Inst;
		Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.6f }, new[] { gm.BGMVolume, gm.SEVolume, gm.EffectVolume, gm.HspeedVolume, gm.VspeedVolume });
		Assert.Equal(new[] { 0, 1, 0, 0, 1 }, new[] { gm.ShadowVolume, gm.LanguageID, gm.HspeedIsNormal, gm.VspeedIsNormal, gm.CameraVolume });
	}

	[Theory]
	[InlineData("RootMenu")]
	[InlineData("PlayerName")]
	[InlineData("Option")]
	[InlineData("SelectMission")]
	[InlineData("GamePlay")]
	[InlineData("Ranking")]
	[InlineData("RankingList")]
	public void ASceneOpenedWithoutGameManagerGoesBackToTitle(string scene)
	{
		Engine.Reset();
		Engine.LoadScene(scene);
		Engine.Frames(2);
		Assert.Equal("Title", Scene);
	}

	[Fact]
	public void TheUploadCarriesTheCheckDigitOfTheTotal()
	{
		Assert.Equal(0, GameManager.Inst.ScoreCheckDigit(1234));
		Assert.Equal(8, GameManager.Inst.ScoreCheckDigit(99));
		// The saved 300 and 95 make the uploaded total 395 plus this run's 004 score. The record's
		// fields from the fourth on must be exactly that total and its check digit.
		GameManager.Inst.SaveStageScore("001", 300);
		GameManager.Inst.SaveStageScore("002", 95);
		Play(3);
		Run("press ShowResult 320 868", "release");
		FramesUntil(() => Log.Contains("wwwUploadScore"));
		string record = RankingServer.Ranking().Split('#').First(r => r.Contains(SystemInfo.deviceUniqueIdentifier));
		int total = 395 + GameManager.Inst.LoadStageScore("004");
		Assert.Equal(total + ":" + GameManager.Inst.ScoreCheckDigit(total), string.Join(":", record.Split(':').Skip(3)));
	}
}
