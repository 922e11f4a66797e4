// Stand-in of the Dialogue System's standard UI (IDialogueUI, StandardDialogueUI, StandardUISubtitlePanel, StandardUIMenuPanel, StandardUIResponseButton, StandardUIInputField, UITextField, UIInputField, UIPanel, DialogueActor, TextMeshProTypewriterEffect): shows subtitles as text and types them out over one frame, shows the player's responses on buttons, takes typed text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace PixelCrushers
{
    /// <summary>A text field that is either a TextMeshProUGUI or a UI Text; keeps its text when it has neither.</summary>
    [Serializable]
    public class UITextField
    {
        public TMPro.TextMeshProUGUI textMeshProUGUI;
        public UnityEngine.UI.Text uiText;
        string m_text = string.Empty;

        public UITextField() { }
        public UITextField(TMPro.TextMeshProUGUI textMeshProUGUI) { this.textMeshProUGUI = textMeshProUGUI; }

        public string text
        {
            get => textMeshProUGUI != null ? textMeshProUGUI.text : uiText != null ? uiText.text : m_text;
            set
            {
                m_text = value ?? string.Empty;
                if (textMeshProUGUI != null) textMeshProUGUI.text = m_text;
                if (uiText != null) uiText.text = m_text;
            }
        }

        public GameObject gameObject => textMeshProUGUI != null ? textMeshProUGUI.gameObject : uiText != null ? uiText.gameObject : null;
        public void SetActive(bool value) => Tools.SetGameObjectActive(gameObject, value);
    }

    /// <summary>An input field that is a UI InputField.</summary>
    [Serializable]
    public class UIInputField
    {
        public UnityEngine.UI.InputField inputField;

        public UIInputField() { }
        public UIInputField(UnityEngine.UI.InputField inputField) { this.inputField = inputField; }

        public string text { get => inputField.text; set => inputField.text = value; }
    }

    /// <summary>The panel GameObject of a subtitle panel.</summary>
    public class UIPanel : MonoBehaviour { }
}

namespace PixelCrushers.DialogueSystem
{
    public interface IDialogueUI
    {
        void Open();
        void Close();
        void ShowSubtitle(Subtitle subtitle);
        void HideSubtitle(Subtitle subtitle);
        void ShowResponses(Subtitle subtitle, Response[] responses, float timeout);
        void HideResponses();
    }

    public enum SubtitlePanelNumber { Default, Panel0 }

    /// <summary>Marks a GameObject as a database actor and may name the subtitle panel it speaks in.</summary>
    public class DialogueActor : MonoBehaviour
    {
        [Serializable]
        public class StandardDialogueUISettings
        {
            public SubtitlePanelNumber subtitlePanelNumber = SubtitlePanelNumber.Default;
        }
        public string actor = string.Empty;
        public StandardDialogueUISettings standardDialogueUISettings = new StandardDialogueUISettings();
    }

    [Serializable]
    public class StandardUISubtitleControls
    {
        internal StandardUIDialogueControls owner;

        /// <summary>The speaker's DialogueActor panel if it names one, else the first panel (the second for the player, if there is one).</summary>
        public StandardUISubtitlePanel GetPanel(Subtitle subtitle, out DialogueActor dialogueActor)
        {
            dialogueActor = null;
            var panels = owner?.subtitlePanels ?? new StandardUISubtitlePanel[0];
            var t = subtitle?.speakerInfo?.transform;
            if (t != null) dialogueActor = t.GetComponent<DialogueActor>();
            if (dialogueActor != null)
            {
                int n = (int)dialogueActor.standardDialogueUISettings.subtitlePanelNumber - (int)SubtitlePanelNumber.Panel0;
                if (n >= 0 && n < panels.Length && panels[n] != null) return panels[n];
            }
            bool isPlayer = subtitle?.speakerInfo != null && subtitle.speakerInfo.isPlayer;
            if (panels.Length == 0) return null;
            return isPlayer && panels.Length > 1 && panels[1] != null ? panels[1] : panels[0];
        }
    }

    [Serializable]
    public class StandardUIDialogueControls
    {
        public StandardUISubtitlePanel[] subtitlePanels = new StandardUISubtitlePanel[0];
        public StandardUIMenuPanel defaultMenuPanel;
        readonly StandardUISubtitleControls m_subtitleControls = new StandardUISubtitleControls();
        public StandardUISubtitleControls standardSubtitleControls { get { m_subtitleControls.owner = this; return m_subtitleControls; } }
    }

    /// <summary>
    /// The dialogue UI: each subtitle goes to its panel; OnContinueConversation moves the active
    /// conversation on; the player's responses go to the default menu panel, whose buttons call
    /// OnClick(response) to pick one. Without assigned subtitle panels it uses the
    /// StandardUISubtitlePanels among its children.
    /// </summary>
    public class StandardDialogueUI : MonoBehaviour, IDialogueUI
    {
        public StandardUIDialogueControls conversationUIElements = new StandardUIDialogueControls();
        readonly List<StandardUISubtitlePanel> opened = new List<StandardUISubtitlePanel>();

        void EnsurePanels()
        {
            var c = conversationUIElements;
            if (c.subtitlePanels == null || c.subtitlePanels.Length == 0 || c.subtitlePanels.All(p => p == null))
                c.subtitlePanels = GetComponentsInChildren<StandardUISubtitlePanel>(true);
        }

        public virtual void Open() => EnsurePanels();

        public virtual void Close()
        {
            foreach (var p in opened) if (p != null) p.Close();
            opened.Clear();
        }

        public virtual void ShowSubtitle(Subtitle subtitle)
        {
            EnsurePanels();
            var panel = conversationUIElements.standardSubtitleControls.GetPanel(subtitle, out _);
            if (panel == null) return;
            if (!opened.Contains(panel)) opened.Add(panel);
            panel.ShowSubtitle(subtitle);
        }

        public virtual void HideSubtitle(Subtitle subtitle)
        {
            var panel = conversationUIElements.standardSubtitleControls.GetPanel(subtitle, out _);
            if (panel != null) panel.HideSubtitle(subtitle);
        }

        public virtual void ShowResponses(Subtitle subtitle, Response[] responses, float timeout)
        {
            if (conversationUIElements.defaultMenuPanel != null) conversationUIElements.defaultMenuPanel.ShowResponses(subtitle, responses, transform);
        }

        public virtual void HideResponses()
        {
            if (conversationUIElements.defaultMenuPanel != null) conversationUIElements.defaultMenuPanel.HideResponses();
        }

        /// <summary>The continue button of the current line.</summary>
        public virtual void OnContinueConversation() => DialogueManager.conversationController?.OnContinue();

        /// <summary>A response button: data is the Response.</summary>
        public virtual void OnClick(object data)
        {
            if (data is Response r) DialogueManager.conversationController?.OnSelectedResponse(r);
        }
    }

    /// <summary>Shows a subtitle: the speaker's name, the text, and the typewriter on the text's GameObject.</summary>
    public class StandardUISubtitlePanel : MonoBehaviour
    {
        public UIPanel panel;
        public UnityEngine.UI.Image portraitImage;
        public UITextField portraitName = new UITextField();
        public UITextField subtitleText = new UITextField();
        protected string accumulatedText { get; set; } = string.Empty;
        public bool isOpen { get; protected set; }

        public virtual void ShowSubtitle(Subtitle subtitle)
        {
            if (subtitle == null) return;
            isOpen = true;
            SetUIElementsActive(true);
            portraitName.text = subtitle.speakerInfo != null ? subtitle.speakerInfo.Name : string.Empty;
            var text = subtitle.formattedText?.text ?? string.Empty;
            accumulatedText = text;
            subtitleText.text = text;
            var typewriter = FindTypewriter();
            if (typewriter != null && typewriter.enabled) typewriter.StartTyping(text);
        }

        TextMeshProTypewriterEffect FindTypewriter()
        {
            var go = subtitleText?.gameObject;
            if (go != null) return go.GetComponent<TextMeshProTypewriterEffect>();
            return GetComponentInChildren<TextMeshProTypewriterEffect>(true);
        }

        /// <summary>The line is over: a typewriter still typing finishes now.</summary>
        public virtual void HideSubtitle(Subtitle subtitle)
        {
            var typewriter = FindTypewriter();
            if (typewriter != null && typewriter.isPlaying) typewriter.Stop();
        }

        /// <summary>The conversation is over; the text and its GameObjects stay as they are.</summary>
        public virtual void Close() => isOpen = false;

        protected virtual void SetUIElementsActive(bool value)
        {
            Tools.SetGameObjectActive(panel, value);
            Tools.SetGameObjectActive(portraitImage, value && portraitImage != null && portraitImage.sprite != null);
            portraitName.SetActive(value);
            subtitleText.SetActive(value);
        }

        public virtual void ClearText()
        {
            accumulatedText = string.Empty;
            subtitleText.text = string.Empty;
        }
    }

    /// <summary>The player's response menu: its buttons, laid out in the scene, show one response each (the rest are hidden).</summary>
    public class StandardUIMenuPanel : MonoBehaviour
    {
        public StandardUIResponseButton[] buttons = new StandardUIResponseButton[0];

        public virtual void ShowResponses(Subtitle subtitle, Response[] responses, Transform target)
        {
            Tools.SetGameObjectActive(gameObject, true);
            for (int i = 0; i < buttons.Length; i++)
            {
                var b = buttons[i];
                if (b == null) continue;
                bool shown = i < responses.Length;
                b.response = shown ? responses[i] : null;
                b.target = shown ? target : null;
                if (shown)
                {
                    b.label.text = responses[i].formattedText.text;
                    if (b.button != null) b.button.interactable = responses[i].enabled;
                }
                Tools.SetGameObjectActive(b, shown);
            }
        }

        public virtual void HideResponses()
        {
            foreach (var b in buttons)
                if (b != null) { b.response = null; Tools.SetGameObjectActive(b, false); }
        }
    }

    /// <summary>A response button: its click sends OnClick(response) to the dialogue UI that showed it.</summary>
    public class StandardUIResponseButton : MonoBehaviour
    {
        public UnityEngine.UI.Button button;
        public UITextField label = new UITextField();
        public Response response { get; set; }
        public Transform target { get; set; }

        public virtual void OnClick()
        {
            if (target != null && response != null) target.SendMessage("OnClick", response, SendMessageOptions.RequireReceiver);
        }
    }

    public delegate void AcceptedTextDelegate(string text);

    /// <summary>A text input (the TextInput() sequencer command's UI): shown with its label and the text to edit; its accept button
    /// hands the typed text back and hides it.</summary>
    public class StandardUIInputField : MonoBehaviour
    {
        public UITextField label = new UITextField();
        public UIInputField inputField = new UIInputField();
        AcceptedTextDelegate m_acceptedText;

        public void StartTextInput(string labelText, string text, AcceptedTextDelegate acceptedText)
        {
            label.text = labelText;
            inputField.text = text;
            m_acceptedText = acceptedText;
            Tools.SetGameObjectActive(gameObject, true);
        }

        public void AcceptTextInput()
        {
            var accepted = m_acceptedText;
            m_acceptedText = null;
            Tools.SetGameObjectActive(gameObject, false);
            accepted?.Invoke(inputField.text);
        }
    }

    /// <summary>
    /// Types a TextMeshPro text out: onBegin when it starts, onEnd (and the sequencer message
    /// "Typed") one frame later, on Stop, or when disabled.
    /// </summary>
    public class TextMeshProTypewriterEffect : MonoBehaviour
    {
        public float charactersPerSecond = 50f;
        public bool playOnEnable = true;
        public UnityEvent onBegin = new UnityEvent();
        public UnityEvent onEnd = new UnityEvent();
        public bool isPlaying { get; private set; }
        int startFrame;
        bool subscribed;

        public void Start()
        {
            if (!isPlaying && playOnEnable && isActiveAndEnabled) Play();
        }

        public void Play(int fromIndex = 0) => StartTyping(null, fromIndex);

        /// <summary>Types the text (or the text already shown, when null).</summary>
        public void StartTyping(string text, int fromIndex = 0)
        {
            if (text != null)
            {
                var tmp = GetComponent<TMPro.TextMeshProUGUI>();
                if (tmp != null) tmp.text = text;
            }
            isPlaying = true;
            startFrame = Time.frameCount;
            if (!subscribed) { Engine.OnFrame += Tick; subscribed = true; }
            onBegin.Invoke();
        }

        public void Stop()
        {
            if (subscribed) { Engine.OnFrame -= Tick; subscribed = false; }
            if (!isPlaying) return;
            isPlaying = false;
            onEnd.Invoke();
            Sequencer.Message("Typed");
        }

        public void StopTyping() => Stop();

        void Tick()
        {
            if (this == null) { Engine.OnFrame -= Tick; subscribed = false; return; }
            if (Time.frameCount > startFrame) Stop();
        }

        void OnDisable() => Stop();

        void OnDestroy()
        {
            if (subscribed) { Engine.OnFrame -= Tick; subscribed = false; }
        }
    }
}
