using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game scene that the host builds, as a player would: frames, touches, keys, buttons
public class JobTests
{
    /// <summary>
    /// After 1.9 seconds a ball has been thrown and a touch at 1000 hits it. The 10.5 seconds that
    /// follow let it land and come to rest, so BallController scores it once.
    /// </summary>
    const string HitAndLand = "wait 1.9; touch 1000; wait 10.5";
    /// <summary>
    /// Another 14 seconds after the landing brings up the game-over upgrade popup.
    /// </summary>
    const string GameOverAfterHit = HitAndLand + "; wait 14";
    /// <summary>
    /// Without a touch, 11 seconds give three misses, which ends the game, as the misses test
    /// checks at 3.5 and 10.5 seconds.
    /// </summary>
    const string GameOverAfterMisses = "wait 11";

    readonly StringWriter printed = new StringWriter();

    GameController game => GameController.instance;
    /// <summary>
    /// The bat's swing object, which Fire switches on for 0.3 seconds.
    /// </summary>
    GameObject swing => CollisionDetector.instance.transform.GetChild(0).gameObject;
    int coins => PlayerPrefs.GetInt("BBTotalCoins");
    /// <summary>
    /// Integer division of the saved best by 40: a best of 9000 gives 225 coins, and a best under
    /// 40 gives 0.
    /// </summary>
    int earned => PlayerPrefs.GetInt("BBHighScore") / 40;

    /// <summary>
    /// Resets process-wide state before each test: console capture, all saved prefs, time scale and
    /// sign-in. Host.Start then builds the scene from that clean state.
    /// </summary>
    public JobTests()
    {
        Console.SetOut(printed);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Social.localUser.authenticated = false;
        Host.Start();
    }

    /// <summary>
    /// Splits on ';' and runs each piece in order, with any leading space left on it.
    /// </summary>
    static void Play(string commands)
    {
        foreach (string command in commands.Split(';'))
            Host.Run(command);
    }

    [Fact]
    public void StartingAGameSavesDefaultsAndFillsTheHud()
    {
        Play("wait 0.1");
        Assert.Equal("Best: 0m", game.bestDistance.text);
        Assert.Equal("Current: 0m", game.distance.text);
        Assert.Equal("100", game.upgradeText.text);
        Assert.Equal("Increases bat strength by 20%", game.upgradeHintText.text);
        Assert.Equal("Selected", game.batPriceText[0].text);
        Assert.Equal("Selected", game.ballPriceText[0].text);
        Assert.Equal("bat0", game.playerBat.sprite.name);
        // A new game saves a bat bounciness of 2, which the upgrade test raises to 2.3.
        Assert.Equal(2f, PlayerPrefs.GetFloat("BBBatBounciness"));
        Assert.False(game.bestScoreObj.activeSelf);
    }

    [Fact]
    public void TheBallIsThrownAndATouchSwingsTheBatToHitIt()
    {
        Play("wait 1.9");
        Assert.NotNull(BallController.instance);
        Play("touch 1000");
        Assert.True(swing.activeSelf);
        // The swing's collision with the ball sets the static flag that BallController reads when
        // the ball stops.
        Assert.True(CollisionDetector.ballCollided);
    }

    /// <summary>
    /// The swing lasts 0.3 seconds. In the last case the first swing is already off 0.5 seconds
    /// after the hit, so an active swing could only come from a second touch.
    /// </summary>
    [Theory]
    [InlineData("touch 1800")]
    [InlineData("click ShowStorePopup; touch 1000")]
    [InlineData("click Pause; touch 1000")]
    [InlineData("touch 1000; wait 0.5; touch 1000")]
    public void NoSwingInTheTopQuarterWithAPopupWhenPausedOrOnceHit(string commands)
    {
        Play("wait 1.9; " + commands);
        Assert.False(swing.activeSelf);
    }

    [Fact]
    public void TheHitBallIsFollowedAndLongHitsMoveTheBackgrounds()
    {
        // Saves a stronger bat and restarts the scene so the hit reads this value and carries
        // further.
        PlayerPrefs.SetFloat("BBBatBounciness", 4);
        Host.Start();
        Play("wait 1.9; touch 1000; wait 3; click Pause; wait 0.1");
        // The distance label is the camera's x times 5, floored: a camera at x 12.3 shows 61m.
        Assert.Equal("Current: " + Mathf.FloorToInt(Camera.main.transform.position.x * 5) + "m", game.distance.text);
        Assert.Equal(BallController.instance.transform.position.x, Camera.main.transform.position.x, 0.5f);
        // Escape resumes play. The background checks compare its x against fixed scene positions
        // after 15 seconds and again 8 seconds later.
        Play("key Escape; wait 15");
        Assert.True(game.background1.transform.position.x > 1614.25f);
        Play("wait 8");
        Assert.Equal(754.75f, game.background1.transform.position.x);
    }

    [Fact]
    public void ANewBestIsSavedShownPostedAndThenANewBallIsThrown()
    {
        // The first showLeaderBoard click only signs in, so the new best can be posted and found
        // by LoadScores below.
        Play("click showLeaderBoard; " + HitAndLand);
        int best = PlayerPrefs.GetInt("BBHighScore");
        Assert.Equal("Current: " + best + "m", game.distance.text);
        Assert.Equal("Best\nDistance\n" + best + "m", game.bestScorePopupText.text);
        Assert.True(game.bestScoreObj.activeSelf);
        Assert.Equal(BallController.instance.transform.position.x, PlayerPrefs.GetFloat("PlayerX"));
        Assert.Contains("Sound: cheer", printed.ToString());
        Social.LoadScores("YOUR_LEADERBOARD_ID", scores => Assert.Contains(scores, s => s.value == best));
        BallController hitBall = BallController.instance;
        Play("wait 3.6");
        // Uses == rather than Assert.Null, so UnityEngine.Object equality decides whether the ball
        // is gone.
        Assert.True(BallController.instance == null);
        Assert.True(Fading.instance.GetComponent<Animator>().enabled);
        Assert.Equal("Current: 0m", game.distance.text);
        Play("wait 1");
        Assert.NotSame(hitBall, BallController.instance);
    }

    [Fact]
    public void AShorterHitShowsTheCurrentDistanceAndKeepsTheBest()
    {
        // A saved best of 9000 is beyond what this hit reaches, so the current-distance popup
        // shows and no cheer plays.
        PlayerPrefs.SetInt("BBHighScore", 9000);
        Play(HitAndLand);
        Assert.Equal(9000, PlayerPrefs.GetInt("BBHighScore"));
        Assert.True(game.currentScoreObj.activeSelf);
        Assert.StartsWith("Current\nDistance\n", game.currentScorePopupText.text);
        Assert.DoesNotContain("cheer", printed.ToString());
    }

    [Fact]
    public void MissesFillTheLifeBarAndTheThirdEndsTheGame()
    {
        // A missed ball rests without ballCollided set; each miss adds one to missCount, and a new
        // ball is thrown only while it is below 3.
        Play("wait 3.5");
        Assert.Equal("1/3", game.lifeCount.text);
        Assert.InRange(game.lifeFill.fillAmount, 0.333f, 0.4f);
        Assert.False(game.isGameOver);
        Play("wait 7");
        Assert.Equal("3/3", game.lifeCount.text);
        Assert.Equal(1f, game.lifeFill.fillAmount);
        Assert.True(game.isGameOver);
    }

    [Fact]
    public void GameOverShowsTheEarnedCoinsAndLoadsTheLeaderboard()
    {
        // The upgrade popup shows the preset 10 coins unchanged, because earned coins are added
        // only by collecting or doubling.
        PlayerPrefs.SetInt("BBTotalCoins", 10);
        Play("click showLeaderBoard; " + GameOverAfterHit);
        Assert.True(game.upgradePopup.activeSelf);
        Assert.Equal(earned.ToString(), game.earnedNowCoins.text);
        Assert.Equal("10", game.upgradeTotalCoins.text);
        Assert.Contains("Leaderboard score: " + PlayerPrefs.GetInt("BBHighScore"), printed.ToString());
    }

    [Fact]
    public void CollectingAddsTheEarnedCoinsOnce()
    {
        Play(GameOverAfterHit + "; click CollectCoinsForBatUpgrade; wait 2");
        Assert.Equal(earned, coins);
        Assert.Equal(earned.ToString(), game.upgradeTotalCoins.text);
        Assert.Equal("0", game.earnedNowCoins.text);
        Play("click CollectCoinsForBatUpgrade");
        Assert.Equal(earned, coins);
        Assert.Contains("makeToast(Already you collected all the coins, 1)", printed.ToString());
    }

    [Fact]
    public void DoublingShowsAVideoThenAddsTwiceTheEarnedCoins()
    {
        Play(GameOverAfterHit + "; click DoubleTheCoinsForBatUpgrade");
        Assert.Contains("Ad shown: rewarded video", printed.ToString());
        Assert.Equal(2 * earned, coins);
        Play("click DoubleTheCoinsForBatUpgrade");
        Assert.Equal(2 * earned, coins);
        Assert.Contains("makeToast(Sorry! you have already doubled your coins, 1)", printed.ToString());
    }

    [Fact]
    public void DoublingAfterCollectingAddsTheEarnedCoinsOnceMore()
    {
        // Collecting adds the earned coins, and doubling afterwards adds the same amount again,
        // for twice in all.
        Play(GameOverAfterHit + "; click CollectCoinsForBatUpgrade; click DoubleTheCoinsForBatUpgrade");
        Assert.Equal(2 * earned, coins);
    }

    [Fact]
    public void CollectOrDoubleWithNothingEarnedOrNoVideoToasts()
    {
        // With only misses the best stays 0, so earned is 0 and both buttons refuse.
        Play(GameOverAfterMisses + "; click CollectCoinsForBatUpgrade; click DoubleTheCoinsForBatUpgrade");
        Assert.Contains("Sorry! you have not earned enough coins to collect", printed.ToString());
        Assert.Contains("Sorry! you have not earned enough coins to double it", printed.ToString());
        // Next shows the rewarded video, and AdUnit.Show clears its loaded flag. Reopening the
        // popup and doubling then finds no video, and coins stay at one collection.
        Play("click Restart; " + GameOverAfterHit + "; click CollectCoinsForBatUpgrade; click BatUpgradeNextButton; click ShowBatUpgradePopup; click DoubleTheCoinsForBatUpgrade");
        Assert.Contains("Sorry! video is not ready to be shown", printed.ToString());
        Assert.Equal(earned, coins);
    }

    [Theory]
    [InlineData(0, "Ad shown: rewarded video")]
    [InlineData(1, "Ad shown: interstitial")]
    public void NextCollectsAndShowsTheGameOverPanelAndAnAd(int noAds, string ad)
    {
        // A saved 0 shows the rewarded video after Next, and 1 shows the interstitial.
        PlayerPrefs.SetInt("BBNoAds", noAds);
        Play(GameOverAfterHit + "; click BatUpgradeNextButton");
        Assert.False(game.upgradePopup.activeSelf);
        Assert.True(game.gameOverPanel.activeSelf);
        Assert.Equal("Best Distance: \n " + PlayerPrefs.GetInt("BBHighScore") + " m", game.highScore.text);
        Assert.Equal(earned, coins);
        Assert.Contains(ad, printed.ToString());
    }

    [Fact]
    public void UpgradingTheBatPaysItsPriceAndWithoutCoinsOpensTheStore()
    {
        // Prices traced: 500 - 100 = 400, then 400 - 400 = 0, and the next price is 800. With 0
        // coins the third click opens the store after a second instead.
        PlayerPrefs.SetInt("BBTotalCoins", 500);
        Play("click UpgradeBat");
        Assert.Equal(400, coins);
        Assert.Equal("400", game.upgradeText.text);
        Assert.Equal("Increases bat strength by 40%", game.upgradeHintText.text);
        Assert.Equal(2.3f, game.batBounceMaterial.bounciness, 0.001f);
        Play("click UpgradeBat");
        Assert.Equal(0, coins);
        Assert.Equal("800", game.upgradeText.text);
        Play("click UpgradeBat; wait 1");
        Assert.True(game.storePopup.activeSelf);
        Assert.Equal(0, coins);
    }

    [Fact]
    public void TheShopSellsABatThatShowsAtTheNextStart()
    {
        PlayerPrefs.SetInt("BBTotalCoins", 500);
        // Bat 2 costs 400 here: 500 - 400 leaves 100. The earlier bat drops from Selected to
        // Owned.
        Play("click ShowShopPopup; wait 1; click UpgradeBatTexture 2; wait 1.5");
        Assert.True(game.shopPopup.activeSelf);
        Assert.Equal(100, coins);
        Assert.Equal("100", game.shopTotalCoins.text);
        Assert.Equal("Selected", game.batPriceText[2].text);
        Assert.Equal("Owned", game.batPriceText[0].text);
        Play("click Restart");
        Assert.Equal("bat2", game.playerBat.sprite.name);
    }

    [Fact]
    public void TheShopSelectsAnOwnedBallFreeAndWithoutCoinsOpensTheStore()
    {
        PlayerPrefs.SetInt("BBTotalCoins", 50);
        Play("click UpgradeBallTexture 1");
        Assert.True(game.storePopup.activeSelf);
        // The failed purchase leaves ball1 unowned. Setting the pref to 1 marks it owned, so
        // selecting it costs nothing.
        Assert.Equal(0, PlayerPrefs.GetInt("ball1"));
        PlayerPrefs.SetInt("ball1", 1);
        Play("click UpgradeBallTexture 1");
        Assert.Equal(50, coins);
        Assert.Equal("Selected", game.ballPriceText[1].text);
        Assert.Equal("Owned", game.ballPriceText[0].text);
    }

    [Fact]
    public void TheCoinsStoreShowsTheTotalAndEachPackPrice()
    {
        PlayerPrefs.SetInt("BBTotalCoins", 70);
        Play("click ShowStorePopup");
        Assert.True(game.storePopup.activeSelf);
        Assert.Equal("70", game.storeTotalCoins.text);
        // The prices come from AppStore.catalog, which the host fills, in product-id order.
        Assert.Equal(new[] { "$0.99", "$2.99", "$5.99" }, InApp_NoAds.instance.priceTexts.Select(t => t.text));
    }

    [Fact]
    public void PauseStopsTheGameAndEscapeResumes()
    {
        // While paused the ball does not move over a second; after Escape it moves within 0.1
        // seconds.
        Play("wait 1.5; click Pause; wait 1");
        Vector3 ball = BallController.instance.transform.position;
        Assert.True(game.pausePanel.activeSelf);
        Play("wait 1");
        Assert.Equal(ball, BallController.instance.transform.position);
        Play("key Escape; wait 0.1");
        Assert.False(game.pausePanel.activeSelf);
        Assert.NotEqual(ball, BallController.instance.transform.position);
    }

    [Fact]
    public void EscapeClosesPauseThenStoreThenShopThenRateUs()
    {
        // Opens four panels, pause last. Each Escape closes one in the order of the panels array,
        // leaving 3, 2, 1 and then 0 open.
        Play("click OnClickShowFunction rateUsPanel; click ShowShopPopup; wait 1; click ShowStorePopup; click Pause");
        GameObject[] panels = { game.pausePanel, game.storePopup, game.shopPopup, game.rateUsPanel };
        for (int i = 0; i < panels.Length; i++)
        {
            Play("key Escape");
            Assert.Equal(panels.Length - i - 1, panels.Count(p => p.activeSelf));
            Assert.False(panels[i].activeSelf);
        }
    }

    [Fact]
    public void RestartKeepsProgressAndHomeLoadsTheStartScene()
    {
        // Next collects best / 40 coins before Restart. Restart keeps the best and its marker at
        // the saved PlayerX, resets lives, and has the rewarded video loaded again.
        Play(HitAndLand + "; wait 14; click BatUpgradeNextButton; click Restart; wait 0.1");
        int best = PlayerPrefs.GetInt("BBHighScore");
        Assert.Equal("Best: " + best + "m", game.bestDistance.text);
        Assert.True(game.bestScoreObj.activeSelf);
        Assert.Equal(PlayerPrefs.GetFloat("PlayerX"), game.bestScoreObj.transform.position.x);
        Assert.Equal("0/3", game.lifeCount.text);
        Assert.True(RewardVideoAds.instance.isAdLoaded());
        Play("click Home");
        // Home loads build index 0, and the scene's GameController is gone.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(GameController.instance == null);
        Assert.Equal(best / 40, coins);
    }

    [Fact]
    public void TheLeaderboardSignsInThenShows()
    {
        Play("click showLeaderBoard");
        Assert.True(Social.localUser.authenticated);
        Assert.DoesNotContain("Leaderboards:", printed.ToString());
        Play("click showLeaderBoard");
        Assert.Contains("Leaderboards:", printed.ToString());
    }

    [Fact]
    public void ToastsShowAsAndroidToastAndOnThePanel()
    {
        Play("wait 0.1; click makeToast Well played 1; click ShowToast Rate us!");
        Assert.Contains("com.nevzatarman.unityextras.UnityExtras.makeToast(Well played, 1)", printed.ToString());
        // The panel shows the message in its first child's Text.
        Assert.Equal("Rate us!", game.toastMsgPanelAnim.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void APanelOpensAndClosesByItsButtons()
    {
        Play("click OnClickShowFunction rateUsPanel");
        Assert.True(game.rateUsPanel.activeSelf);
        Play("click OnClickHideFunction rateUsPanel");
        Assert.False(game.rateUsPanel.activeSelf);
    }
}
