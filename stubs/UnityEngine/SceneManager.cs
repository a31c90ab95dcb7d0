// A plain stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are built by the
// functions the host registers, and loading one destroys the objects of the one before.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string pendingScene;
        private static string loadedScene = string.Empty;

        /// <summary>
        /// The root objects of the loaded scene, in the order they were made.
        /// </summary>
        internal static readonly List<GameObject> roots = new List<GameObject>();

        /// <summary>
        /// The host's part: the function that builds the named scene, as its scene file would.
        /// </summary>
        public static void RegisterScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(loadedScene);
        }

        /// <summary>
        /// Loads the scene at the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
                return;
            }
            pendingScene = sceneName;
        }

        internal static bool loadPending()
        {
            if (pendingScene == null)
            {
                return false;
            }
            string sceneName = pendingScene;
            pendingScene = null;
            foreach (GameObject root in roots.ToArray())
            {
                root.destroy();
            }
            PlayerLoop.clear();
            loadedScene = sceneName;
            scenes[sceneName]();
            return true;
        }
    }

    public struct Scene
    {
        public string name { get; }

        internal Scene(string name)
        {
            this.name = name;
        }

        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.roots.ToArray();
        }
    }
}
