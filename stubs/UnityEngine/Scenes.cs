// Stand-in of UnityEngine.SceneManagement and AsyncOperation: scenes are the builds registered with Engine.RegisterScene; loading finishes on the next frame, async progress stops at 0.9 until activation is allowed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> completedHandlers;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else completedHandlers += value; }
            remove { completedHandlers -= value; }
        }
        internal void Finish() { progress = 1f; isDone = true; completedHandlers?.Invoke(this); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }
        public string name => sceneName;
        public string path => sceneName == null ? "" : "Assets/Scenes/" + sceneName + ".unity";
        public int buildIndex => SceneManager.order.IndexOf(sceneName);
        public bool isLoaded => sceneName != null && (sceneName == SceneManager.activeSceneName || sceneName == "DontDestroyOnLoad");
        public bool IsValid() => sceneName != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects()
        {
            var n = sceneName;
            return World.objects.Where(g => !g.destroyed && g.transform.parentT == null && (n == "DontDestroyOnLoad" ? g.dontDestroyOnLoad : !g.dontDestroyOnLoad && g.sceneName == n)).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.sceneName == b.sceneName;
        public static bool operator !=(Scene a, Scene b) => a.sceneName != b.sceneName;
        public bool Equals(Scene o) => sceneName == o.sceneName;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => sceneName?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        internal static string activeSceneName;
        internal static List<string> order => Engine.scenes.Keys.ToList();
        static readonly List<(AsyncOperation op, string name, int age)> pending = new List<(AsyncOperation, string, int)>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static void ResetState() { activeSceneName = null; pending.Clear(); sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null; }

        public static int sceneCount => activeSceneName == null ? 0 : 1;
        public static int sceneCountInBuildSettings => Engine.scenes.Count;
        public static Scene GetActiveScene() => new Scene(activeSceneName);
        public static Scene GetSceneByName(string name) => name == activeSceneName ? new Scene(name) : default;
        public static Scene GetSceneAt(int index) => new Scene(activeSceneName);
        public static bool SetActiveScene(Scene scene) => scene.name == activeSceneName;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(NameOf(sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(NameOf(sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (sceneName == null || !Engine.scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation();
            pending.Add((op, sceneName, 0));
            return op;
        }
        static string NameOf(int index) => index >= 0 && index < order.Count ? order[index] : null;

        /// <summary>At the start of each frame: a pending load reaches 0.9, then (when allowed) the scene is swapped in.</summary>
        internal static void ProcessPending()
        {
            for (int i = 0; i < pending.Count; i++)
            {
                var (op, name, age) = pending[i];
                op.progress = 0.9f;
                pending[i] = (op, name, age + 1);
                if (!op.allowSceneActivation) continue;
                if (pending.Take(i).Any(p => !p.op.allowSceneActivation)) continue; // loads activate in order
                pending.RemoveAt(i); i--;
                Activate(name);
                op.Finish();
            }
        }

        static void Activate(string name)
        {
            var old = GetActiveScene();
            foreach (var go in World.objects.Where(g => !g.destroyed && g.transform.parentT == null && !g.dontDestroyOnLoad).ToList())
                World.DestroyNow(go);
            World.pendingDestroy.RemoveAll(p => Object.IsNull(p.obj));
            if (old.IsValid()) sceneUnloaded?.Invoke(old);
            activeSceneName = name;
            Time.LevelLoaded();
            World.building++;
            try { Engine.scenes[name](); }
            catch (Exception e) { World.Report(e); }
            finally { World.building--; }
            foreach (var go in World.objects.Where(g => !g.destroyed && g.transform.parentT == null).ToList())
                World.ActivateTree(go);
            var scene = GetActiveScene();
            activeSceneChanged?.Invoke(old, scene);
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }
    }
}
