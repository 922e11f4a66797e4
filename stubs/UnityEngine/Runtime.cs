// Stand-in of the Unity player loop internals: object registry, lifecycle messages, coroutines, deferred Destroy, Instantiate's deep clone and scene-data placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        float until = -1;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        internal void Begin() => until = Time.realtimeSinceStartup + waitTime;
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) Begin();
                if (Time.realtimeSinceStartup < until) return true;
                until = -1; return false;
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object wait;
        internal float wakeTime;
        internal int steppedFrame = -1;
        internal bool steppedAtEnd;
    }

    public class UnityException : Exception { public UnityException() { } public UnityException(string message) : base(message) { } }

    internal static class Scheduler
    {
        internal static List<Coroutine> all = new List<Coroutine>();
        internal static bool atEndOfFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = name };
            all.Add(co);
            Step(co);
            return co;
        }
        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in all.ToList()) if (c.owner == (object)owner && !c.done && which(c)) { c.done = true; all.Remove(c); }
        }
        internal static void StopAllOf(MonoBehaviour owner) => Stop(owner, c => true);

        static void Step(Coroutine co)
        {
            co.steppedFrame = Time.frameCount; co.steppedAtEnd = atEndOfFrame;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { World.Report(e); more = false; }
            if (!more) { co.done = true; all.Remove(co); return; }
            var w = co.routine.Current;
            co.wait = w;
            if (w is WaitForSeconds ws) co.wakeTime = Time.time + ws.seconds;
            else if (w is WaitForSecondsRealtime wr) wr.Begin();
            else if (w is IEnumerator nested && !(w is CustomYieldInstruction) && !co.done)
                co.wait = co.owner.gameObject != null && co.owner.gameObject.activeInHierarchy ? Start(co.owner, nested, null) : null;
        }

        static bool Ready(Coroutine co)
        {
            var w = co.wait;
            if (w is WaitForEndOfFrame) return atEndOfFrame && !(co.steppedFrame == Time.frameCount && co.steppedAtEnd);
            if (atEndOfFrame) return false;
            if (co.steppedFrame == Time.frameCount) return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.time >= co.wakeTime;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return true;
            }
        }

        internal static void Tick(bool endOfFrame)
        {
            atEndOfFrame = endOfFrame;
            try
            {
                foreach (var co in all.ToList())
                {
                    if (co.done) continue;
                    if (Object.IsNull(co.owner) || !co.owner.gameObject.activeInHierarchy) { co.done = true; all.Remove(co); continue; }
                    if (Ready(co)) Step(co);
                }
            }
            finally { atEndOfFrame = false; }
        }
    }

    internal static class World
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float time)> pendingDestroy = new List<(Object, float)>();
        internal static int building; // > 0 while a scene or a clone is being assembled: lifecycle waits
        internal static bool makingAssets; // GameObjects made now are assets (prefabs), outside the world

        internal static void Reset()
        {
            // the old world's objects are gone: references kept to them (e.g. in static fields) compare to null
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects = new List<GameObject>();
            pendingDestroy = new List<(Object, float)>();
            Scheduler.all = new List<Coroutine>();
            building = 0; makingAssets = false;
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
            Engine.Errors.Add(e);
            Debug.LogException(e);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        /// <summary>A method by name on the type or its bases (private ones too); argCount -1 = any.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && !x.IsGenericMethodDefinition && (argCount < 0 || x.GetParameters().Length == argCount))
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            if (m == null && argCount == 1) m = FindMethod(type, name, 0);
            methodCache[key] = m;
            return m;
        }

        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (typeCache.TryGetValue(name, out var t)) return t;
            t = Type.GetType(name);
            if (t == null)
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try { t = asm.GetType(name) ?? asm.GetTypes().FirstOrDefault(x => x.Name == name); } catch { }
                    if (t != null) break;
                }
            return typeCache[name] = t;
        }

        /// <summary>Calls a Unity message (Awake, Start, ...) on the behaviour; returns its value.</summary>
        internal static object Call(Object target, string message)
        {
            var m = FindMethod(target.GetType(), message, 0);
            if (m == null) return null;
            try { return m.Invoke(target, null); }
            catch (Exception e) { Report(e); return null; }
        }

        internal static bool SendMessage(GameObject go, string methodName, object value)
        {
            bool found = false;
            foreach (var c in go.components.ToList())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                var m = FindMethod(c.GetType(), methodName, 1);
                if (m == null) continue;
                found = true;
                var args = m.GetParameters().Length == 0 ? null : new object[] { value };
                try { m.Invoke(c, args); }
                catch (Exception e) { Report(e); }
            }
            return found;
        }

        internal static void CallEnable(MonoBehaviour mb)
        {
            if (mb.onEnableCalled || mb.destroyed) return;
            mb.onEnableCalled = true;
            Call(mb, "OnEnable");
        }
        internal static void CallDisable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Call(mb, "OnDisable");
        }

        static bool InWorld(GameObject go) => !go.isAsset && !go.destroyed && building == 0;

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && InWorld(c.gameObject) && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) CallEnable(mb);
        }

        /// <summary>Awake (first time) and OnEnable for every active behaviour of the subtree.</summary>
        internal static void ActivateTree(GameObject go)
        {
            if (!InWorld(go)) return;
            foreach (var t in go.transform.SelfAndDescendants().ToList())
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (var c in t.gameObject.components.ToList())
                    if (c is MonoBehaviour mb && !mb.destroyed && t.gameObject.activeInHierarchy) Wake(mb);
            }
        }

        /// <summary>OnDisable for the subtree's enabled behaviours; their coroutines end; its Animators start over.</summary>
        internal static void DeactivateTree(GameObject go, bool alreadyMoved = false)
        {
            if (go.isAsset) return;
            foreach (var t in go.transform.SelfAndDescendants().ToList())
            {
                if (!t.gameObject.activeFlag) continue;
                foreach (var c in t.gameObject.components.ToList())
                    if (c is MonoBehaviour mb) { CallDisable(mb); Scheduler.StopAllOf(mb); }
                    else if (c is Animator anim && anim.enabledFlag) anim.Disabled();
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) => pendingDestroy.Add((obj, Time.time + t));

        internal static void ProcessDestroys()
        {
            var due = pendingDestroy.Where(p => p.time <= Time.time).ToList();
            pendingDestroy.RemoveAll(p => p.time <= Time.time);
            foreach (var p in due) if (!Object.IsNull(p.obj)) DestroyNow(p.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                var subtree = go.transform.SelfAndDescendants().ToList();
                if (!go.isAsset)
                    foreach (var t in subtree)
                        foreach (var c in t.gameObject.components.ToList())
                            if (c is MonoBehaviour mb)
                            {
                                CallDisable(mb); Scheduler.StopAllOf(mb);
                                if (mb.awoken) Call(mb, "OnDestroy");
                            }
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                foreach (var t in subtree)
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                    objects.Remove(t.gameObject);
                }
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
                if (comp is MonoBehaviour mb && !comp.gameObject.isAsset)
                {
                    CallDisable(mb); Scheduler.StopAllOf(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                comp.destroyed = true;
                comp.gameObject?.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        internal static int RootIndex(Transform t) => objects.Where(g => g.transform.parentT == null && g.sceneName == t.gameObject.sceneName).ToList().IndexOf(t.gameObject);

        internal static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            foreach (var go in objects.ToList())
                foreach (var c in go.components.ToList())
                    if (c is MonoBehaviour mb && !mb.destroyed) yield return mb;
        }
    }

    /// <summary>Instantiate: a deep clone of objects, components and their serialized field values.</summary>
    internal static class Cloner
    {
        static readonly Assembly engineAssembly = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (original is Material mat) return new Material(mat) { name = mat.name + "(Clone)" };
            if (srcGo == null)
            {
                var copy = (Object)CloneObjectShallow(original);
                CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = copy });
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            World.building++;
            GameObject root;
            bool wasAssets = World.makingAssets;
            World.makingAssets = false;
            try
            {
                root = CloneTree(srcGo, map);
                foreach (var kv in map.ToList())
                    if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
                root.name = srcGo.name + "(Clone)";
                root.transform.localPosition = srcGo.transform.localPosition;
                root.transform.localRotation = srcGo.transform.localRotation;
                if (parent != null) root.transform.SetParent(parent, worldStays);
                if (pos.HasValue) root.transform.position = pos.Value;
                if (rot.HasValue) root.transform.rotation = rot.Value;
            }
            finally { World.building--; World.makingAssets = wasAssets; }
            World.ActivateTree(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform)
            { tag = src.tag, layer = src.layer, activeFlag = src.activeFlag, placeholderDepth = src.placeholderDepth };
            map[src] = go;
            map[src.transform] = go.transform;
            var st = src.transform; var dt = go.transform;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            if (st is RectTransform sr && dt is RectTransform dr)
            { dr.anchorMin = sr.anchorMin; dr.anchorMax = sr.anchorMax; dr.pivot = sr.pivot; dr.sizeDelta = sr.sizeDelta; }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = go.AddComponentRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                map[c] = nc;
            }
            foreach (var ch in st.children)
            {
                var cc = CloneTree(ch.gameObject, map);
                cc.transform.parentT = dt;
                dt.children.Add(cc.transform);
            }
            return go;
        }

        static readonly HashSet<Type> baseTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(ScriptableObject) };

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && !baseTypes.Contains(t) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in Fields(src.GetType()))
            {
                bool engineSide = f.DeclaringType.Assembly == engineAssembly || f.DeclaringType.Assembly == typeof(Events.UnityEvent).Assembly;
                if (f.IsStatic || f.IsLiteral) continue;
                bool serialized = IsSerialized(f) || (engineSide && (f.Attributes & FieldAttributes.NotSerialized) == 0);
                if (!serialized) continue;
                var v = f.GetValue(src);
                // a serialized listener (a method of an object) stays; one on an object of the cloned tree now calls the clone's
                if (v is Events.UnityEventBase se && f.GetValue(dst) is Events.UnityEventBase de)
                    foreach (var d in se.listeners)
                        if (d.Target is Object o) de.listeners.Add(map.TryGetValue(o, out var m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d);
                if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                if (f.IsInitOnly) continue;
                try { f.SetValue(dst, CopyValue(v, map, engineSide)); } catch { }
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool shallowClasses)
        {
            if (v == null) return null;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : uo;
            if (t.IsValueType) return v;
            if (v is Delegate || v is Events.UnityEventBase) return null;
            if (map.TryGetValue(v, out var done)) return done;
            if (t.IsArray)
            {
                var a = (Array)v; var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, shallowClasses), i);
                return na;
            }
            // Dictionaries get a deep copy in the clone here. Unity does not serialize
            // dictionaries, so its clone keeps only what the field initializer or constructor
            // made.
            if (v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in d) nd[CopyValue(e.Key, map, shallowClasses)] = CopyValue(e.Value, map, shallowClasses);
                return nd;
            }
            if (v is IList l && t.IsGenericType && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var e in l) nl.Add(CopyValue(e, map, shallowClasses));
                return nl;
            }
            // An instance of a class without [Serializable] is not copied: the clone shares the
            // original's object. In Unity such a field isn't serialized, so the clone keeps its
            // own initializer value instead.
            if (shallowClasses || (t.Attributes & TypeAttributes.Serializable) == 0) return v;
            var copy = CloneObjectShallow(v);
            map[v] = copy;
            CopyFields(v, copy, map);
            return copy;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object CloneObjectShallow(object o)
        {
            var c = memberwise.Invoke(o, null);
            if (c is Object uo) uo.NewIdentity();
            return c;
        }
    }

    /// <summary>Blank stand-ins for the serialized references a scene or prefab would have filled.</summary>
    internal static class Placeholders
    {
        internal const int MaxDepth = 3;

        internal static GameObject NewObject(string name, int depth)
        {
            var go = new GameObject(name, true) { placeholderDepth = depth };
            return go;
        }

        internal static void Fill(object target, int depth)
        {
            if (depth > MaxDepth) return;
            for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly == typeof(Object).Assembly) continue; // only the game's own declarations
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.IsSerialized(f)) continue;
                    object cur = f.GetValue(target);
                    if (cur is Object uo ? !Object.IsNull(uo) : cur != null)
                    {
                        if (cur is IDictionary d && d.Count == 0) FillDictionary(d, f.FieldType, depth);
                        continue;
                    }
                    var v = Make(f.FieldType, f.Name, depth);
                    if (v != null) try { f.SetValue(target, v); } catch { }
                }
            }
        }

        static void FillDictionary(IDictionary d, Type type, int depth)
        {
            var args = DictionaryArgs(type);
            if (args == null || !args[0].IsEnum) return;
            // An enum-keyed dictionary gets a blank value for every enum member not already
            // present. Unity never serializes dictionaries and leaves them as constructed.
            foreach (var key in Enum.GetValues(args[0]))
            {
                if (d.Contains(key)) continue;
                var v = Make(args[1], key.ToString(), depth);
                if (v != null) d[key] = v;
            }
        }

        static Type[] DictionaryArgs(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericArguments().Length == 2) return t.GetGenericArguments();
            var i = type.GetInterfaces().FirstOrDefault(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IDictionary<,>));
            return i?.GetGenericArguments();
        }

        /// <summary>A blank value of the type as a scene would have given it, or null.</summary>
        internal static object Make(Type ft, string name, int depth)
        {
            if (ft == typeof(string)) return "";
            // An unset GameObject or component reference gets a fresh blank placeholder object
            // here, up to MaxDepth levels deep. Unity leaves an unassigned serialized reference
            // null.
            if (ft == typeof(GameObject)) return depth < MaxDepth ? NewObject(name, depth + 1) : null;
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (ft.IsAbstract || ft.ContainsGenericParameters || depth >= MaxDepth) return null;
                var go = NewObject(name, depth + 1);
                return go.GetComponent(ft);
            }
            if (typeof(Object).IsAssignableFrom(ft)) return Engine.BlankAsset(ft, name);
            if (ft.IsArray) return ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
            if (ft.IsValueType || ft.IsAbstract || ft.IsInterface || typeof(Delegate).IsAssignableFrom(ft)) return null;
            if (ft.ContainsGenericParameters || ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            if (typeof(IDictionary).IsAssignableFrom(ft))
            {
                var d = (IDictionary)Activator.CreateInstance(ft, true);
                FillDictionary(d, ft, depth);
                return d;
            }
            if (typeof(IList).IsAssignableFrom(ft) || typeof(Events.UnityEventBase).IsAssignableFrom(ft)) return Activator.CreateInstance(ft, true);
            if ((ft.Attributes & TypeAttributes.Serializable) == 0) return null;
            var o = Activator.CreateInstance(ft, true);
            Fill(o, depth + 1);
            return o;
        }
    }
}
