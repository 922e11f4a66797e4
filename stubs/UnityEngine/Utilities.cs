// Stand-in of UnityEngine's small utilities: JsonUtility (System.Text.Json over public and [SerializeField] fields), ColorUtility, ImageConversion, GUILayout, ParticleSystemRenderer, AnimatorControllerParameter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions compact = Options(false), pretty = Options(true);
        static JsonSerializerOptions Options(bool indent)
        {
            var resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(ti =>
            {
                if (ti.Kind != JsonTypeInfoKind.Object) return;
                // Unity's rule: public fields and [SerializeField] private fields; no properties.
                ti.Properties.Clear();
                for (var t = ti.Type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                        var fi = f;
                        var p = ti.CreateJsonPropertyInfo(f.FieldType, f.Name);
                        p.Get = o => fi.GetValue(o);
                        p.Set = (o, v) => fi.SetValue(o, v);
                        ti.Properties.Add(p);
                    }
            });
            return new JsonSerializerOptions { TypeInfoResolver = resolver, WriteIndented = indent, AllowTrailingCommas = true, NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };
        }
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : compact);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, compact);
    }

    public static class ColorUtility
    {
        static readonly Dictionary<string, string> named = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["red"] = "FF0000", ["cyan"] = "00FFFF", ["blue"] = "0000FF", ["darkblue"] = "0000A0", ["lightblue"] = "ADD8E6", ["purple"] = "800080",
            ["yellow"] = "FFFF00", ["lime"] = "00FF00", ["fuchsia"] = "FF00FF", ["white"] = "FFFFFF", ["silver"] = "C0C0C0", ["grey"] = "808080",
            ["gray"] = "808080", ["black"] = "000000", ["orange"] = "FFA500", ["brown"] = "A52A2A", ["maroon"] = "800000", ["green"] = "008000",
            ["olive"] = "808000", ["navy"] = "000080", ["teal"] = "008080", ["aqua"] = "00FFFF", ["magenta"] = "FF00FF",
        };
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0, 0, 0, 1);
            if (string.IsNullOrEmpty(htmlString)) return false;
            string hex;
            if (htmlString[0] == '#') hex = htmlString.Substring(1);
            else if (!named.TryGetValue(htmlString, out hex)) return false;
            if (!hex.All(Uri.IsHexDigit)) return false;
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (hex.Length != 6 && hex.Length != 8) return false;
            float B(int i) => int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber) / 255f;
            color = new Color(B(0), B(2), B(4), hex.Length == 8 ? B(6) : 1f);
            return true;
        }
    }

    public static class ImageConversion
    {
        /// <summary>Reads the size from a PNG or JPEG header and keeps the texture blank.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data) => LoadImage(tex, data, false);
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                int h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                tex.Resize(w, h);
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 9 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3) { tex.Resize((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6]); return true; }
                    i += 2 + len;
                }
                return true;
            }
            return false;
        }
        /// <summary>Not real image encoding: a small header with the size and the raw pixels.</summary>
        public static byte[] EncodeToJPG(this Texture2D tex, int quality) => Encode(tex);
        static byte[] Encode(Texture2D tex)
        {
            var px = tex.GetPixels();
            var bytes = new List<byte>(BitConverter.GetBytes(tex.width));
            bytes.AddRange(BitConverter.GetBytes(tex.height));
            foreach (Color32 c in px) { bytes.Add(c.r); bytes.Add(c.g); bytes.Add(c.b); bytes.Add(c.a); }
            return bytes.ToArray();
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
    }
    public sealed class GUILayoutOption { }

    public sealed class ParticleSystemRenderer : Renderer { }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }
}
