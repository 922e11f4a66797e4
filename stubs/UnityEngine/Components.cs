// Stand-in of UnityEngine's built-in components the scripts touch (Camera, Canvas, CanvasGroup, AudioSource, Renderer, SpriteRenderer, ...): they keep their settings; nothing renders or sounds.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                var cams = World.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled && !c.destroyed).ToList();
                return cams.FirstOrDefault(c => c.gameObject.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }
        public RenderTexture targetTexture { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float depth { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public void Render() { }
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 WorldToViewportPoint(Vector3 p) => ScreenToViewportPoint(p);
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool overrideSorting { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public float planeDistance { get; set; } = 100f;
        public bool pixelPerfect { get; set; }
        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
        public Canvas rootCanvas { get { var c = this; for (var t = transform.parent; t != null; t = t.parent) { var p = t.gameObject.FindComponent(typeof(Canvas)) as Canvas; if (p != null) c = p; } return c; } }
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public sealed class CanvasRenderer : Component
    {
        public Color color { get; set; } = Color.white;
        public float GetAlpha() => color.a;
        public void SetAlpha(float a) { var c = color; c.a = a; color = c; }
        public void SetColor(Color c) => color = c;
        public Color GetColor() => color;
        public bool cull { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
        public Material material { get; set; }
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get; set; } = new Material[0];
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public sealed class MeshRenderer : Renderer { }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; time = 0; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { isPlaying = false; time = 0; }
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public sealed class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }
}

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public void MovePosition(Vector3 p) => transform.position = p;
    }
}
