// Stand-in of the Dialogue System runtime (DialogueManager, DialogueSystemController, DialogueSystemEvents, ConversationController/Model/State, Subtitle, Response, CharacterInfo, FormattedText, DisplaySettings, DialogueTime, DialogueDebug, Tools): runs a conversation entry by entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueManager
    {
        static DialogueSystemController m_instance;

        /// <summary>The Dialogue Manager component (the last one awoken, else the first found in the world).</summary>
        public static DialogueSystemController instance
        {
            get
            {
                if (m_instance == null) m_instance = UnityEngine.Object.FindObjectOfType<DialogueSystemController>(true);
                return m_instance;
            }
            internal set => m_instance = value;
        }

        public static DatabaseManager databaseManager { get; } = new DatabaseManager();
        public static DialogueDatabase masterDatabase => databaseManager.masterDatabase;
        public static DialogueDatabase MasterDatabase => masterDatabase;

        public static DisplaySettings displaySettings => instance != null ? instance.displaySettings : null;
        public static DisplaySettings DisplaySettings => displaySettings;

        public static IDialogueUI dialogueUI
        {
            get => instance != null ? instance.dialogueUI : null;
            set { if (instance != null) instance.dialogueUI = value; }
        }

        public static ConversationController conversationController => instance != null ? instance.conversationController : null;
        public static ConversationController ConversationController => conversationController;
        public static ConversationModel conversationModel => conversationController?.conversationModel;
        public static ConversationModel ConversationModel => conversationModel;
        public static ConversationState currentConversationState => conversationController?.currentState;
        public static ConversationState CurrentConversationState => currentConversationState;
        public static bool isConversationActive => conversationController != null && conversationController.isActive;
        public static bool IsConversationActive => isConversationActive;

        public static void StartConversation(string title) => StartConversation(title, null, null, -1);
        public static void StartConversation(string title, Transform actor, Transform conversant, int initialDialogueEntryID)
        {
            if (instance == null) { Debug.LogError(DialogueDebug.Prefix + ": No Dialogue Manager (DialogueSystemController) in the scene; can't start '" + title + "'."); return; }
            instance.StartConversation(title, actor, conversant, initialDialogueEntryID);
        }

        public static void UpdateResponses() => conversationController?.UpdateResponses();
        public static void AddDatabase(DialogueDatabase database) => databaseManager.Add(database);

        /// <summary>Sets the language of dialogue text and actor names ("Default" for the base text).</summary>
        public static void SetLanguage(string language) => DSLanguage.language = string.IsNullOrEmpty(language) ? "Default" : language;
    }

    /// <summary>
    /// The Dialogue Manager component. Its database: initialDatabase when set, otherwise every
    /// contentPath/Dialogue/*.json file (DialogueDatabase.FromJson format), loaded in Awake with
    /// the variables' initial values put into Lua.
    /// </summary>
    public class DialogueSystemController : MonoBehaviour
    {
        public DialogueDatabase initialDatabase;
        public DisplaySettings displaySettings = new DisplaySettings();
        IDialogueUI m_dialogueUI;

        public ConversationController conversationController { get; internal set; }
        public bool isConversationActive => conversationController != null && conversationController.isActive;
        public DialogueDatabase masterDatabase => DialogueManager.masterDatabase;

        public IDialogueUI dialogueUI
        {
            get
            {
                if (m_dialogueUI is UnityEngine.Object o && o == null) m_dialogueUI = null;
                if (m_dialogueUI == null && displaySettings.dialogueUI != null) m_dialogueUI = displaySettings.dialogueUI.GetComponent<StandardDialogueUI>();
                return m_dialogueUI;
            }
            set
            {
                m_dialogueUI = value;
                if (value is Component c && c != null) displaySettings.dialogueUI = c.gameObject;
            }
        }

        void Awake()
        {
            DialogueManager.instance = this;
            DSLanguage.language = "Default";
            DialogueManager.databaseManager.Clear();
            Lua.ResetEnvironment();
            bool hasInitial = initialDatabase != null && (initialDatabase.conversations.Count + initialDatabase.actors.Count + initialDatabase.variables.Count) > 0;
            if (hasInitial) DialogueManager.databaseManager.Add(initialDatabase);
            else
            {
                // Scanning a Dialogue folder for JSON databases happens only in this stub; the
                // plug-in's Dialogue Manager loads its initial database asset and does not read
                // files from disk on its own.
                var dir = Path.Combine(Engine.ContentPath ?? string.Empty, "Dialogue");
                if (Directory.Exists(dir))
                    foreach (var file in Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal))
                        DialogueManager.databaseManager.Add(DialogueDatabase.FromFile(file));
            }
        }

        void Update() => conversationController?.Tick();

        void OnDestroy()
        {
            if (ReferenceEquals(DialogueManager.instance, this)) DialogueManager.instance = null;
        }

        public void StartConversation(string title, Transform actor, Transform conversant, int initialDialogueEntryID = -1)
        {
            var conversation = masterDatabase.GetConversation(title);
            if (conversation == null) { Debug.LogWarning(DialogueDebug.Prefix + ": Conversation '" + title + "' not found in database."); return; }
            // This stub always refuses a second conversation while one is active; the plug-in can
            // run several at once when its Allow Simultaneous Conversations setting is on.
            if (isConversationActive)
            {
                if (DialogueDebug.logWarnings) Debug.LogWarning(DialogueDebug.Prefix + ": Another conversation is already active. Not starting '" + title + "'.");
                return;
            }
            var controller = new ConversationController(this, conversation, actor, conversant);
            conversationController = controller;
            controller.Begin(initialDialogueEntryID);
        }

        internal void Send(string message, object arg)
        {
            if (this != null && gameObject != null) gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    [Serializable] public class TransformEvent : UnityEvent<Transform> { }

    /// <summary>UnityEvents raised by the Dialogue System's messages to this GameObject.</summary>
    public class DialogueSystemEvents : MonoBehaviour
    {
        [Serializable]
        public class ConversationEvents
        {
            /// <summary>
            /// Only the conversation-end event exists in this stub; the plug-in's component also
            /// raises events for conversation start, each line, response menus, barks and
            /// sequences.
            /// </summary>
            public TransformEvent onConversationEnd = new TransformEvent();
        }
        public ConversationEvents conversationEvents = new ConversationEvents();

        void OnConversationEnd(Transform actor) => conversationEvents.onConversationEnd.Invoke(actor);
    }

    public class CharacterInfo
    {
        public string nameInDatabase;
        public string Name;
        public Transform transform;
        public bool isPlayer;

        public CharacterInfo(string nameInDatabase, Transform transform, bool isPlayer)
        {
            this.nameInDatabase = nameInDatabase ?? string.Empty; this.transform = transform; this.isPlayer = isPlayer;
            Name = GetLocalizedDisplayNameInDatabase(this.nameInDatabase);
        }

        /// <summary>The actor's "Display Name" in the current language from Lua, else its name.</summary>
        public static string GetLocalizedDisplayNameInDatabase(string nameInDatabase)
        {
            if (string.IsNullOrEmpty(nameInDatabase)) return string.Empty;
            var r = DialogueLua.GetLocalizedActorField(nameInDatabase, DialogueSystemFields.DisplayName);
            return r.hasReturnValue && r.asString != string.Empty ? r.asString : nameInDatabase;
        }
    }

    public class FormattedText
    {
        public string text = string.Empty;
        public FormattedText(string text = null) { this.text = text ?? string.Empty; }

        public static FormattedText Parse(string rawText) => new FormattedText(ParseCode(rawText));

        /// <summary>Replaces [var=Name] with the Lua variable and [lua(code)] with the code's result.</summary>
        public static string ParseCode(string rawText)
        {
            if (string.IsNullOrEmpty(rawText)) return string.Empty;
            // Only [var=] and [lua()] tags are replaced in this stub; the plug-in's parser also
            // handles other markup such as emphasis tags and picture tags.
            var s = Regex.Replace(rawText, @"\[var=([^\]]+)\]", m => DialogueLua.GetVariable(m.Groups[1].Value.Trim()).asString);
            s = Regex.Replace(s, @"\[lua\((.*?)\)\]", m => Lua.Run("return " + m.Groups[1].Value).asString);
            return s;
        }
    }

    public class Subtitle
    {
        public CharacterInfo speakerInfo;
        public CharacterInfo listenerInfo;
        public FormattedText formattedText;
        public string sequence;
        public DialogueEntry dialogueEntry;

        public Subtitle(CharacterInfo speakerInfo, CharacterInfo listenerInfo, FormattedText formattedText, string sequence, DialogueEntry dialogueEntry)
        {
            this.speakerInfo = speakerInfo; this.listenerInfo = listenerInfo; this.formattedText = formattedText ?? new FormattedText();
            this.sequence = sequence ?? string.Empty; this.dialogueEntry = dialogueEntry;
        }
    }

    public class Response
    {
        public FormattedText formattedText;
        public DialogueEntry destinationEntry;
        public bool enabled = true;
        public Response(FormattedText formattedText, DialogueEntry destinationEntry, bool enabled = true)
        {
            this.formattedText = formattedText; this.destinationEntry = destinationEntry; this.enabled = enabled;
        }
    }

    public class ConversationState
    {
        public Subtitle subtitle;
        public Response[] npcResponses;
        public Response[] pcResponses;
        public bool hasNPCResponse => npcResponses != null && npcResponses.Length > 0;
        public bool hasPCResponses => pcResponses != null && pcResponses.Length > 0;
        public Response firstNPCResponse => hasNPCResponse ? npcResponses[0] : null;

        public ConversationState(Subtitle subtitle, Response[] npcResponses, Response[] pcResponses)
        {
            this.subtitle = subtitle; this.npcResponses = npcResponses ?? new Response[0]; this.pcResponses = pcResponses ?? new Response[0];
        }
    }

    /// <summary>Turns database entries into states: the line's script runs and its links' conditions are checked.</summary>
    public class ConversationModel
    {
        readonly DialogueSystemController owner;
        readonly Dictionary<int, CharacterInfo> characters = new Dictionary<int, CharacterInfo>();
        readonly Transform actor, conversant;
        readonly Conversation conversation;
        public DialogueDatabase database => DialogueManager.masterDatabase;

        internal ConversationModel(DialogueSystemController owner, Conversation conversation, Transform actor, Transform conversant)
        {
            this.owner = owner; this.conversation = conversation; this.actor = actor; this.conversant = conversant;
        }

        public CharacterInfo GetCharacterInfo(int id)
        {
            if (characters.TryGetValue(id, out var info)) return info;
            var a = database.GetActor(id);
            info = new CharacterInfo(a?.Name, FindTransform(id, a), a != null && a.IsPlayer);
            characters[id] = info;
            return info;
        }

        Transform FindTransform(int id, Actor a)
        {
            if (a != null)
            {
                foreach (var da in UnityEngine.Object.FindObjectsOfType<DialogueActor>())
                    if (da.actor == a.Name) return da.transform;
                var go = string.IsNullOrEmpty(a.Name) ? null : GameObject.Find(a.Name);
                if (go != null) return go.transform;
            }
            if (id == conversation.ActorID && actor != null) return actor;
            if (id == conversation.ConversantID && conversant != null) return conversant;
            return owner != null ? owner.transform : null;
        }

        /// <summary>OnPrepareConversationLine, then the entry's script, then its links' conditions.</summary>
        public ConversationState GetState(DialogueEntry entry)
        {
            if (entry == null) return null;
            owner.Send("OnPrepareConversationLine", entry);
            if (!string.IsNullOrWhiteSpace(entry.userScript)) Lua.Run(entry.userScript, DialogueDebug.logInfo);
            var state = new ConversationState(MakeSubtitle(entry), null, null);
            EvaluateLinks(state);
            return state;
        }

        internal Subtitle MakeSubtitle(DialogueEntry entry)
        {
            var speaker = GetCharacterInfo(entry.ActorID);
            var listener = GetCharacterInfo(entry.ConversantID);
            return new Subtitle(speaker, listener, FormattedText.Parse(entry.currentLocalizedDialogueText), entry.Sequence, entry);
        }

        internal void EvaluateLinks(ConversationState state)
        {
            var npc = new List<Response>();
            var pc = new List<Response>();
            foreach (var link in state.subtitle.dialogueEntry.outgoingLinks)
            {
                var dest = database.GetDialogueEntry(link.destinationConversationID, link.destinationDialogueID);
                if (dest == null || !Lua.IsTrue(dest.conditionsString, DialogueDebug.logInfo)) continue;
                var isPlayer = database.GetActor(dest.ActorID)?.IsPlayer ?? false;
                var r = new Response(FormattedText.Parse(dest.currentLocalizedDialogueText), dest);
                (isPlayer ? pc : npc).Add(r);
            }
            state.npcResponses = npc.ToArray();
            state.pcResponses = pc.ToArray();
        }
    }

    /// <summary>Runs one conversation: shows each line, plays its sequence, and moves on when continued or when the sequence of a line without text ends.</summary>
    public class ConversationController
    {
        readonly DialogueSystemController owner;
        readonly Transform actor;
        readonly Conversation conversation;
        readonly DialogueEntry startEntry;
        int currentConversationID;
        bool waitForContinue, sequenceDone, inSubtitle, pendingContinue, waitingForResponse;
        IDialogueUI ui;

        public ConversationModel conversationModel { get; }
        public ConversationState currentState { get; private set; }
        public bool isActive { get; private set; }
        public Sequencer sequencer { get; }

        internal ConversationController(DialogueSystemController owner, Conversation conversation, Transform actor, Transform conversant)
        {
            this.owner = owner; this.actor = actor;
            currentConversationID = conversation.id;
            conversationModel = new ConversationModel(owner, conversation, actor, conversant);
            sequencer = new Sequencer(owner.gameObject);
            sequencer.FinishedSequenceHandler += OnSequenceFinished;
            this.conversation = conversation;
            startEntry = conversation.GetFirstDialogueEntry();
        }

        internal void Begin(int initialDialogueEntryID)
        {
            isActive = true;
            var entry = initialDialogueEntryID >= 0 ? conversation.GetDialogueEntry(initialDialogueEntryID) ?? startEntry : startEntry;
            if (entry == null) { Close(); return; }
            var first = conversationModel.GetState(entry);
            currentState = first;
            ui = DialogueManager.dialogueUI;
            ui?.Open();
            owner.Send("OnConversationStart", actor);
            if (!isActive || currentState != first) return;
            GotoState(first);
        }

        public void GotoState(ConversationState state)
        {
            if (!isActive) return;
            if (state == null) { Close(); return; }
            if (state.subtitle.dialogueEntry.conversationID != currentConversationID)
            {
                currentConversationID = state.subtitle.dialogueEntry.conversationID;
                currentState = state;
                owner.Send("OnLinkedConversationStart", actor);
                if (!isActive || currentState != state) return;
            }
            currentState = state;
            StartSubtitle(state);
        }

        void StartSubtitle(ConversationState state)
        {
            var subtitle = state.subtitle;
            bool hasText = !string.IsNullOrEmpty(subtitle.formattedText.text);
            waitForContinue = hasText;
            sequenceDone = false;
            pendingContinue = false;
            waitingForResponse = false;
            inSubtitle = true;
            try
            {
                owner.Send("OnConversationLine", subtitle);
                if (!isActive || currentState != state) return;
                ui = DialogueManager.dialogueUI ?? ui;
                if (hasText) ui?.ShowSubtitle(subtitle);
                var seq = string.IsNullOrWhiteSpace(subtitle.sequence) ? DialogueManager.displaySettings?.cameraSettings.defaultSequence ?? "Delay({{end}})" : subtitle.sequence;
                sequencer.PlaySequence(seq, subtitle.speakerInfo.transform, subtitle.listenerInfo.transform, EndDuration(subtitle.formattedText.text));
            }
            finally { inSubtitle = false; }
            if (!isActive || currentState != state) return;
            if (pendingContinue || (sequenceDone && !waitForContinue)) FinishSubtitle();
        }

        static float EndDuration(string text)
        {
            var s = DialogueManager.displaySettings?.subtitleSettings;
            float cps = s != null && s.subtitleCharsPerSecond > 0 ? s.subtitleCharsPerSecond : 30f;
            float min = s != null ? s.minSubtitleSeconds : 2f;
            return Mathf.Max(min, (text ?? string.Empty).Length / cps);
        }

        void OnSequenceFinished()
        {
            sequenceDone = true;
            if (inSubtitle || !isActive || waitingForResponse) return;
            if (!waitForContinue) FinishSubtitle();
        }

        internal void Tick()
        {
            if (isActive) sequencer.Tick();
        }

        /// <summary>The continue button: ends the current line and moves on.</summary>
        public void OnContinue()
        {
            if (!isActive || waitingForResponse) return;
            if (inSubtitle) { pendingContinue = true; return; }
            FinishSubtitle();
        }

        void FinishSubtitle()
        {
            if (!isActive) return;
            var state = currentState;
            pendingContinue = false;
            sequencer.Stop();
            if (ui != null && state?.subtitle != null) ui.HideSubtitle(state.subtitle);
            if (currentState != state || !isActive) return;
            if (state.hasNPCResponse) GotoState(conversationModel.GetState(state.firstNPCResponse.destinationEntry));
            else if (state.pcResponses.Length == 1 && string.IsNullOrWhiteSpace(state.pcResponses[0].formattedText.text))
                GotoState(conversationModel.GetState(state.pcResponses[0].destinationEntry)); // a lone response without text plays at once
            else if (state.hasPCResponses)
            {
                waitingForResponse = true;
                // The menu timeout is always 0 here, so the menu never times out; the plug-in
                // passes the response timeout from its input settings.
                ui?.ShowResponses(state.subtitle, state.pcResponses, 0f);
            }
            else Close();
        }

        /// <summary>A response picked from the menu.</summary>
        public void OnSelectedResponse(Response response)
        {
            if (!isActive || response == null) return;
            waitingForResponse = false;
            ui?.HideResponses();
            GotoState(conversationModel.GetState(response.destinationEntry));
        }

        /// <summary>Re-checks the current line's links (e.g. after a language change) and shows the menu again.</summary>
        public void UpdateResponses()
        {
            if (!isActive || currentState == null) return;
            conversationModel.EvaluateLinks(currentState);
            if (waitingForResponse) ui?.ShowResponses(currentState.subtitle, currentState.pcResponses, 0f);
        }

        /// <summary>Ends the conversation: OnConversationEnd goes to the Dialogue Manager's GameObject while the last state is still current.</summary>
        public void Close()
        {
            if (!isActive) return;
            isActive = false;
            sequencer.Stop();
            ui?.Close();
            owner.Send("OnConversationEnd", actor);
            if (owner != null && owner.conversationController == this) owner.conversationController = null;
        }
    }

    [Serializable]
    public class DisplaySettings
    {
        [Serializable]
        public class SubtitleSettings
        {
            public float subtitleCharsPerSecond = 30f;
            public float minSubtitleSeconds = 2f;
        }
        [Serializable]
        public class CameraSettings
        {
            public string defaultSequence = "Delay({{end}})";
        }
        public GameObject dialogueUI;
        public SubtitleSettings subtitleSettings = new SubtitleSettings();
        public CameraSettings cameraSettings = new CameraSettings();
    }

    public static class DialogueTime
    {
        /// <summary>Dialogue time runs on real time, as the plug-in's default mode.</summary>
        public static float time => Time.realtimeSinceStartup;
    }

    public static class DialogueDebug
    {
        /// <summary>
        /// This stub has only two levels, so logWarnings is always true; the plug-in also has None
        /// and Error levels that turn warnings off.
        /// </summary>
        public enum DebugLevel { Warning, Info }
        public static DebugLevel level { get; set; } = DebugLevel.Warning;
        public const string Prefix = "Dialogue System";
        public const string prefix = Prefix;
        public static bool logInfo => level >= DebugLevel.Info;
        public static bool LogInfo => logInfo;
        public static bool logWarnings => level >= DebugLevel.Warning;
        public static bool LogWarnings => logWarnings;
    }
}

namespace PixelCrushers
{
    using UnityEngine;

    public static class Tools
    {
        public static void SetGameObjectActive(Component component, bool value)
        {
            if (component != null && component.gameObject.activeSelf != value) component.gameObject.SetActive(value);
        }
        public static void SetGameObjectActive(GameObject gameObject, bool value)
        {
            if (gameObject != null && gameObject.activeSelf != value) gameObject.SetActive(value);
        }
        public static string GetGameObjectName(Object o) => o == null ? "null" : o.name;
    }
}
