/*
 * Checks the menu scenes by starting or loading a scene and scripting waits, taps, button presses
 * and key presses. Each check reads the printed log, the saved entries or scene objects. Load can
 * seed saved entries as KEY=value strings, and these decide branches such as first run versus
 * later runs. Most timing checks come in pairs: the same event is asserted absent after one wait
 * and present after a slightly longer one. Each pair therefore pins the event to a window a few
 * tenths of a second wide.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu scenes: Splash, Title, How To Play, Level Select and Coming Soon.</summary>
public class MenuTests : GameTest
{
	[Fact]
	public void SplashPlaysTheVoicePlacesTwoBannersAndLoadsTitle()
	{
		Program.Start(DataDir);
		// The logo voice must start between 0.1 and 0.3 seconds after Program.Start.
		Do("wait 0.1");
		Assert.False(Printed("[sound] logoVoice 0.4"));
		Do("wait 0.2");
		Assert.True(Printed("[sound] logoVoice 0.4"));
		// By 1.5 seconds both 960x150 banners are placed, one at the top edge and one 1770 down.
		Do("wait 1.2");
		Assert.True(Printed("960x150 at left 60, top 1770"));
		Assert.True(Printed("960x150 at left 60, top 0"));
		// The Title scene loads between 1.5 and 3.1 seconds after start.
		Assert.False(Printed("[scene] Title"));
		Do("wait 1.6");
		Assert.True(Printed("[scene] Title"));
	}

	[Fact]
	public void TitleShowsTheModelDropsToysAndPlaysVoicesThenTheTune()
	{
		// The configured model string and SDK level are read back by the scene, so the debug text
		// shows exactly the model passed here.
		Engine.Configure(DataDir, "Test Model", 28);
		Load("Title");
		Assert.Equal("deviceModel [Test Model]", Obj("Canvas/DebugText").GetComponent<UnityEngine.UI.Text>().text);
		foreach (string toy in new[] { "duck1", "duck2", "duck3", "sub", "boat", "football" }) {
			var go = Obj("Toys/" + toy);
			// A toy carries a physics fixture exactly when it is active, so an inactive toy must
			// have none.
			Assert.Equal(go.activeSelf, Engine.Existing<LPFixture>(go) != null);
		}
		// The shop stays closed, and the first title voice starts between 0.8 and 1.1 seconds.
		Do("wait 0.8");
		Assert.False(Obj("Canvas/ShopWindow").activeSelf);
		Assert.False(Printed("titleVoice1"));
		Do("wait 0.3");
		Assert.True(Printed("titleVoice1"));
		Do("wait 4.5");
		// By 5.6 seconds each of the three voices has played exactly once, and the looped title
		// tune follows.
		Assert.All(new[] { "titleVoice1", "titleVoice2", "titleVoice3" }, voice => Assert.Equal(1, Count(voice)));
		Assert.True(Printed("[music] titleBGM volume 1 looped"));
		Do("wait 1.5");
		// Fish spawn by name with an index, so the test only asks that at least one left clone and
		// one right clone exist by 7.1 seconds.
		Assert.Contains(Enumerable.Range(0, 49), i => Obj("fishLeft" + i + "(Clone)") != null);
		Assert.Contains(Enumerable.Range(0, 48), i => Obj("fishRight" + i + "(Clone)") != null);
	}

	[Fact]
	public void TappingATitleDuckJumpsOnceWithinOneAndAHalfSeconds()
	{
		Load("Title");
		Do("tap TitleDuck", "wait 0.3");
		// 0.3 seconds after the first tap the duck is above -3.5, so it is airborne.
		Assert.True(Obj("TitleDuck").transform.position.y > -3.5f);
		// The second tap comes mid-jump, and 1.3 seconds later the duck must be back at rest at y
		// = -4. So the whole jump fits within 1.6 seconds of the first tap.
		Do("tap TitleDuck", "wait 1.3");
		Assert.Equal(-4f, Obj("TitleDuck").transform.position.y, 3);
	}

	[Fact]
	public void PlayOnAFirstRunLeadsToHowToPlay()
	{
		Load("Title");
		// No play count is seeded, so this is a first run. The start sound and banner fire at once
		// on the press.
		Do("press TitleManager PushPLayButton");
		Assert.True(Printed("[sound] startSE") && Printed("[banner 1] shown"));
		// The canvas hides by 0.6 seconds under a white-out, and the next scene loads by 2.1
		// seconds.
		Do("wait 0.6");
		Assert.False(Obj("Canvas").activeSelf);
		Assert.NotNull(Obj("whiteOutPrefab(Clone)"));
		Do("wait 1.5");
		Assert.True(Printed("[scene] How To Play"));
	}

	[Fact]
	public void TheShowBuildTitleStartsAfreshEveryTime()
	{
		// With the show flag set, the seeded five plays and 500 coins are ignored. Coins read 0,
		// and Play still leads to How To Play as on a first run.
		SaveDataManager.TGS_VER = true;
		Load("Title", "NUMOFALLPLAY=5", "NUMOFCOIN=500");
		Assert.Equal(0, Script<SaveDataManager>().numOfCoin);
		Do("press TitleManager PushPLayButton", "wait 2.1");
		Assert.True(Printed("[scene] How To Play"));
	}

	[Fact]
	public void PlayAfterEarlierPlaysLeadsToLevelSelect()
	{
		// Any earlier plays, here three, send Play to Level Select instead of How To Play.
		Load("Title", "NUMOFALLPLAY=3");
		Do("press TitleManager PushPLayButton", "wait 2.1");
		Assert.True(Printed("[scene] Level Select"));
	}

	[Fact]
	public void HowToPlayCountsThePlayRunsTheMovieAndEndsInLevelSelect()
	{
		Load("How To Play");
		// Loading How To Play counts a play straight away, raising the unseeded zero to 1.
		Assert.Contains("NUMOFALLPLAY=1", Saved);
		Do("wait 13");
		Assert.Equal("オレンジのオブジェクトは動かすことが出来ます。", Obj("Canvas/HelpMess").GetComponent<UnityEngine.UI.Text>().text);
		// At 52 seconds the white overlay is fully opaque. The movie has been played five times
		// and paused six times, and the scene changes between 52 and 52.7 seconds.
		Do("wait 39");
		Assert.Equal(1f, Obj("Canvas/White").GetComponent<UnityEngine.UI.Image>().color.a);
		Assert.Equal(5, Count("[movie] play"));
		Assert.Equal(6, Count("[movie] pause"));
		Assert.False(Printed("[scene] Level Select"));
		Do("wait 0.7");
		Assert.True(Printed("[scene] Level Select"));
	}

	[Fact]
	public void LevelSelectPlaysTheMenuTuneAndStartsATappedLevel()
	{
		Load("Level Select");
		Assert.True(Printed("[music] menuBGM volume 1 looped"));
		// Tapping the level icon plays the start sound, hides the canvas by 0.6 seconds and loads
		// that level by 2.1 seconds.
		Do("icon Stage 1");
		Assert.True(Printed("[sound] startSE"));
		Do("wait 0.6");
		Assert.False(Obj("Canvas").activeSelf);
		Do("wait 1.5");
		Assert.True(Printed("[scene] Stage 1"));
	}

	[Fact]
	public void ReviewButtonShowsFromEighteenClearsUntilReviewed()
	{
		// Each Load restarts the scene with only its own entries. 17 clears hide the button, 18
		// clears show it, and a saved review flag hides it again.
		Load("Level Select", "NUMOFALLCLEAR=17");
		Assert.False(Obj("Canvas/ReviewButton").activeSelf);
		Load("Level Select", "NUMOFALLCLEAR=18", "ISREVIEWED=1");
		Assert.False(Obj("Canvas/ReviewButton").activeSelf);
		Load("Level Select", "NUMOFALLCLEAR=18");
		Assert.True(Obj("Canvas/ReviewButton").activeSelf);
		// Pressing hides the button, saves the reviewed flag and opens the store page.
		Do("press LevelSelectManager PushReviewButton");
		Assert.False(Obj("Canvas/ReviewButton").activeSelf);
		Assert.Contains("ISREVIEWED=1", Saved);
		Assert.True(Printed("[url] market://details?id=com.example.aqua"));
	}

	[Fact]
	public void LevelSelectBackKeyFirstCancelsTheStagesInterstitialThenGoesHome()
	{
		Load("Level Select", "ISINTERADSHOWN=1");
		// Entering Level Select rewrites a saved interstitial flag of 1 back to 0.
		Assert.Contains("ISINTERADSHOWN=0", Saved);
		// The first Escape only cancels the interstitial and leaves the scene as it is for 2.1
		// seconds. The second Escape goes to Title.
		Do("key Escape", "wait 2.1");
		Assert.False(Printed("[scene] Title"));
		Do("key Escape", "wait 2.1");
		Assert.True(Printed("[scene] Title"));
	}

	[Fact]
	public void TitleLinksCarryTheDeviceAndShareAPresentMessage()
	{
		Engine.Configure(DataDir, "Test Model", 28);
		Load("Title");
		Do("press TitleManager PushMailButton", "press TitleManager PushCaldaviaButton", "press TitleManager PushPresentButton");
		// Single requires exactly one mailto line. Its body carries the API level and model with
		// newlines encoded as %0A and spaces as %20.
		string mail = Engine.Output.Single(l => l.StartsWith("[url] mailto:support@aqua-puzzle.example?subject="));
		Assert.Contains("%0AAndroid%20OS%20API-28%0ATest%20Model", mail);
		Assert.True(Printed("[url] https://play.google.com/store/apps/developer?id=Caldavia"));
		// The share text is accepted in either of two wordings.
		Assert.True(Printed("[share] ◆お水のパズル a[Q]ua (アキュア) ＜ーこのアプリ") || Printed("＜ーダウンロードしてみ"));
	}

	[Fact]
	public void TitleBackKeyClosesAnOpenShopElseQuits()
	{
		Load("Title");
		// The shop opens to scale 0.4 within 0.5 seconds of the press.
		Do("wait 0.6", "press TitleManager PushPrizeButton", "wait 0.5");
		Assert.Equal(0.4f, Obj("Canvas/ShopWindow").transform.localScale.x, 3);
		// The first Escape closes the open shop without quitting, and only the next Escape
		// requests quit.
		Do("key Escape", "wait 0.6");
		Assert.False(Obj("Canvas/ShopWindow").activeSelf);
		Assert.False(Engine.QuitRequested);
		Do("key Escape", "wait 0.1");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void AndroidTestModeRunsOnceAfterTheReload()
	{
		Load("Title");
		// Test mode shows the debug text, stops the drops and removes the rain. It also saves the
		// flag as 0 at once, so it lasts for this load only.
		Do("press TitleManager AndroidTestOn", "wait 0.1");
		Assert.True(Obj("Canvas/DebugText").activeSelf);
		Assert.False(Obj("Liquidum").GetComponent<Liquidum>().Emit);
		Assert.Null(Engine.Existing<RainEffect>(Obj("Rain")));
		Assert.Contains("ISANDROIDTEST=0", Saved);
		// The reload reads the cleared flag, so the debug text is hidden and the drops emit again.
		Load("Title");
		Assert.False(Obj("Canvas/DebugText").activeSelf);
		Assert.True(Obj("Liquidum").GetComponent<Liquidum>().Emit);
	}

	[Theory]
	[InlineData(22, "Other Phone", false)]
	[InlineData(22, "LGE Nexus 5", true)]
	[InlineData(23, "Other Phone", true)]
	public void DropsStayOnOnlyForListedModelsOrNewerSdks(int sdk, string model, bool emitting)
	{
		// SDK 22 with an unlisted model turns drops off, while a listed model or SDK 23 keeps them
		// on. Both Title and Stage 1 must agree.
		Engine.Configure(DataDir, model, sdk);
		foreach (string level in new[] { "Title", "Stage 1" }) {
			Load(level);
			var drops = Obj("Liquidum").GetComponent<Liquidum>();
			Assert.Equal(emitting, drops.Emit);
			Assert.Equal(emitting, drops.TrailEmit);
		}
	}

	[Fact]
	public void ComingSoonLinksAndReturnsToSplash()
	{
		Load("Coming Soon");
		// Both link buttons print their URLs immediately.
		Do("press ComingSoonManager PushCaldaviaButton", "press ComingSoonManager PushReviewButton");
		Assert.True(Printed("[url] https://play.google.com/store/apps/developer?id=Caldavia"));
		Assert.True(Printed("[url] market://details?id=com.caldavia.aQua"));
		// The scene returns to Splash between 44.8 and 45.1 seconds.
		Do("wait 44.8");
		Assert.False(Printed("[scene] Splash"));
		Do("wait 0.3");
		Assert.True(Printed("[scene] Splash"));
	}
}
