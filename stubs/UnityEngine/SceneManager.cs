// Stand-in for UnityEngine.SceneManagement. Loading a scene destroys the objects of the one
// before and builds the new one from the builder the host gave for its name (a scene file in
// Unity); the built objects get Awake and OnEnable only once the whole scene stands. An async
// load's progress rises by 0.3 a frame to 0.9, as Unity reports it, and the scene changes on the
// frame after that.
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
        /// <summary>Host-only: the builder of each scene, by name.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene _active;
        static string _pendingName;
        static AsyncOperation _pending;

        public static Scene GetActiveScene() => _active;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            _pendingName = sceneName;
            return _pending = new AsyncOperation();
        }

        public static void LoadScene(string sceneName)
        {
            Engine.Unload();
            _active = new Scene { name = sceneName };
            Engine.building = true;
            try
            {
                if (builders.TryGetValue(sceneName, out var build)) build();
                else Debug.LogWarning("Scene '" + sceneName + "' has no builder; it is loaded empty.");
            }
            finally
            {
                Engine.building = false;
            }
            Engine.SyncAll();
        }

        internal static void CompleteLoad()
        {
            if (_pending == null) return;
            if (_pending.progress < 0.9f)
            {
                _pending.progress = Math.Min(0.9f, _pending.progress + 0.3f);
                return;
            }
            var operation = _pending;
            _pending = null;
            LoadScene(_pendingName);
            operation.progress = 1f;
            operation.isDone = true;
        }
    }
}

namespace UnityEngine.UI
{
}
