// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): scenes without content, loads recorded and applied on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string n;
        internal Scene(string name) { n = name; }
        public string name { get { return n; } }
        /// <summary>
        /// Made from the name under a fixed folder; Unity gives the scene's actual asset path.
        /// </summary>
        public string path { get { return n == null ? null : "Assets/Scenes/" + n + ".unity"; } }
        public bool isLoaded { get { return n != null && SceneManager.loaded.Contains(n); } }
        public int buildIndex { get { return SceneManager.buildScenes.IndexOf(n); } }
        public static bool operator ==(Scene a, Scene b) { return a.n == b.n; }
        public static bool operator !=(Scene a, Scene b) { return a.n != b.n; }
        public override bool Equals(object o) { return o is Scene s && s.n == n; }
        public override int GetHashCode() { return n == null ? 0 : n.GetHashCode(); }
    }

    public static class SceneManager
    {
        class Pending { public string name; public LoadSceneMode mode; public bool unload; public AsyncOperation op; }
        public static readonly List<string> requested = new List<string>();
        public static readonly List<string> buildScenes = new List<string>();
        internal static readonly List<string> loaded = new List<string>();
        static readonly List<Pending> pending = new List<Pending>();
        static string active = "";

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        public static Scene GetActiveScene() { return new Scene(active); }
        /// <summary>
        /// Gives a scene for any name, whether it is loaded or not; Unity searches only loaded
        /// scenes and gives an invalid scene when none matches.
        /// </summary>
        public static Scene GetSceneByName(string name) { return new Scene(name); }

        /// <summary>
        /// An index outside the build list turns into a scene named by its digits, and that load
        /// still goes ahead; Unity logs an error and loads nothing for such an index.
        /// </summary>
        static string NameOf(int index) { return index >= 0 && index < buildScenes.Count ? buildScenes[index] : index.ToString(); }
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(NameOf(sceneBuildIndex), mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { return LoadSceneAsync(NameOf(sceneBuildIndex), mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            requested.Add(sceneName);
            var p = new Pending { name = sceneName, mode = mode, op = new AsyncOperation() };
            pending.Add(p);
            return p.op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // An unloading scene no longer counts as loaded.
            if (!loaded.Remove(sceneName)) return null;
            var p = new Pending { name = sceneName, unload = true, op = new AsyncOperation() };
            pending.Add(p);
            return p.op;
        }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { return UnloadSceneAsync(scene.name); }
        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(string sceneName) { return Unload(sceneName); }

        static bool Unload(string name)
        {
            if (!loaded.Remove(name)) return false;
            Unloaded(name);
            return true;
        }

        static void Unloaded(string name)
        {
            sceneUnloaded?.Invoke(new Scene(name));
            if (active == name) active = loaded.FirstOrDefault() ?? "";
        }

        internal static void Apply()
        {
            foreach (var p in pending.ToArray())
            {
                if (!p.op.allowSceneActivation) { p.op.progress = 0.9f; return; }
                pending.Remove(p);
                // An additive load of a scene that is already loaded adds nothing here, while
                // Unity loads a second copy of it.
                if (p.unload) Unloaded(p.name);
                else if (p.mode == LoadSceneMode.Additive) { if (!loaded.Contains(p.name)) loaded.Add(p.name); }
                else
                {
                    foreach (var go in Engine.objects.ToArray())
                        if (go && go.transform.parent == null && !go.dontDestroy) Engine.DestroyNow(go);
                    var old = loaded.ToArray();
                    loaded.Clear();
                    foreach (var s in old) sceneUnloaded?.Invoke(new Scene(s));
                    loaded.Add(p.name);
                    active = p.name;
                    Time.LevelLoaded();
                }
                p.op.progress = 1f;
                p.op.isDone = true;
                try { if (!p.unload) sceneLoaded?.Invoke(new Scene(p.name), p.mode); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void Reset(string scene)
        {
            requested.Clear();
            pending.Clear();
            loaded.Clear();
            if (!string.IsNullOrEmpty(scene)) loaded.Add(scene);
            active = scene ?? "";
        }
    }
}
