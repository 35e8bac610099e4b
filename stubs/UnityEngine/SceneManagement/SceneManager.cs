// Stand-in for UnityEngine.SceneManagement: scenes are built by builders the host registers under their names.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        static Scene _active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Registers what a scene holds: the builder creates its objects when the scene loads.</summary>
        public static void Register(string name, Action builder) => _builders[name] = builder;

        internal static void Reset() => _active = new Scene { name = "" };

        public static Scene GetActiveScene() => _active;


        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!_builders.TryGetValue(sceneName, out var build))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (mode == LoadSceneMode.Single) Engine.UnloadScene();
            _active = new Scene { name = sceneName };
            build();
            sceneLoaded?.Invoke(_active, mode);
        }

        /// <summary>The scene changes at the start of the next frame, then the operation is done.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            op.Finish = () => LoadScene(sceneName, mode);
            SceneOps.Add(op);
            return op;
        }

        internal static readonly List<AsyncOperation> SceneOps = new List<AsyncOperation>();

        internal static void RunPending()
        {
            foreach (var op in SceneOps.ToArray())
                if (op.allowSceneActivation) { SceneOps.Remove(op); op.Complete(); }
        }
    }
}
