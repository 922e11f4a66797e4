// Stand-in of Doozy UI Manager (Doozy.Engine.UI): UIView with show/hide/loop behaviours that finish on the engine's clock and call OnStart/OnFinished; nothing is drawn or animated.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Doozy.Engine.UI.Animation;

namespace Doozy.Engine.UI
{
    /// <summary>
    /// Show, Hide and StartLoopAnimation, when they go ahead, invoke their behaviour's OnStart and
    /// replace the step of their kind under way with a Pending that later runs the matching finish
    /// method. Pending entries sit in one static list shared by all views. Start hooks Update onto
    /// Engine.OnFrame once. Each frame, Update drops cancelled entries and those whose view is
    /// destroyed, then runs the ones that are due. The whole list is cleared when the unscaled
    /// clock runs backwards. An exception from a finish method goes to Engine.Errors and the log,
    /// and the other due entries still run. A loop that never ends gets a Pending that is never
    /// listed, so its OnFinished never runs.
    /// </summary>
    public enum UIViewStartBehavior { DoNothing, Hide, PlayShowAnimation }
    public enum VisibilityState { NotVisible, Hiding, Visible, Showing }

    /// <summary>An action a behaviour calls with the view's GameObject.</summary>
    [Serializable]
    public class UIAction
    {
        public UnityAction<GameObject> Action;
        public UnityEvent Event = new UnityEvent();

        public void Invoke(GameObject source)
        {
            Action?.Invoke(source);
            Event?.Invoke();
        }
    }

    [Serializable]
    public class UIViewBehavior
    {
        public UIAnimation Animation;
        public UIAction OnStart = new UIAction();
        public UIAction OnFinished = new UIAction();

        public UIViewBehavior(AnimationType behaviorType) => Animation = new UIAnimation(behaviorType);
    }

    /// <summary>A view that is shown and hidden. Its GameObject is active while it is visible; a show or hide
    /// finishes after its enabled animations' delay plus duration on the unscaled clock, at the earliest on
    /// the engine frame after the call, and then calls the behaviour's OnFinished.</summary>
    public class UIView : MonoBehaviour
    {
        public string ViewCategory = "Uncategorized";
        public UIViewStartBehavior BehaviorAtStart = UIViewStartBehavior.DoNothing;
        public UIViewBehavior ShowBehavior = new UIViewBehavior(AnimationType.Show);
        public UIViewBehavior HideBehavior = new UIViewBehavior(AnimationType.Hide);
        public UIViewBehavior LoopBehavior = new UIViewBehavior(AnimationType.Loop);
        public bool AutoHideAfterShow;
        public float AutoHideAfterShowDelay;
        public bool UseCustomStartAnchoredPosition;
        public bool DisableGameObjectWhenHidden = true;

        VisibilityState? visibility;
        Pending transition; // the show or hide under way
        Pending loop;       // the loop animation under way

        public VisibilityState Visibility
        {
            get
            {
                // A view whose GameObject was switched off counts as hidden.
                if (visibility == null || visibility == VisibilityState.Visible)
                    return gameObject != null && gameObject.activeSelf ? VisibilityState.Visible : VisibilityState.NotVisible;
                return visibility.Value;
            }
            set => visibility = value;
        }
        public bool IsHidden => Visibility == VisibilityState.NotVisible;
        public bool IsShowing => Visibility == VisibilityState.Showing;
        public bool IsHiding => Visibility == VisibilityState.Hiding;
        public RectTransform RectTransform => GetComponent<RectTransform>();

        void Start()
        {
            switch (BehaviorAtStart)
            {
                case UIViewStartBehavior.Hide:
                    InstantHide();
                    break;
                case UIViewStartBehavior.PlayShowAnimation:
                    Cancel(ref transition);
                    visibility = VisibilityState.NotVisible;
                    Show();
                    break;
            }
        }

        public void InstantShow() => Show(true);
        public void InstantHide() => Hide(true);

        public void Show(bool instantAction = false)
        {
            // A visible view shows again (its callbacks run again); a show under way is left alone.
            if (IsShowing && !instantAction) return;
            Cancel(ref transition);
            visibility = VisibilityState.Showing;
            if (!gameObject.activeSelf) gameObject.SetActive(true);
            ShowBehavior.OnStart.Invoke(gameObject);
            float time = instantAction ? 0f : ShowBehavior.Animation.TotalDuration;
            transition = Pending.Start(this, time, ShowFinished);
        }

        public void Hide(bool instantAction = false)
        {
            if (IsHidden || (IsHiding && !instantAction)) return;
            Cancel(ref transition);
            visibility = VisibilityState.Hiding;
            HideBehavior.OnStart.Invoke(gameObject);
            float time = instantAction ? 0f : HideBehavior.Animation.TotalDuration;
            if (instantAction) SetHidden();
            transition = Pending.Start(this, time, HideFinished);
        }

        public void StartLoopAnimation()
        {
            Cancel(ref loop);
            var anim = LoopBehavior.Animation;
            if (anim == null) return;
            LoopBehavior.OnStart.Invoke(gameObject);
            float time = anim.TotalLoopDuration;
            loop = float.IsPositiveInfinity(time) ? new Pending(this, time, null) : Pending.Start(this, time, LoopFinished);
        }

        public void StopLoopAnimation() => Cancel(ref loop);

        void ShowFinished()
        {
            transition = null;
            visibility = VisibilityState.Visible;
            ShowBehavior.OnFinished.Invoke(gameObject);
            if (AutoHideAfterShow && transition == null && this != null)
                transition = Pending.Start(this, AutoHideAfterShowDelay, () => { transition = null; Hide(); });
        }

        void HideFinished()
        {
            transition = null;
            SetHidden();
            HideBehavior.OnFinished.Invoke(gameObject);
        }

        void SetHidden()
        {
            visibility = VisibilityState.NotVisible;
            Cancel(ref loop);
            if (DisableGameObjectWhenHidden && gameObject.activeSelf) gameObject.SetActive(false);
        }

        void LoopFinished()
        {
            loop = null;
            LoopBehavior.OnFinished.Invoke(gameObject);
        }

        static void Cancel(ref Pending p)
        {
            if (p != null) p.cancelled = true;
            p = null;
        }

        /// <summary>A step that ends on the engine's clock.</summary>
        sealed class Pending
        {
            static readonly List<Pending> all = new List<Pending>();
            readonly UIView view;
            readonly float endTime;
            readonly int startFrame;
            readonly Action done;
            internal bool cancelled;

            internal Pending(UIView view, float duration, Action done)
            {
                this.view = view; this.done = done;
                endTime = Time.unscaledTime + Mathf.Max(0f, duration);
                startFrame = Time.frameCount;
            }

            static float lastTime;

            // The engine was reset (its clock went back): what was under way belongs to the old world.
            static void DropIfReset()
            {
                if (Time.unscaledTime < lastTime) all.Clear();
                lastTime = Time.unscaledTime;
            }

            internal static Pending Start(UIView view, float duration, Action done)
            {
                DropIfReset();
                var p = new Pending(view, duration, done);
                all.Add(p);
                UnityEngine.Engine.OnFrame -= Update;
                UnityEngine.Engine.OnFrame += Update;
                return p;
            }

            static void Update()
            {
                DropIfReset();
                foreach (var p in all.ToArray())
                {
                    if (p.cancelled || p.view == null) { all.Remove(p); continue; }
                    if (Time.frameCount <= p.startFrame || p.endTime - Time.unscaledTime > 1e-5f) continue;
                    all.Remove(p);
                    p.cancelled = true;
                    try { p.done?.Invoke(); }
                    catch (Exception e) { UnityEngine.Engine.Errors.Add(e); Debug.LogException(e); }
                }
            }
        }
    }
}
