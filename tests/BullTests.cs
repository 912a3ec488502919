/*
 * Exercises the bull enemy and the generators that spawn it: head shots and damage, death and
 * removal, spawn counts and scaling, the arena and orc spawners, the chase from walk to attack,
 * and the bull's sounds. Each test starts from the cleared engine GameTest sets up, loads or
 * builds what it needs, then advances time with Engine.Step for one frame or Program.Run for a
 * span of seconds before checking components. Bulls come either from the level's own generator or
 * from Bull(), which instantiates the generator's first prefab without parenting it to the
 * generator.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class BullTests : GameTest
{
    [Fact]
    public void AHeadShotTakesTripleDamageTruncatedAndDisablesTheHeadOnceDead()
    {
        // The quiet level stops the generator from adding bulls, so the one made below is the only
        // target.
        LoadQuietLevel();
        GameObject bull = Bull(40f);
        // One frame lets the new bull start before it is hit.
        Engine.Step(0.05f);
        var head = bull.transform.GetChild(0).GetComponent<Hit_Head1>();
        var bullet = Add<AS_Bullet>();
        bullet.Damage = 12.5f;

        // 12.5 tripled is 37.5, which truncates to 37, and the expected 63 is what 37 leaves of
        // 100.
        head.OnHit(new RaycastHit { point = new Vector3(0f, 1f, 40f) }, bullet);
        Assert.Equal(63, bull.GetComponent<DamageManager>().hp);
        Assert.True(GuiManager.instance.headShotText.activeSelf);
        Assert.True(head.GetComponent<AudioSource>().isPlaying);
        // After 1.1 s the head-shot text is gone, while the living bull's head collider stays on.
        Program.Run(1.1f);
        Assert.False(GuiManager.instance.headShotText.activeSelf);
        Assert.True(head.GetComponent<CapsuleCollider>().enabled);

        bullet.Damage = 30f;
        // 30 tripled is 90, taking hp from 63 to -27; the head collider turns off only during the
        // following 1.1 s run.
        head.OnHit(new RaycastHit(), bullet);
        Program.Run(1.1f);
        Assert.False(head.GetComponent<CapsuleCollider>().enabled);
        // A further hit on the dead bull's head leaves hp at -27.
        head.OnHit(new RaycastHit(), bullet);
        Assert.Equal(-27, bull.GetComponent<DamageManager>().hp);
    }

    [Fact]
    public void ABullAtZeroHpDiesOnceIsCountedAndIsRemovedLater()
    {
        Load("01");
        var generator = NewLevelBullGenerator.instance;
        // A 100 s regeneration time keeps a second bull from appearing during the test, so child 0
        // is the bull that dies.
        generator.regenerationTime = 100f;
        Engine.Step(0.05f);
        GameObject bull = generator.transform.GetChild(0).gameObject;

        // Setting hp straight to 0, with no hit, is enough to start the death.
        bull.GetComponent<DamageManager>().hp = 0;
        Program.Run(0.2f);
        Assert.True(bull.GetComponent<BullAnimator1>().isDead);
        Assert.True(bull.GetComponent<Animator>().GetBool("Death"));
        Assert.False(bull.GetComponent<NavMeshAgent>().enabled);
        Assert.False(bull.GetComponent<NavigationScript>().enabled);
        Assert.Equal(1, GuiManager.instance.monstersKilled);
        // 3 s later the bull is destroyed, which Unity's bool conversion reports as false, and the
        // generator has no children left.
        Program.Run(3f);
        Assert.False(bull);
        Assert.Equal(0, generator.transform.childCount);
    }

    [Fact]
    public void BullsSpawnAtSpawnPointsUpToTheLevelsCountAndGrowInLaterSpawns()
    {
        Load("01");
        var generator = NewLevelBullGenerator.instance;
        Engine.Step(0.05f);
        Assert.Equal(1, generator.transform.childCount);
        // The first bull stands exactly on one of the spawn points.
        Assert.Contains(generator.transform.GetChild(0).position, generator.genetationPoint.Select(p => p.position));
        // Over 30 s the level's count of 5 is reached; child 3 comes out at scale 1.25 where child
        // 2 had 1, so later bulls are bigger.
        Program.Run(30f);
        Assert.Equal(5, generator.transform.childCount);
        Assert.Equal(1f, generator.transform.GetChild(2).localScale.x);
        Assert.Equal(1.25f, generator.transform.GetChild(3).localScale.x);
    }

    [Fact]
    public void TheChildLimitSkipsASpawnButUsesUpTheLevelsCount()
    {
        Load("01");
        var generator = NewLevelBullGenerator.instance;
        // With a limit of 0 one bull still appears, yet counterBull climbs to the level's 5, so
        // skipped spawns still use up the count.
        generator.generateLimit = 0;
        Program.Run(30f);
        Assert.Equal(1, generator.transform.childCount);
        Assert.Equal(5, generator.counterBull);
    }

    [Fact]
    public void TheArenaNeverSpawnsTwiceRunningAtOnePointAndItsWavesGrow()
    {
        LoadQuietLevel();
        var arena = Obj("Arena").AddComponent<NewLevelBullGenerator1>();
        arena.orcsPoll = new[] { Obj("Orc") };
        // With only two spawn points, never using one point twice running means the arena must
        // alternate between A and B.
        arena.genetationPoint = new[] { Obj("A", 0f).transform, Obj("B", 10f).transform };
        arena.noOfBullsInLevel = new[] { 5 };
        arena.generateLimit = 10;
        Program.Run(60f);
        Assert.Equal(5, arena.counterBull);
        Assert.Equal(5, arena.transform.childCount);
        // Each child must stand somewhere other than the child before it.
        for (int i = 1; i < 5; i++)
            Assert.NotEqual(arena.transform.GetChild(i - 1).position, arena.transform.GetChild(i).position);

        // wavesArena raises the wave from 5 to 7 bulls and clears monster2; another minute then
        // takes counterBull to 7.
        GuiManager.instance.monster2 = 5;
        GameManager.instance.wavesArena();
        Assert.Equal(7, arena.noOfBullsInLevel[0]);
        Assert.Equal(0, GuiManager.instance.monster2);
        Program.Run(60f);
        Assert.Equal(7, arena.counterBull);
    }

    [Fact]
    public void OrcsSpawnWithoutEnd()
    {
        var orcs = Obj("Orcs").AddComponent<OrcGenerator>();
        orcs.orcsPoll = new[] { Obj("Orc") };
        orcs.genetationPoint = new[] { Obj("A").transform };
        orcs.regenerationTime = 2f;
        orcs.generateLimit = 100;
        // One orc at the start and one every 2 s (0, 2, …, 40) gives 21 spawns in 41 s, well under
        // the limit of 100.
        Program.Run(41f);
        Assert.Equal(21, orcs.transform.childCount);
    }

    [Fact]
    public void ABullWalksThenRunsThenAttacksOnceAndFacesThePlayer()
    {
        LoadQuietLevel();
        GameObject bull = Bull(30f);
        var agent = bull.GetComponent<NavMeshAgent>();
        var animator = bull.GetComponent<Animator>();
        // At a distance of 30 the bull walks at speed 1.5.
        Program.Run(0.1f);
        Assert.True(animator.GetBool("Walk"));
        Assert.Equal(1.5f, agent.speed);
        // 4 s later it runs at 7.5, and 3 s after that it stops to attack, taking 25 from 100.
        Program.Run(4f);
        Assert.True(animator.GetBool("Run"));
        Assert.Equal(7.5f, agent.speed);
        Program.Run(3f);
        Assert.True(animator.GetBool("Attack"));
        Assert.Equal(0f, agent.speed);
        Assert.Equal(75f, PlayerHealth.instance.playerHealth);
        // A further second of attacking deals no more damage, so each attack hits only once.
        Program.Run(1f);
        Assert.Equal(75f, PlayerHealth.instance.playerHealth);

        bull.GetComponent<NavigationScript>().LookAtPlayer();
        // A yaw of 180 points the bull down the negative z axis.
        Assert.Equal(180f, bull.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void TheSevenToEightGapKeepsTheStateAndEachStateFiresOnceUntilReArmed()
    {
        LoadQuietLevel();
        // A bull assembled from bare components rather than the prefab, starting 50 away along z.
        GameObject bull = Obj("Bull", 0f, 0f, 50f);
        bull.AddComponent<NavMeshAgent>();
        var animator = bull.AddComponent<Animator>();
        bull.AddComponent<BullAnimator>();
        bull.AddComponent<NavigationScript1>();
        var health = PlayerHealth.instance;
        // Each row sets the distance, runs a 1 ms frame so the bull barely moves, then checks the
        // state and the player's health. At 7.5, between 7 and 8, whichever state already held is
        // kept, and a second 6 does not hit again; going back out to 20 returns to Run and re-arms
        // the attack, which then takes health to 50.
        foreach (var (z, state, playerHealth) in new[] { (50f, "Run", 100f), (7.5f, "Run", 100f), (6f, "Attack", 75f), (7.5f, "Attack", 75f), (6f, "Attack", 75f), (20f, "Run", 75f), (6f, "Attack", 50f) })
        {
            bull.transform.position = new Vector3(0f, 0f, z);
            Engine.Step(0.001f);
            Assert.True(animator.GetBool(state));
            Assert.Equal(playerHealth, health.playerHealth);
        }
    }

    [Fact]
    public void ABullPlaysARandomSoundAndAHitPlaysTheHitSoundOnce()
    {
        // No scene is loaded; the sound component stands alone with two clips to pick from.
        var sounds = Add<RandomlyActivate>();
        sounds.zombieSounds = new[] { new AudioClip(), new AudioClip() };
        sounds.hitSound = new AudioClip();
        sounds.isPlayOnLoop = true;
        Engine.Step(0.05f);
        Assert.Contains(sounds.zombieAD.clip, sounds.zombieSounds);
        Assert.True(sounds.zombieAD.loop);
        Assert.True(sounds.zombieAD.isPlaying);
        // HitSound swaps in the hit clip and turns looping off, so the hit sound plays just once.
        sounds.HitSound();
        Assert.Same(sounds.hitSound, sounds.zombieAD.clip);
        Assert.False(sounds.zombieAD.loop);
    }
}
