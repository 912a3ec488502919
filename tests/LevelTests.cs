/*
 * Exercises level flow: waves and level completion, the countdown timer, player health and the
 * ad-driven continue panel, the kill tally, and the truck, oil drum, mission-failed wall and laser
 * beam. Tests load the quiet level when they need the level's managers, build everything else by
 * hand, and advance time with Engine.Step or Program.Run before asserting. Table-driven tests call
 * Program.Setup inside their loop so each row starts from a cleared engine.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void EnoughKillsStartABiggerWaveOfTheLevelBeingPlayed()
    {
        // The level id is stored before loading, so the scene plays level 1.
        PlayerPrefs.SetInt("LevelId", 1);
        Load("01");
        var generator = NewLevelBullGenerator.instance;
        // Level 0's count is kept to show afterwards that only the played level's entry grows.
        int levelZeroBulls = generator.noOfBullsInLevel[0];
        // 12.1 s is enough for all five bulls of the first wave to appear.
        Program.Run(12.1f);
        Assert.Equal(5, generator.transform.childCount);

        // Killing all five ends the wave: wavesNo moves to 1, level 1's count grows from 5 to 7,
        // the kill count resets and the banner reads Wave 2.
        for (int i = 0; i < 5; i++) generator.transform.GetChild(i).GetComponent<DamageManager>().hp = 0;
        Program.Run(0.6f);
        Assert.Equal(1, GameManager.instance.wavesNo);
        Assert.Equal(7, generator.noOfBullsInLevel[1]);
        Assert.Equal(levelZeroBulls, generator.noOfBullsInLevel[0]);
        Assert.Equal(0, GuiManager.instance.monstersKilled);
        Assert.Equal("Wave 2", GameManager.instance.waveText.text);
    }

    [Fact]
    public void TheLevelCompletesAfterTwoThreeOrFourWavesByLevelId()
    {
        // Level id 0 completes after 2 waves, 1 after 3 and 4 after 4; each row checks that one
        // wave short shows no panel and the exact count shows it.
        foreach (var (levelId, waves) in new[] { (0, 2), (1, 3), (4, 4) })
        {
            // A cleared engine per row keeps the previous row's open panel from carrying over.
            Program.Setup();
            PlayerPrefs.SetInt("LevelId", levelId);
            LoadQuietLevel();
            GameManager game = GameManager.instance;
            game.wavesNo = waves - 1;
            game.waves();
            Program.Run(0.5f);
            Assert.False(GuiManager.instance.levelCompletePanel.activeSelf);
            game.wavesNo = waves;
            game.waves();
            Program.Run(0.5f);
            Assert.True(GuiManager.instance.levelCompletePanel.activeSelf);
        }
    }

    [Fact]
    public void TheLevelTimerCountsDownAndEndsTheGameOnce()
    {
        LoadQuietLevel();
        GameManager game = GameManager.instance;
        // The bar's 88.95 of 90 counts this second plus one earlier 0.05 s frame, while the text
        // already shows 89.
        Engine.Step(1f);
        Assert.Equal("89", game.timeText.text);
        Assert.Equal(88.95f / 90f, game.timeBar.fillAmount, 3);
        Assert.Equal("Wave 1", game.waveText.text);
        // The wave banner is cleared within the next 1.1 s.
        Program.Run(1.1f);
        Assert.Equal("", game.waveText.text);

        // A 90 s frame runs the timer out; once the panel is hidden by hand, a further frame
        // leaves it hidden, so game over fires only once.
        Engine.Step(90f);
        Assert.True(GuiManager.instance.gameOverPanel.activeSelf);
        GuiManager.instance.gameOverPanel.SetActive(false);
        Engine.Step(1f);
        Assert.False(GuiManager.instance.gameOverPanel.activeSelf);
    }

    [Fact]
    public void AHitEasesTheBarTurnsItRedAndDeathOpensTheContinuePanelOnce()
    {
        LoadQuietLevel();
        PlayerHealth health = PlayerHealth.instance;
        // One hit takes 25; after two frames the bar reads 0.875, halfway from 1 to the new 0.75,
        // while the text already shows 75.
        health.ReduceHealth();
        Engine.Step(1f);
        Engine.Step(0f);
        Assert.Equal(0.875f, health.healthIndicator.fillAmount, 3);
        Assert.Equal("75 / 100", health.healthText.text);

        // At 25 health the bar is still white; the fourth hit brings 0 and turns it red, but the
        // continue panel opens only with the fifth, at -25.
        health.ReduceHealth();
        health.ReduceHealth();
        Assert.Equal(Color.white, health.healthIndicator.color);
        health.ReduceHealth();
        Assert.Equal(Color.red, health.healthIndicator.color);
        Assert.False(AplovinAd.instance.continuePanel.activeSelf);
        health.ReduceHealth();
        Assert.True(AplovinAd.instance.continuePanel.activeSelf);
        // Once closed by hand, the panel is not reopened by a further hit.
        AplovinAd.instance.continuePanel.SetActive(false);
        health.ReduceHealth();
        Assert.False(AplovinAd.instance.continuePanel.activeSelf);
    }

    [Fact]
    public void WithNoAdReadyTheContinuePanelAsksForOneAndEndsTheGame()
    {
        LoadQuietLevel();
        // After these two calls an ad is reported ready, yet the panel stays open and after 4.1 s
        // gives way to game over.
        AplovinAd.instance.TriggerSpecfic();
        AplovinAd.instance.Adbutton();
        Assert.True(AppLovin.IsIncentInterstitialReady());
        Assert.True(AplovinAd.instance.continuePanel.activeSelf);
        Program.Run(4.1f);
        Assert.False(AplovinAd.instance.continuePanel.activeSelf);
        Assert.True(GuiManager.instance.gameOverPanel.activeSelf);
    }

    [Fact]
    public void AReadyAdOrARewardEventRevivesThePlayer()
    {
        LoadQuietLevel();
        // After a 1.1 s run, the same two calls on a dead player with onced set close the panel at
        // once.
        Program.Run(1.1f);
        PlayerHealth health = PlayerHealth.instance;
        health.playerHealth = -25f;
        health.onced = true;
        AplovinAd.instance.TriggerSpecfic();
        AplovinAd.instance.Adbutton();
        Assert.False(AplovinAd.instance.continuePanel.activeSelf);
        // 4.5 s later there is no game over, health is back at 80 and onced is cleared.
        Program.Run(4.5f);
        Assert.False(GuiManager.instance.gameOverPanel.activeSelf);
        Assert.Equal(80f, health.playerHealth);
        Assert.False(health.onced);

        // Both approved events revive the player to 80; a rejected one leaves the 10 set just
        // before it.
        foreach (var (ev, revived) in new[] { ("REWARDAPPROVEDINFO", 80f), ("REWARDAPPROVED", 80f), ("REWARDREJECTED", 10f) })
        {
            health.playerHealth = 10f;
            AplovinAd.instance.onAppLovinEventReceived(ev);
            Assert.Equal(revived, health.playerHealth);
        }
    }

    [Fact]
    public void TheLevelCompletesWhenTheKillTallyReachesZero()
    {
        LoadQuietLevel();
        // A tally of one kill, which reads as currentLevelKills 1 after a frame.
        LevelManager levels = KillTally(1);
        GameObject bull = Bull(40f);
        Engine.Step(0.05f);
        Assert.Equal(1, levels.currentLevelKills);
        Assert.False(GuiManager.instance.levelCompletePanel.activeSelf);
        // Killing the only bull empties the tally and completes the level within 0.1 s.
        bull.GetComponent<DamageManager>().hp = 0;
        Program.Run(0.1f);
        Assert.True(GuiManager.instance.levelCompletePanel.activeSelf);
    }

    [Fact]
    public void ADestroyedTruckCountsOnceShowsFireAndStops()
    {
        // No scene is loaded: a lone LevelManager with no buttons receives the truck's kill.
        var levels = Add<LevelManager>();
        levels.levelButtons = new UnityEngine.UI.Button[0];
        GameObject truck = Obj("Truck");
        var path = truck.AddComponent<FollowPath>();
        path.speed = 5f;
        path.waypoints = new[] { Obj("Waypoint", 0f, 0f, 100f).transform };
        var health = truck.AddComponent<TruckHealth>();
        health.truckHealth = 10;
        health.fireParticles = Obj("Fire");
        // At speed 5 one second puts the truck at z = 5 on its way to the waypoint at 100.
        Engine.Step(1f);
        // Setting the tally to 2 after the first frame makes the single decrement to 1 visible.
        levels.currentLevelKills = 2;
        Assert.Equal(5f, truck.transform.position.z, 3);
        Assert.False(health.fireParticles.activeSelf);

        // Over two frames at zero health the tally drops once and the fire shows; z = 10 rather
        // than 15 means the truck moved in only one of those frames before stopping.
        health.truckHealth = 0;
        Engine.Step(1f);
        Engine.Step(1f);
        Assert.Equal(1, levels.currentLevelKills);
        Assert.True(health.fireParticles.activeSelf);
        Assert.Equal(10f, truck.transform.position.z, 3);
    }

    /// <summary>
    /// Loads the quiet level and builds five enemies, each with an animation, health and an empty
    /// path, plus a kinematic oil drum wired to all five.
    /// </summary>
    static OilDrum Drum(out GameObject[] enemies)
    {
        LoadQuietLevel();
        enemies = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            enemies[i] = Obj("Enemy" + i);
            enemies[i].AddComponent<Animation>();
            enemies[i].AddComponent<DamageManager>();
            enemies[i].AddComponent<FollowPath>().waypoints = new Transform[0];
        }
        GameObject holder = Obj("Drum");
        // The holder stays inactive while the drum's fields are set, because Unity wakes a
        // component added to an inactive object only once the object is activated.
        holder.SetActive(false);
        holder.AddComponent<Rigidbody>().isKinematic = true;
        var drum = holder.AddComponent<OilDrum>();
        drum.drumStrength = 10;
        drum.fireParticles = Obj("Fire");
        (drum.Enemy1, drum.Enemy2, drum.Enemy3, drum.Enemy4, drum.Enemy5) = (enemies[0], enemies[1], enemies[2], enemies[3], enemies[4]);
        holder.SetActive(true);
        Engine.Step(0.05f);
        return drum;
    }

    /// <summary>
    /// An enemy counts as moving while its path follower is enabled.
    /// </summary>
    static bool Moving(GameObject enemy) => enemy.GetComponent<FollowPath>().enabled;

    [Fact]
    public void TheDrumKillsTheFirstTwoAndReleasesTheRestOnce()
    {
        OilDrum drum = Drum(out GameObject[] enemies);
        // No enemy moves at first, and within 0.5 s the drum's body stops being kinematic.
        Assert.DoesNotContain(enemies, Moving);
        Program.Run(0.5f);
        Assert.False(drum.GetComponent<Rigidbody>().isKinematic);

        // At zero strength the drum plays its sound, lights the fire, stops the first two enemies
        // and sets the other three moving; the next frame counts two kills and zeroes Enemy1's hp.
        drum.drumStrength = 0;
        Engine.Step(0.05f);
        Assert.True(SoundManager.instance.SoundAudioSource.isPlaying);
        Assert.True(drum.fireParticles.activeSelf);
        Assert.Equal(new[] { false, false, true, true, true }, Array.ConvertAll(enemies, Moving));
        Engine.Step(0.05f);
        Assert.Equal(2, GuiManager.instance.monstersKilled);
        Assert.Equal(0, enemies[0].GetComponent<DamageManager>().hp);
        Assert.False(drum.onceFlag);

        // On a fresh engine, two enemies are already dead when the drum goes off, and the kill
        // count then comes to 3.
        Program.Setup();
        drum = Drum(out enemies);
        enemies[0].GetComponent<DamageManager>().hp = 0;
        enemies[2].GetComponent<DamageManager>().hp = 0;
        Program.Run(3.1f);
        drum.drumStrength = 0;
        Program.Run(0.1f);
        Assert.True(SoundManager.instance.SoundAudioSource.isPlaying);
        Assert.Equal(3, GuiManager.instance.monstersKilled);
    }

    [Fact]
    public void AFirstKillReleasesAllEnemies()
    {
        Drum(out GameObject[] enemies);
        // Killing Enemy3 sets every other enemy moving with the fast-run clip.
        enemies[2].GetComponent<DamageManager>().hp = 0;
        Engine.Step(0.05f);
        Assert.Equal(new[] { true, true, false, true, true }, Array.ConvertAll(enemies, Moving));
        Assert.Equal("RunForwardFastNoGun", enemies[0].GetComponent<Animation>().clip);
    }

    [Fact]
    public void OnlyASpineContactEndsTheGame()
    {
        LoadQuietLevel();
        GameObject wall = Add<MissionFailed>().gameObject;
        Engine.Step(0.05f);
        // SendMessage calls the collision handler directly; a contact with an object not tagged
        // spine leaves the game running.
        wall.SendMessage("OnCollisionEnter", new Collision { gameObject = Obj("Rock") });
        Assert.False(GuiManager.instance.gameOverPanel.activeSelf);
        GameObject spine = Obj("Spine");
        spine.tag = "spine";
        wall.SendMessage("OnCollisionEnter", new Collision { gameObject = spine });
        Assert.True(GuiManager.instance.gameOverPanel.activeSelf);
    }

    [Fact]
    public void TheLaserRunsFromTheGunToOneUnitOffTheGroundAndKeepsItsLineOnAMiss()
    {
        // The camera sits 10 units up, pitched 30 degrees down.
        GameObject camera = Obj("Camera", 0f, 10f, 0f);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.eulerAngles = new Vector3(30f, 0f, 0f);
        GameObject gun = Obj("Gun", 0f, 2f, 0f);
        var laser = gun.AddComponent<LaserBeam>();
        laser.endPoint = Obj("End", 640f, 390f, 50f);
        laser.lineMaterial = new Material();
        Engine.Step(0.05f);
        var line = gun.GetComponent<LineRenderer>();
        Assert.Same(laser.lineMaterial, line.material);
        Assert.Equal(gun.transform.position, line.GetPosition(0));
        // 10√3 ≈ 17.32 equals 10 / tan 30°, the distance at which a line from height 10 pitched 30
        // degrees down reaches y = 0; the end sits one unit above that.
        Assert.Equal(1f, line.GetPosition(1).y, 3);
        Assert.Equal(10f * MathF.Sqrt(3f), line.GetPosition(1).z, 3);

        // Pitched upward the camera hits nothing, and the line keeps its old start even though the
        // gun has moved to the origin.
        camera.transform.eulerAngles = new Vector3(-30f, 0f, 0f);
        gun.transform.position = Vector3.zero;
        Engine.Step(0.05f);
        Assert.Equal(new Vector3(0f, 2f, 0f), line.GetPosition(0));
    }
}
