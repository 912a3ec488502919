// The start: plays the engine's part for the game's scripts on the stand-in engine in stubs/.
// It builds each scene's objects as the scene files would (placeholder objects stand for the
// art), loads the menu, presses level 1 and Play, and runs frames until the level ends.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Setup has to run first, since it clears the world and installs the scene handler.
    /// LoadSceneAsync only marks "Menu" as pending, so the menu's objects are built at the end of
    /// the first frame inside Run(3f). Run(3f) is about 60 frames of 0.05 s.
    /// </summary>
    public static void Main()
    {
        Setup();
        SceneManager.LoadSceneAsync(0);
        Run(3f);
        // This reads the menu's cash and level texts once three seconds of frames have given every
        // menu component its Start.
        Console.WriteLine("Menu: cash " + TimeRewardTest.instance.totalCashTestMain.text + ", levels " + TimeRewardTest.instance.totalLevelTextMain.text);
        LevelManager.instance.LoadLevel(1);
        LevelManager.instance.StartLevel();
        // gui is declared outside the loop so the result line after the loop can read it. It is
        // fetched again each frame because a scene load builds a new GuiManager, whose Awake
        // replaces GuiManager.instance.
        GuiManager gui = null;
        // 6000 frames of 0.05 s cap the run at 300 s of game time while Time.timeScale is 1,
        // because each step advances Time.time by 0.05 × timeScale.
        for (int frame = 1; frame <= 6000; frame++)
        {
            Engine.Step(0.05f);
            gui = GuiManager.instance;
            // The loop stops on whichever panel comes up first. If neither appears, the loop ends
            // after frame 6000 and the result line reports the time cap.
            if (gui.gameOverPanel.activeSelf || gui.levelCompletePanel.activeSelf) break;
            // Every 40th frame is a status line every 2 s of game time at timeScale 1.
            if (frame % 40 == 0)
            {
                // The generator object's children are taken to be the bulls on the field.
                Transform bulls = NewLevelBullGenerator.instance.transform, player = PlayerHealth.instance.transform;
                // With no children, nearest stays infinite and is printed as such.
                float nearest = float.PositiveInfinity;
                for (int i = 0; i < bulls.childCount; i++) nearest = Math.Min(nearest, Vector3.Distance(bulls.GetChild(i).position, player.position));
                Console.WriteLine($"{Time.time:0}s: {bulls.childCount} bulls, nearest {nearest:0.0} away; health {PlayerHealth.instance.healthText.text}; time {GameManager.instance.timeText.text}"
                    + (AplovinAd.instance.continuePanel.activeSelf ? "; continue panel up" : ""));
            }
        }
        Console.WriteLine(gui.gameOverPanel.activeSelf ? "Game over" : gui.levelCompletePanel.activeSelf ? "Level complete" : "Time cap reached");
    }

    // The build list and the scenes' contents; tests start from here too.
    public static void Setup()
    {
        // Engine.Clear also sets sceneLoaded to null, so the handler has to be assigned after it,
        // as here. Tests that call Setup get empty objects, timers, prefs, input and scene state.
        Engine.Clear();
        // Build indices follow list order: Menu 0, "01" 1, GamePlay 2, "GamePlay 1" 3.
        // LoadSceneAsync(0) therefore loads "Menu".
        SceneManager.buildScenes.AddRange(new[] { "Menu", "01", "GamePlay", "GamePlay 1" });
        SceneManager.sceneLoaded = scene =>
        {
            // The menu is matched by index 0 and the level by the name "01". "GamePlay" and
            // "GamePlay 1" load with no objects built.
            if (scene.buildIndex == 0) BuildMenu();
            else if (scene.name == "01") BuildLevel();
        };
    }

    public static void Run(float seconds)
    {
        // t adds 0.05f per frame. Because 0.05 is not exact in float, the frame count can be one
        // off from seconds / 0.05.
        for (float t = 0f; t < seconds; t += 0.05f) Engine.Step(0.05f);
    }

    static void BuildMenu()
    {
        // BuildCommon must come first. Adding GuiManager to an active object runs its Awake at
        // once, which sets GuiManager.instance before the next line uses it.
        BuildCommon();
        GuiManager.instance.uiPanels = Many("Panel", 13);
        GuiManager.instance.descriptionPanels = Many("Description", 10);
        GuiManager.instance.cameras = Many("Camera", 2);
        Add<LevelManager>("LevelManager").levelButtons = Many<Button>("LevelButton", 10);
        Add<Admob_With_Analytics>("Admob");

        // Each Add wakes its component immediately, so Awake runs before the fields set on the
        // following lines. Only Start, at the first Engine.Step, sees them filled in.
        var reward = Add<TimeRewardTest>("TimeReward");
        reward.totalCashGunText = Add<Text>("CashGun");
        reward.totalCashLevelSelection = Add<Text>("CashLevelSelection");
        reward.totalCashTapToHunt = Add<Text>("CashTapToHunt");
        reward.totalCashTestMain = Add<Text>("CashMain");
        reward.totalCashTestInApp = Add<Text>("CashInApp");
        reward.totalLevelTextMain = Add<Text>("LevelsMain");
        reward.totalLevelTextInApp = Add<Text>("LevelsInApp");
        reward.rewardIcon = Many("RewardIcon", 8);

        var shop = Add<GunSelectionTest>("GunSelection");
        // There are three prices, one for each of the three guns and sniper bars below. Index 0
        // costs 0.
        shop.gunPrice = new[] { 0, 500, 1000 };
        shop.nextBtn = Make("Next");
        // Objects made with false start hidden; Make sets activeSelf before anything is added.
        shop.buyBtn = Make("Buy", false);
        shop.gunLock = Make("GunLock", false);
        shop.notenoughMoney = Make("NotEnoughMoney", false);
        shop.priceBack = Make("PriceBack", false);
        shop.guns = Many("Gun", 3);
        shop.sniperBar = Many("SniperBar", 3);
        shop.gunPriceText = Add<Text>("GunPrice");
        // The shop and the reward script share one Text object for the gun-screen cash.
        shop.totalCashGunText = reward.totalCashGunText;

        Add<LevelLocks>("LevelLocks").levelLock = Many("Lock", 10);
        // The Animator is added first, so the object already has it when PromoIcon wakes.
        Add<Animator>("PromoIcon").gameObject.AddComponent<PromoIcon>();
        Add<VungleAdsManager>("VungleAdsManager");
        var camera = Add<Camera>("MenuCamera");
        // The "MainCamera" tag is what lets Camera.main find this camera through
        // FindGameObjectWithTag.
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<SlowlyRotateCamera>();
    }

    static void BuildLevel()
    {
        BuildCommon();
        var player = Make("Player");
        player.tag = "Player";
        var health = player.AddComponent<PlayerHealth>();
        // These two values are set before Start, so Start sees them.
        health.playerHealth = 100f;
        health.damageFactor = 25f;
        health.healthText = Add<Text>("HealthText");
        health.healthIndicator = Add<Image>("HealthBar");
        health.ModeImage = Make("ModeImage");
        Add<AplovinAd>("AplovinAd").continuePanel = Make("ContinuePanel", false);

        var generator = Add<NewLevelBullGenerator>("BullGenerator");
        // The pool holds the single prefab from Bull(), which never wakes or updates because its
        // parent is inactive.
        generator.orcsPoll = new[] { Bull() };
        // The three spawn points lie on the ground plane y = 0, 30 to 40 units from the origin.
        generator.genetationPoint = new[] { Point(-30f, 30f), Point(0f, 40f), Point(30f, 30f) };
        generator.regenerationTime = 3f;
        generator.generateLimit = 5;
        // This has ten entries, like levelTime and playerSpawnPoint, one per level index 0 to 9.
        generator.noOfBullsInLevel = new[] { 5, 5, 6, 6, 7, 7, 8, 8, 9, 10 };

        var game = Add<GameManager>("GameManager");
        game.timeText = Add<Text>("TimeText");
        game.waveText = Add<Text>("WaveText");
        game.timeBar = Add<Image>("TimeBar");
        game.player = player;
        game.playerSpawnPoint = Many("PlayerSpawnPoint", 10);
        // Spawn points are 10 units apart along −z; for example, index 3 sits at (0, 0, −30).
        for (int i = 0; i < 10; i++) game.playerSpawnPoint[i].transform.position = new Vector3(0f, 0f, -10f * i);
        game.levelTime = new[] { 90, 120, 150, 180, 210, 240, 270, 300, 330, 360 };
        game.bullGeneratorScript = generator.gameObject;
    }

    // The bull prefab, kept under an inactive object as a scene keeps it.
    static GameObject Bull()
    {
        var bull = Make("Bull");
        // The parent is set before any component is added. AddComponent only wakes components when
        // the object is active in the hierarchy, so the prefab's scripts get no Awake, Start or
        // Update. As an unkept root, Prefabs is destroyed on the next scene load.
        bull.transform.parent = Make("Prefabs", false).transform;
        bull.AddComponent<NavMeshAgent>();
        bull.AddComponent<NavigationScript>();
        bull.AddComponent<Animator>();
        // BullAnimator1 derives from BullAnimator, so GetComponent<BullAnimator> in DamageManager
        // also finds this component.
        bull.AddComponent<BullAnimator1>().deathClip = new AudioClip { name = "Death" };
        bull.AddComponent<DamageManager>();
        var sounds = bull.AddComponent<RandomlyActivate>();
        sounds.zombieSounds = new[] { new AudioClip { name = "Snort" }, new AudioClip { name = "Grunt" } };
        sounds.hitSound = new AudioClip { name = "Hit" };
        sounds.isPlayOnLoop = true;
        var head = Make("Head");
        head.transform.parent = bull.transform;
        // The head carries its own AudioSource because the hitter's AddAudio plays on the hitter's
        // own object.
        head.AddComponent<AudioSource>();
        var hitter = head.AddComponent<Hit_Head1>();
        // RootObject points inside the bull's hierarchy. When the prefab is instantiated, the
        // clone's field is redirected to the cloned bull.
        hitter.RootObject = bull;
        hitter.HitSound = new AudioClip { name = "HeadHit" };
        return bull;
    }

    static void BuildCommon()
    {
        // Both scenes call this. A scene load destroys the old root objects, so each scene gets a
        // fresh GuiManager and SoundManager, whose Awake resets the static instance.
        var gui = Add<GuiManager>("GuiManager");
        gui.rewardPanel = Make("RewardPanel", false);
        gui.gameOverPanel = Make("GameOverPanel", false);
        gui.levelCompletePanel = Make("LevelCompletePanel", false);
        gui.headShotText = Make("HeadShotText", false);
        var sound = Add<SoundManager>("SoundManager");
        sound.SoundAudioSource = Add<AudioSource>("Sounds");
        sound.ButtonAudioSource = Add<AudioSource>("ButtonSound");
    }

    /// <summary>
    /// activeSelf is set right after the constructor while the object has only its Transform, so
    /// nothing wakes early.
    /// </summary>
    static GameObject Make(string name, bool active = true) => new GameObject(name) { activeSelf = active };

    static T Add<T>(string name) where T : Component => Make(name).AddComponent<T>();

    static Transform Point(float x, float z)
    {
        var point = Make("SpawnPoint").transform;
        point.position = new Vector3(x, 0f, z);
        return point;
    }

    /// <summary>
    /// Names take the index as a suffix; for example, Many("Panel", 13) makes Panel0 to Panel12.
    /// </summary>
    static GameObject[] Many(string name, int count)
    {
        var objects = new GameObject[count];
        for (int i = 0; i < count; i++) objects[i] = Make(name + i);
        return objects;
    }

    /// <summary>
    /// Each object made by Many gets one T, and the array keeps the same order.
    /// </summary>
    static T[] Many<T>(string name, int count) where T : Component => Array.ConvertAll(Many(name, count), o => o.AddComponent<T>());
}
