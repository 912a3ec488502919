using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared engine with the program's build list and scenes.
public abstract class GameTest
{
    protected GameTest() => Program.Setup();

    // The scene is built and awake; its Start runs on the next frame.
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(0.05f);
    }

    // The level scene without its generator's spawning.
    protected static void LoadQuietLevel()
    {
        Load("01");
        NewLevelBullGenerator.instance.enabled = false;
        Engine.Step(0.05f);
    }

    // A LevelManager in the level scene, counting down the given kills.
    protected static LevelManager KillTally(int kills)
    {
        var levels = Add<LevelManager>();
        levels.levelKills = new[] { kills };
        levels.levelButtons = new UnityEngine.UI.Button[0];
        return levels;
    }

    protected static GameObject Obj(string name = "Object", float x = 0f, float y = 0f, float z = 0f)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    protected static T Add<T>() where T : Component => Obj(typeof(T).Name).AddComponent<T>();

    protected static GameObject Bull(float z) =>
        UnityEngine.Object.Instantiate(NewLevelBullGenerator.instance.orcsPoll[0], new Vector3(0f, 0f, z), Quaternion.identity, null);

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
