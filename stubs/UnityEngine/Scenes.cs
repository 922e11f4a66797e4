// Stand-in of UnityEngine.SceneManagement and AsyncOperation: scenes are the builds registered with Engine.RegisterScene; loading finishes on the next frame, async progress stops at 0.9 until activation is allowed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal void Finish() { progress = 1f; isDone = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }
        public GameObject[] GetRootGameObjects()
        {
            var n = sceneName;
            return World.objects.Where(g => !g.destroyed && g.transform.parentT == null && (n == "DontDestroyOnLoad" ? g.dontDestroyOnLoad : !g.dontDestroyOnLoad && g.sceneName == n)).ToArray();
        }
    }

    public static class SceneManager
    {
        internal static string activeSceneName;
        static readonly List<(AsyncOperation op, string name, int age)> pending = new List<(AsyncOperation, string, int)>();

        internal static void ResetState() { activeSceneName = null; pending.Clear(); }

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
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

        /// <summary>At the start of each frame: a pending load reaches 0.9, then (when allowed) the scene is swapped in.</summary>
        internal static void ProcessPending()
        {
            for (int i = 0; i < pending.Count; i++)
            {
                var (op, name, age) = pending[i];
                // The stub sets progress straight to 0.9 on the first frame after the request. In
                // Unity, progress climbs gradually as the scene loads.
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
            foreach (var go in World.objects.Where(g => !g.destroyed && g.transform.parentT == null && !g.dontDestroyOnLoad).ToList())
                World.DestroyNow(go);
            World.pendingDestroy.RemoveAll(p => Object.IsNull(p.obj));
            activeSceneName = name;
            World.building++;
            try { Engine.scenes[name](); }
            catch (Exception e) { World.Report(e); }
            finally { World.building--; }
            foreach (var go in World.objects.Where(g => !g.destroyed && g.transform.parentT == null).ToList())
                World.ActivateTree(go);
        }
    }
}
