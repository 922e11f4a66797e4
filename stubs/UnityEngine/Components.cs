// Stand-in of UnityEngine's built-in components the scripts touch (Camera, Canvas, CanvasGroup, Renderer, AudioSource, AudioListener, Rigidbody): they keep their settings; nothing renders or sounds.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                var cams = World.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled && !c.destroyed).ToList();
                // When no camera is tagged MainCamera, this stub falls back to any enabled camera,
                // while Unity's Camera.main gives null then.
                return cams.FirstOrDefault(c => c.gameObject.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }
        public RenderTexture targetTexture { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public void Render() { }
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool overrideSorting { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public class Renderer : Component
    {
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public void Play() { }
        public void Stop() { }
    }

    public sealed class AudioListener : Behaviour
    {
    }
}

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
    }
}
