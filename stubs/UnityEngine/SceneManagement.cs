// Stand-in for the engine's scene management: the host's build list and loads at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        static readonly List<string> names = new List<string>();
        static readonly List<Action> builds = new List<Action>();
        internal static Scene active = new Scene("", -1);

        // Registers a scene in the build list; its build index is the order of registration.
        public static void AddToBuild(string name, Action build)
        {
            int index = names.IndexOf(name);
            if (index >= 0)
            {
                builds[index] = build;
                return;
            }
            names.Add(name);
            builds.Add(build);
        }

        public static void LoadScene(string sceneName)
        {
            if (!names.Contains(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Engine.RequestLoad(sceneName);
        }

        public static Scene GetActiveScene() { return active; }

        internal static int IndexOf(string name) { return names.IndexOf(name); }
        internal static Action BuildAction(int index) { return index >= 0 ? builds[index] : null; }
    }
}
