/*
 * Closes audio named by key=value parameters, for example AudioClose(kind=BGM,name=bgm_01), then
 * ends the command. Only "kind" and "name" are read into varDict, and other keys are ignored. The
 * two values go to GlobalFuncs.AudioClose. Any exception from that call is reported with the
 * conversation title and entry id, and Stop runs afterwards in every case.
 */
namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using Doozy.Engine.UI;
    using System.Text.RegularExpressions;

    /// <summary>
    /// AudioClose(kind=BGM,name=bgm_01)
    /// </summary>
    [AddComponentMenu("")]
    public class SequencerCommandAudioClose : SequencerCommand
    {
        protected string commandName;
        /// <summary>
        /// Keys are stored lowercase and matched against lowercased parameter names; values keep
        /// their original case.
        /// </summary>
        protected Dictionary<string, string> varDict = new Dictionary<string, string>();
        protected string AudioName = "";

        // Use this for initialization
        public void Start()
        {
            string[] _ary = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = _ary[_ary.Length - 1];


            varDict.Add("kind", "");
            varDict.Add("name", "");

            // The count comes from splitting the whole parameter string on commas, so
            // "kind=BGM,name=bgm_01" gives 2.
            int _len = GetParameters().Split(',').Length;

            for (int i = 0; i < _len; i++)
            {
                // The value is the text after the first '='.
                string[] _parameter = GetParameter(i).Split('=');
                string _varName = _parameter[0].ToLower();

                if (varDict.ContainsKey(_varName))
                {
                    varDict[_varName] = _parameter[1];
                }
            }

            try
            {
                // A key that was not given stays "", so AudioClose receives an empty string for
                // it.
                string _kind = varDict["kind"];
                string _name = varDict["name"];

                GlobalFuncs.AudioClose(_kind, _name);
            }
            catch (Exception e)
            {
                string _msg = e.ToString() + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";
                GlobalFuncs.SystemMsgAddWords(_msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(_msg);
            }

            Stop();
        }
    }
}
