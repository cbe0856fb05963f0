// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): the host registers one builder per
// scene; a load is done by EngineLoop at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject g in EngineLoop.roots)
                if (!g.destroyed) list.Add(g);
            return list.ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string activeName = "";
        internal static string pending;

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        public static void LoadScene(string sceneName) { pending = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() { return new Scene { name = activeName }; }
    }
}
