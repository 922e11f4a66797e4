// Stand-in of Limitless Glitch volume components (LimitlessGlitch7, LimitlessGlitch13): profile entries that hold their fade; nothing is drawn.
using UnityEngine.Rendering;

public sealed class LimitlessGlitch7 : VolumeComponent
{
    public ClampedFloatParameter Fade = new ClampedFloatParameter(0f, 0f, 1f);
}

public sealed class LimitlessGlitch13 : VolumeComponent
{
    public ClampedFloatParameter fade = new ClampedFloatParameter(0f, 0f, 1f);
}
