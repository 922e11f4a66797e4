// Stand-in of the Dialogue System database (DialogueDatabase, Actor, Variable, Conversation, DialogueEntry, Link, DatabaseManager): read from a plain JSON file (see DialogueDatabase.FromJson).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>
    /// Only three types exist in this stub. The Dialogue System's FieldType has more, such as
    /// Actor, Item, Location and Localization. A JSON variable typed with one of those makes
    /// Enum.Parse in FromJson throw.
    /// </summary>
    public enum FieldType { Text, Number, Boolean }

    public class Actor
    {
        public int id;
        public string Name = string.Empty;
        public bool IsPlayer;
        /// <summary>Further fields, e.g. "Display Name", "Display Name en".</summary>
        public Dictionary<string, string> fields = new Dictionary<string, string>();
    }

    public class Variable
    {
        public string Name = string.Empty;
        public FieldType Type = FieldType.Text;
        public string InitialValue = string.Empty;
        public float InitialFloatValue => float.TryParse(InitialValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f;
        public bool InitialBoolValue => string.Equals(InitialValue, "true", StringComparison.OrdinalIgnoreCase);
    }

    public class Link
    {
        /// <summary>
        /// Only the destination is kept here. The Dialogue System's Link also carries the origin
        /// conversation and entry IDs, isConnector and priority.
        /// </summary>
        public int destinationConversationID, destinationDialogueID;
    }

    public class DialogueEntry
    {
        public int id;
        public int conversationID;
        public string Title = string.Empty;
        public int ActorID;
        public int ConversantID;
        /// <summary>Text per language; "Default" is the base text.</summary>
        public Dictionary<string, string> texts = new Dictionary<string, string>();
        public string Sequence = string.Empty;
        public string conditionsString = string.Empty;
        public string userScript = string.Empty;
        public List<Link> outgoingLinks = new List<Link>();

        /// <summary>
        /// Reads the base text from the texts dictionary under "Default". The Dialogue System
        /// instead keeps it in the entry's field list under the title "Dialogue Text".
        /// </summary>
        public string DialogueText
        {
            get => texts.TryGetValue("Default", out var t) ? t ?? string.Empty : string.Empty;
            set => texts["Default"] = value;
        }
        public string currentDialogueText { get => DialogueText; set => DialogueText = value; }
        /// <summary>The text in the Dialogue Manager's current language, or the base text if that one is empty.</summary>
        public string currentLocalizedDialogueText
        {
            get
            {
                var lang = DSLanguage.language;
                if (!string.IsNullOrEmpty(lang) && lang != "Default" && texts.TryGetValue(lang, out var t) && !string.IsNullOrEmpty(t)) return t;
                return DialogueText;
            }
        }
    }

    public class Conversation
    {
        public int id;
        public string Title = string.Empty;
        public int ActorID, ConversantID;
        public List<DialogueEntry> dialogueEntries = new List<DialogueEntry>();
        public DialogueEntry GetDialogueEntry(int dialogueEntryID) => dialogueEntries.Find(e => e.id == dialogueEntryID);
        /// <summary>The entry titled START, or else the one with id 0, or else the first.</summary>
        public DialogueEntry GetFirstDialogueEntry()
            => dialogueEntries.Find(e => e.Title == "START") ?? GetDialogueEntry(0) ?? dialogueEntries.FirstOrDefault();
    }

    /// <summary>
    /// A dialogue database. File format (JSON), every key optional:
    /// { "actors": [ { "id": 1, "name": "Player", "isPlayer": true, "fields": { "Display Name": "...", "Display Name en": "..." } } ],
    ///   "variables": [ { "name": "PwrSave", "type": "Number" | "Text" | "Boolean", "value": 0 } ],
    ///   "conversations": [ { "id": 1, "title": "Folder/10001", "actor": 1, "conversant": 2,
    ///       "entries": [ { "id": 0, "title": "START", "actor": 1, "conversant": 2,
    ///                      "text": "..." or { "Default": "...", "en": "..." },
    ///                      "sequence": "None()", "condition": "Lua", "script": "Lua",
    ///                      "links": [ 1, { "conversation": 2, "entry": 0 } ] } ] } ] }
    /// An entry's actor and conversant default to the conversation's.
    /// </summary>
    public class DialogueDatabase : UnityEngine.ScriptableObject
    {
        public List<Actor> actors = new List<Actor>();
        public List<Variable> variables = new List<Variable>();
        public List<Conversation> conversations = new List<Conversation>();

        public Conversation GetConversation(int conversationID) => conversations.Find(c => c.id == conversationID);
        public Conversation GetConversation(string conversationTitle) => conversations.Find(c => c.Title == conversationTitle);
        public Actor GetActor(int id) => actors.Find(a => a.id == id);
        public Actor GetActor(string actorName) => actors.Find(a => a.Name == actorName);
        public DialogueEntry GetDialogueEntry(int conversationID, int dialogueEntryID) => GetConversation(conversationID)?.GetDialogueEntry(dialogueEntryID);

        public static DialogueDatabase FromFile(string path)
        {
            var db = FromJson(File.ReadAllText(path));
            db.name = Path.GetFileNameWithoutExtension(path);
            return db;
        }

        public static DialogueDatabase FromJson(string json)
        {
            var db = CreateInstance<DialogueDatabase>();
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            var root = doc.RootElement;
            if (root.TryGetProperty("name", out var nm)) db.name = Str(nm);
            if (root.TryGetProperty("actors", out var acts))
                foreach (var a in acts.EnumerateArray())
                {
                    var actor = new Actor { id = Int(a, "id", db.actors.Count + 1), Name = Str(a, "name"), IsPlayer = Bool(a, "isPlayer") };
                    if (a.TryGetProperty("fields", out var fs))
                        foreach (var f in fs.EnumerateObject()) actor.fields[f.Name] = Str(f.Value);
                    db.actors.Add(actor);
                }
            if (root.TryGetProperty("variables", out var vars))
                foreach (var v in vars.EnumerateArray())
                {
                    var variable = new Variable { Name = Str(v, "name") };
                    var type = Str(v, "type");
                    JsonElement val = v.TryGetProperty("value", out var vv) ? vv : default;
                    if (!string.IsNullOrEmpty(type)) variable.Type = (FieldType)Enum.Parse(typeof(FieldType), type, true);
                    else if (val.ValueKind == JsonValueKind.Number) variable.Type = FieldType.Number;
                    else if (val.ValueKind == JsonValueKind.True || val.ValueKind == JsonValueKind.False) variable.Type = FieldType.Boolean;
                    variable.InitialValue = val.ValueKind == JsonValueKind.Undefined ? (variable.Type == FieldType.Number ? "0" : variable.Type == FieldType.Boolean ? "false" : "") : Str(val);
                    db.variables.Add(variable);
                }
            if (root.TryGetProperty("conversations", out var convs))
                foreach (var c in convs.EnumerateArray())
                {
                    var conv = new Conversation { id = Int(c, "id", db.conversations.Count + 1), Title = Str(c, "title"), ActorID = Int(c, "actor", 0), ConversantID = Int(c, "conversant", 0) };
                    if (c.TryGetProperty("entries", out var entries))
                        foreach (var e in entries.EnumerateArray())
                        {
                            var entry = new DialogueEntry
                            {
                                id = Int(e, "id", conv.dialogueEntries.Count),
                                conversationID = conv.id,
                                Title = Str(e, "title"),
                                ActorID = Int(e, "actor", conv.ActorID),
                                ConversantID = Int(e, "conversant", conv.ConversantID),
                                Sequence = Str(e, "sequence"),
                                conditionsString = Str(e, "condition"),
                                userScript = Str(e, "script"),
                            };
                            if (e.TryGetProperty("text", out var text))
                            {
                                if (text.ValueKind == JsonValueKind.Object) foreach (var t in text.EnumerateObject()) entry.texts[t.Name] = Str(t.Value);
                                else entry.texts["Default"] = Str(text);
                            }
                            if (e.TryGetProperty("links", out var links))
                                foreach (var l in links.EnumerateArray())
                                {
                                    var link = new Link { destinationConversationID = conv.id };
                                    if (l.ValueKind == JsonValueKind.Number) link.destinationDialogueID = l.GetInt32();
                                    else { link.destinationConversationID = Int(l, "conversation", conv.id); link.destinationDialogueID = Int(l, "entry", 0); }
                                    entry.outgoingLinks.Add(link);
                                }
                            conv.dialogueEntries.Add(entry);
                        }
                    db.conversations.Add(conv);
                }
            return db;
        }

        static string Str(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetRawText();
                case JsonValueKind.True: return "true";
                case JsonValueKind.False: return "false";
                case JsonValueKind.Null: case JsonValueKind.Undefined: return string.Empty;
                default: return e.GetRawText();
            }
        }
        static string Str(JsonElement o, string key) => o.TryGetProperty(key, out var v) ? Str(v) : string.Empty;
        static int Int(JsonElement o, string key, int def) => o.TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32()
            : o.TryGetProperty(key, out v) && v.ValueKind == JsonValueKind.String && int.TryParse(v.GetString(), out var i) ? i : def;
        static bool Bool(JsonElement o, string key) => o.TryGetProperty(key, out var v) && (v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.String && v.GetString().ToLower() == "true"));
    }

    /// <summary>The loaded databases merged into one master database.</summary>
    public class DatabaseManager
    {
        readonly List<DialogueDatabase> loaded = new List<DialogueDatabase>();
        public DialogueDatabase masterDatabase { get; private set; }

        public DatabaseManager() { Clear(); }

        public void Clear()
        {
            loaded.Clear();
            masterDatabase = UnityEngine.ScriptableObject.CreateInstance<DialogueDatabase>();
            masterDatabase.name = "Master Database";
        }

        /// <summary>Adds a database's assets to the master database and puts its actors and variables (initial values) into Lua.</summary>
        public void Add(DialogueDatabase database)
        {
            if (database == null || loaded.Contains(database)) return;
            loaded.Add(database);
            masterDatabase.actors.AddRange(database.actors);
            masterDatabase.variables.AddRange(database.variables);
            masterDatabase.conversations.AddRange(database.conversations);
            PutIntoLua(database);
        }

        /// <summary>The variables' initial values and the actors' fields; those already in Lua stay.</summary>
        static void PutIntoLua(DialogueDatabase db)
        {
            foreach (var v in db.variables)
            {
                if (DialogueLua.DoesVariableExist(v.Name)) continue;
                object value = v.Type == FieldType.Number ? (object)(double)v.InitialFloatValue
                    : v.Type == FieldType.Boolean ? (object)v.InitialBoolValue : v.InitialValue;
                DialogueLua.SetVariable(v.Name, value);
            }
            foreach (var a in db.actors)
            {
                if (DialogueLua.GetActorField(a.Name, "Name").hasReturnValue) continue;
                DialogueLua.SetActorField(a.Name, "Name", a.Name);
                DialogueLua.SetActorField(a.Name, "IsPlayer", a.IsPlayer);
                foreach (var f in a.fields) DialogueLua.SetActorField(a.Name, f.Key, f.Value);
            }
        }
    }
}
