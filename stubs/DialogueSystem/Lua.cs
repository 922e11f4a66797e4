// Stand-in of the Dialogue System's Lua layer (PixelCrushers.DialogueSystem.Lua, DialogueLua, Language.Lua): one MoonSharp script holding the Variable and Actor tables and the registered C# functions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using MoonSharp.Interpreter;

namespace Language.Lua
{
    /// <summary>A Lua value as the Dialogue System hands it back; ToString gives Lua's tostring form.</summary>
    public class LuaValue
    {
        internal readonly DynValue value;
        internal LuaValue(DynValue value) { this.value = value ?? DynValue.Nil; }
        public override string ToString()
        {
            switch (value.Type)
            {
                case DataType.Nil: case DataType.Void: return "nil";
                case DataType.Boolean: return value.Boolean ? "true" : "false";
                case DataType.Number: return value.Number.ToString(CultureInfo.InvariantCulture);
                case DataType.String: return value.String;
                default: return value.ToPrintString();
            }
        }
    }

    /// <summary>The pair type of the Dialogue System's Lua interpreter.</summary>
    public class Tuple<T1, T2>
    {
        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public Tuple(T1 item1, T2 item2) { Item1 = item1; Item2 = item2; }
        public override string ToString() => "(" + Item1 + ", " + Item2 + ")";
    }
}

namespace PixelCrushers
{
    public static class SymbolExtensions
    {
        /// <summary>The method called in a lambda, e.g. GetMethodInfo(() => Foo(string.Empty)).</summary>
        public static MethodInfo GetMethodInfo(Expression<Action> expression)
        {
            if (expression.Body is MethodCallExpression call) return call.Method;
            throw new ArgumentException("Invalid expression; the body must be a method call.");
        }
    }
}

namespace PixelCrushers.DialogueSystem
{
    public static class Lua
    {
        static Script env;
        static readonly Dictionary<string, KeyValuePair<object, MethodInfo>> registered = new Dictionary<string, KeyValuePair<object, MethodInfo>>();

        static Lua()
        {
            // MoonSharp takes any loaded UnityEngine type for a Unity player and then fails to set up
            // its Unity script loader; tell it that this is plain .NET before Script is first used.
            try
            {
                var detector = typeof(Script).Assembly.GetType("MoonSharp.Interpreter.Platforms.PlatformAutoDetector");
                const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
                detector?.GetProperty("IsRunningOnClr4", flags)?.SetValue(null, true);
                detector?.GetProperty("IsRunningOnUnity", flags)?.SetValue(null, false);
                detector?.GetField("m_AutoDetectionsDone", flags)?.SetValue(null, true);
            }
            catch (Exception) { }
        }

        internal static Script environment { get { if (env == null) ResetEnvironment(); return env; } }

        /// <summary>A fresh Lua world with empty Variable/Actor/Item/Location/Conversation tables; registered functions stay.</summary>
        internal static void ResetEnvironment()
        {
            // The stub runs all Lua on MoonSharp with its default core modules. The Dialogue
            // System normally runs its own interpreter from the Language.Lua namespace, so library
            // functions and error texts can differ from the real ones.
            env = new Script(CoreModules.Preset_Default);
            // These tables start empty in this stub, and only code that sets them fills them. In
            // the Dialogue System they are filled from the loaded dialogue database, which holds
            // its actors, items, locations, variables and conversations.
            foreach (var t in new[] { "Variable", "Actor", "Item", "Location", "Conversation" })
                env.Globals[t] = new Table(env);
            foreach (var kv in new List<KeyValuePair<string, KeyValuePair<object, MethodInfo>>>(registered))
            {
                if (kv.Value.Key is UnityEngine.Object uo && uo == null) { registered.Remove(kv.Key); continue; }
                Install(kv.Key, kv.Value.Key, kv.Value.Value);
            }
        }

        public struct Result
        {
            internal readonly DynValue value;
            internal Result(DynValue v) { value = v ?? DynValue.Nil; }
            public bool hasReturnValue => value.Type != DataType.Nil && value.Type != DataType.Void;
            public string asString => hasReturnValue ? new Language.Lua.LuaValue(value).ToString() : string.Empty;
            public float asFloat => (float)AsDouble(value);
            public int asInt => (int)AsDouble(value);
            public Language.Lua.LuaValue luaValue => new Language.Lua.LuaValue(value);
            public override string ToString() => asString;
        }

        public static readonly Result noResult = new Result(DynValue.Nil);

        static double AsDouble(DynValue v)
        {
            if (v.Type == DataType.Number) return v.Number;
            if (v.Type == DataType.Boolean) return v.Boolean ? 1 : 0;
            if (v.Type == DataType.String && double.TryParse(v.String, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
            return 0;
        }

        /// <summary>Runs Lua code; the value of a `return` statement comes back in the Result.</summary>
        public static Result Run(string luaCode, bool debug = false, bool allowExceptions = false)
        {
            if (string.IsNullOrWhiteSpace(luaCode)) return noResult;
            try
            {
                if (debug) UnityEngine.Debug.Log("Dialogue System: Lua(" + luaCode + ")");
                return new Result(environment.DoString(luaCode));
            }
            catch (Exception e)
            {
                if (allowExceptions) throw;
                UnityEngine.Debug.LogError("Dialogue System: Lua code '" + luaCode + "' threw exception '" + (e is InterpreterException ie ? ie.DecoratedMessage ?? e.Message : e.Message) + "'");
                return noResult;
            }
        }

        /// <summary>An empty condition is true; otherwise the condition's value as Lua truth.</summary>
        public static bool IsTrue(string luaCondition, bool debug = false, bool allowExceptions = false)
        {
            if (string.IsNullOrWhiteSpace(luaCondition)) return true;
            var r = Run("return " + luaCondition, debug, allowExceptions);
            return r.value.CastToBool();
        }

        public static void RegisterFunction(string name, object context, MethodInfo method)
        {
            if (string.IsNullOrEmpty(name) || method == null) return;
            registered[name] = new KeyValuePair<object, MethodInfo>(context, method);
            Install(name, context, method);
        }

        public static void UnregisterFunction(string name)
        {
            if (string.IsNullOrEmpty(name)) return;
            registered.Remove(name);
            if (env != null) env.Globals.Remove(name);
        }

        static void Install(string name, object context, MethodInfo method)
        {
            var ps = method.GetParameters();
            environment.Globals[name] = new CallbackFunction((ctx, args) =>
            {
                var callArgs = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    callArgs[i] = FromLua(i < args.Count ? args[i] : DynValue.Nil, ps[i].ParameterType);
                object ret;
                try { ret = method.Invoke(method.IsStatic ? null : context, callArgs); }
                catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
                return method.ReturnType == typeof(void) ? DynValue.Nil : ToLua(ret);
            }, name);
        }

        internal static object FromLua(DynValue v, Type t)
        {
            if (t == typeof(string))
            {
                if (v.IsNil()) return null;
                return new Language.Lua.LuaValue(v).ToString();
            }
            if (t == typeof(bool)) return v.Type == DataType.String ? string.Equals(v.String, "true", StringComparison.OrdinalIgnoreCase) : v.CastToBool();
            if (t == typeof(double)) return AsDouble(v);
            if (t == typeof(float)) return (float)AsDouble(v);
            if (t == typeof(int)) return (int)AsDouble(v);
            if (t == typeof(long)) return (long)AsDouble(v);
            if (t == typeof(object)) return ToObject(v);
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }

        internal static DynValue ToLua(object o)
        {
            switch (o)
            {
                case null: return DynValue.Nil;
                case DynValue d: return d;
                case Language.Lua.LuaValue lv: return lv.value;
                case string s: return DynValue.NewString(s);
                case bool b: return DynValue.NewBoolean(b);
                case int _: case float _: case double _: case long _: case short _: case byte _: case uint _: case decimal _:
                    return DynValue.NewNumber(Convert.ToDouble(o, CultureInfo.InvariantCulture));
                case Enum e: return DynValue.NewNumber(Convert.ToDouble(e, CultureInfo.InvariantCulture));
                default: return DynValue.NewString(o.ToString());
            }
        }

        internal static object ToObject(DynValue v)
        {
            switch (v.Type)
            {
                case DataType.Boolean: return v.Boolean;
                case DataType.Number: return v.Number;
                case DataType.String: return v.String;
                case DataType.Nil: case DataType.Void: return null;
                default: return v.ToObject();
            }
        }
    }

    public static class DialogueSystemFields
    {
        public const string DisplayName = "Display Name";
    }

    public static class DialogueLua
    {
        /// <summary>The Lua table key of a name: spaces, hyphens and other punctuation become underscores.</summary>
        public static string StringToTableIndex(string s)
        {
            if (string.IsNullOrEmpty(s)) return string.Empty;
            var chars = s.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                if (" -\"?()'.,/\\[]!:;<>{}#&*+=@|~`%^$".IndexOf(chars[i]) >= 0) chars[i] = '_';
            return new string(chars);
        }

        static Table Sub(string tableName, string element, bool create)
        {
            var root = (Table)Lua.environment.Globals[tableName];
            var key = StringToTableIndex(element);
            var t = root.Get(key);
            if (t.Type == DataType.Table) return t.Table;
            if (!create) return null;
            var nt = new Table(Lua.environment);
            root[key] = nt;
            return nt;
        }

        public static Lua.Result GetVariable(string variable)
            => new Lua.Result(((Table)Lua.environment.Globals["Variable"]).Get(StringToTableIndex(variable)));

        public static void SetVariable(string variable, object value)
            => ((Table)Lua.environment.Globals["Variable"]).Set(StringToTableIndex(variable), Lua.ToLua(value));

        public static bool DoesVariableExist(string variable)
            => !((Table)Lua.environment.Globals["Variable"]).Get(StringToTableIndex(variable)).IsNil();

        public static Lua.Result GetActorField(string actor, string field)
        {
            var t = Sub("Actor", actor, false);
            return t == null ? Lua.noResult : new Lua.Result(t.Get(StringToTableIndex(field)));
        }

        public static void SetActorField(string actor, string field, object value)
            => Sub("Actor", actor, true).Set(StringToTableIndex(field), Lua.ToLua(value));

        /// <summary>The field in the current language ("Field lang"), falling back to the plain field.</summary>
        public static Lua.Result GetLocalizedActorField(string actor, string field)
        {
            var lang = DSLanguage.language;
            if (!string.IsNullOrEmpty(lang) && lang != "Default")
            {
                var r = GetActorField(actor, field + " " + lang);
                if (r.hasReturnValue && r.asString != string.Empty) return r;
            }
            return GetActorField(actor, field);
        }
    }

    /// <summary>The Dialogue System's current language ("Default" or a code such as "en").</summary>
    internal static class DSLanguage
    {
        public static string language { get; set; } = "Default";
    }
}
