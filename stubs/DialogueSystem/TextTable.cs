// Stand-in of PixelCrushers.TextTable: fields with a text per language, read from a plain JSON file (Addressables label TextTable loads them through Engine.AssetLoaders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace PixelCrushers
{
    /// <summary>
    /// File format (contentPath/TextTable/&lt;Name&gt;.json; the asset is named after the file):
    /// { "FieldName": { "Default": "text", "en": "text", "ja": "text" }, "Other": "same text in every language" }
    /// A language without its own text falls back to "Default".
    /// </summary>
    public class TextTable : UnityEngine.ScriptableObject
    {
        readonly Dictionary<string, Dictionary<string, string>> fields = new Dictionary<string, Dictionary<string, string>>();

        [ModuleInitializer]
        internal static void RegisterLoader()
        {
            UnityEngine.Engine.AssetLoaders[typeof(TextTable)] = path =>
            {
                var ext = Path.GetExtension(path).ToLowerInvariant();
                if (ext != ".json" && ext != ".txt") return null;
                try { return FromFile(path); } catch (JsonException) { return null; }
            };
        }

        public static TextTable FromFile(string path)
        {
            var table = FromJson(File.ReadAllText(path));
            table.name = Path.GetFileNameWithoutExtension(path);
            return table;
        }

        public static TextTable FromJson(string json)
        {
            var table = CreateInstance<TextTable>();
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            foreach (var field in doc.RootElement.EnumerateObject())
            {
                if (field.Value.ValueKind == JsonValueKind.Object)
                    foreach (var lang in field.Value.EnumerateObject()) table.SetFieldTextForLanguage(field.Name, lang.Name, lang.Value.ValueKind == JsonValueKind.String ? lang.Value.GetString() : lang.Value.GetRawText());
                else
                    table.SetFieldTextForLanguage(field.Name, "Default", field.Value.ValueKind == JsonValueKind.String ? field.Value.GetString() : field.Value.GetRawText());
            }
            return table;
        }

        public bool HasField(string fieldName) => fieldName != null && fields.ContainsKey(fieldName);

        /// <summary>The field's text in the language, else its Default text, else an empty string.</summary>
        public string GetFieldTextForLanguage(string fieldName, string language)
        {
            if (fieldName == null || !fields.TryGetValue(fieldName, out var texts)) return string.Empty;
            if (!string.IsNullOrEmpty(language) && texts.TryGetValue(language, out var t) && !string.IsNullOrEmpty(t)) return t;
            return texts.TryGetValue("Default", out var d) ? d ?? string.Empty : string.Empty;
        }

        public void SetFieldTextForLanguage(string fieldName, string language, string text)
        {
            if (!fields.TryGetValue(fieldName, out var texts)) fields[fieldName] = texts = new Dictionary<string, string>();
            texts[string.IsNullOrEmpty(language) ? "Default" : language] = text ?? string.Empty;
        }
    }
}
