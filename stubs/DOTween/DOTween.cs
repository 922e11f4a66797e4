// Stand-in of DOTween (DG.Tweening): tweens run on the engine's clock (UnityEngine.Engine.OnFrame), move their target linearly, set the end value and call OnComplete; Kill stops them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum PathType { Linear }
    public enum PathMode { Full3D }

    /// <summary>A running animation. It starts on the first engine frame after it is made and ends once its
    /// duration has passed on the scaled clock (never inside the call that made it).</summary>
    public abstract class Tween
    {
        public object target;
        internal float duration;
        internal float startTime;
        internal int startFrame;
        internal bool active = true;
        internal bool started;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;

        /// <summary>Called once when the tween starts (reads its start values).</summary>
        internal virtual void Startup() { }
        /// <summary>Applies the position 0..1 along the tween.</summary>
        internal abstract void Apply(float position);

        internal bool TargetGone => target is UnityEngine.Object o && o == null;

        internal void Tick()
        {
            if (!active) return;
            if (TargetGone) { active = false; return; }
            if (!started)
            {
                started = true;
                Startup();
                Call(onStart);
                if (!active) return;
            }
            float elapsed = Time.time - startTime;
            if (Time.frameCount > startFrame && elapsed >= duration)
            {
                Finish();
                return;
            }
            // Progress goes straight into Apply, so every tween in this stub moves linearly.
            // DOTween's default ease is OutQuad, so in the real library a tween starts fast and
            // slows toward the end unless another ease is set.
            Apply(duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration));
        }

        /// <summary>Sets the end value and calls OnComplete.</summary>
        internal void Finish()
        {
            if (!active) return;
            if (!TargetGone)
            {
                if (!started) { started = true; Startup(); }
                Apply(1f);
            }
            active = false;
            Call(onComplete);
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Engine.Errors.Add(e); Debug.LogException(e); }
        }
    }

    public abstract class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static float lastTime;

        internal static T Add<T>(T t, float duration, object target) where T : Tween
        {
            t.duration = Mathf.Max(0f, duration);
            t.target = target;
            if (Time.time < lastTime) running.Clear(); // the engine was reset: old tweens are gone
            lastTime = Time.time;
            t.startTime = Time.time;
            t.startFrame = Time.frameCount;
            running.Add(t);
            Engine.OnFrame -= Update;
            Engine.OnFrame += Update;
            return t;
        }

        static void Update()
        {
            if (Time.time < lastTime) { running.Clear(); }
            lastTime = Time.time;
            foreach (var t in running.ToArray()) t.Tick();
            running.RemoveAll(t => !t.active);
        }

        internal static int KillTarget(object target, bool complete)
        {
            int n = 0;
            foreach (var t in running.ToArray())
            {
                if (!t.active || !ReferenceEquals(t.target, target)) continue;
                n++;
                if (complete) t.Finish(); else t.active = false;
            }
            running.RemoveAll(t => !t.active);
            return n;
        }

        /// <summary>Tweens a float from the getter's value (read when it starts) to endValue.</summary>
        public static Core.TweenerCore<float, float, Plugins.Options.FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Core.TweenerCore<float, float, Plugins.Options.FloatOptions>(getter, setter, endValue, Mathf.LerpUnclamped), duration, null);
        }

        /// <summary>A virtual tween: calls setter with values from startValue to endValue.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Add(new Core.TweenerCore<float, float, Plugins.Options.FloatOptions>(() => startValue, setter, endValue, Mathf.LerpUnclamped), duration, null);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onStart = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete it first sets the end value and calls OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) t.Finish(); else t.active = false;
        }
    }

    public static class ShortcutExtensions
    {
        public static Core.TweenerCore<Vector3, Vector3, Plugins.Options.VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            var t = new Core.TweenerCore<Vector3, Vector3, Plugins.Options.VectorOptions>(() => target.localPosition, x => target.localPosition = snapping ? Snap(x) : x, endValue, Vector3.LerpUnclamped);
            return DOTween.Add(t, duration, target);
        }

        /// <summary>Moves along the waypoints (starting from the current local position) at an even speed.</summary>
        public static Core.TweenerCore<Vector3, Vector3[], Plugins.Options.PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var t = new Core.TweenerCore<Vector3, Vector3[], Plugins.Options.PathOptions>(target, path ?? new Vector3[0]);
            return DOTween.Add(t, duration, target);
        }

        /// <summary>Shakes the local position around where it was and puts it back at the end.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            // The vibrato and randomness arguments are ignored in this stub: each frame takes a
            // fresh uniform random offset within strength. DOTween instead shakes vibrato times,
            // with directions spread by up to randomness degrees.
            return DOTween.Add(new ShakeTweener(target, strength, fadeOut, snapping), duration, target);
        }

        public static Core.TweenerCore<Color, Color, Plugins.Options.ColorOptions> DOFade(this Material target, float endValue, float duration)
        {
            var t = new Core.TweenerCore<Color, Color, Plugins.Options.ColorOptions>(() => target.color, x => target.color = x, default, (a, b, p) => b);
            t.fadeOnly = true; t.fadeEnd = endValue;
            return DOTween.Add(t, duration, target);
        }

        /// <summary>Kills every tween started on this target; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.KillTarget(target, complete);

        internal static Vector3 Snap(Vector3 v) => new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));

        sealed class ShakeTweener : Tweener
        {
            readonly Transform tr; readonly Vector3 strength; readonly bool fadeOut, snapping;
            Vector3 origin;
            readonly System.Random rnd = new System.Random();
            public ShakeTweener(Transform tr, Vector3 strength, bool fadeOut, bool snapping) { this.tr = tr; this.strength = strength; this.fadeOut = fadeOut; this.snapping = snapping; }
            internal override void Startup() { origin = tr.localPosition; }
            internal override void Apply(float p)
            {
                if (p >= 1f) { tr.localPosition = origin; return; }
                float k = fadeOut ? 1f - p : 1f;
                var off = new Vector3(((float)rnd.NextDouble() * 2 - 1) * strength.x, ((float)rnd.NextDouble() * 2 - 1) * strength.y, ((float)rnd.NextDouble() * 2 - 1) * strength.z) * k;
                tr.localPosition = snapping ? Snap(origin + off) : origin + off;
            }
        }
    }

    public static class DOTweenModuleUI
    {
        public static Core.TweenerCore<float, float, Plugins.Options.FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            var t = new Core.TweenerCore<float, float, Plugins.Options.FloatOptions>(() => target.alpha, x => target.alpha = x, endValue, Mathf.LerpUnclamped);
            return DOTween.Add(t, duration, target);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
    public struct PathOptions { }
}

namespace DG.Tweening.Core
{
    /// <summary>A tweener that drives a value through a getter and a setter.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 endValue;
        public T1 startValue;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        readonly Func<T1, T1, float, T1> lerp;
        internal bool fadeOnly;       // colour tweens that change only alpha
        internal float fadeEnd;
        readonly Transform pathTarget; // path tweens
        Vector3[] pathPoints;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, Func<T1, T1, float, T1> lerp)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.lerp = lerp;
        }

        internal TweenerCore(Transform target, Vector3[] path)
        {
            pathTarget = target; endValue = (T2)(object)path;
        }

        internal override void Startup()
        {
            if (pathTarget != null)
            {
                var wps = (Vector3[])(object)endValue;
                pathPoints = new Vector3[wps.Length + 1];
                pathPoints[0] = pathTarget.localPosition;
                Array.Copy(wps, 0, pathPoints, 1, wps.Length);
                return;
            }
            if (getter != null) startValue = getter();
        }

        internal override void Apply(float p)
        {
            if (pathTarget != null) { pathTarget.localPosition = PathPoint(p); return; }
            if (setter == null) return;
            if (fadeOnly)
            {
                Color c = (Color)(object)startValue;
                Color now = (Color)(object)getter();
                now.a = Mathf.LerpUnclamped(c.a, fadeEnd, p);
                setter((T1)(object)now);
                return;
            }
            T1 end = (T1)(object)endValue;
            setter(p >= 1f ? end : lerp(startValue, end, p));
        }

        Vector3 PathPoint(float p)
        {
            if (pathPoints == null || pathPoints.Length == 0) return pathTarget.localPosition;
            if (pathPoints.Length == 1 || p >= 1f) return pathPoints[pathPoints.Length - 1];
            float total = 0;
            for (int i = 1; i < pathPoints.Length; i++) total += Vector3.Distance(pathPoints[i - 1], pathPoints[i]);
            if (total <= 0) return pathPoints[pathPoints.Length - 1];
            float want = total * p;
            for (int i = 1; i < pathPoints.Length; i++)
            {
                float seg = Vector3.Distance(pathPoints[i - 1], pathPoints[i]);
                if (want <= seg && seg > 0) return Vector3.LerpUnclamped(pathPoints[i - 1], pathPoints[i], want / seg);
                want -= seg;
            }
            return pathPoints[pathPoints.Length - 1];
        }
    }
}
