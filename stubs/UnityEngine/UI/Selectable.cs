// Stand-in of UnityEngine.UI selectables (Selectable, Button, Toggle, Slider, InputField and their ColorBlock/SpriteState/AnimationTriggers): values are kept, a click (OnPointerClick or onClick.Invoke) calls the listeners, Toggle/Slider changes raise onValueChanged.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color selectedColor { get; set; }

        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = new Color(1f, 1f, 1f, 1f),
            selectedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f),
        };
    }

    [Serializable]
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite selectedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    [Serializable]
    public class AnimationTriggers
    {
        public string normalTrigger { get; set; } = "Normal";
        public string selectedTrigger { get; set; } = "Selected";
    }

    public class Selectable : UIBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public enum Transition { ColorTint = 1, SpriteSwap, Animation }

        [SerializeField] Transition m_Transition = Transition.ColorTint;
        [SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        [SerializeField] SpriteState m_SpriteState;
        [SerializeField] AnimationTriggers m_AnimationTriggers = new AnimationTriggers();
        [SerializeField] bool m_Interactable = true;
        Graphic m_TargetGraphic;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Transition transition { get => m_Transition; set => m_Transition = value; }
        public ColorBlock colors { get => m_Colors; set => m_Colors = value; }
        public SpriteState spriteState { get => m_SpriteState; set => m_SpriteState = value; }
        public AnimationTriggers animationTriggers { get => m_AnimationTriggers; set => m_AnimationTriggers = value; }

        // A selectable made from Unity's menu targets the Graphic on its own object; headless the
        // same Graphic is taken (an Image is added when there is none) the first time it is asked for.
        public Graphic targetGraphic
        {
            get
            {
                if (m_TargetGraphic == null && gameObject != null)
                    m_TargetGraphic = GetComponent<Graphic>() ?? gameObject.AddComponent<Image>();
                return m_TargetGraphic;
            }
            set => m_TargetGraphic = value;
        }
        public Image image { get => targetGraphic as Image; set => m_TargetGraphic = value; }
        public Animator animator => GetComponent<Animator>();

        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled)
                {
                    if (!group.interactable) return false;
                    if (group.ignoreParentGroups) break;
                }
            }
            return true;
        }

        /// <summary>
        /// Unity records the pointer as inside and runs the colour, sprite or animation transition.
        /// These bodies do nothing, so hovering never changes the target graphic.
        /// </summary>
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    /// <summary>
    /// Unity's Button also handles submit events and fades through its pressed state. This one has
    /// no OnSubmit, so only a left click or a direct onClick.Invoke fires it.
    /// </summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            Press();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn { get => m_IsOn; set => Set(value, true); }

        /// <summary>
        /// Unity's Set also keeps a toggle group consistent and fades the check graphic. This stub
        /// has neither, so only the flag changes and the callback runs.
        /// </summary>
        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        void InternalToggle()
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            InternalToggle();
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue = 0f;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] protected float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public float minValue { get => m_MinValue; set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value, true); } }

        public virtual float value { get => m_Value; set => Set(value, true); }

        public float normalizedValue
        {
            get => Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, value);
            set => this.value = Mathf.Lerp(minValue, maxValue, value);
        }

        protected virtual void Set(float input, bool sendCallback)
        {
            // Unity also rounds here when wholeNumbers is set. This stub has no such option, so a
            // value is only clamped.
            float newValue = Mathf.Clamp(input, minValue, maxValue);
            if (m_Value == newValue) return;
            m_Value = newValue;
            if (sendCallback) m_OnValueChanged.Invoke(newValue);
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] protected string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }
}
