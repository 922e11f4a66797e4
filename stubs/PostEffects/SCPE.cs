// Stand-in of SC Post Effects (SCPE) volume components: profile entries that hold the settings the game sets; nothing is drawn.
using System;
using UnityEngine.Rendering;

namespace SCPE
{
    public sealed class BlackBars : VolumeComponent
    {
        public enum Direction { Horizontal, Vertical }
        [Serializable] public sealed class DirectionParam : VolumeParameter<Direction> { }

        public DirectionParam mode = new DirectionParam();
        public ClampedFloatParameter size = new ClampedFloatParameter(0f, 0f, 1f);
    }

    public sealed class Danger : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
        public ClampedFloatParameter size = new ClampedFloatParameter(0f, 0f, 1f);
    }

    public sealed class Colorize : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }

    public sealed class HueShift3D : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }

    public sealed class DoubleVision : VolumeComponent
    {
        public enum Mode { FullScreen, Edges }
        [Serializable] public sealed class DoubleVisionMode : VolumeParameter<Mode> { }

        public DoubleVisionMode mode = new DoubleVisionMode();
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }

    public sealed class Scanlines : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }

    public sealed class RadialBlur : VolumeComponent
    {
        public ClampedFloatParameter amount = new ClampedFloatParameter(0f, 0f, 1f);
        public FloatParameter angle = new FloatParameter(0f);
        public IntParameter iterations = new IntParameter(1);
    }

    public sealed class LightStreaks : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }

    public sealed class OldFilm : VolumeComponent
    {
        public ClampedFloatParameter fade = new ClampedFloatParameter(0f, 0f, 1f);
    }

    public sealed class Negative : VolumeComponent
    {
    }
}
