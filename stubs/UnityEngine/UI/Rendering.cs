// Stand-in of UnityEngine.Rendering (Volume, VolumeProfile, VolumeComponent, VolumeParameter with its float and int kinds, SortingGroup): a profile keeps its components and their parameter values, a sorting group its layer and order; nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public class Volume : MonoBehaviour
    {
        public VolumeProfile sharedProfile;
        VolumeProfile m_InternalProfile;

        // As in Unity, the first read makes this volume its own copy of the shared profile.
        public VolumeProfile profile
        {
            get
            {
                if (m_InternalProfile == null)
                {
                    m_InternalProfile = ScriptableObject.CreateInstance<VolumeProfile>();
                    m_InternalProfile.name = sharedProfile != null ? sharedProfile.name : "Profile";
                    m_InternalProfile.placeholder = sharedProfile == null && gameObject != null && gameObject.placeholderDepth >= 0;
                    if (sharedProfile != null)
                        foreach (var item in sharedProfile.components)
                        {
                            var copy = Object.Instantiate(item);
                            copy.name = item.name;
                            copy.CopyParameters();
                            m_InternalProfile.components.Add(copy);
                        }
                }
                return m_InternalProfile;
            }
            set => m_InternalProfile = value;
        }
    }

    public sealed class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();
        internal bool placeholder; // the profile of a blank placeholder volume: a component asked of it is added blank

        public T Add<T>(bool overrides = false) where T : VolumeComponent => (T)Add(typeof(T), overrides);
        public VolumeComponent Add(Type type, bool overrides = false)
        {
            if (Has(type)) throw new InvalidOperationException("Component already exists in the volume");
            var component = (VolumeComponent)ScriptableObject.CreateInstance(type);
            component.name = type.Name;
            component.SetAllOverridesTo(overrides);
            components.Add(component);
            return component;
        }
        public bool Has(Type type) => components.Exists(c => c != null && c.GetType() == type);
        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            foreach (var c in components)
                if (c != null && c.GetType() == typeof(T)) { component = (T)c; return true; }
            // Unity's TryGet never adds a component and gives false when none of the type is
            // present. Here a placeholder profile creates one with its overrides off and reports
            // success.
            component = placeholder ? Add<T>() : null;
            return component != null;
        }
    }

    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;

        // The component's parameters, found on its fields in declaration order.
        public IReadOnlyList<VolumeParameter> parameters
        {
            get
            {
                var list = new List<VolumeParameter>();
                // Unity gathers the parameter list once, when the component is enabled. This
                // getter rebuilds it by reflection on every read, so a parameter object swapped
                // into a field later shows up here.
                foreach (var f in GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    if (typeof(VolumeParameter).IsAssignableFrom(f.FieldType) && f.GetValue(this) is VolumeParameter p) list.Add(p);
                return list;
            }
        }
        public void SetAllOverridesTo(bool state) { foreach (var p in parameters) p.overrideState = state; }

        // A copied component gets its own parameter objects, as Unity's copy does.
        internal void CopyParameters()
        {
            foreach (var f in GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                if (f.GetValue(this) is VolumeParameter p) f.SetValue(this, p.Copy());
        }
    }

    public abstract class VolumeParameter
    {
        protected bool m_OverrideState;
        public virtual bool overrideState { get => m_OverrideState; set => m_OverrideState = value; }
        internal VolumeParameter Copy() => (VolumeParameter)MemberwiseClone();
    }

    [Serializable]
    public class VolumeParameter<T> : VolumeParameter
    {
        protected T m_Value;
        public VolumeParameter() : this(default, false) { }
        protected VolumeParameter(T value, bool overrideState) { m_Value = value; m_OverrideState = overrideState; }
        public virtual T value { get => m_Value; set => m_Value = value; }
        public override string ToString() => $"{value} ({overrideState})";
    }

    [Serializable] public class IntParameter : VolumeParameter<int> { public IntParameter(int value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class FloatParameter : VolumeParameter<float> { public FloatParameter(float value, bool overrideState = false) : base(value, overrideState) { } }

    [Serializable] public class ClampedFloatParameter : FloatParameter
    {
        public float min, max;
        public ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : base(value, overrideState) { this.min = min; this.max = max; }
        public override float value { get => m_Value; set => m_Value = Mathf.Clamp(value, min, max); }
    }

    public sealed class SortingGroup : Behaviour
    {
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }
}
