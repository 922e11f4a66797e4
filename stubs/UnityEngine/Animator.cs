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
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public bool isLooping { get; set; }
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
            c.clips = clipNames.Select(n => new AnimationClip { name = n, length = 1f }).ToArray();
            return c;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public bool IsName(string name) => name == stateName || (stateName != null && name != null && name.EndsWith("." + stateName) && name.StartsWith("Base Layer"));
        public bool IsTag(string tag) => false;
        public int shortNameHash => Animator.StringToHash(stateName ?? "");
        public int fullPathHash => Animator.StringToHash("Base Layer." + stateName);
        public int nameHash => fullPathHash;
        public int tagHash => 0;
        public float normalizedTime { get; internal set; }
        public float length => 1f;
        public float speed => 1f;
        public float speedMultiplier => 1f;
        public bool loop => false;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }

    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        bool controllerLooked;
        [NonSerialized] string current, pendingPlay;
        [NonSerialized] int enteredFrame;
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, object> parameters_ = new Dictionary<string, object>();
        readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }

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
        public bool isInitialized => runtimeAnimatorController != null;
        public int layerCount => runtimeAnimatorController == null ? 0 : 1;
        public string GetLayerName(int layerIndex) => "Base Layer";
        public bool hasBoundPlayables => runtimeAnimatorController != null;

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
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Animator is not playing an AnimatorController"); return; }
            var s = Find(stateName);
            if (s == null) { if (runtimeAnimatorController != null) Debug.LogWarning("Animator.GotoState: State could not be found"); return; }
            pendingPlay = s.name;
        }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { var s = FindHash(stateNameHash); if (s != null) pendingPlay = s.name; }
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => Play(stateName, layer);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) => Play(stateName);

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetTrigger(int id) { foreach (var s in runtimeAnimatorController?.states.Values ?? Enumerable.Empty<RuntimeAnimatorController.State>()) foreach (var t in s.triggers.Keys) if (StringToHash(t) == id) triggers.Add(t); }
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => parameters_[name] = value;
        public bool GetBool(string name) => triggers.Contains(name) || (parameters_.TryGetValue(name, out var v) && v is bool b && b);
        /// <summary>The controller's triggers (from its states) and the parameters set so far.</summary>
        public AnimatorControllerParameter[] parameters
            => (runtimeAnimatorController?.states.Values.SelectMany(s => s.triggers.Keys) ?? Enumerable.Empty<string>()).Distinct()
               .Select(t => new AnimatorControllerParameter { name = t, type = AnimatorControllerParameterType.Trigger })
               .Concat(this.parameters_.Select(kv => new AnimatorControllerParameter { name = kv.Key, type = kv.Value is bool ? AnimatorControllerParameterType.Bool : kv.Value is int ? AnimatorControllerParameterType.Int : AnimatorControllerParameterType.Float }))
               .ToArray();
        public void SetFloat(string name, float value) => parameters_[name] = value;
        public float GetFloat(string name) => parameters_.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => parameters_[name] = value;
        public int GetInteger(string name) => parameters_.TryGetValue(name, out var v) && v is int i ? i : 0;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => new AnimatorStateInfo { stateName = current, normalizedTime = current != null && Time.frameCount > enteredFrame ? 1f : 0f };
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { stateName = pendingPlay };
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == current);
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
        }
        public bool IsInTransition(int layerIndex) => false;
        public void Rebind() { current = null; pendingPlay = null; triggers.Clear(); }
        public void Update(float deltaTime) => Step();

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            foreach (var s in runtimeAnimatorController?.states.Keys ?? Enumerable.Empty<string>())
                foreach (var b in Behaviours(s)) if (b is T t) return t;
            return null;
        }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
            => (runtimeAnimatorController?.states.Keys ?? Enumerable.Empty<string>()).SelectMany(Behaviours).OfType<T>().ToArray();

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
        void Exit()
        {
            if (current == null) return;
            var info = new AnimatorStateInfo { stateName = current, normalizedTime = 1f };
            var leaving = current;
            current = null;
            foreach (var b in Behaviours(leaving).ToList())
                try { b.OnStateExit(this, info, 0); } catch (Exception e) { World.Report(e); }
        }

        /// <summary>Switched off (its GameObject or a parent deactivated): as Unity rebinds it, it starts over from its default state when it
        /// is on again, even within the same frame; what was to be played and the triggers set are dropped.</summary>
        internal void Disabled() { current = null; pendingPlay = null; triggers.Clear(); }

        /// <summary>One animator update (called by the frame loop after LateUpdate).</summary>
        internal void Step()
        {
            var c = runtimeAnimatorController;
            if (c == null) return;
            if (pendingPlay != null) { var p = pendingPlay; pendingPlay = null; Exit(); Enter(p); return; }
            if (current == null) { if (c.defaultState != null && c.states.ContainsKey(c.defaultState)) Enter(c.defaultState); return; }
            if (speed == 0f || Time.frameCount <= enteredFrame) return;
            var s = Find(current);
            if (s == null) return;
            var trig = s.triggers.Keys.FirstOrDefault(triggers.Contains);
            if (trig != null) { triggers.Remove(trig); Exit(); Enter(s.triggers[trig]); return; }
            var info = new AnimatorStateInfo { stateName = current, normalizedTime = 1f };
            foreach (var b in Behaviours(current).ToList())
                try { b.OnStateUpdate(this, info, 0); } catch (Exception e) { World.Report(e); }
            if (s.next != null && current == s.name) { Exit(); Enter(s.next); }
        }

    }
}
