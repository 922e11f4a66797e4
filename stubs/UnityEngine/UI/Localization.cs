// Stand-in of UnityEngine.Localization (Smart.Format backed by the SmartFormat package; LocalizedString with its table references for the package sample in src/UnityEditor).
using System;
using UnityEngine.Localization.Tables;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.Localization.SmartFormat
{
    public static class Smart
    {
        public static string Format(string format, params object[] args) => global::SmartFormat.Smart.Format(format, args);
    }
}

namespace UnityEngine.Localization.Tables
{
    [Serializable]
    public struct TableReference
    {
        public string TableCollectionName { get; private set; }
        /// <summary>
        /// Unity turns a string that starts with "GUID:" into a GUID reference. This stub always
        /// stores the string as a collection name.
        /// </summary>
        public static implicit operator TableReference(string tableCollectionName) => new TableReference { TableCollectionName = tableCollectionName };
        public static implicit operator string(TableReference tableReference) => tableReference.TableCollectionName;
        public override string ToString() => TableCollectionName;
    }

    [Serializable]
    public struct TableEntryReference
    {
        public string Key { get; private set; }
        public static implicit operator TableEntryReference(string key) => new TableEntryReference { Key = key };
        public static implicit operator string(TableEntryReference entry) => entry.Key;
        public override string ToString() => Key;
    }
}

namespace UnityEngine.Localization
{
    [Serializable]
    public abstract class LocalizedReference
    {
        public TableReference TableReference { get; set; }
        public TableEntryReference TableEntryReference { get; set; }
    }

    [Serializable]
    public class LocalizedString : LocalizedReference
    {
        public LocalizedString() { }

        // No string table is loaded headless, so the lookup completes with Unity's text for a missing entry.
        public AsyncOperationHandle<string> GetLocalizedString()
        {
            string text = $"No translation found for '{(string)TableEntryReference}' in {(string)TableReference}";
            return AddressableAssets.Addressables.ResourceManager.CreateCompletedOperation(text, null);
        }
    }
}
