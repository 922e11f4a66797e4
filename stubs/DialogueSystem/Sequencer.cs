// Stand-in of the Dialogue System sequencer (Sequencer, SequencerCommand, the built-in None/Delay/TextInput commands): parses `[required] Command(args)[@time|@Message(m)][->Message(m)];` and runs each command as its SequencerCommand<Name> component.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>
    /// A plain class here that moves forward only when Tick is called on it, whereas the Dialogue
    /// System's Sequencer is a MonoBehaviour that advances its commands itself every frame.
    /// </summary>
    public class Sequencer
    {
        class Queued
        {
            public string name; public string[] args; public bool required;
            public float startTime; public string waitMessage; public string endMessage;
        }

        readonly GameObject host;
        readonly List<Queued> queued = new List<Queued>();
        readonly List<SequencerCommand> active = new List<SequencerCommand>();
        readonly Dictionary<SequencerCommand, string> endMessages = new Dictionary<SequencerCommand, string>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        bool playing;

        public Transform speaker { get; set; }
        public Transform listener { get; set; }
        /// <summary>
        /// Always gives Camera.main in this stub, unlike the Dialogue System, whose sequencer can
        /// run on a separate sequencer camera.
        /// </summary>
        public Camera SequencerCamera => Camera.main;
        /// <summary>Raised once when the sequence played last has no queued or running command left.</summary>
        public event Action FinishedSequenceHandler;

        public Sequencer(GameObject host) { this.host = host; }

        /// <summary>
        /// Empty body in this stub; the Dialogue System's Sequencer takes over the camera here for
        /// its camera commands.
        /// </summary>
        public void TakeCameraControl() { }

        public void PlaySequence(string sequence, Transform speaker, Transform listener, float endDuration)
        {
            Stop();
            this.speaker = speaker; this.listener = listener;
            playing = true;
            float now = DialogueTime.time;
            foreach (var text in SplitCommands(sequence ?? string.Empty))
            {
                var q = Parse(text, endDuration);
                if (q == null) continue;
                q.startTime += now;
                queued.Add(q);
            }
            Tick();
        }

        /// <summary>Starts the commands whose time has come, drops finished ones, and reports the end of the sequence.</summary>
        internal void Tick()
        {
            if (!playing) return;
            float now = DialogueTime.time;
            foreach (var q in queued.ToList())
            {
                if (!queued.Contains(q)) continue;
                if (q.waitMessage == null && now >= q.startTime) { queued.Remove(q); Activate(q); }
            }
            foreach (var c in active.ToList())
                if (c == null || !c.isPlaying) { active.Remove(c); SendEndMessage(c); }
            if (playing && queued.Count == 0 && active.Count == 0)
            {
                playing = false;
                FinishedSequenceHandler?.Invoke();
            }
        }

        /// <summary>Stops the sequence: queued required commands still start, the others are dropped; running commands are destroyed.</summary>
        public void Stop()
        {
            var wasPlaying = playing;
            playing = false;
            var required = queued.Where(q => q.required).ToList();
            queued.Clear();
            foreach (var q in required) Activate(q);
            foreach (var c in active.ToList())
                if (c != null) { c.isPlaying = false; UnityEngine.Object.Destroy(c); }
            active.Clear();
            endMessages.Clear();
        }

        /// <summary>Starts the commands waiting for the message (`@Message(name)`).</summary>
        public void OnSequencerMessage(string message)
        {
            foreach (var q in queued.ToList())
                if (q.waitMessage == message) { queued.Remove(q); Activate(q); }
        }

        public static void Message(string message) => DialogueManager.conversationController?.sequencer?.OnSequencerMessage(message);

        void SendEndMessage(SequencerCommand c)
        {
            if (!ReferenceEquals(c, null) && endMessages.TryGetValue(c, out var m)) { endMessages.Remove(c); OnSequencerMessage(m); }
        }

        void Activate(Queued q)
        {
            var type = FindCommandType(q.name);
            if (type == null)
            {
                if (DialogueDebug.logWarnings) Debug.LogWarning(DialogueDebug.Prefix + ": Sequencer: Can't find any built-in sequencer command " + q.name + "() or a class SequencerCommand" + q.name + ".");
                if (q.endMessage != null) OnSequencerMessage(q.endMessage);
                return;
            }
            if (host == null) return;
            SequencerCommand.pending = new SequencerCommand.Init { sequencer = this, speaker = speaker, listener = listener, parameters = q.args };
            SequencerCommand command;
            try { command = host.AddComponent(type) as SequencerCommand; }
            finally { SequencerCommand.pending = null; }
            if (command == null) return;
            if (command.isPlaying && command != null)
            {
                active.Add(command);
                if (q.endMessage != null) endMessages[command] = q.endMessage;
            }
            else if (q.endMessage != null) OnSequencerMessage(q.endMessage);
        }

        static Type FindCommandType(string name)
        {
            if (typeCache.TryGetValue(name, out var t)) return t;
            string full = "SequencerCommand" + name;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                foreach (var candidate in types)
                    if (candidate.Name == full && typeof(SequencerCommand).IsAssignableFrom(candidate) && !candidate.IsAbstract)
                    {
                        // the game's own class wins over a built-in one of the same name
                        if (t == null || t.Assembly == typeof(Sequencer).Assembly) t = candidate;
                    }
            }
            if (t != null) typeCache[name] = t;
            return t;
        }

        /// <summary>Splits on ';' outside parentheses and quotes.</summary>
        static IEnumerable<string> SplitCommands(string sequence)
        {
            var sb = new StringBuilder();
            int depth = 0; bool quoted = false;
            foreach (var ch in sequence)
            {
                if (ch == '"') quoted = !quoted;
                else if (!quoted && ch == '(') depth++;
                else if (!quoted && ch == ')') depth = Math.Max(0, depth - 1);
                if (ch == ';' && depth == 0 && !quoted) { if (sb.ToString().Trim().Length > 0) yield return sb.ToString().Trim(); sb.Clear(); }
                else if (ch != '\n' && ch != '\r') sb.Append(ch);
                else sb.Append(' ');
            }
            if (sb.ToString().Trim().Length > 0) yield return sb.ToString().Trim();
        }

        static Queued Parse(string text, float endDuration)
        {
            if (text.StartsWith("//")) return null;
            var q = new Queued();
            if (text.StartsWith("required ", StringComparison.OrdinalIgnoreCase)) { q.required = true; text = text.Substring(9).TrimStart(); }
            int open = text.IndexOf('(');
            int close = open < 0 ? -1 : MatchingParen(text, open);
            if (open < 0 || close < 0) { q.name = text.Trim(); q.args = new string[0]; return q.name.Length == 0 ? null : q; }
            q.name = text.Substring(0, open).Trim();
            q.args = SplitArgs(text.Substring(open + 1, close - open - 1), endDuration);
            var rest = text.Substring(close + 1).Trim();
            while (rest.Length > 0)
            {
                if (rest.StartsWith("->"))
                {
                    rest = rest.Substring(2).Trim();
                    q.endMessage = TakeMessage(ref rest);
                }
                else if (rest.StartsWith("@"))
                {
                    rest = rest.Substring(1).Trim();
                    if (rest.StartsWith("Message", StringComparison.OrdinalIgnoreCase)) q.waitMessage = TakeMessage(ref rest);
                    else
                    {
                        int i = 0;
                        while (i < rest.Length && !rest.Substring(i).StartsWith("->") && rest[i] != '@') i++;
                        q.startTime = ToFloat(ReplaceKeywords(rest.Substring(0, i).Trim(), endDuration));
                        rest = rest.Substring(i).Trim();
                    }
                }
                else break;
            }
            return q;
        }

        static string TakeMessage(ref string rest)
        {
            int open = rest.IndexOf('('), close = rest.IndexOf(')');
            if (open < 0 || close < open) { var m = rest; rest = string.Empty; return m.Trim(); }
            var msg = rest.Substring(open + 1, close - open - 1).Trim().Trim('"');
            rest = rest.Substring(close + 1).Trim();
            return msg;
        }

        static int MatchingParen(string s, int open)
        {
            int depth = 0; bool quoted = false;
            for (int i = open; i < s.Length; i++)
            {
                if (s[i] == '"') quoted = !quoted;
                else if (!quoted && s[i] == '(') depth++;
                else if (!quoted && s[i] == ')' && --depth == 0) return i;
            }
            return -1;
        }

        static string[] SplitArgs(string args, float endDuration)
        {
            if (args.Trim().Length == 0) return new string[0];
            var list = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false; int depth = 0;
            foreach (var ch in args)
            {
                if (ch == '"') { quoted = !quoted; continue; }
                if (!quoted && ch == '(') depth++;
                if (!quoted && ch == ')') depth--;
                if (ch == ',' && !quoted && depth == 0) { list.Add(ReplaceKeywords(sb.ToString().Trim(), endDuration)); sb.Clear(); }
                else sb.Append(ch);
            }
            list.Add(ReplaceKeywords(sb.ToString().Trim(), endDuration));
            return list.ToArray();
        }

        static string ReplaceKeywords(string s, float endDuration)
            => s.Replace("{{end}}", endDuration.ToString(CultureInfo.InvariantCulture));

        internal static float ToFloat(string s)
            => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f;
    }

    /// <summary>The base of every sequencer command: a component that runs until it calls Stop().</summary>
    public abstract class SequencerCommand : MonoBehaviour
    {
        internal class Init { public Sequencer sequencer; public Transform speaker, listener; public string[] parameters; }
        [ThreadStatic] internal static Init pending;

        protected Sequencer sequencer { get; private set; }
        protected Sequencer Sequencer => sequencer;
        protected Transform speaker { get; private set; }
        protected Transform listener { get; private set; }
        protected string[] parameters { get; private set; } = new string[0];
        public bool isPlaying { get; internal set; } = true;

        protected SequencerCommand()
        {
            var init = pending;
            pending = null;
            if (init == null) return;
            sequencer = init.sequencer; speaker = init.speaker; listener = init.listener;
            parameters = init.parameters ?? new string[0];
        }

        /// <summary>Ends the command (and destroys it).</summary>
        protected virtual void Stop()
        {
            isPlaying = false;
            Destroy(this);
        }

        protected string GetParameter(int i, string defaultValue = null)
            => parameters != null && i >= 0 && i < parameters.Length && parameters[i] != null ? parameters[i] : defaultValue;
        protected string GetParameters() => parameters == null ? string.Empty : string.Join(",", parameters);
        protected float GetParameterAsFloat(int i, float defaultValue = 0f)
        {
            var p = GetParameter(i);
            return p != null && float.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        }

        protected Transform GetSubject(int i, Transform defaultSubject = null) => GetSubject(GetParameter(i), defaultSubject);

        /// <summary>"speaker", "listener", "tag=Tag", or a GameObject name (also inactive ones); else the default.</summary>
        protected Transform GetSubject(string specifier, Transform defaultSubject = null)
        {
            if (string.IsNullOrEmpty(specifier)) return defaultSubject;
            if (string.Equals(specifier, "speaker", StringComparison.OrdinalIgnoreCase)) return speaker ?? defaultSubject;
            if (string.Equals(specifier, "listener", StringComparison.OrdinalIgnoreCase)) return listener ?? defaultSubject;
            if (specifier.StartsWith("tag=", StringComparison.OrdinalIgnoreCase))
            {
                var go = GameObject.FindGameObjectWithTag(specifier.Substring(4));
                return go != null ? go.transform : defaultSubject;
            }
            var found = GameObject.Find(specifier);
            if (found != null) return found.transform;
            foreach (var t in FindObjectsOfType<Transform>(true))
                if (t.name == specifier) return t;
            return defaultSubject;
        }
    }
}

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    using UnityEngine;

    /// <summary>None(): does nothing.</summary>
    public class SequencerCommandNone : SequencerCommand
    {
        void Awake() => Stop();
    }

    /// <summary>Delay(seconds): ends after the given seconds of dialogue time.</summary>
    public class SequencerCommandDelay : SequencerCommand
    {
        float stopTime;
        void Awake() => stopTime = DialogueTime.time + GetParameterAsFloat(0);
        void Update() { if (DialogueTime.time >= stopTime) Stop(); }
    }

    /// <summary>TextInput(textFieldUI, label, variableName): shows the named StandardUIInputField with the variable's text and waits; the
    /// accepted text goes into the Lua variable.</summary>
    public class SequencerCommandTextInput : SequencerCommand
    {
        void Awake()
        {
            string variableName = GetParameter(2, string.Empty);
            GetSubject(0).GetComponent<StandardUIInputField>().StartTextInput(GetParameter(1, string.Empty), DialogueLua.GetVariable(variableName).asString,
                text => { DialogueLua.SetVariable(variableName, text); Stop(); });
        }
    }
}
