// Stand-in-only driver of the headless UnityEngine: the frame loop, the clock, scenes as registered builds, and the main-thread SynchronizationContext.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of unscaled time that one Frame() advances (scaled time moves by FrameTime * Time.timeScale).</summary>
        public static float FrameTime = 1f / 60f;
        /// <summary>True after Application.Quit.</summary>
        internal static bool Quit { get; set; }
        /// <summary>Exceptions thrown by the game's callbacks (messages, coroutines, continuations); Unity logs them and goes on, so does this.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Raised once each frame after Update, before the coroutines and the Animators (tweens, view transitions, typewriters finish on it,
        /// as Unity updates them in Update and coroutines).</summary>
        public static event Action OnFrame;
        public static string ContentPath { get; private set; } = "";

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly FrameContext context = new FrameContext();
        /// <summary>Loaders of asset types from files, by type (Addressables uses them for labels): path -> asset.</summary>
        public static readonly Dictionary<Type, Func<string, Object>> AssetLoaders = new Dictionary<Type, Func<string, Object>>();

        public static void Reset(string dataPath, string contentPath)
        {
            World.Reset();
            scenes.Clear();
            Errors.Clear();
            OnFrame = null;
            Quit = false;
            Time.ResetClock();
            Application.dataPath = dataPath ?? "";
            ContentPath = contentPath ?? "";
            if (!string.IsNullOrEmpty(dataPath)) Directory.CreateDirectory(dataPath);
            PlayerPrefs.Load(string.IsNullOrEmpty(dataPath) ? null : Path.Combine(dataPath, "PlayerPrefs.txt"));
            SceneManagement.SceneManager.ResetState();
            AddressableAssets.Addressables.ResetState();
            Input.ResetState();
            context.Clear();
            SynchronizationContext.SetSynchronizationContext(context);
            context.thread = Thread.CurrentThread;
        }

        public static void RegisterScene(string sceneName, Action build) => scenes[sceneName] = build;

        /// <summary>Creates (or finds) the object at a '/'-separated path of the scene being built, adds the components and fills their serialized fields with blank placeholders.</summary>
        public static GameObject AddToScene(string objectPath, params Type[] components)
        {
            World.building++;
            int before = World.objects.Count;
            GameObject go = null;
            try
            {
                Transform parent = null;
                foreach (var part in objectPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Transform found = parent == null
                        ? World.objects.FirstOrDefault(g => !g.destroyed && g.transform.parentT == null && g.name == part && g.sceneName == SceneManagement.SceneManager.activeSceneName)?.transform
                        : parent.children.FirstOrDefault(c => c.gameObject.name == part);
                    if (found == null)
                    {
                        found = new GameObject(part, true).transform;
                        if (parent != null) found.SetParent(parent, false);
                    }
                    parent = found;
                }
                go = parent.gameObject;
                foreach (var t in components)
                {
                    var c = go.AddComponent(t);
                    Placeholders.Fill(c, 0);
                }
            }
            finally { World.building--; }
            if (World.building == 0)
            {
                World.ActivateTree(go.transform.root.gameObject);
                foreach (var made in World.objects.Skip(before).Where(g => g.transform.parentT == null).ToList()) World.ActivateTree(made);
            }
            return go;
        }

        public static void Frame()
        {
            if (SynchronizationContext.Current != context) SynchronizationContext.SetSynchronizationContext(context);
            context.thread = Thread.CurrentThread;
            // Each frame advances the clock by the fixed FrameTime, not by elapsed real time as
            // Unity's deltaTime does.
            Time.Advance(FrameTime);
            SceneManagement.SceneManager.ProcessPending();
            foreach (var mb in World.LiveBehaviours().ToList())
                if (mb.awoken && !mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    if (World.Call(mb, "Start") is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
                }
            foreach (var mb in World.LiveBehaviours().ToList())
                if (mb.started && mb.isActiveAndEnabled) World.Call(mb, "Update");
            AddressableAssets.Addressables.ProcessPending();
            try { OnFrame?.Invoke(); } catch (Exception e) { World.Report(e); }
            context.Pump();
            Scheduler.Tick(false);
            foreach (var mb in World.LiveBehaviours().ToList())
                if (mb.started && mb.isActiveAndEnabled) World.Call(mb, "LateUpdate");
            // Animators step here, after LateUpdate, whereas Unity evaluates them between Update
            // and LateUpdate, so LateUpdate sees the state of the previous frame.
            foreach (var anim in World.objects.ToList().SelectMany(g => g.components.OfType<Animator>()).ToList())
                if (!anim.destroyed && anim.isActiveAndEnabled) anim.Step();
            context.Pump();
            Scheduler.Tick(true);
            World.ProcessDestroys();
            Input.EndFrame();
        }

        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                if (Quit) return done();
                Frame();
            }
            return done();
        }

        internal static void ApplicationQuit()
        {
            if (Quit) return;
            foreach (var mb in World.LiveBehaviours().ToList()) if (mb.awoken) World.Call(mb, "OnApplicationQuit");
            Quit = true;
            PlayerPrefs.Save();
        }

        /// <summary>A blank asset of the type, named as asked (missing art).</summary>
        internal static Object BlankAsset(Type type, string name)
        {
            Object o;
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                bool was = World.makingAssets; World.makingAssets = true;
                try { o = Placeholders.NewObject(name, 0); } finally { World.makingAssets = was; }
            }
            else if (type == typeof(Sprite)) { var tex = new Texture2D(4, 4) { name = name }; o = Sprite.Create(tex, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)); }
            else if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D(4, 4);
            else if (type == typeof(Material)) o = new Material((Shader)null);
            else if (type == typeof(TextAsset)) o = new TextAsset("");
            else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) o = ScriptableObject.CreateInstance(type);
            else if (!type.IsAbstract && type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null && !typeof(Component).IsAssignableFrom(type))
                o = (Object)Activator.CreateInstance(type, true);
            else return null;
            o.name = name;
            return o;
        }
    }

    /// <summary>The main thread's SynchronizationContext: posted continuations run when Engine.Frame pumps.</summary>
    internal sealed class FrameContext : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
        internal Thread thread;
        public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Enqueue((d, state)); }
        public override void Send(SendOrPostCallback d, object state)
        {
            // From another thread, this only queues the call and returns at once, unlike Unity's
            // main-thread context, which blocks the caller until the call has run.
            if (Thread.CurrentThread == thread) d(state); else Post(d, state);
        }
        public override SynchronizationContext CreateCopy() => this;
        internal void Clear() { lock (queue) queue.Clear(); }
        internal void Pump()
        {
            for (int guard = 0; guard < 100000; guard++)
            {
                (SendOrPostCallback d, object s) item;
                lock (queue) { if (queue.Count == 0) return; item = queue.Dequeue(); }
                try { item.d(item.s); } catch (Exception e) { World.Report(e); }
            }
        }
    }
}
