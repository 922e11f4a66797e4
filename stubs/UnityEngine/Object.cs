// Stand-in of UnityEngine (Object, Component, Behaviour, MonoBehaviour, GameObject, ScriptableObject): objects of a headless world driven by UnityEngine.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        static int nextId;
        int instanceId = ++nextId;
        internal void NewIdentity() { instanceId = ++nextId; destroyed = false; }
        internal bool destroyed;
        string objName;
        public virtual string name { get => objName; set => objName = value; }
        public override string ToString() => (name ?? "") + " (" + GetType().FullName + ")";
        public override int GetHashCode() => instanceId;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, false, null, null);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) World.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        /// <summary>
        /// allowDestroyingAssets is ignored, so an asset such as a loaded prefab is destroyed like
        /// any scene object. Unity refuses to destroy an asset unless that flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) World.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object here marks its root, so the whole tree survives scene loads. Unity
            // accepts only root objects, or components on them, and warns for a child instead.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => (T[])FindObjectsOfType(typeof(T), includeInactive);
        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            var found = new List<Object>();
            foreach (var go in World.objects.ToList())
            {
                if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            var arr = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
            return (Object[])arr;
        }
    }

    public class Component : Object
    {
        [ThreadStatic] internal static GameObject constructingOwner;
        internal GameObject owner;
        public Component() { owner = constructingOwner; constructingOwner = null; }

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public override string name { get => owner?.name; set { if (owner != null) owner.name = value; } }
        public string tag { get => owner.tag; set => owner.tag = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => owner.TryGetComponent(out component);
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb && owner != null && owner.activeInHierarchy && mb.awoken && !destroyed)
                {
                    if (value) World.CallEnable(mb); else World.CallDisable(mb);
                }
            }
        }
        public bool isActiveAndEnabled => enabledFlag && owner != null && owner.activeInHierarchy && !destroyed;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!isActiveAndEnabled && !(owner != null && owner.activeInHierarchy))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Scheduler.Start(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = World.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            if (!(owner != null && owner.activeInHierarchy)) return null;
            return Scheduler.Start(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Scheduler.Stop(this, c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => Scheduler.Stop(this, c => c == routine);
        public void StopCoroutine(string methodName) => Scheduler.Stop(this, c => c.methodName == methodName);
        public void StopAllCoroutines() => Scheduler.Stop(this, c => true);

        public void Invoke(string methodName, float time) => Scheduler.Start(this, InvokeRoutine(methodName, time), "\0invoke:" + methodName);
        IEnumerator InvokeRoutine(string methodName, float time)
        {
            if (time > 0) yield return new WaitForSeconds(time); else yield return null;
            // A method that can't be found is skipped silently here. Unity logs an error that the
            // invoked method couldn't be called.
            World.FindMethod(GetType(), methodName, 0)?.Invoke(this, null);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            World.FindMethod(type, "Awake", 0)?.Invoke(so, null);
            World.FindMethod(type, "OnEnable", 0)?.Invoke(so, null);
            return so;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true, dontDestroyOnLoad;
        internal int placeholderDepth = -1; // >= 0: a blank placeholder standing for scene data
        internal bool isAsset; // a loaded prefab: outside the world until instantiated
        internal string sceneName;
        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject => this;
        public SceneManagement.Scene scene => new SceneManagement.Scene(dontDestroyOnLoad ? "DontDestroyOnLoad" : sceneName);

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            sceneName = SceneManagement.SceneManager.activeSceneName;
            transform = (Transform)AddComponentRaw(rect ? typeof(RectTransform) : typeof(Transform));
            if (World.makingAssets) isAsset = true; else World.objects.Add(this);
        }

        public bool activeSelf => activeFlag;
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (var t = transform; t != null; t = t.parent) if (!t.gameObject.activeFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value || destroyed) return;
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            if (!value)
            {
                if (parentActive) World.DeactivateTree(this);
                activeFlag = false;
            }
            else
            {
                activeFlag = true;
                if (parentActive) World.ActivateTree(this);
            }
        }

        internal Component AddComponentRaw(Type type)
        {
            if (type == typeof(Transform) && transform != null) return transform;
            if (type == typeof(RectTransform) && transform is RectTransform) return transform;
            if (type == typeof(RectTransform) && transform != null)
            {
                // promote the plain Transform to a RectTransform in place
                var rt = new RectTransform { };
                rt.owner = this;
                rt.CopyFrom(transform);
                components[components.IndexOf(transform)] = rt;
                transform = rt;
                return rt;
            }
            Component.constructingOwner = this;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            finally { Component.constructingOwner = null; }
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == null) return null;
            // Only the first type a RequireComponent names (m_Type0) is added here. Unity also
            // adds its second and third required types.
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && !rc.m_Type0.IsAbstract && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = AddComponentRaw(componentType);
            if (placeholderDepth >= 0) Placeholders.Fill(c, placeholderDepth + 1);
            World.OnComponentAdded(c);
            return c;
        }
        internal Component FindComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        Component FindOrPlaceholder(Type type)
        {
            var c = FindComponent(type);
            if (c == null && placeholderDepth >= 0 && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters)
                c = AddComponent(type);
            return c;
        }
        /// <summary>
        /// On a placeholder object (placeholderDepth &gt;= 0), a missing concrete component is
        /// created, filled and returned. Unity's GetComponent returns null instead.
        /// </summary>
        public T GetComponent<T>() => (T)(object)FindOrPlaceholder(typeof(T));
        public Component GetComponent(Type type) => FindOrPlaceholder(type);
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            var t = World.FindType(type);
            return t != null && typeof(Component).IsAssignableFrom(t) ? FindOrPlaceholder(t) : null;
        }
        public bool TryGetComponent<T>(out T component) { component = (T)(object)FindComponent(typeof(T)); return component != null; }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                var c = FindComponent(type);
                if (c != null) return c;
            }
            foreach (var child in transform.children)
            {
                var c = child.gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            // A placeholder leaf with no children makes the component on itself when none is
            // found. Unity would return null.
            if (placeholderDepth >= 0 && transform.children.Count == 0) return FindOrPlaceholder(type);
            return null;
        }
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.FindComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            // The same placeholder fallback applies here: where Unity gives null, a placeholder
            // object gets a new component of the type.
            return placeholderDepth >= 0 ? (T)(object)FindOrPlaceholder(typeof(T)) : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); GetComponentsInChildren(includeInactive, l); return l.ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            Collect(this, includeInactive, result);
            static void Collect(GameObject go, bool inactive, List<T> acc)
            {
                if (!inactive && !go.activeInHierarchy) return;
                foreach (var c in go.components) if (!c.destroyed && c is T t) acc.Add(t);
                foreach (var ch in go.transform.children) Collect(ch.gameObject, inactive, acc);
            }
        }

        /// <summary>
        /// Any string is compared as it is. Unity reports an error for a tag that is not defined in
        /// the project's tag list.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!World.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                var path = name.TrimStart('/');
                var first = path.Split('/')[0];
                foreach (var go in World.objects)
                    if (!go.destroyed && go.transform.parent == null && go.name == first && go.activeInHierarchy)
                    {
                        var t = path == first ? go.transform : go.transform.Find(path.Substring(first.Length + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return World.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// An undefined tag simply matches nothing and gives null in this stub, unlike Unity, which
        /// throws a UnityException for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => World.objects.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => World.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
    }
}
