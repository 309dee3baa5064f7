// Stand-in for UnityEngine.SceneManagement: scenes are builders the host registers by name;
// a load takes effect at the start of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void Register(string sceneName, Action builder)
        {
            builders[sceneName] = builder;
        }

        internal static Action Builder(string sceneName)
        {
            return builders[sceneName];
        }

        public static void LoadScene(string sceneName)
        {
            World.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = World.activeScene };
        }
    }
}
