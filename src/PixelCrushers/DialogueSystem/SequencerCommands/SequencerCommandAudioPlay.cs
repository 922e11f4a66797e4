/*
 * Plays audio from key=value parameters with fade timings, then ends the command. Defaults are put
 * in varDict and overwritten by any matching lowercased keys. Numbers are parsed with the
 * invariant culture. A non-negative fadeduration is used as both fade times. Otherwise the
 * per-direction values apply, except that kinds other than "BGM" get no fade-in unless
 * fadeinthisduration is given. The name is recorded in the dialogue's played-audio list, a BGM
 * kind sets a flag, and exceptions are reported with the conversation title and entry id.
 */
namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// AudioPlay(kind=BGM,name=bgm_01)
    /// </summary>
    [AddComponentMenu("")]
    public class SequencerCommandAudioPlay : SequencerCommand
    {
        protected string commandName;
        protected Dictionary<string, string> varDict = new Dictionary<string, string>();
        protected string AudioName = "";
        protected float fadeOutLastDuration = 0.5f;
        protected float fadeInThisDuration = 0.5f;
        /// <summary>
        /// A value of -1 means no shared fade time; any value of 0 or more replaces both
        /// directions.
        /// </summary>
        protected float fadeDuraion = -1f;

        public void Start()
        {
            string[] _ary = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = _ary[_ary.Length - 1];


            varDict.Add("kind", "");
            varDict.Add("name", "");
            varDict.Add("fadeoutlastduration", "0.5");
            varDict.Add("fadeinthisduration", "0.5");
            varDict.Add("fadeduration", "-1");

            // Records whether fadeinthisduration was written explicitly, because its default "0.5"
            // cannot show that.
            bool _isInFadeInThisValid = false;

            int _len = GetParameters().Split(',').Length;

            for (int i = 0; i < _len; i++)
            {
                string[] _parameter = GetParameter(i).Split('=');
                string _varName = _parameter[0].ToLower();

                if (varDict.ContainsKey(_varName))
                {
                    varDict[_varName] = _parameter[1];
                }

                // Keys are lowercased first, so "FadeInThisDuration=1" also counts as given.
                if (_varName == "fadeinthisduration")
                {
                    _isInFadeInThisValid = true;
                }
            }

            try
            {
                string _kind = varDict["kind"];
                string _name = varDict["name"];

                // Invariant culture means "0.5" parses with a dot on any system locale; text that
                // is not a number throws and is caught below.
                fadeOutLastDuration = float.Parse(varDict["fadeoutlastduration"], System.Globalization.CultureInfo.InvariantCulture);
                fadeInThisDuration = float.Parse(varDict["fadeinthisduration"], System.Globalization.CultureInfo.InvariantCulture);

                fadeDuraion = float.Parse(varDict["fadeduration"], System.Globalization.CultureInfo.InvariantCulture);

                // The name is added before PlayAudio, so it is in the list even if playing throws.
                GlobalValues.GameValues.DialoguePlayedAudioList.Add(_name);

                // For example, fadeduration=1 calls PlayAudio(kind, name, true, 1, 1).
                if (fadeDuraion >= 0f)
                    GlobalFuncs.PlayAudio(_kind, _name, true, fadeDuraion, fadeDuraion);
                else
                {
                    // This check is case-sensitive: "kind=SE,name=x" plays with fade-in 0 and
                    // fade-out 0.5, while "kind=BGM" keeps 0.5 for both.
                    if (!_isInFadeInThisValid && _kind != "BGM")
                    {
                        fadeInThisDuration = 0f;
                    }
                        GlobalFuncs.PlayAudio(_kind, _name, true, fadeInThisDuration, fadeOutLastDuration);
                }

                // Unlike the check above, this comparison ignores case.
                if (_kind.ToLower() == "BGM".ToLower())
                {
                    GlobalValues.GameValues.isChangeBGMInDialogue = true;
                }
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
