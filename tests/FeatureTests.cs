/*
 * Drives the game through GameTest.Play as the player would, by sending messages to named objects,
 * waiting, pressing and going back, then checks both the lines the game printed (sound, analytics,
 * ads, store, url) and the scene and saved state afterwards. Each test starts from a fresh scene
 * built by the GameTest constructor, which clears PlayerPrefs and the purchaser's store
 * controller. Some steps rely on state carried from one Play call to the next in the same test,
 * such as the level that is open or the hint and skip counts.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a feature, driven as the player drives the game.
/// </summary>
public class FeatureTests : GameTest
{
    [Fact]
    public void Start_ShowsTheChaptersAndTheLevelButtons()
    {
        string shown = Play("show");
        // The counts fit four chapters of 24 levels at three medals each (72) and a last chapter
        // of 4 levels (12): 4 × 24 + 4 = 100 buttons.
        Assert.Equal(5, Count(shown, "Chapter(Clone): CHAPTER "));
        Assert.Contains("Chapter(Clone): CHAPTER 5", shown);
        Assert.Equal(4, Count(shown, "Medals: 0/72"));
        Assert.Contains("Medals: 0/12", shown);
        Assert.Equal(100, Count(shown, "LevelButton(Clone): "));
        // The trailing newline makes the label exactly 100, not just a line that starts with it.
        Assert.Contains("LevelButton(Clone): 100\n", shown);
    }

    [Fact]
    public void ChooseLevel_ShowsItsMapAndRequirement()
    {
        string printed = Play("send LevelButton(Clone)#5 Select; show");
        Assert.Contains("analytics: event GAME_LEVEL_5", printed);
        Assert.Contains("sound: openGame", printed);
        Assert.Contains("leaderboard: YOUR_LEADERBOARD_ID 0", printed);
        Assert.Contains("Requirement: 0/2", printed);
        Assert.True(Find("Level5").activeInHierarchy);
        Assert.False(Find("Menu").activeSelf);
        Assert.Equal(5, PrefInfo.GetSelectedLevel());
    }

    [Fact]
    public void Mode1_StarsReachedFinishTheLevelWithMedalsForTheSlices()
    {
        // Level 1 allows one slice, so two slices show "2/1" but do not end the level; the star
        // trigger does. Reaching the stars one slice over the allowance costs one medal: 3 − 1 =
        // 2.
        string printed = Play("send LevelButton(Clone)#1 Select; send Block Slice; send Block Slice; show");
        Assert.Contains("Slices: 2/1", printed);
        Assert.False(Find("ResultPanel").activeSelf);

        Play("send Star OnTriggerEnter2D Block");
        Assert.Equal(2, PrefInfo.GetTotalStarForLevel(1));
        Assert.True(Find("ResultPanel").activeSelf);
    }

    [Fact]
    public void Mode2_DestroyingTheLevelsBlockTypeFinishesIt()
    {
        // One block of the right type leaving the view, at its default mass, meets the
        // requirement. No slices were made, so the level gets all three medals.
        Play("send LevelButton(Clone)#2 Select; send Block OnBecameInvisible");
        Assert.True(Find("ResultPanel").activeSelf);
        Assert.Equal(3, PrefInfo.GetTotalStarForLevel(2));
    }

    [Fact]
    public void Mode3_StarBoxHeldInItsZonePopsAndCountsLater()
    {
        // The pop comes after more than 1 s and by 1.3 s, and the result panel only appears by 1.3
        // + 1.7 = 3 s.
        Assert.DoesNotContain("starBoxPop", Play("send LevelButton(Clone)#3 Select; send StarBox OnTriggerEnter2D DeliverZone; wait 1"));
        Assert.Contains("sound: starBoxPop", Play("wait 0.3"));
        Assert.False(Find("ResultPanel").activeSelf);

        Play("wait 1.7");
        Assert.True(Find("ResultPanel").activeSelf);
        Assert.Equal(3, PrefInfo.GetTotalStarForLevel(3));
    }

    [Fact]
    public void ResultPanel_PopsTheMedalsThenGoesToTheNextLevel()
    {
        string printed = Play("send LevelButton(Clone)#1 Select; send Star OnTriggerEnter2D Block; wait 1; show");
        // The three medal sounds must be printed in order.
        Assert.True(printed.IndexOf("sound: star1") < printed.IndexOf("sound: star2"));
        Assert.True(printed.IndexOf("sound: star2") < printed.IndexOf("sound: star3"));
        string congrat = printed.Split('\n').First(line => line.StartsWith("Congrat: ")).Substring(9);
        // With three medals, the congrat line must be one of the five texts in row 2 of
        // Controller.congratTexts, upper-cased.
        Assert.Contains(congrat, Enumerable.Range(0, 5).Select(i => Controller.congratTexts[2, i].ToUpper()));
        // The ad button for extra medals stays hidden when all three are already earned.
        Assert.False(Find("WatchAdButton").activeSelf);

        Play("send ResultPanel NextLevel; wait 0.5");
        Assert.False(Find("ResultPanel").activeSelf);
        Assert.True(Find("Level2").activeInHierarchy);
        Assert.True(BackButton.Instance.canPress);
    }

    [Fact]
    public void Hint_SpendsOneThenDrawsTheLineFromAToB()
    {
        // A hint also prints the retry event. The count drops from 3 to 2, and Max2D.segments
        // holds the hint line drawn this frame, starting at x = −2 (checked to two decimals).
        string printed = Play("send LevelButton(Clone)#1 Select; send GameUI Hint; wait 0.5; show");
        Assert.Contains("analytics: event RETRY_LEVEL_1", printed);
        Assert.Contains("Hints: 2", printed);
        Assert.True(Find("Hint").activeInHierarchy);
        Assert.NotEmpty(Max2D.segments);
        Assert.Equal(-2, Max2D.segments[0][0].x, 2);
        Play("press");
        Assert.False(Find("Pointer").activeSelf);

        // A second hint on the same level costs nothing, so the count stays 2.
        Play("send GameUI Hint; wait 0.5");
        Assert.Equal(2, PrefInfo.GetTotalHint());
        Assert.True(Find("Hint").activeInHierarchy);

        PrefInfo.SetTotalHint(0);
        // With no hints left, the next level shows a rewarded video instead and still shows the
        // hint, and the count stays 0.
        printed = Play("send Game NextLevel; send GameUI Hint; wait 0.5");
        Assert.Contains("ads: show rewardedVideo", printed);
        Assert.True(Find("Level2").activeInHierarchy);
        Assert.True(Find("Hint").activeInHierarchy);
        Assert.Equal(0, PrefInfo.GetTotalHint());
    }

    [Fact]
    public void SkipPanel_SpendsASkipOrShowsAnAdOrBuysMore()
    {
        // Using a skip moves on to level 2 and lowers the count from 3 to 2.
        Play("send LevelButton(Clone)#1 Select; send SkipPanel Active; send SkipPanel UseSkip; wait 0.5");
        Assert.True(Find("Level2").activeInHierarchy);
        Assert.Equal(2, PrefInfo.GetTotalSkip());
        Assert.False(Find("SkipPanel").activeSelf);

        PrefInfo.SetTotalSkip(0);
        string printed = Play("send SkipPanel Active; send SkipPanel UseSkip; wait 0.5");
        Assert.Contains("ads: show rewardedVideo", printed);
        Assert.True(Find("Level3").activeInHierarchy);

        // With no store controller set, the purchase is answered as declined and no skips are
        // added.
        printed = Play("send SkipPanel Active; send SkipPanel GetMoreSkip");
        Assert.Contains("store: purchase item_buy_skips", printed);
        Assert.Contains("PaymentDeclined", printed);
        Assert.Equal(0, PrefInfo.GetTotalSkip());
    }

    [Fact]
    public void Settings_SwitchSoundRemoveAdsStoreAndClose()
    {
        // Turning sound off stops the theme and saves SoundOn as 0. After that, selecting a level
        // prints no sound line at all.
        string printed = Play("send Settings Active; send Settings Sound");
        Assert.Contains("sound: stop theme", printed);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn", 1));
        Assert.DoesNotContain("sound:", Play("send LevelButton(Clone)#1 Select"));
        Play("send Settings Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn", 1));

        // A declined remove-ads purchase leaves RemoveAds at 0 but still closes the panel.
        printed = Play("send Settings RemoveAd; wait 0.5");
        Assert.Contains("store: purchase remove_ads", printed);
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds", 0));
        Assert.False(Find("Settings").activeSelf);

        printed = Play("send Settings Active; send Settings Restore; send Settings Active; send Settings OpenStore");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", printed);
        Assert.Contains("url: " + Controller.storeLink, printed);

        Play("send Settings Active; send Settings Privacy; wait 0.5");
        Assert.False(Find("Settings").activeSelf);
    }

    /// <summary>
    /// A store that pays at once: InitiatePurchase passes the product straight to
    /// Purchaser.ProcessPurchase, and GetExtension returns the default of T.
    /// </summary>
    class PaidStore : IStoreController, IExtensionProvider
    {
        public ProductCollection products { get; } = new ProductCollection(new[] {
            new Product(Purchaser.PRODUCT_15_HINT, ProductType.Consumable),
            new Product(Purchaser.PRODUCT_10_SKIP, ProductType.Consumable),
            new Product(Purchaser.PRODUCT_REMOVE_ADS, ProductType.NonConsumable) });

        public void InitiatePurchase(Product product) => Purchaser.Instance.ProcessPurchase(new PurchaseEventArgs(product));

        public T GetExtension<T>() => default(T);
    }

    [Fact]
    public void Store_PurchasesAnswerUnpaidAndAPaidOneGrantsItsProduct()
    {
        // Before OnInitialized the purchaser has no controller, so buying is declined and the
        // starting 3 hints stay.
        Assert.Contains("PaymentDeclined", Play("send Purchaser BuyHints"));
        Assert.Equal(3, PrefInfo.GetTotalHint());

        Purchaser.Instance.OnInitialized(new PaidStore(), new PaidStore());
        string printed = Play("send Purchaser BuyHints; send GameUI GetMoreSkip; send Settings RemoveAd");
        // Each paid product adds 10 to the starting count of 3, giving 13 hints and 13 skips. The
        // remove-ads product sets RemoveAds to 1.
        Assert.Equal(13, PrefInfo.GetTotalHint());
        Assert.Equal(13, PrefInfo.GetTotalSkip());
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds", 0));
        Assert.Contains("analytics: event REMOVE_AD_SUCCESS", printed);
    }

    [Fact]
    public void Analytics_ChecksDependenciesThenLogsTheEvents()
    {
        // Polls up to 100 × 20 ms = 2 s for the analytics setup to finish printing before checking
        // the order of its lines.
        for (int i = 0; i < 100 && !Printed.Contains("analytics: user id"); i++)
            Thread.Sleep(20);
        Assert.True(Printed.IndexOf("analytics: dependency check") < Printed.IndexOf("analytics: collection enabled True"));

        // One command string produces all four event names for level 1: start, retry, hint and
        // skip.
        string printed = Play("send LevelButton(Clone)#1 Select; send Game Retry; send GameUI Hint; wait 0.5; send SkipPanel Active; send SkipPanel UseSkip");
        Assert.Contains("analytics: event GAME_LEVEL_1", printed);
        Assert.Contains("analytics: event RETRY_LEVEL_1", printed);
        Assert.Contains("analytics: event HINT_LEVEL_1", printed);
        Assert.Contains("analytics: event SKIP_LEVEL_1", printed);
    }

    [Fact]
    public void Effects_StarBoxPopSpawnsExplosionStarPopAndFireworkInItsColour()
    {
        // The effects are expected in the colour of the first theme material.
        Color color = Controller.Instance.themeMaterials[0].color;
        Play("send LevelButton(Clone)#3 Select; send StarBox OnTriggerEnter2D DeliverZone; wait 1.3");
        // By 1.3 s the explosion is playing and the star pop-up already has the theme colour. By a
        // further 0.5 s the pop-up is hidden and the firework plays in the same colour.
        Assert.False(Find("Explode(Clone)").GetComponent<ParticleSystem>().isStopped);
        Assert.Equal(color, Find("StarPopUp(Clone)").GetComponentInChildren<SpriteRenderer>().color);

        Play("wait 0.5");
        Assert.False(Find("StarPopUp(Clone)").activeSelf);
        Assert.Equal(color, Find("Firework(Clone)").GetComponent<ParticleSystem>().startColor);
        Assert.False(Find("Firework(Clone)").GetComponent<ParticleSystem>().isStopped);
    }

    [Fact]
    public void BackKey_ClosesThePopupButNotTheResultPanel()
    {
        Play("send Settings Active; back; wait 0.5");
        Assert.False(Find("Settings").activeSelf);

        // The back key does not close the result panel.
        Play("send LevelButton(Clone)#1 Select; send Star OnTriggerEnter2D Block; back; wait 0.5");
        Assert.True(Find("ResultPanel").activeSelf);
    }

    [Fact]
    public void Title_HiddenAtStartThenShownWithTheSliceSound()
    {
        Assert.False(Find("Title").activeSelf);
        string printed = Play("wait 1");
        Assert.Contains("sound: slice", printed);
        Assert.True(Find("Title").activeSelf);
    }

    [Fact]
    public void Magnet_StopsAndHoldsWhatTouchesIt()
    {
        Play("send LevelButton(Clone)#1 Select");
        Rigidbody2D block = Find("Block").GetComponent<Rigidbody2D>();
        // A speed of √(1² + 3²) ≈ 3.16 must drop to 0 on contact, and the body becomes kinematic.
        block.velocity = new Vector2(1, -3);
        Play("send Magnet OnTriggerEnter2D Block");
        Assert.Equal(0, block.velocity.magnitude);
        Assert.True(block.isKinematic);
    }

    [Fact]
    public void Interstitial_ShownEveryFewLevelStartsUnlessAdsRemoved()
    {
        // Selecting a level and then retrying it four times makes five level starts, which show
        // exactly one interstitial.
        Assert.Equal(1, Count(Play("send LevelButton(Clone)#1 Select; send Game Retry; send Game Retry; send Game Retry; send Game Retry"), "ads: show video"));

        PlayerPrefs.SetInt("RemoveAds", 1);
        // With RemoveAds set, the next retry must show no interstitial even with countTilAd set to
        // 1.
        GameController.Instance.countTilAd = 1;
        Assert.DoesNotContain("ads: show video", Play("send Game Retry"));
    }
}
