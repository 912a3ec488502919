using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class BullTests : GameTest
{
    [Fact]
    public void AHeadShotTakesTripleDamageTruncatedAndDisablesTheHeadOnceDead()
    {
        LoadQuietLevel();
        GameObject bull = Bull(40f);
        Engine.Step(0.05f);
        var head = bull.transform.GetChild(0).GetComponent<Hit_Head1>();
        var bullet = Add<AS_Bullet>();
        bullet.Damage = 12.5f;

        head.OnHit(new RaycastHit { point = new Vector3(0f, 1f, 40f) }, bullet);
        Assert.Equal(63, bull.GetComponent<DamageManager>().hp);
        Assert.True(GuiManager.instance.headShotText.activeSelf);
        Assert.True(head.GetComponent<AudioSource>().isPlaying);
        Program.Run(1.1f);
        Assert.False(GuiManager.instance.headShotText.activeSelf);
        Assert.True(head.GetComponent<CapsuleCollider>().enabled);

        bullet.Damage = 30f;
        head.OnHit(new RaycastHit(), bullet);
        Program.Run(1.1f);
        Assert.False(head.GetComponent<CapsuleCollider>().enabled);
        head.OnHit(new RaycastHit(), bullet);
        Assert.Equal(-27, bull.GetComponent<DamageManager>().hp);
    }

    [Fact]
    public void ABullAtZeroHpDiesOnceIsCountedAndIsRemovedLater()
    {
        Load("01");
        var generator = NewLevelBullGenerator.instance;
        generator.regenerationTime = 100f;
        Engine.Step(0.05f);
        GameObject bull = generator.transform.GetChild(0).gameObject;

        bull.GetComponent<DamageManager>().hp = 0;
        Program.Run(0.2f);
        Assert.True(bull.GetComponent<BullAnimator1>().isDead);
        Assert.True(bull.GetComponent<Animator>().GetBool("Death"));
        Assert.False(bull.GetComponent<NavMeshAgent>().enabled);
        Assert.False(bull.GetComponent<NavigationScript>().enabled);
        Assert.Equal(1, GuiManager.instance.monstersKilled);
        Program.Run(3f);
        Assert.False(bull);
        Assert.Equal(0, generator.transform.childCount);
    }
}
