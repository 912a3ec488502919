/*
 * Exercises the menu scene and its companions: the daily reward ladder and cash display, rewarded
 * video payouts, choosing and starting levels, level locks and button unlocking, the gun shop, the
 * promo icon, the intro sequence, the spinning menu camera and the Vungle ad manager. Progress
 * lives in PlayerPrefs, which tests seed before loading a scene and read back afterwards, with
 * time advanced through Engine.Step or Program.Run. LastReward seeds the reward keys, storing the
 * last payout time as DateTime binary text.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// daysAgo is taken off the current time and saved as ToBinary text; oneTimeTime 1 marks the
    /// first run as already recorded.
    /// </summary>
    static void LastReward(int count, double daysAgo)
    {
        PlayerPrefs.SetInt("oneTimeTime", 1);
        PlayerPrefs.SetInt("totalRewardGet", count);
        PlayerPrefs.SetString("sysString", DateTime.Now.AddDays(-daysAgo).ToBinary().ToString());
    }

    [Fact]
    public void TheMenuShowsCashAndLevelsAndPaysTheDailyReward()
    {
        PlayerPrefs.SetInt("TotalCash", 100);
        PlayerPrefs.SetInt("unlockedlevel", 3);
        // Two rewards taken, the last 5.1 days ago: the third is paid, taking cash from 100 to 550
        // and the count to 3.
        LastReward(2, 5.1);
        Load("Menu");
        Engine.Step(0.05f);
        TimeRewardTest reward = TimeRewardTest.instance;
        Assert.Equal(3, PlayerPrefs.GetInt("totalRewardGet"));
        Assert.Equal("550", reward.totalCashTestMain.text);
        Assert.Equal("550", reward.totalCashLevelSelection.text);
        Assert.Equal("3 / 10", reward.totalLevelTextMain.text);
        Assert.True(GuiManager.instance.rewardPanel.activeSelf);
        // The stored payout time is refreshed to within the last minute.
        Assert.True(DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("sysString"))) > DateTime.Now.AddMinutes(-1));
        // The shown reward icon moves from index 2 to index 3.
        Assert.False(reward.rewardIcon[2].activeSelf);
        Assert.True(reward.rewardIcon[3].activeSelf);
    }

    [Fact]
    public void TheRewardLadderStoresTheFirstRunAndPaysOneStepAtItsDays()
    {
        // A first visit records oneTimeTime and pays nothing.
        Load("Menu");
        Engine.Step(0.05f);
        Assert.Equal(1, PlayerPrefs.GetInt("oneTimeTime"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));

        // Rows give rewards taken, days since and cash expected: 0.9 days is too soon, 30 days
        // pays 600 at step 0, 18 days pays 200 at step 7, and at step 8 even 400 days pays
        // nothing. The count and the panel change only when cash is paid.
        foreach (var (count, days, cash) in new[] { (0, 0.9, 0), (0, 30.0, 600), (7, 18.0, 200), (8, 400.0, 0) })
        {
            Program.Setup();
            LastReward(count, days);
            Load("Menu");
            Engine.Step(0.05f);
            Assert.Equal(cash, PlayerPrefs.GetInt("TotalCash"));
            Assert.Equal(cash > 0 ? count + 1 : count, PlayerPrefs.GetInt("totalRewardGet"));
            Assert.Equal(cash > 0, GuiManager.instance.rewardPanel.activeSelf);
        }
    }

    [Fact]
    public void ARewardedVideoPaysTwentyOnlyWhenFinished()
    {
        Load("Menu");
        Engine.Step(0.05f);
        // With no outcome set beforehand the video pays 20, and the menu text follows the new
        // total.
        TimeRewardTest.instance.ShowRewardedVideo();
        Assert.Equal(20, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("20", TimeRewardTest.instance.totalCashTestMain.text);
        // Skipped and failed outcomes leave the cash at 20.
        foreach (ShowResult outcome in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.outcome = outcome;
            TimeRewardTest.instance.ShowRewardedVideo();
            Assert.Equal(20, PlayerPrefs.GetInt("TotalCash"));
        }
    }

    [Fact]
    public void ChoosingALevelSavesItAndPlayStartsIt()
    {
        Load("Menu");
        // Output captures what LoadLevel writes to the console, so the analytics and interstitial
        // messages can be checked.
        string log = Output(() => LevelManager.instance.LoadLevel(2));
        Assert.True(SoundManager.instance.ButtonAudioSource.isPlaying);
        Assert.Contains("Analytics: loadlevel", log);
        Assert.Contains("AdMob: interstitial requested", log);
        Assert.True(GuiManager.instance.uiPanels[12].activeSelf);
        Assert.False(GuiManager.instance.uiPanels[0].activeSelf);
        Assert.True(GuiManager.instance.descriptionPanels[1].activeSelf);
        Assert.False(GuiManager.instance.descriptionPanels[0].activeSelf);
        // Choosing level 2 stores LevelId as 1, one lower.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelId"));

        // StartLevel loads scene 01; after two frames the player stands on spawn point 1 and
        // timePass reads 119.
        LevelManager.instance.StartLevel();
        Engine.Step(0.05f);
        Engine.Step(1f);
        Assert.Equal("01", SceneManager.GetActiveScene().name);
        GameManager game = GameManager.instance;
        Assert.Equal(game.playerSpawnPoint[1].transform.position, game.player.transform.position);
        Assert.Equal(119f, game.timePass, 3);
    }

    [Fact]
    public void UnlockedLevelsHideTheirLocks()
    {
        PlayerPrefs.SetInt("unlockedlevel", 3);
        // With 3 levels unlocked, the first three locks hide and the fourth stays.
        var locks = Add<LevelLocks>();
        locks.levelLock = new[] { Obj(), Obj(), Obj(), Obj() };
        Engine.Step(0.05f);
        Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(locks.levelLock, l => l.activeSelf));
    }

    [Fact]
    public void StartLevelPicksTheSpecialScenesByLevelId()
    {
        // Level ids 15 and 71 start their own scenes instead of 01.
        foreach (var (levelId, scene) in new[] { (15, "GamePlay"), (71, "GamePlay 1") })
        {
            Program.Setup();
            Load("Menu");
            PlayerPrefs.SetInt("LevelId", levelId);
            LevelManager.instance.StartLevel();
            Engine.Step(0.05f);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void LevelButtonsOpenUpToTheUnlockedLevelAndTheNewestLevelUnlocksTheNext()
    {
        PlayerPrefs.SetInt("unlockedlevel", 2);
        Load("Menu");
        Engine.Step(0.05f);
        // unlockedlevel 2 makes buttons up to index 2 interactable and keeps index 3 shut.
        Assert.True(LevelManager.instance.levelButtons[2].interactable);
        Assert.False(LevelManager.instance.levelButtons[3].interactable);

        Program.Setup();
        LoadQuietLevel();
        LevelManager levels = KillTally(5);
        levels.levelButtons = new[] { Add<UnityEngine.UI.Button>(), Add<UnityEngine.UI.Button>() };
        Engine.Step(0.05f);
        Assert.False(levels.levelButtons[1].interactable);
        // Completing twice unlocks just one level: unlockedlevel becomes 1 and button 1 opens.
        GuiManager.instance.OnLevelComplete();
        GuiManager.instance.OnLevelComplete();
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedlevel"));
        Assert.True(levels.levelButtons[1].interactable);
    }

    [Fact]
    public void TheGunShopSellsTheNextGunForCashAndStartsWithTheShownGun()
    {
        PlayerPrefs.SetInt("TotalCash", 600);
        Load("Menu");
        GunSelectionTest shop = GunSelectionTest.instance;
        // Stepping forward shows gun 1, locked and priced at 500.
        shop.forward();
        Assert.True(shop.guns[1].activeSelf);
        Assert.False(shop.guns[0].activeSelf);
        Assert.True(shop.sniperBar[1].activeSelf);
        Assert.True(shop.gunLock.activeSelf);
        Assert.Equal("500", shop.gunPriceText.text);

        // Buying takes 500 from 600, records one unlocked gun, drops the lock and shows the next
        // button.
        shop.buy();
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("totalgunUnlock"));
        Assert.False(shop.gunLock.activeSelf);
        Assert.True(shop.nextBtn.activeSelf);

        // start saves the shown gun as gunNo and opens panel 12 with camera 0; mainMenuGun then
        // returns to panel 0.
        shop.start();
        Assert.Equal(1, PlayerPrefs.GetInt("gunNo"));
        Assert.True(GuiManager.instance.uiPanels[12].activeSelf);
        Assert.True(GuiManager.instance.cameras[0].activeSelf);
        Assert.False(GuiManager.instance.cameras[1].activeSelf);
        shop.mainMenuGun();
        Assert.True(GuiManager.instance.uiPanels[0].activeSelf);
        Assert.False(GuiManager.instance.uiPanels[12].activeSelf);
    }

    [Fact]
    public void TheGunShopWrapsAroundAndRefusesOutOfOrderOrUnpaidBuys()
    {
        PlayerPrefs.SetInt("TotalCash", 400);
        Load("Menu");
        GunSelectionTest shop = GunSelectionTest.instance;
        // Stepping back from gun 0 wraps to gun 2, which cannot be bought ahead of gun 1: the cash
        // stays and no shortage message appears.
        shop.backword();
        Assert.Equal(2, shop.gunNo);
        shop.buy();
        Assert.Equal(400, PlayerPrefs.GetInt("TotalCash"));
        Assert.False(shop.notenoughMoney.activeSelf);
        // Stepping forward from 2 wraps to 0, the gun already owned, which shows no buy button.
        shop.forward();
        Assert.Equal(0, shop.gunNo);
        Assert.False(shop.buyBtn.activeSelf);

        // Gun 1 costs 500 against 400 in cash, so the shortage message shows, nothing unlocks, and
        // the message is gone within 2.1 s.
        shop.forward();
        shop.buy();
        Assert.True(shop.notenoughMoney.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("totalgunUnlock"));
        Program.Run(2.1f);
        Assert.False(shop.notenoughMoney.activeSelf);
    }

    [Fact]
    public void ThePromoIconIsSetAgainEveryEightSeconds()
    {
        var animator = Add<Animator>();
        animator.gameObject.AddComponent<PromoIcon>();
        // The first frame sets the flag; cleared by hand, it stays clear at 7.5 s and is set again
        // by 8.5 s.
        Engine.Step(0.05f);
        Assert.True(animator.GetBool("PromoIcon"));
        animator.SetBool("PromoIcon", false);
        Program.Run(7.5f);
        Assert.False(animator.GetBool("PromoIcon"));
        Program.Run(1f);
        Assert.True(animator.GetBool("PromoIcon"));
    }

    [Fact]
    public void TheIntroPlaysItsStepsThenMarksTheFirstPlayAndLoadsTheMenu()
    {
        GameObject holder = Obj("Intro");
        holder.SetActive(false);
        var intro = holder.AddComponent<IntroAnimManager>();
        // Each public field declared on IntroAnimManager gets a fresh object named after it while
        // the holder is inactive.
        foreach (var field in typeof(IntroAnimManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) field.SetValue(intro, Obj(field.Name));
        // gamestart is set to 5 so the intro's reset of it to 0 can be seen.
        PlayerPrefs.SetInt("gamestart", 5);
        holder.SetActive(true);
        // musicAd is off straight after activation.
        Assert.False(intro.musicAd.activeSelf);
        Engine.Step(0.05f);
        // image1 is still off after the first frame.
        Assert.False(intro.image1.activeSelf);
        // By 2.1 s image1 and phone are showing, and 17 s later reply is too.
        Program.Run(2.1f);
        Assert.True(intro.image1.activeSelf);
        Assert.True(intro.phone.activeSelf);
        Program.Run(17f);
        Assert.True(intro.reply.activeSelf);
        // fisrtplay is still 0 at that point; half a second later it is 1, gamestart is 0 and the
        // menu, at build index 0, is loaded.
        Assert.Equal(0, PlayerPrefs.GetInt("fisrtplay"));
        Program.Run(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("fisrtplay"));
        Assert.Equal(0, PlayerPrefs.GetInt("gamestart"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheMenuCameraSpinsAndTurnsOrMovesWithTheMouse()
    {
        var camera = Add<Camera>().gameObject;
        camera.tag = "MainCamera";
        camera.AddComponent<SlowlyRotateCamera>();
        // Left alone, the camera turns 1 degree in a 1 s frame.
        Engine.Step(1f);
        Assert.Equal(1f, camera.transform.eulerAngles.y, 3);

        // Holding the left button, then moving the mouse to x = 640, brings the yaw to 5.
        Input.SetMouseButton(0, true);
        Engine.Step(1f);
        Input.mousePosition = new Vector3(640f, 0f, 0f);
        Engine.Step(1f);
        Assert.Equal(5f, camera.transform.eulerAngles.y, 3);

        Input.SetMouseButton(0, false);
        // With the middle button held, moving the mouse to (640, 360) moves the camera 2 units
        // along its forward direction and leaves the yaw at 5.
        Input.SetMouseButton(2, true);
        Engine.Step(0f);
        Vector3 start = camera.transform.position, forward = camera.transform.forward;
        Input.mousePosition = new Vector3(640f, 360f, 0f);
        Engine.Step(0f);
        Assert.Equal(start + forward * 2f, camera.transform.position);
        Assert.Equal(5f, camera.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void VungleStartsWithThreePlacementsPlaysTheFirstAndFollowsThePause()
    {
        var ads = Add<VungleAdsManager>();
        Engine.Step(0.05f);
        // The manager starts Vungle with three placements.
        Assert.Equal(new[] { "YOUR_VUNGLE_PLACEMENT_DEFAULT", "YOUR_VUNGLE_PLACEMENT_1", "YOUR_VUNGLE_PLACEMENT_2" }, Vungle.placements);
        string started = null;
        // onPlayAd plays the default placement, which the started event reports, and onLoadAd
        // loads that same placement.
        Vungle.onAdStartedEvent += placement => started = placement;
        ads.onPlayAd();
        ads.onLoadAd();
        Assert.Equal("YOUR_VUNGLE_PLACEMENT_DEFAULT", started);
        Assert.Equal("YOUR_VUNGLE_PLACEMENT_DEFAULT", Vungle.loadedPlacement);
        // OnApplicationPause passes the pause state on to Vungle in both directions.
        ads.gameObject.SendMessage("OnApplicationPause", true);
        Assert.True(Vungle.paused);
        ads.gameObject.SendMessage("OnApplicationPause", false);
        Assert.False(Vungle.paused);
    }
}
