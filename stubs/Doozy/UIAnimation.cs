// Stand-in of Doozy UI Manager animations (Doozy.Engine.UI.Animation): UIAnimation with Move/Rotate/Scale/Fade settings; they only hold their values and give a view its duration.
using System;
using UnityEngine;
using DG.Tweening;

namespace Doozy.Engine.UI.Animation
{
    public enum AnimationType { Show, Hide, Loop }

    public enum Direction
    {
        Left, Right, Top, Bottom,
        TopLeft, TopCenter, TopRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        BottomLeft, BottomCenter, BottomRight,
        CustomPosition
    }

    /// <summary>Settings shared by the four kinds of animation.</summary>
    [Serializable]
    public abstract class BaseAnimation
    {
        public bool Enabled;
        public float StartDelay;
        public float Duration = 0.5f;
        public int NumberOfLoops = -1;
        public LoopType LoopType = LoopType.Yoyo;
        public bool UseCustomFromAndTo;

        /// <summary>Delay plus one run.</summary>
        public float TotalDuration => StartDelay + Duration;
    }

    [Serializable]
    public class Move : BaseAnimation
    {
        public Vector3 From, To, By;
        public Direction Direction = Direction.Left;
    }

    [Serializable]
    public class Rotate : BaseAnimation
    {
        public Vector3 From, To, By;
    }

    [Serializable]
    public class Scale : BaseAnimation
    {
        public Vector3 From = Vector3.zero, To = Vector3.one;
    }

    [Serializable]
    public class Fade : BaseAnimation
    {
        public float From, To = 1f;
    }

    [Serializable]
    public class UIAnimation
    {
        public Move Move;
        public Rotate Rotate;
        public Scale Scale;
        public Fade Fade;

        public UIAnimation(AnimationType animationType)
        {
            Move = new Move();
            Rotate = new Rotate();
            Scale = new Scale();
            Fade = new Fade();
        }

        /// <summary>How long a show or hide takes: the longest enabled animation (0 when none is enabled).</summary>
        public float TotalDuration
        {
            get
            {
                float t = 0;
                foreach (var a in All) if (a.Enabled) t = Mathf.Max(t, a.TotalDuration);
                return t;
            }
        }

        /// <summary>How long a loop takes: delay plus every run of the longest enabled animation; infinite when
        /// an enabled animation loops forever (NumberOfLoops below 0).</summary>
        public float TotalLoopDuration
        {
            get
            {
                float t = 0;
                foreach (var a in All)
                {
                    if (!a.Enabled) continue;
                    if (a.NumberOfLoops < 0) return float.PositiveInfinity;
                    t = Mathf.Max(t, a.StartDelay + a.Duration * Mathf.Max(1, a.NumberOfLoops));
                }
                return t;
            }
        }

        BaseAnimation[] All => new BaseAnimation[] { Move, Rotate, Scale, Fade };
    }
}
