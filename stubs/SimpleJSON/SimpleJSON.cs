// Stand-in of SimpleJSON (namespace SimpleJSON): a small working JSON tree (JSONNode, JSONObject, JSONArray, JSONString, JSONNumber, JSONBool, JSONNull), a lenient parser (JSON.Parse) and compact writer (ToString), with SimpleJSON's conversions and null/equality rules.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SimpleJSON
{
    public abstract class JSONNode
    {
        // Leaf nodes have no children: key/index reads give a real null, writes are ignored.
        public virtual JSONNode this[int aIndex] { get { return null; } set { } }
        public virtual JSONNode this[string aKey] { get { return null; } set { } }

        public virtual string Value { get { return ""; } set { } }
        public virtual int Count { get { return 0; } }
        public virtual bool IsArray { get { return false; } }

        public virtual void Add(string aKey, JSONNode aItem) { }
        public virtual void Add(JSONNode aItem) { Add("", aItem); }

        // foreach over a node gives key/value pairs (arrays give empty keys, leaves give nothing).
        public virtual IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator() { yield break; }

        public virtual double AsDouble
        {
            get
            {
                double v;
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return v;
                return 0.0;
            }
        }
        public virtual int AsInt { get { return (int)AsDouble; } }
        public virtual float AsFloat { get { return (float)AsDouble; } }
        public virtual bool AsBool
        {
            get
            {
                bool v;
                if (bool.TryParse(Value, out v)) return v;
                return !string.IsNullOrEmpty(Value);
            }
        }
        public JSONArray AsArray { get { return this as JSONArray; } }

        internal abstract void Write(StringBuilder sb);

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        // A JSONNull, a missing key (JSONLazyCreator) and a real null all count as null.
        internal static bool IsNullish(object o)
        {
            return ReferenceEquals(o, null) || o is JSONNull || o is JSONLazyCreator;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool aNull = IsNullish(a);
            bool bNull = IsNullish(b);
            if (aNull && bNull) return true;
            return !aNull && a.Equals(b);
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static implicit operator JSONNode(string s) { return s == null ? (JSONNode)JSONNull.Instance : new JSONString(s); }
        public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }
        public static implicit operator double(JSONNode d) { return d == null ? 0 : d.AsDouble; }
        public static implicit operator float(JSONNode d) { return d == null ? 0 : d.AsFloat; }
        public static implicit operator int(JSONNode d) { return d == null ? 0 : d.AsInt; }

        internal static string Escape(string s)
        {
            var sb = new StringBuilder(s.Length + 2);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("X4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }

    public class JSONObject : JSONNode
    {
        private readonly Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

        public override int Count { get { return m_Dict.Count; } }

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode n;
                if (m_Dict.TryGetValue(aKey, out n)) return n;
                return new JSONLazyCreator();
            }
            set { m_Dict[aKey] = value ?? JSONNull.Instance; }
        }

        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_Dict.Count) return null;
                return m_Dict.ElementAt(aIndex).Value;
            }
            set
            {
                if (aIndex < 0 || aIndex >= m_Dict.Count) return;
                m_Dict[m_Dict.ElementAt(aIndex).Key] = value ?? JSONNull.Instance;
            }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            if (IsNullish(aItem)) aItem = JSONNull.Instance;
            if (aKey == null) aKey = Guid.NewGuid().ToString();
            m_Dict[aKey] = aItem;
        }

        public override IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            return m_Dict.ToList().GetEnumerator();
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var kv in m_Dict)
            {
                if (!first) sb.Append(',');
                first = false;
                sb.Append('"').Append(Escape(kv.Key)).Append("\":");
                kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_List = new List<JSONNode>();

        public override bool IsArray { get { return true; } }
        public override int Count { get { return m_List.Count; } }

        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_List.Count) return new JSONLazyCreator();
                return m_List[aIndex];
            }
            set
            {
                if (ReferenceEquals(value, null)) value = JSONNull.Instance;
                if (aIndex < 0 || aIndex >= m_List.Count) m_List.Add(value);
                else m_List[aIndex] = value;
            }
        }

        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(); }
            set { m_List.Add(ReferenceEquals(value, null) ? JSONNull.Instance : value); }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(ReferenceEquals(aItem, null) ? JSONNull.Instance : aItem);
        }

        public override IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            foreach (var n in m_List.ToList()) yield return new KeyValuePair<string, JSONNode>(string.Empty, n);
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0) sb.Append(',');
                m_List[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONString : JSONNode
    {
        private string m_Data;

        public JSONString(string aData) { m_Data = aData ?? ""; }

        public override string Value { get { return m_Data; } set { m_Data = value ?? ""; } }

        internal override void Write(StringBuilder sb) { sb.Append('"').Append(Escape(m_Data)).Append('"'); }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj is string s) return m_Data == s;
            if (obj is JSONString js) return m_Data == js.m_Data;
            return false;
        }
        public override int GetHashCode() { return m_Data.GetHashCode(); }
    }

    public class JSONNumber : JSONNode
    {
        private double m_Data;

        public JSONNumber(double aData) { m_Data = aData; }

        public override string Value
        {
            get { return m_Data.ToString(CultureInfo.InvariantCulture); }
            set
            {
                double v;
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) m_Data = v;
            }
        }
        public override double AsDouble { get { return m_Data; } }

        internal override void Write(StringBuilder sb) { sb.Append(Value); }

        private static bool IsNumeric(object o)
        {
            return o is int || o is uint || o is float || o is double || o is decimal || o is long || o is ulong
                || o is short || o is ushort || o is sbyte || o is byte;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj is JSONNumber jn) return m_Data == jn.m_Data;
            if (IsNumeric(obj)) return Convert.ToDouble(obj, CultureInfo.InvariantCulture) == m_Data;
            return false;
        }
        public override int GetHashCode() { return m_Data.GetHashCode(); }
    }

    public class JSONBool : JSONNode
    {
        private bool m_Data;

        public JSONBool(bool aData) { m_Data = aData; }

        // Like SimpleJSON, the text of a bool is "True"/"False", so it reads as 0 through AsInt.
        public override string Value
        {
            get { return m_Data.ToString(); }
            set { bool v; if (bool.TryParse(value, out v)) m_Data = v; }
        }
        public override bool AsBool { get { return m_Data; } }

        internal override void Write(StringBuilder sb) { sb.Append(m_Data ? "true" : "false"); }

        public override bool Equals(object obj)
        {
            if (obj is bool b) return m_Data == b;
            if (obj is JSONBool jb) return m_Data == jb.m_Data;
            return false;
        }
        public override int GetHashCode() { return m_Data.GetHashCode(); }
    }

    public class JSONNull : JSONNode
    {
        internal static readonly JSONNull Instance = new JSONNull();

        public override string Value { get { return "null"; } set { } }
        public override bool AsBool { get { return false; } }

        internal override void Write(StringBuilder sb) { sb.Append("null"); }

        public override bool Equals(object obj) { return ReferenceEquals(this, obj) || obj is JSONNull; }
        public override int GetHashCode() { return 0; }
    }

    // What a missing key or an index past the end gives: it compares equal to null, its Value is "",
    // its Count is 0 and reading through it again gives another missing node.
    internal class JSONLazyCreator : JSONNode
    {
        /// <summary>
        /// In this stub a write through a missing node is dropped because the node knows no parent,
        /// so node["a"]["b"] = 1 on an empty object leaves it {}; SimpleJSON's lazy creator instead
        /// adds the written value to the object or array it came from.
        /// </summary>
        public override JSONNode this[int aIndex] { get { return new JSONLazyCreator(); } set { } }
        public override JSONNode this[string aKey] { get { return new JSONLazyCreator(); } set { } }

        internal override void Write(StringBuilder sb) { sb.Append("null"); }

        public override bool Equals(object obj) { return obj == null || ReferenceEquals(this, obj); }
        public override int GetHashCode() { return 0; }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new Parser(aJSON ?? "").ParseRoot();
        }

        // Lenient like SimpleJSON: bare tokens are read as true/false/null (any case), a number, or
        // else a string; quoted tokens are always strings; empty elements and trailing commas are
        // skipped; an empty text gives an empty JSONString.
        private sealed class Parser
        {
            private readonly string s;
            private int pos;

            public Parser(string text) { s = text; }

            public JSONNode ParseRoot()
            {
                SkipWs();
                if (pos >= s.Length) return new JSONString("");
                JSONNode root = ParseValue();
                SkipWs();
                if (pos < s.Length)
                {
                    if (s[pos] == ']' || s[pos] == '}') throw new FormatException("JSON Parse: Too many closing brackets");
                    throw new FormatException("JSON Parse: unexpected text at " + pos);
                }
                return root;
            }

            private void SkipWs()
            {
                while (pos < s.Length)
                {
                    char c = s[pos];
                    if (char.IsWhiteSpace(c) || c == '\uFEFF') { pos++; continue; }
                    if (c == '/' && pos + 1 < s.Length && s[pos + 1] == '/')
                    {
                        while (pos < s.Length && s[pos] != '\n') pos++;
                        continue;
                    }
                    break;
                }
            }

            private JSONNode ParseValue()
            {
                SkipWs();
                if (pos >= s.Length) throw new FormatException("JSON Parse: unexpected end");
                char c = s[pos];
                if (c == '{') return ParseObject();
                if (c == '[') return ParseArray();
                if (c == '"' || c == '\'') return new JSONString(ParseQuoted());
                return Element(ParseBare());
            }

            private JSONObject ParseObject()
            {
                var obj = new JSONObject();
                pos++; // '{'
                while (true)
                {
                    SkipWs();
                    if (pos >= s.Length) throw new FormatException("JSON Parse: missing '}'");
                    char c = s[pos];
                    if (c == '}') { pos++; return obj; }
                    if (c == ',') { pos++; continue; }
                    string key = (c == '"' || c == '\'') ? ParseQuoted() : ParseBare();
                    SkipWs();
                    if (pos >= s.Length || s[pos] != ':') throw new FormatException("JSON Parse: missing ':' after key \"" + key + "\"");
                    pos++;
                    SkipWs();
                    // An empty value ("a":,) adds nothing, as in SimpleJSON.
                    if (pos < s.Length && (s[pos] == ',' || s[pos] == '}')) continue;
                    obj.Add(key, ParseValue());
                }
            }

            private JSONArray ParseArray()
            {
                var arr = new JSONArray();
                pos++; // '['
                while (true)
                {
                    SkipWs();
                    if (pos >= s.Length) throw new FormatException("JSON Parse: missing ']'");
                    char c = s[pos];
                    if (c == ']') { pos++; return arr; }
                    if (c == ',') { pos++; continue; }
                    arr.Add(ParseValue());
                }
            }

            private string ParseQuoted()
            {
                char quote = s[pos++];
                var sb = new StringBuilder();
                while (true)
                {
                    if (pos >= s.Length) throw new FormatException("JSON Parse: Quotation marks seems to be messed up.");
                    char c = s[pos++];
                    if (c == quote) return sb.ToString();
                    if (c != '\\') { sb.Append(c); continue; }
                    if (pos >= s.Length) throw new FormatException("JSON Parse: bad escape");
                    char e = s[pos++];
                    switch (e)
                    {
                        case 't': sb.Append('\t'); break;
                        case 'r': sb.Append('\r'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'u':
                            if (pos + 4 > s.Length) throw new FormatException("JSON Parse: bad \\u escape");
                            sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
                            pos += 4;
                            break;
                        default: sb.Append(e); break;
                    }
                }
            }

            private string ParseBare()
            {
                int start = pos;
                while (pos < s.Length)
                {
                    char c = s[pos];
                    if (c == ',' || c == ']' || c == '}' || c == ':' || c == '[' || c == '{' || c == '"') break;
                    pos++;
                }
                if (pos == start) throw new FormatException("JSON Parse: unexpected '" + (pos < s.Length ? s[pos].ToString() : "") + "' at " + pos);
                return s.Substring(start, pos - start).Trim();
            }

            private static JSONNode Element(string token)
            {
                if (token.Length <= 5)
                {
                    string t = token.ToLowerInvariant();
                    if (t == "true") return new JSONBool(true);
                    if (t == "false") return new JSONBool(false);
                    if (t == "null") return JSONNull.Instance;
                }
                double v;
                if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return new JSONNumber(v);
                return new JSONString(token);
            }
        }
    }
}
