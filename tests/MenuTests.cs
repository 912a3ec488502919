using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void ChoosingALevelSavesItAndPlayStartsIt()
    {
        Load("Menu");
        string log = Output(() => LevelManager.instance.LoadLevel(2));
        Assert.True(SoundManager.instance.ButtonAudioSource.isPlaying);
        Assert.Contains("Analytics: loadlevel", log);
        Assert.Contains("AdMob: interstitial requested", log);
        Assert.True(GuiManager.instance.uiPanels[12].activeSelf);
        Assert.False(GuiManager.instance.uiPanels[0].activeSelf);
        Assert.True(GuiManager.instance.descriptionPanels[1].activeSelf);
        Assert.False(GuiManager.instance.descriptionPanels[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelId"));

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
        var locks = Add<LevelLocks>();
        locks.levelLock = new[] { Obj(), Obj(), Obj(), Obj() };
        Engine.Step(0.05f);
        Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(locks.levelLock, l => l.activeSelf));
    }
}
