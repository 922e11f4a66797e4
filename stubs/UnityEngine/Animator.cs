// Stand-in of UnityEngine's Animator with StateMachineBehaviour, AnimatorStateInfo, RuntimeAnimatorController and AnimationClip: runs a controller read from contentPath/Animator/<controller>.json; a state ends after one frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    /// <summary>
    /// A controller file (contentPath/Animator/&lt;name&gt;.json):
    /// { "default": "Idle", "clips": ["Idle", "Face_Eye01"],
    ///   "states": { "Idle": { "behaviours": ["LogoStateMachine"], "next": "Run", "triggers": { "Go": "Run" } }, "Run": {} } }
    /// A state's "next" is entered when the state ends (one frame after it was entered); "triggers" maps a trigger to the state it leads to.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        internal sealed class State
        {
            public string name;
            public List<string> behaviours = new List<string>();
            public string next;
            public Dictionary<string, string> triggers = new Dictionary<string, string>();
        }
        internal readonly Dictionary<string, State> states = new Dictionary<string, State>();
        internal string defaultState;
        AnimationClip[] clips = new AnimationClip[0];
        public AnimationClip[] animationClips => clips;

        public RuntimeAnimatorController() { }
        /// <summary>Stand-in only: the controller read from contentPath/Animator/&lt;name&gt;.json (null when there is no such file).</summary>
        public static RuntimeAnimatorController Load(string name)
        {
            var file = Path.Combine(Engine.ContentPath, "Animator", name + ".json");
            return File.Exists(file) ? Parse(name, File.ReadAllText(file)) : null;
        }
        internal static RuntimeAnimatorController Parse(string name, string json)
        {
            var c = new RuntimeAnimatorController { name = name };
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            var root = doc.RootElement;
            if (root.TryGetProperty("states", out var states))
                foreach (var p in states.EnumerateObject())
                {
                    var s = new State { name = p.Name };
                    if (p.Value.TryGetProperty("behaviours", out var b)) s.behaviours = b.EnumerateArray().Select(x => x.GetString()).ToList();
                    if (p.Value.TryGetProperty("next", out var n) && n.ValueKind == JsonValueKind.String) s.next = n.GetString();
                    if (p.Value.TryGetProperty("triggers", out var t)) foreach (var tp in t.EnumerateObject()) s.triggers[tp.Name] = tp.Value.GetString();
                    c.states[p.Name] = s;
                }
            c.defaultState = root.TryGetProperty("default", out var d) ? d.GetString() : c.states.Keys.FirstOrDefault();
            var clipNames = root.TryGetProperty("clips", out var cl) ? cl.EnumerateArray().Select(x => x.GetString()).ToList() : c.states.Keys.ToList();
            c.clips = clipNames.Select(n => new AnimationClip { name = n }).ToArray();
            return c;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public bool IsName(string name) => name == stateName || (stateName != null && name != null && name.EndsWith("." + stateName) && name.StartsWith("Base Layer"));
        public float normalizedTime { get; internal set; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        bool controllerLooked;
        [NonSerialized] string current, pendingPlay;
        [NonSerialized] int enteredFrame;
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();

        public float speed { get; set; } = 1f;

        /// <summary>Settable; when never set, the controller named like the GameObject (contentPath/Animator/&lt;name&gt;.json), else none.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get
            {
                if (!controllerLooked) { controllerLooked = true; controller = RuntimeAnimatorController.Load(gameObject.name.Replace("(Clone)", "")); }
                return controller;
            }
            set { controller = value; controllerLooked = true; current = null; pendingPlay = null; behaviours.Clear(); }
        }
        public int layerCount => runtimeAnimatorController == null ? 0 : 1;

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
                return (int)h;
            }
        }

        RuntimeAnimatorController.State Find(string nameOrPath)
        {
            var c = runtimeAnimatorController;
            if (c == null || nameOrPath == null) return null;
            if (c.states.TryGetValue(nameOrPath, out var s)) return s;
            var dot = nameOrPath.LastIndexOf('.');
            return dot >= 0 && c.states.TryGetValue(nameOrPath.Substring(dot + 1), out s) ? s : null;
        }
        RuntimeAnimatorController.State FindHash(int hash)
            => runtimeAnimatorController?.states.Values.FirstOrDefault(s => StringToHash(s.name) == hash || StringToHash("Base Layer." + s.name) == hash);

        public bool HasState(int layerIndex, int stateID) => layerIndex == 0 && FindHash(stateID) != null;

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        /// <summary>
        /// The layer and normalizedTime arguments are ignored here, and the state is only queued
        /// until the next Step; Unity uses them to pick the layer and the start offset within the
        /// state.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Animator is not playing an AnimatorController"); return; }
            var s = Find(stateName);
            if (s == null) { if (runtimeAnimatorController != null) Debug.LogWarning("Animator.GotoState: State could not be found"); return; }
            pendingPlay = s.name;
        }

        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        /// <summary>
        /// This reads the set trigger names, since this stub keeps no Bool parameters; Unity's
        /// GetBool reads a Bool parameter of the controller.
        /// </summary>
        public bool GetBool(string name) => triggers.Contains(name);
        /// <summary>The controller's triggers (from its states).</summary>
        public AnimatorControllerParameter[] parameters
            => (runtimeAnimatorController?.states.Values.SelectMany(s => s.triggers.Keys) ?? Enumerable.Empty<string>()).Distinct()
               .Select(t => new AnimatorControllerParameter { name = t, type = AnimatorControllerParameterType.Trigger })
               .ToArray();

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => new AnimatorStateInfo { stateName = current, normalizedTime = current != null && Time.frameCount > enteredFrame ? 1f : 0f };
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { stateName = pendingPlay };

        List<StateMachineBehaviour> Behaviours(string state)
        {
            if (behaviours.TryGetValue(state, out var list)) return list;
            list = new List<StateMachineBehaviour>();
            var s = Find(state);
            if (s != null)
                foreach (var typeName in s.behaviours)
                {
                    var t = World.FindType(typeName);
                    if (t == null || !typeof(StateMachineBehaviour).IsAssignableFrom(t)) { Debug.LogError("Animator: no StateMachineBehaviour named " + typeName); continue; }
                    list.Add((StateMachineBehaviour)ScriptableObject.CreateInstance(t));
                }
            return behaviours[state] = list;
        }

        void Enter(string state)
        {
            current = state; enteredFrame = Time.frameCount;
            var info = new AnimatorStateInfo { stateName = state };
            foreach (var b in Behaviours(state).ToList())
                try { b.OnStateEnter(this, info, 0); } catch (Exception e) { World.Report(e); }
        }

        /// <summary>Switched off (its GameObject or a parent deactivated): as Unity rebinds it, it starts over from its default state when it
        /// is on again, even within the same frame; what was to be played and the triggers set are dropped.</summary>
        internal void Disabled() { current = null; pendingPlay = null; triggers.Clear(); }

        /// <summary>One animator update (called by the frame loop after LateUpdate).</summary>
        internal void Step()
        {
            var c = runtimeAnimatorController;
            if (c == null) return;
            if (pendingPlay != null) { var p = pendingPlay; pendingPlay = null; Enter(p); return; }
            if (current == null) { if (c.defaultState != null && c.states.ContainsKey(c.defaultState)) Enter(c.defaultState); return; }
            // Any nonzero speed acts like 1 here, and only 0 halts the state; Unity scales
            // playback by speed.
            if (speed == 0f || Time.frameCount <= enteredFrame) return;
            var s = Find(current);
            if (s == null) return;
            var trig = s.triggers.Keys.FirstOrDefault(triggers.Contains);
            if (trig != null) { triggers.Remove(trig); Enter(s.triggers[trig]); return; }
            if (s.next != null) Enter(s.next);
        }

    }
}
