// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). The host sets the build list
// and builds each scene's objects when sceneLoaded is raised; a load takes effect at the end of
// the frame and ends the old scene's objects, except those kept by DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static readonly List<string> buildScenes = new List<string>();
        public static Action<Scene> sceneLoaded;
        static Scene active;
        static string pending;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static void LoadSceneAsync(int sceneBuildIndex) => pending = buildScenes[sceneBuildIndex];

        internal static void LoadPending()
        {
            if (pending == null) return;
            foreach (var o in Engine.objects.Where(o => o.transform.parent is null && !o.kept).ToList()) Object.Destroy(o);
            active = new Scene { name = pending, buildIndex = buildScenes.IndexOf(pending) };
            pending = null;
            Debug.Log("Scene loaded: " + active.name);
            sceneLoaded?.Invoke(active);
        }

        internal static void Clear()
        {
            buildScenes.Clear();
            sceneLoaded = null;
            active = default;
            pending = null;
        }
    }
}
