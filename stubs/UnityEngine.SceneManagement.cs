// Stand-in for the engine's scene loading (UnityEngine.SceneManagement): scenes are not files here,
// so each build index is built by the builder that the engine's part registered for it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static Scene active;

        public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Destroys the open scene's objects, builds the scene of that index and wakes it.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.ToList().ForEach(Engine.Kill);
            Engine.invokes.Clear();
            Engine.tweens.Clear();
            Engine.doomed.Clear();
            active = new Scene { buildIndex = sceneBuildIndex };
            Engine.loading = true;
            builders[sceneBuildIndex]();
            Engine.loading = false;
            Engine.objects.Where(o => o.transform.parent == null).ToList().ForEach(Engine.Enable);
        }

        /// <summary>
        /// The load happens at the end of the current frame.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
