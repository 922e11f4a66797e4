// Stand-in of NodeCanvas FSM assets: FSM.FromJson builds an FSM from a plain JSON file (nodes with actions -- SetVariable with values of the game's own data classes, ExecuteFunction, MecanimPlayAnimation -- and connections with an optional condition, CheckField or CheckFunction).
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using NodeCanvas.Tasks.Conditions;
using UnityEngine;

namespace NodeCanvas.StateMachines
{
    // File format:
    // { "name": "1",
    //   "nodes": [ { "ID": 0, "name": "START",
    //                "actions": [ { "variable": "ExploreInitData", "type": "GlobalValues.ExploreInitData", "value": { "NameKey": "..." } },
    //                             { "variable": "Position", "type": "UnityEngine.Vector2", "value": { "x": 0, "y": 0 } } ] } ],
    //   "connections": [ { "source": 0, "target": 1 } ] }
    // A node without "ID" takes its index; the first node is the start state. "type" is a full type name
    // (nested types with '+') or int/float/bool/string; "value" is read with System.Text.Json (public fields
    // included, enums by name or number, a UnityEngine asset field by its name). // comments are allowed.
    // An action with "task" is one of the other tasks, a connection may carry a "condition" (taken in the order
    // written; one without a condition is always taken); paths name a type's static member and go on through
    // members (see MemberPath), values and arguments are read as the member's or parameter's type:
    //   { "task": "ExecuteFunction", "function": "GlobalValues.GameValues.FightManager.EnemyDeadAnimePlay", "args": [ "PLAYER" ] }
    //   { "task": "MecanimPlayAnimation", "animator": "GlobalValues.GameValues.ActorNowAnime", "stateName": "GlobalValues.GameValues.ActorNowAnimeStateName" }
    //   "condition": { "task": "CheckField", "field": "GlobalValues.GameValues.IsThisEnemyDizzy", "value": true }
    //   "condition": { "task": "CheckFunction", "function": "GlobalValues.GameValues.FightManager.GetPlayerHP", "checkType": "LessOrEqualTo", "value": 0 }
    // A state runs its actions one after another; when they have ended its connections are checked once a frame.
    public partial class FSM
    {
        // Lets Addressables read FSM assets (label ExploreFSM) from their files; a file that is not an FSM
        // (no "nodes") is left to the other loaders.
        [ModuleInitializer]
        internal static void RegisterLoader()
        {
            Engine.AssetLoaders[typeof(FSM)] = path =>
            {
                string text = File.ReadAllText(path);
                try { using var doc = JsonDocument.Parse(text, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }); if (doc.RootElement.ValueKind != JsonValueKind.Object || Get(doc.RootElement, "nodes") == null) return null; }
                catch (JsonException) { return null; }
                return FromJson(text);
            };
        }

        public static FSM FromJson(string json)
        {
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            var root = doc.RootElement;
            var fsm = CreateInstance<FSM>();
            if (Get(root, "name") is JsonElement n && n.ValueKind == JsonValueKind.String) fsm.name = n.GetString();

            if (Get(root, "nodes") is JsonElement nodes)
            {
                int index = 0;
                foreach (var el in nodes.EnumerateArray())
                {
                    var state = new ActionState();
                    state.ID = Get(el, "ID") is JsonElement id ? id.GetInt32() : index;
                    if (Get(el, "name") is JsonElement nm && nm.ValueKind == JsonValueKind.String) state.name = nm.GetString();
                    if (Get(el, "actions") is JsonElement actions)
                        foreach (var a in actions.EnumerateArray()) state.actionList.actions.Add(ReadAction(a));
                    fsm.allNodes.Add(state);
                    index++;
                }
            }
            fsm.primeNode = fsm.allNodes.FirstOrDefault();

            if (Get(root, "connections") is JsonElement connections)
            {
                foreach (var el in connections.EnumerateArray())
                {
                    int s = Get(el, "source")?.GetInt32() ?? -1, t = Get(el, "target")?.GetInt32() ?? -1;
                    Node source = fsm.GetNodeWithID(s), target = fsm.GetNodeWithID(t);
                    if (source == null || target == null) throw new FormatException("FSM connection " + s + "->" + t + ": no node with that ID");
                    var c = new FSMConnection { sourceNode = source, targetNode = target };
                    if (Get(el, "condition") is JsonElement cond) c.condition = ReadCondition(cond);
                    source.outConnections.Add(c);
                    target.inConnections.Add(c);
                }
            }
            return fsm;
        }

        static ActionTask ReadAction(JsonElement a)
        {
            switch (Get(a, "task")?.GetString())
            {
                case null: break;
                case "ExecuteFunction":
                    var call = new ExecuteFunction();
                    (call.function, call.args) = ReadCall(a);
                    return call;
                case "MecanimPlayAnimation":
                    return new MecanimPlayAnimation { animator = MemberPath.Parse(Get(a, "animator")?.GetString()), stateName = MemberPath.Parse(Get(a, "stateName")?.GetString()) };
                case string other: throw new FormatException("FSM action task not known: " + other);
            }
            string typeName = Get(a, "type")?.GetString() ?? throw new FormatException("FSM action without \"type\"");
            var type = FindType(typeName) ?? throw new FormatException("FSM action type not found: " + typeName);
            var action = (ActionTask)Activator.CreateInstance(typeof(SetVariable<>).MakeGenericType(type));
            var actionType = action.GetType();
            ((BBParameter)actionType.GetField("valueA").GetValue(action)).name = Get(a, "variable")?.GetString();
            if (Get(a, "value") is JsonElement v) ((BBParameter)actionType.GetField("valueB").GetValue(action)).objectValue = v.Deserialize(type, Options);
            return action;
        }

        static ConditionTask ReadCondition(JsonElement c)
        {
            switch (Get(c, "task")?.GetString())
            {
                case "CheckField":
                    var field = MemberPath.Parse(Get(c, "field")?.GetString());
                    return new CheckField { field = field, checkValue = ReadValue(c, "value", field.ValueType) };
                case "CheckFunction":
                    var check = new CheckFunction();
                    (check.function, check.args) = ReadCall(c);
                    check.checkValue = ReadValue(c, "value", check.function.ValueType);
                    if (Get(c, "checkType") is JsonElement ct) check.checkType = ct.GetString();
                    return check;
                default: throw new FormatException("FSM condition task not known: " + Get(c, "task"));
            }
        }

        // "function" with its "args" read as the method's parameter types
        static (MemberPath, object[]) ReadCall(JsonElement el)
        {
            var args = Get(el, "args") is JsonElement a ? a.EnumerateArray().ToArray() : new JsonElement[0];
            var function = MemberPath.Parse(Get(el, "function")?.GetString(), args.Length);
            var types = function.ParameterTypes;
            return (function, args.Select((x, i) => x.Deserialize(types[i], Options)).ToArray());
        }

        static object ReadValue(JsonElement el, string name, Type type) =>
            Get(el, name) is JsonElement v ? v.Deserialize(type, Options) : throw new FormatException("FSM condition without \"" + name + "\"");

        static JsonElement? Get(JsonElement el, string name)
        {
            foreach (var p in el.EnumerateObject())
                if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) return p.Value;
            return null;
        }

        static Type FindType(string name)
        {
            switch (name)
            {
                case "int": return typeof(int);
                case "float": return typeof(float);
                case "bool": return typeof(bool);
                case "string": return typeof(string);
            }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
                if (t != null) return t;
            }
            return null;
        }

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            Converters = { new JsonStringEnumConverter(), new AssetConverterFactory() },
        };

        // An asset field (Sprite, Material ...) is written as its name and read as a placeholder of that name;
        // scene objects (GameObject, components) cannot come from a file and read as null.
        sealed class AssetConverterFactory : JsonConverterFactory
        {
            public override bool CanConvert(Type t) => typeof(UnityEngine.Object).IsAssignableFrom(t);
            public override JsonConverter CreateConverter(Type t, JsonSerializerOptions o) =>
                (JsonConverter)Activator.CreateInstance(typeof(AssetConverter<>).MakeGenericType(t));
        }

        sealed class AssetConverter<T> : JsonConverter<T> where T : UnityEngine.Object
        {
            public override T Read(ref Utf8JsonReader reader, Type t, JsonSerializerOptions o)
            {
                if (reader.TokenType != JsonTokenType.String) { reader.Skip(); return null; }
                string assetName = reader.GetString();
                if (t.IsAbstract || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)) return null;
                T asset;
                try { asset = (T)Activator.CreateInstance(t, true); }
                catch (MissingMethodException) { return null; }
                asset.name = assetName;
                return asset;
            }

            public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions o)
            {
                if (value == null) writer.WriteNullValue(); else writer.WriteStringValue(value.name);
            }
        }
    }
}
