// Stand-in for Unity's SceneManager and Scene: a load takes effect at the next frame; every scene object but those kept
// by DontDestroyOnLoad is destroyed, then the host's builder for that index makes the new scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The scene an object belongs to; it is no longer loaded while it unloads.
    /// </summary>
    public struct Scene
    {
        public bool isLoaded { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Stand-in only: the host's scene builders, by build index.
        /// </summary>
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        internal static int pending = -1;

        /// <summary>
        /// Stand-in only: the index of the scene loaded last.
        /// </summary>
        public static int loadedIndex { get; private set; } = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        internal static void Apply()
        {
            if (pending < 0) return;
            loadedIndex = pending;
            pending = -1;
            Engine.Load(builders[loadedIndex]);
        }
    }
}
