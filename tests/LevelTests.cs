using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void EnoughKillsStartABiggerWaveOfTheLevelBeingPlayed()
    {
        PlayerPrefs.SetInt("LevelId", 1);
        Load("01");
        var generator = NewLevelBullGenerator.instance;
        int levelZeroBulls = generator.noOfBullsInLevel[0];
        Program.Run(12.1f);
        Assert.Equal(5, generator.transform.childCount);

        for (int i = 0; i < 5; i++) generator.transform.GetChild(i).GetComponent<DamageManager>().hp = 0;
        Program.Run(0.6f);
        Assert.Equal(1, GameManager.instance.wavesNo);
        Assert.Equal(7, generator.noOfBullsInLevel[1]);
        Assert.Equal(levelZeroBulls, generator.noOfBullsInLevel[0]);
        Assert.Equal(0, GuiManager.instance.monstersKilled);
        Assert.Equal("Wave 2", GameManager.instance.waveText.text);
    }
}
