/*
 * Plays a stage scene through scripted touches, trigger enters and exits, forced state changes and
 * waits. Each check then reads the game manager's state, the per-level profile entries in the
 * save, the coins or the printed log. Part finds a child of the GameManager object by name, and
 * Game and Coins read the live scripts. Clear forces the cleared state after a one-second wait.
 * Many tests then wait a fixed time before reading panel labels: 7.4 seconds for the clear panel,
 * 10.4 to 10.5 seconds for the reward video panel and 7.1 seconds for the dead panel.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManagerScript.GAME_STATE;

/// <summary>The stage: play, clear, failure, bonuses and panels.</summary>
public class StageTests : GameTest
{
	const string Manager = "StageBase/GameManager";
	static GameObject Part(string field) { return Obj(Manager + "/" + field); }
	static GameManagerScript Game { get { return Script<GameManagerScript>(); } }
	static int Coins { get { return Script<SaveDataManager>().numOfCoin; } }

	/// <summary>Clears the stage as the goal does, after the first second's screenshot lock.</summary>
	void Clear()
	{
		Do("wait 1");
		Game.ChangeGameState(State.CLEARED);
	}

	[Fact]
	public void StageStartCountsThePlayAndSetsUpTheScene()
	{
		// Loading counts one play for this level and raises the total from 4 to 5. The log pads
		// the level count to three digits, and the duck picture follows CURRENTDUCKY.
		Load("Stage 1", "NUMOFALLPLAY=4", "CURRENTDUCKY=3");
		Assert.Equal("Stage 1", Part("levelName").GetComponent<Text>().text);
		Assert.Contains("MadLevelProfile/Stage 1/Number of Play=1", Saved);
		Assert.Contains("NUMOFALLPLAY=5", Saved);
		Assert.True(Printed("[log] Stage 1 (001)"));
		Assert.True(Printed("[physics] contact listener opened"));
		Assert.Equal("duckyPicture3", Obj("StageData/ducky/duckyPic").GetComponent<SpriteRenderer>().sprite.name);
		// Music and water sound start by 0.6 seconds, and the corner buttons appear between 0.6
		// and 1.1 seconds.
		Do("wait 0.6");
		Assert.True(Printed("[music] gameBGM volume 1 looped") && Printed("[sound] waterSE 0.08"));
		Assert.False(Part("RetryButtonConer").activeSelf);
		Do("wait 0.5");
		Assert.True(Part("RetryButtonConer").activeSelf && Part("BackButtonConer").activeSelf);
	}

	[Fact]
	public void DraggingABlockMovesItThenSnapsAndRebuildsTheStopper()
	{
		Load("Stage 1");
		var block = Obj("StageData/Block");
		var stopper = Obj("StageData/Stopper");
		// Pressing the block removes the stopper's fixture while the block is held.
		Engine.TouchDown(block);
		Do("wait 0.1");
		Assert.Null(Engine.Existing<LPFixtureBox>(stopper));
		// 96 pixels move the block from x = 2 to x = 3, one world unit. 48 pixels therefore give y
		// = 0.5.
		Engine.TouchMove(96, 48);
		Assert.Equal(3f, block.transform.position.x, 3);
		Assert.Equal(0.5f, block.transform.position.y, 3);
		// Release snaps the block to the box collider's x.
		Engine.TouchUp();
		Assert.Equal(Obj("StageData/BoxColl").transform.position.x, block.transform.position.x);
		// The stopper is rebuilt between 0.1 and 0.3 seconds after release, with width 0.18.
		Do("wait 0.1");
		Assert.Null(Engine.Existing<LPFixtureBox>(stopper));
		Do("wait 0.2");
		Assert.Equal(0.18f, stopper.GetComponent<LPFixtureBox>().Size.x);
		Assert.True(Printed("[physics] Stopper body initialised"));
		// A second press before the stopper is rebuilt finds no fixture to remove.
		Do("drag StageData/Block 96 48", "drag StageData/Block 96 48", "wait 0.3");
		// The log must show no exception line, and the stopper must end with a fixture.
		Assert.False(Printed("[exception]"));
		Assert.NotNull(Engine.Existing<LPFixtureBox>(stopper));
	}

	[Fact]
	public void UnDrugAreaEndsTheDragAndBlocksDraggingForSixTenths()
	{
		Load("Stage 1");
		var block = Obj("StageData/Block");
		Engine.TouchDown(block);
		// Entering and leaving the area during a drag plays its sound and ends the drag. So an
		// immediate 96-pixel drag leaves the block at x = 2.
		Do("enter StageData/Block StageData/UnDrugArea", "exit StageData/Block StageData/UnDrugArea");
		Assert.True(Printed("[sound] UnDrugAreaSE 0.3"));
		Do("drag StageData/Block 96 0");
		Assert.Equal(2f, block.transform.position.x);
		// After 0.7 seconds dragging works again, and the same 96 pixels reach x = 3.
		Do("wait 0.7");
		Engine.TouchDown(block);
		Engine.TouchMove(96, 0);
		Assert.Equal(3f, block.transform.position.x, 3);
	}

	[Fact]
	public void AChickIsCountedOnceAndGoesAfterOneAndAHalfSeconds()
	{
		Load("Stage 1");
		// Entering the same chick twice counts it once and plays one sound. The chick is gone
		// within 1.6 seconds.
		Do("enter StageData/ducky StageData/CoDucky1", "exit StageData/ducky StageData/CoDucky1", "enter StageData/ducky StageData/CoDucky1");
		Assert.Equal(1, Game.numOfGetCoDucky);
		Assert.Equal(1, Count("[sound] getCoDuckySE"));
		Assert.NotNull(Obj("starParticle(Clone)"));
		Do("wait 1.6");
		Assert.Null(Obj("StageData/CoDucky1"));
	}

	[Fact]
	public void NoChickIsCollectedAfterAClear()
	{
		Load("Stage 1");
		Clear();
		// Once the stage is cleared, touching a chick adds nothing.
		Do("enter StageData/ducky StageData/CoDucky1");
		Assert.Equal(0, Game.numOfGetCoDucky);
	}

	[Fact]
	public void FourSecondsInTheGoalCountAndClear()
	{
		Load("Stage 1");
		// 1.1 seconds in the goal plays the first count voice and a banner, and the circle sits at
		// (540, 1440). Text forms are compared so that float noise below the printed precision
		// cannot fail the check.
		Do("wait 1", "enter StageData/ducky StageData/goal", "wait 1.1");
		Assert.True(Printed("[sound] countVoice1 0.6"));
		Assert.NotNull(Obj("banner1Prefab(Clone)"));
		Assert.Equal(new Vector3(540, 1440, 0).ToString(), Obj("StageBase/OffForEdit/Canvas/CountCircleBase").transform.position.ToString());
		// A fill above 0.25 after 1.1 seconds matches a circle that fills over about four seconds,
		// since 1.1 / 4 is about 0.275.
		Assert.True(Obj("StageBase/OffForEdit/Canvas/CountCircleBase/CountCircle").GetComponent<Image>().fillAmount > 0.25f);
		// At 3.1 seconds the state is IN_GOAL3, and at 4.1 seconds it is CLEARED.
		Do("wait 2");
		Assert.True(Printed("countVoice2") && Printed("countVoice3"));
		Assert.Equal(State.IN_GOAL3, Game.gameState);
		Do("wait 1");
		Assert.Equal(State.CLEARED, Game.gameState);
	}

	[Fact]
	public void LeavingTheGoalResetsTheCount()
	{
		Load("Stage 1");
		// Leaving after 1.5 seconds hides the circle.
		Do("enter StageData/ducky StageData/goal", "wait 1.5", "exit StageData/ducky StageData/goal");
		Assert.False(Obj("StageBase/OffForEdit/Canvas/CountCircleBase").activeSelf);
		// The circle fills from the new entry, also where the decimal separator is a comma.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		// The count restarts from the new entry. 0.8 seconds of a four-second fill is 0.2, inside
		// the range, and a second first-voice plays by 1.2 seconds.
		Do("enter StageData/ducky StageData/goal", "wait 0.8");
		Assert.Equal(1, Count("countVoice1"));
		Assert.False(Printed("countVoice2"));
		Assert.InRange(Obj("StageBase/OffForEdit/Canvas/CountCircleBase/CountCircle").GetComponent<Image>().fillAmount, 0.19f, 0.3f);
		Do("wait 0.4");
		Assert.Equal(2, Count("countVoice1"));
	}

	[Fact]
	public void AClearSavesTheStarsTheScreenshotAndPaysTheStarCoins()
	{
		// Two chicks earn star 2 but not star 3. The clear count, the completed flag and a
		// screenshot file are saved at once.
		Load("Stage 1", "NUMOFALLPLAY=1");
		Do("enter StageData/ducky StageData/CoDucky1", "enter StageData/ducky StageData/CoDucky2");
		Clear();
		Assert.Contains("NUMOFALLCLEAR=1", Saved);
		Assert.True(File.Exists(Path.Combine(DataDir, "image.png")));
		Assert.Contains("MadLevelProfile/Stage 1/star_2=1", Saved);
		Assert.DoesNotContain("star_3", Saved);
		Assert.Contains("MadLevelProfile/Stage 1/completed=1", Saved);
		// After the clear, the shared picture is sized by 4.1 seconds, the bubble curtain appears
		// by 5.1 seconds and the white-out by 6.1 seconds.
		Do("wait 4.1");
		Assert.Equal(711.1f, Part("deadPicture").GetComponent<RectTransform>().sizeDelta.y, 1);
		Assert.NotNull(Part("picShareButtonSS").GetComponent<Image>().sprite);
		Do("wait 1");
		Assert.NotNull(Obj("bubbleCartinPrefab(Clone)"));
		Do("wait 1");
		Assert.NotNull(Obj("whiteOutPrefab(Clone)"));
		Assert.False(Part("clearPanel").activeSelf);
		// The panel appears between 6.1 and 7.4 seconds. By 8.8 seconds only star 2 is shown and
		// 15 coins are paid, with no interstitial.
		Do("wait 1.3");
		Assert.True(Part("clearPanel").activeSelf);
		Do("wait 1.4");
		Assert.True(Part("star2").activeSelf && !Part("star3").activeSelf);
		Assert.Equal(15, Coins);
		Assert.Contains("NUMOFCOIN=15", Saved);
		Assert.False(Printed("[interstitial"));
	}

	[Theory]
	[InlineData(1, "picShareButtonText", 60, 100)]
	[InlineData(3, "videoShareButtonText", 120, 200)]
	public void TheClearBonusFollowsTheTotalPlays(int playsBefore, string label, int min, int max)
	{
		// Loading adds one play, so seeding playsBefore - 1 makes the total equal playsBefore. One
		// play gives the picture share bonus of 60–100, and three give the video share bonus of
		// 120–200.
		Load("Stage 1", "NUMOFALLPLAY=" + (playsBefore - 1));
		Clear();
		Do("wait 7.4");
		int bonus = int.Parse(Part(label).GetComponent<Text>().text.TrimStart('+'));
		Assert.InRange(bonus, min, max);
		Assert.True(Part(label).activeSelf);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheRewardVideoBonusShowsOnlyWhenAVideoIsReady(bool ready)
	{
		// The static ready flag decides whether the reward panel appears. Its label holds a
		// 100–400 bonus either way.
		AdfurikunMovieRewardUtility.videoReady = ready;
		Load("Stage 1", "NUMOFALLPLAY=1");
		Clear();
		Do("wait 10.4");
		Assert.Equal(ready, Obj("StageBase/OffForEdit/Canvas/BonusDisplay").activeSelf);
		int bonus = int.Parse(Obj("StageBase/OffForEdit/Canvas/BonusDisplay/coinLabel").GetComponent<Text>().text.TrimStart('+'));
		Assert.InRange(bonus, 100, 400);
	}

	[Theory]
	[InlineData(0, 0, "[interstitial 0] shown")]
	[InlineData(1, 3, "[interstitial 3] shown")]
	[InlineData(1, 13, "[interstitial 3] shown")]
	[InlineData(1, 5, null)]
	[InlineData(1, 12, null)]
	public void ClearInterstitialsFollowTheChicksAndTheClearCount(int chicks, int clearsBefore, string ad)
	{
		// The stage's own clear adds one to the seeded count. With no chick, interstitial 0 shows
		// by 7.4 seconds. With one chick, seeded counts of 3 and 13 show interstitial 3 between
		// 7.4 and 9.7 seconds, while 5 and 12 show none.
		Load("Stage 1", "NUMOFALLCLEAR=" + clearsBefore);
		if (chicks > 0) Do("enter StageData/ducky StageData/CoDucky1");
		Clear();
		Do("wait 7.4");
		Assert.Equal(ad == "[interstitial 0] shown", Printed("[interstitial"));
		Do("wait 2.3");
		Assert.Equal(ad != null, Printed("[interstitial"));
		if (ad != null) Assert.True(Printed(ad));
	}

	[Fact]
	public void TheHazardEndsTheStage()
	{
		Load("Stage 1", "NUMOFALLPLAY=0", "CURRENTDUCKY=2");
		// The effect appears at (1, 5), 7 units below the duck at y = 12. The death voice follows
		// CURRENTDUCKY 2.
		Obj("StageData/ducky").transform.position = new Vector3(1, 12, 0);
		Do("enter StageData/ducky StageData/Hazard");
		Assert.False(Obj("StageData/ducky").activeSelf);
		Assert.True(Printed("[sound] deadVoice2 0.8"));
		Assert.Equal(new Vector3(1, 5, 0).ToString(), Obj("deadEffectPrefab(Clone)").transform.position.ToString());
		// The dead banner shows by 1.1 seconds and the rain is removed. The music stops by 2.6
		// seconds, the flush sound plays by 4.1 seconds, and the panel shows by 7.1 seconds with a
		// 100–160 share bonus.
		Do("wait 1.1");
		Assert.NotNull(Obj("bannerDeadPrefab(Clone)"));
		Assert.Null(Engine.Existing<RainEffect>(Obj("Rain")));
		Do("wait 1.5");
		Assert.True(Printed("[music] gameBGM stopped"));
		Do("wait 1.5");
		Assert.True(Printed("[sound] waterFalshSE 0.5"));
		Do("wait 3");
		Assert.True(Part("deadPanel").activeSelf);
		int bonus = int.Parse(Part("picShareButtonText2").GetComponent<Text>().text.TrimStart('+'));
		Assert.InRange(bonus, 100, 160);
	}

	[Theory]
	[InlineData(1, true, false, false)]
	[InlineData(2, true, true, false)]
	[InlineData(3, true, false, true)]
	[InlineData(3, false, false, false)]
	public void TheDeadPanelOffersAdsByTheLevelsPlays(int levelPlays, bool ready, bool interstitial, bool skip)
	{
		AdfurikunMovieRewardUtility.videoReady = ready;
		// Seeding levelPlays - 1 makes the loaded level's count equal levelPlays. Count 1 offers
		// nothing, count 2 shows an interstitial, and count 3 offers the skip only when a video is
		// ready.
		Load("Stage 1", "MadLevelProfile/Stage 1/Number of Play=" + (levelPlays - 1));
		Game.ChangeGameState(State.DEAD);
		Do("wait 7.1");
		Assert.Equal(interstitial, Printed("[interstitial 0] shown"));
		Assert.Equal(skip, Obj("StageBase/OffForEdit/Canvas/SkipDisplay").activeSelf);
	}

	[Fact]
	public void TheOutAreaTakesAtMostOneScreenshotASecond()
	{
		Load("Stage 1");
		// A second entry within the same second takes no screenshot. A fresh one comes after
		// another 1.1 seconds.
		Do("wait 1.1", "enter StageData/ducky StageData/OutArea", "exit StageData/ducky StageData/OutArea",
			"enter StageData/ducky StageData/OutArea", "exit StageData/ducky StageData/OutArea");
		Assert.Equal(1, Count("[screenshot]"));
		Do("wait 1.1", "enter StageData/ducky StageData/OutArea");
		Assert.Equal(2, Count("[screenshot]"));
	}

	[Fact]
	public void ThePictureShareSharesTheScreenshotAndPaysOnce()
	{
		Load("Stage 1", "NUMOFALLPLAY=0");
		Clear();
		Do("wait 7.4");
		int bonus = int.Parse(Part("picShareButtonText").GetComponent<Text>().text.TrimStart('+'));
		Do("press StageBase/GameManager PushPicShareButton");
		Assert.True(Printed("[share] ◆お水のパズル a[Q]ua (アキュア) Stage 1を"));
		// The share line ends with the saved screenshot path after a bar.
		Assert.EndsWith("| " + Path.Combine(DataDir, "image.png"), Engine.Output.Last(l => l.StartsWith("[share]")));
		// The payment arrives about a second after the first share. The second share adds nothing,
		// so the total rise is exactly one bonus.
		int before = Coins;
		Do("wait 1.1", "press StageBase/GameManager PushPicShareButton", "wait 1.1");
		Assert.Equal(before + bonus, Coins);
		// A fixed seed and 400 shares make sure the random message variant checked below comes up.
		// The label hides once the bonus is paid.
		UnityEngine.Random.Seed(1);
		for (int i = 0; i < 400; i++) Do("press StageBase/GameManager PushPicShareButton");
		Assert.True(Printed("Stage 1をクリア！\n(.•ө•.) やったﾋﾟﾖ！"));
		Assert.False(Part("picShareButtonText").activeSelf);
	}

	[Fact]
	public void TheRewardVideoMovesThePanelOutAndPaysOnFinish()
	{
		Load("Stage 1", "NUMOFALLPLAY=1");
		Clear();
		// Starting the reward video moves its panel to y = -1200 within 0.3 seconds, and 100–400
		// coins are paid within 3 seconds.
		Do("wait 10.5", "press StageBase/GameManager PlayMovieForBonusCoin", "wait 0.3");
		var panel = Obj("StageBase/OffForEdit/Canvas/BonusDisplay");
		Assert.Equal(-1200f, panel.transform.localPosition.y, 1);
		int before = Coins;
		Do("wait 3");
		Assert.InRange(Coins - before, 100, 400);
		before = Coins;
		// After the video, neither an upload nor a picture share pays anything more.
		Do("press StageBase/GameManager UploadDidCompleteDelegate 7", "press StageBase/GameManager PushPicShareButton", "wait 1.1");
		Assert.Equal(before, Coins);
	}

	[Theory]
	[InlineData(3, true)]
	[InlineData(2, false)]
	public void AnUploadPaysOnlyForTheVideoShareBonus(int playsBefore, bool pays)
	{
		Load("Stage 1", "NUMOFALLPLAY=" + (playsBefore - 1));
		Clear();
		Do("wait 7.4");
		int before = Coins;
		// Two upload callbacks pay only when the video share bonus is shown, at three plays.
		// Together they pay no more than that bonus of at most 200.
		Do("press StageBase/GameManager UploadDidCompleteDelegate 7", "press StageBase/GameManager UploadDidCompleteDelegate 8");
		Assert.Equal(pays, Coins > before);
		Assert.True(Coins - before <= 200);
	}

	[Fact]
	public void TheSkipVideoUnlocksTheNextButton()
	{
		// Two earlier plays make this load the third, which offers the skip video. Next stays
		// locked for 3.1 seconds and unlocks with a flash by 4.1 seconds.
		Load("Stage 1", "MadLevelProfile/Stage 1/Number of Play=2");
		Game.ChangeGameState(State.DEAD);
		Do("wait 7.1", "press StageBase/GameManager PlayMovieForLevelSkip", "wait 3.1");
		Assert.False(Part("NextButtonDead").GetComponent<Selectable>().interactable);
		Do("wait 1");
		Assert.True(Part("NextButtonDead").GetComponent<Selectable>().interactable);
		Assert.True(Part("NextButtonFlash").activeSelf);
	}

	[Theory]
	[InlineData("Stage 1", "Stage 2")]
	[InlineData("Stage 3", "Coming Soon")]
	public void NextCompletesTheLevelAndLoadsTheNextStage(string level, string next)
	{
		Load(level);
		Game.ChangeGameState(State.DEAD);
		// Next saves the level as completed at once and loads the following scene between 0.4 and
		// 0.6 seconds. After the last stage, Coming Soon follows.
		Do("press StageBase/GameManager PushNextButton", "wait 0.4");
		Assert.Contains("MadLevelProfile/" + level + "/completed=1", Saved);
		Assert.False(Printed("[scene] " + next));
		Do("wait 0.2");
		Assert.True(Printed("[scene] " + next));
	}

	[Fact]
	public void RetryReloadsTheStage()
	{
		Load("Stage 2");
		// Each retry reloads the stage, and the per-level count in the log goes from 002 to 003.
		Do("press StageBase/GameManager PushRetryButton", "wait 0.1");
		Assert.True(Printed("[log] Stage 2 (002)"));
		Game.ChangeGameState(State.DEAD);
		Do("press StageBase/GameManager PushRetryButtonClear", "wait 0.6");
		Assert.True(Printed("[log] Stage 2 (003)"));
	}

	[Fact]
	public void BackShowsOneInterstitialAVisitAndLeavesTheFlag()
	{
		Load("Stage 1");
		// Back saves the interstitial flag as 1, shows interstitial 0 and goes to Level Select.
		Do("press StageBase/GameManager PushBackButton");
		Assert.Contains("ISINTERADSHOWN=1", Saved);
		Do("wait 0.1");
		Assert.True(Printed("[interstitial 0] shown") && Printed("[scene] Level Select"));
		// A stage reload leaves the flag set. The clear still shows its interstitial, and the
		// clear panel's Back shows a second one.
		Load("Stage 1");
		Clear();
		Do("wait 7.4");
		Assert.True(Printed("[interstitial 0] shown"));
		Do("press StageBase/GameManager PushBackButtonClear", "wait 0.6");
		Assert.Equal(2, Count("[interstitial 0] shown"));
		Assert.True(Printed("[scene] Level Select"));
	}

	[Fact]
	public void TheBackKeyClosesTheShopThenTheInterstitialThenGoesBack()
	{
		Load("Stage 1");
		// The first Escape closes the shop within 0.6 seconds. After a clear, the next Escape
		// closes the interstitial without leaving, and only a third Escape goes back.
		Do("wait 0.3", "press StageBase/GameManager PushPrizeButton", "wait 0.1", "key Escape", "wait 0.6");
		Assert.False(Obj("StageBase/OffForEdit/Canvas/ShopWindow").activeSelf);
		Clear();
		Do("wait 7.4");
		Assert.True(Printed("[interstitial 0] shown"));
		Do("key Escape", "wait 0.1");
		Assert.True(Printed("[interstitial 0] closed"));
		Assert.False(Printed("[scene] Level Select"));
		Do("key Escape", "wait 0.1");
		Assert.True(Printed("[scene] Level Select"));
	}

	[Fact]
	public void PauseAndResumeAreLogged()
	{
		Load("Stage 1");
		// In the normal build, pause and resume are only logged and the scene stays.
		Do("pause", "resume", "wait 0.1");
		Assert.True(Printed("[log] applicationWillResignActive or onPause"));
		Assert.True(Printed("[log] applicationDidBecomeActive or onResume"));
		Assert.False(Printed("[scene] Splash"));
	}

	[Fact]
	public void TheTgsBuildPausesToSplashHidesBonusesAndPicksTheDuckByClears()
	{
		SaveDataManager.TGS_VER = true;
		// The show build picks the duck from the clear count, so two clears give picture 3 with
		// nothing seeded for the current duck.
		Load("Stage 1", "NUMOFALLCLEAR=2");
		Assert.Equal("duckyPicture3", Obj("StageData/ducky/duckyPic").GetComponent<SpriteRenderer>().sprite.name);
		Clear();
		// The share and reward bonuses stay hidden, Back from the clear goes to Title, and pausing
		// goes to Splash.
		Do("wait 10.5");
		Assert.False(Part("picShareButton").activeSelf);
		Assert.False(Obj("StageBase/OffForEdit/Canvas/BonusDisplay").activeSelf);
		Do("press StageBase/GameManager PushBackButtonClear", "wait 0.6");
		Assert.True(Printed("[scene] Title"));
		Load("Stage 1");
		Do("pause", "wait 0.1");
		Assert.True(Printed("[scene] Splash"));
	}

	[Fact]
	public void SceneParts()
	{
		Load("Stage 1");
		// Between one and five smokes exist, and each existing one is active.
		int smokes = Enumerable.Range(0, 5).Count(i => Obj("StageData/SmokeManager/Smoke" + i) != null);
		Assert.InRange(smokes, 1, 5);
		Assert.All(Enumerable.Range(0, 5).Select(i => Obj("StageData/SmokeManager/Smoke" + i)).Where(s => s != null), s => Assert.True(s.activeSelf));
		Assert.Equal("Front", Obj("StageData/Particles/Splash").GetComponent<Renderer>().sortingLayerName);
		Assert.Equal(1.45f, Obj("StageData/BoxColl").GetComponent<BoxCollider2D>().size.x, 3);
		Assert.Equal(0.7f, Obj("StageData/UnDrugArea").GetComponent<BoxCollider2D>().size.x, 3);
		Assert.Equal(0.725f, Obj("StageData/Accelerator").GetComponent<CircleCollider2D>().radius, 3);
		Assert.Equal(0.9f, Obj("StageData/goal").transform.localScale.x, 3);
		Assert.Equal(1.9f, Obj("StageData/Block").transform.localScale.x, 3);
		// After six seconds the shadow has settled at the fixed point of the rule below. Solving
		// it gives 1.0456 s = 1.024, about 0.979.
		Do("wait 6.1");
		// Each frame the shadow's scale follows its world scale: s = 1 - 0.024 (1.9 s - 1).
		Assert.Equal(1.024f / 1.0456f, Obj("StageData/Block/Shadow").transform.localScale.x, 4);
		// Exactly one left fish clone is in the stage. It has alpha 0.3, a 10-second lifetime and
		// at most 14 particles.
		var fish = Enumerable.Range(0, 48).Select(i => Obj("fishLeft" + i + "(Clone)")).Single(f => f != null).GetComponent<ParticleSystem>();
		Assert.Equal(0.3f, fish.startColor.a);
		Assert.Equal(10f, fish.startLifetime);
		Assert.InRange(fish.maxParticles, 1, 14);
	}
}
