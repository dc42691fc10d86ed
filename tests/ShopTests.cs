/*
 * Checks the shop window, coin display, saved progress, the secret gesture mode and the music
 * fade. Item rows are found by index under the shop's scroll content. Save reads the live
 * SaveDataManager, so checks see its values in memory, while Saved shows what was written out.
 * Ownership is seeded with HAVECHAR, a string where a 1 at position i marks duck i as owned. Duck
 * 0 is treated as owned even when its character is 0, as the saved-progress test shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The duck shop, coins, saved progress, the secret gesture and the music.</summary>
public class ShopTests : GameTest
{
	const string Shop = "Canvas/ShopWindow";
	/// <summary>
	/// Builds the path to one part of shop row i, such as its buy button or icon.
	/// </summary>
	static GameObject Item(int i, string part) { return Obj(Shop + "/ScrollView/Content/Item" + i + "/" + part); }
	static SaveDataManager Save { get { return Script<SaveDataManager>(); } }

	[Theory]
	[InlineData("Title", "TitleManager", "Canvas")]
	[InlineData("Stage 1", "StageBase/GameManager", "StageBase/OffForEdit/Canvas")]
	public void ThePrizeButtonOpensTheShopAndCloseHidesIt(string level, string manager, string canvas)
	{
		// The prize button works only after a 0.6 second delay, and it plays the button sound.
		Load(level);
		Do("wait 0.6", "press " + manager + " PushPrizeButton");
		Assert.True(Printed("[sound] buttonSE 1"));
		// 0.5 seconds after opening, the window has scale 0.4 and the back fade alpha 0.6.
		Do("wait 0.5");
		Assert.Equal(0.4f, Obj(canvas + "/ShopWindow").transform.localScale.x, 3);
		Assert.Equal(0.6f, Obj(canvas + "/BackFade").GetComponent<Image>().color.a, 3);
		// Close shrinks the window to scale 0 by 0.45 seconds, but the window stays active until
		// about 0.55 seconds. Only then are both it and the fade deactivated.
		Do("press " + manager + " PushCloseButton", "wait 0.45");
		Assert.Equal(0f, Obj(canvas + "/ShopWindow").transform.localScale.x, 3);
		Assert.True(Obj(canvas + "/ShopWindow").activeSelf);
		Do("wait 0.1");
		Assert.False(Obj(canvas + "/ShopWindow").activeSelf || Obj(canvas + "/BackFade").activeSelf);
	}

	[Fact]
	public void ItemsShowTheCurrentOwnedAndPricedDucks()
	{
		// Coins are 300, duck 1 is current, and ducks 1 and 2 are owned.
		Load("Title", "NUMOFCOIN=300", "CURRENTDUCKY=1", "HAVECHAR=011");
		// The current duck has no buy button and a highlighted background, and an owned duck reads
		// SELECT. without a coin icon.
		Assert.False(Item(1, "BuyButton").activeSelf);
		Assert.Equal(new Color(1, 0.9f, 0.4f, 1), Item(1, "BackgroundSliced").GetComponent<Image>().color);
		Assert.Equal("SELECT.", Item(2, "BuyButton/PriceText").GetComponent<Text>().text);
		Assert.False(Item(2, "BuyButton/Coin").activeSelf);
		// Duck 3 costs 300, exactly the balance. It shows its price in white with a darkened icon.
		Assert.Equal("300", Item(3, "BuyButton/PriceText").GetComponent<Text>().text);
		Assert.True(Item(3, "BuyButton/Coin").activeSelf);
		Assert.Equal(0.1f, Item(3, "Icon").GetComponent<Image>().color.r);
		Assert.Equal(new Color(1, 1, 1, 1), Item(3, "BuyButton/PriceText").GetComponent<Text>().color);
		// Duck 4 costs more than 300, so its price turns red.
		Assert.Equal(new Color(1, 0.5f, 0.5f, 1), Item(4, "BuyButton/PriceText").GetComponent<Text>().color);
		// The star shows because duck 3 is affordable.
		Assert.True(Obj("Canvas/PrizeButton/Star").activeSelf);
	}

	[Fact]
	public void TheStarIsOffWhenNoUnownedDuckIsAffordable()
	{
		// With 99 coins no unowned duck can be bought, so the star stays off.
		Load("Title", "NUMOFCOIN=99", "HAVECHAR=1");
		Assert.False(Obj("Canvas/PrizeButton/Star").activeSelf);
	}

	[Fact]
	public void SelectingAnOwnedDuckMakesItCurrent()
	{
		Load("Title", "HAVECHAR=101");
		// Selecting an owned duck plays its voice and saves it as current. Its buy button hides,
		// and its icon rises within 0.3 seconds.
		Do("press Canvas/ShopWindow PushButton2");
		Assert.True(Printed("[sound] selectVoice2 0.8"));
		Assert.Contains("CURRENTDUCKY=2", Saved);
		Assert.False(Item(2, "BuyButton").activeSelf);
		Do("wait 0.3");
		Assert.True(Item(2, "Icon").transform.localPosition.y > 0);
	}

	[Fact]
	public void BuyingAtExactlyThePriceSpendsEveryCoin()
	{
		// Duck 5 costs 500, so the balance of 500 drops to exactly 0. HAVECHAR becomes 100001,
		// with duck 0 and duck 5 owned.
		Load("Title", "NUMOFCOIN=500");
		Do("press Canvas/ShopWindow PushButton5");
		Assert.Contains("NUMOFCOIN=0", Saved);
		Assert.Contains("CURRENTDUCKY=5", Saved);
		Assert.Contains("HAVECHAR=100001", Saved);
		Assert.True(Printed("[sound] coinSE") && Printed("[sound] selectVoice5 0.8"));
	}

	[Fact]
	public void TooFewCoinsDenyShakeAndFlashRed()
	{
		// One coin short: the deny sound plays and both the icon and the coin display get shake
		// tweens. The left panel flashes red.
		Load("Title", "NUMOFCOIN=499");
		Do("press Canvas/ShopWindow PushButton5");
		Assert.True(Printed("[sound] denySE 1"));
		Assert.NotNull(Engine.Existing<iTween>(Item(5, "Icon")));
		Assert.NotNull(Engine.Existing<iTween>(Obj("Canvas/CoinDisplay")));
		Assert.Equal(new Color(1, 0.4f, 0.4f, 1), Obj("Canvas/CoinDisplay/leftPanel").GetComponent<Image>().color);
		// After 0.6 seconds the panel is back to blue, and neither the coins nor the ownership
		// have changed.
		Do("wait 0.6");
		Assert.Equal(new Color(0, 0.7f, 1, 1), Obj("Canvas/CoinDisplay/leftPanel").GetComponent<Image>().color);
		Assert.Equal(499, Save.numOfCoin);
		Assert.False(Save.DoesHaveChar(5));
	}

	[Fact]
	public void TheCoinLabelCountsInStepsAndFlashes()
	{
		Load("Title", "NUMOFCOIN=100");
		// Adding 500 to 100 shows a +500 popup and tints the label cyan. After one frame the label
		// reads 110 and reaches 600 within a second.
		Script<CoinDisplayScript>().addCoins(500);
		Assert.Equal("+500", Obj("addPricePrefab(Clone)").GetComponent<Text>().text);
		Assert.Equal(new Color(0, 1, 1, 1), Obj("Canvas/CoinDisplay/coinLabel").GetComponent<Text>().color);
		Engine.Run(0);
		Assert.Equal("110", Obj("Canvas/CoinDisplay/coinLabel").GetComponent<Text>().text);
		Do("wait 1");
		Assert.Equal("600", Obj("Canvas/CoinDisplay/coinLabel").GetComponent<Text>().text);
		// A loss of 3 shows 599 after one frame and tints the label red.
		Script<CoinDisplayScript>().addCoins(-3);
		Engine.Run(0);
		Assert.Equal("599", Obj("Canvas/CoinDisplay/coinLabel").GetComponent<Text>().text);
		Assert.Equal(new Color(1, 0, 0, 1), Obj("Canvas/CoinDisplay/coinLabel").GetComponent<Text>().color);
	}

	[Theory]
	[InlineData(9990, 50, 9999)]
	[InlineData(30, -50, 0)]
	public void CoinsStayWithinZeroAndNineThousandNineHundredNinetyNine(int coins, int change, int result)
	{
		// The balance is clamped to 0–9999. 9990 + 50 = 10040 is saved as 9999, and 30 - 50 = -20
		// is saved as 0.
		Load("Title", "NUMOFCOIN=" + coins);
		Script<CoinDisplayScript>().addCoins(change);
		Assert.Contains("NUMOFCOIN=" + result, Saved);
	}

	[Fact]
	public void SavedProgressIsReadBackOnTheNextStart()
	{
		// CURRENTDUCKY=-1 is read back as 0, and an unseeded flag reads false.
		Load("Title", "NUMOFCOIN=42", "CURRENTDUCKY=-1", "NUMOFALLPLAY=7", "NUMOFALLCLEAR=3", "HAVECHAR=0001",
			"ISREVIEWED=1", "ISINTERADSHOWN=1");
		Assert.Equal(42, Save.numOfCoin);
		Assert.Equal(0, Save.currentDucky);
		Assert.Equal(7, Save.numOfAllPlay);
		Assert.Equal(3, Save.numOfAllClear);
		Assert.True(Save.isRaviewd && Save.isInterADShown && !Save.isAndroidTest);
		Assert.True(Save.DoesHaveChar(0) && Save.DoesHaveChar(3));
		// With HAVECHAR=0001, ducks 0 and 3 are owned and ducks 4 to 23 are not.
		Assert.DoesNotContain(Enumerable.Range(4, 20), Save.DoesHaveChar);
	}

	[Fact]
	public void HoldingTheHiddenButtonFiveSecondsOpensTheGestureMode()
	{
		Load("Title");
		// Holding the hidden button for 4.8 seconds does nothing, while 5.1 seconds hides the logo
		// and enables gesture input.
		Do("hold UrawazaButton 4.8");
		Assert.True(Obj("Canvas/Logo").activeSelf);
		Do("hold UrawazaButton 5.1");
		Assert.False(Obj("Canvas/Logo").activeSelf);
		Assert.True(Script<MultiStrokeBehaviour>().isEnabled);
		// One recognised shape grants its duck, plays its voice and restores the logo. That ends
		// the mode, so the next shape grants nothing.
		Do("gesture GUEST_A");
		Assert.True(Printed("[sound] selectVoice15 0.8"));
		Assert.True(Save.DoesHaveChar(15));
		Assert.True(Obj("Canvas/Logo").activeSelf);
		Do("gesture GUEST_B");
		Assert.False(Save.DoesHaveChar(17));
	}

	[Theory]
	[InlineData("GUEST_A", 15)]
	[InlineData("GUEST_B", 17)]
	[InlineData("GUEST_C", 19)]
	[InlineData("GUEST_D", 21)]
	[InlineData("HAZURE", 12)]
	[InlineData("GACHA", 13)]
	public void EachShapeGrantsItsDuckOnce(string shape, int duck)
	{
		Load("Title");
		// UrawazaOn enters the mode directly. Drawing the same shape a second time must not grant
		// or voice the duck again.
		Do("press TitleManager UrawazaOn", "gesture " + shape);
		Assert.True(Save.DoesHaveChar(duck));
		Assert.Equal("SELECT.", Item(duck, "BuyButton/PriceText").GetComponent<Text>().text);
		Do("press TitleManager UrawazaOn", "gesture " + shape);
		// The trailing space keeps the count on this duck's voice line alone.
		Assert.Equal(1, Count("selectVoice" + duck + " "));
	}

	[Fact]
	public void TheGestureModeEndsAfterFifteenSecondsWithoutAShape()
	{
		Load("Title");
		// After 15.1 seconds without a shape the mode ends, so a later shape grants nothing and
		// the logo is back.
		Do("press TitleManager UrawazaOn", "wait 15.1", "gesture GACHA");
		Assert.False(Save.DoesHaveChar(13));
		Assert.True(Obj("Canvas/Logo").activeSelf);
	}

	[Fact]
	public void FadeOutSilencesTheTuneOverTheGivenTime()
	{
		Load("Level Select");
		var music = Obj("StageBase/BGMSpeaker").GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.loop);
		// A one-second fade leaves the volume between 0.3 and 0.7 at its midpoint. By 1.1 seconds
		// the volume is 0, the tune has stopped and the stop is logged.
		Do("press StageBase/BGMSpeaker fadeOutBGM 1", "wait 0.5");
		Assert.InRange(music.volume, 0.3f, 0.7f);
		Do("wait 0.6");
		Assert.Equal(0f, music.volume);
		Assert.False(music.isPlaying);
		Assert.True(Printed("[music] menuBGM stopped"));
	}
}
