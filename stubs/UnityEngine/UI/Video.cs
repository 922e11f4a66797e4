// Stand-in of UnityEngine.Video (VideoPlayer, VideoClip): no picture or sound; a played video ends on the next engine frame and raises loopPointReached. It is a MonoBehaviour here (a Behaviour in Unity) so that enabling it plays it, as Unity's playOnAwake (on by default) does.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        public double length { get; set; }
    }

    public sealed class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;

        [SerializeField] VideoClip m_Clip;
        [SerializeField] RenderTexture m_TargetTexture;
        readonly System.Collections.Generic.Dictionary<ushort, float> audioVolumes = new System.Collections.Generic.Dictionary<ushort, float>();
        [System.NonSerialized] bool endPending;
        // A scene's video player renders into its texture; on a blank placeholder a blank one stands in.
        public RenderTexture targetTexture
        {
            get
            {
                if (m_TargetTexture == null && gameObject != null && gameObject.placeholderDepth >= 0)
                    m_TargetTexture = new RenderTexture(Screen.width, Screen.height, 0) { name = name };
                return m_TargetTexture;
            }
            set => m_TargetTexture = value;
        }
        public float playbackSpeed { get; set; } = 1f;
        public double time { get; set; }
        public double length => m_Clip != null ? m_Clip.length : 0d;
        public bool isPlaying { get; private set; }

        public void SetDirectAudioVolume(ushort trackIndex, float volume) => audioVolumes[trackIndex] = Mathf.Clamp01(volume);

        public void Prepare() { }

        public void Play()
        {
            isPlaying = true;
            if (!endPending)
            {
                endPending = true;
                Engine.OnFrame += EndOfVideo;
            }
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0d;
        }

        // The whole video has played by the next frame: it stops at its end and says so.
        void EndOfVideo()
        {
            Engine.OnFrame -= EndOfVideo;
            endPending = false;
            if (!isPlaying || this == null) return;
            isPlaying = false;
            time = length;
            loopPointReached?.Invoke(this);
        }

        void OnEnable() => Play();
        void OnDisable() => Stop();
    }
}
