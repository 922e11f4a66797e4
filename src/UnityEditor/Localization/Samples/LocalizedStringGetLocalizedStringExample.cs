/*
 * Shows a localized table entry in the immediate-mode GUI, requesting it on each OnGUI call.
 */
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEditor.Localization.Samples
{
    public class LocalizedStringGetLocalizedStringExample : MonoBehaviour
    {
        public LocalizedString stringRef = new LocalizedString { TableReference = "My String Table", TableEntryReference = "Hello World" };

        void OnGUI()
        {
            var op = stringRef.GetLocalizedString();

            // The label is drawn only once the lookup has finished and succeeded; before that, or
            // on failure, nothing is drawn.
            if (op.IsDone && op.Status == AsyncOperationStatus.Succeeded)
                GUILayout.Label(op.Result);
        }
    }
}
