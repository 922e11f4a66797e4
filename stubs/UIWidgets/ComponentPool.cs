// Stand-in of UIWidgets (ComponentPool<T>, TextAdapter, Utilities): copies of a template component, a text holder that forwards to the text graphic beside it, and the helpers the game calls.
using UnityEngine;
using UnityEngine.UI;

namespace UIWidgets
{
    public class ComponentPool<T> : MonoBehaviour where T : ComponentPool<T>
    {
        // A new copy of this component's object under parent, active.
        public T Instance(Transform parent)
        {
            var instance = Instantiate((T)this, parent);
            instance.gameObject.SetActive(true);
            return instance;
        }
    }

    public class TextAdapter : MonoBehaviour
    {
        string value = string.Empty;
        Color colorValue = Color.white;

        public Graphic Graphic => GetComponent<Graphic>();

        public string text
        {
            get => value;
            set
            {
                this.value = value ?? string.Empty;
                var g = Graphic;
                var p = g == null ? null : g.GetType().GetProperty("text", typeof(string));
                if (p != null && p.CanWrite) p.SetValue(g, this.value);
            }
        }

        public Color color
        {
            get => colorValue;
            set
            {
                colorValue = value;
                var g = Graphic;
                if (g != null) g.color = value;
            }
        }
    }

    public static class Utilities
    {
        public static Graphic GetGraphic(TextAdapter adapter) => adapter == null ? null : adapter.Graphic;

        // Fills target from source's object (adding the component there if missing) when target is not set yet.
        public static void GetOrAddComponent<T>(Component source, ref T target) where T : Component
        {
            if (target != null || source == null) return;
            target = source.GetComponent<T>();
            if (target == null) target = source.gameObject.AddComponent<T>();
        }
    }
}
