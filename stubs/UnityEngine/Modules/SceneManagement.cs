// Engine stand-in: UnityEngine.SceneManagement (scenes have no file here: a load swaps the scene's objects and calls back).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string name, int handle) { this.name = name; this.handle = handle; }
        public string name { get; }
        /// <summary>A scene loaded from a (placeholder) bundle is blank: look-ups by name make what it would have held.</summary>
        internal bool isBlank => handle > 1 && name != SceneManager.firstSceneName;
        public int handle { get; }
        public string path => "Assets/Scenes/" + name + ".unity";
        /// <summary>
        /// This stub returns every root object whatever its scene, DontDestroyOnLoad ones included,
        /// unlike Unity, which gives only this scene's roots.
        /// </summary>
        public GameObject[] GetRootGameObjects() => GameObject.s_Roots.ToArray();
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object o) => o is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        internal const string firstSceneName = "Main";
        static Scene s_Active = new Scene(firstSceneName, 1);
        static int s_Next = 2;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => s_Active;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => PlayerLoop.Post(() => Load(sceneName, mode, null));
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            PlayerLoop.Post(() => Load(sceneName, mode, op));
            return op;
        }

        static void Load(string name, LoadSceneMode mode, AsyncOperation op)
        {
            var old = s_Active;
            var scene = new Scene(name, s_Next++);
            if (mode == LoadSceneMode.Single)
            {
                foreach (var g in GameObject.s_Roots.ToArray()) if (!g.m_DontDestroy) g.DestroyNow();
                sceneUnloaded?.Invoke(old);
                s_Active = scene;
                activeSceneChanged?.Invoke(old, scene);
            }
            sceneLoaded?.Invoke(scene, mode);
            op?.Complete();
        }
    }
}
