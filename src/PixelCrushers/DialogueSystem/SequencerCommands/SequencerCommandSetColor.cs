/*
 * Sequencer command that, in Awake, resolves its first parameter to a transform, parses its second
 * as an HTML color string and applies that color to the first UI Image on that transform or
 * beneath it. A missing color, an unparsable color or a missing Image is reported through both
 * GlobalFuncs.SystemMsgAddWords and Debug.LogError, along with the current conversation title and
 * entry id, and nothing is changed. A subject that resolves to null is skipped without a message.
 */
using PixelCrushers.DialogueSystem;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// Sets the color of the first Image Component found under the object given in the first parameter to the HTML color given in the second parameter
    /// </summary>
    public class SequencerCommandSetColor : SequencerCommand
    {
        /// <summary>
        /// Display name used in the error messages, derived from the class name in Awake.
        /// </summary>
        protected string commandName = "";

        protected void Awake()
        {
            // Splitting "SequencerCommandSetColor" on the prefix, ignoring case, gives ["",
            // "SetColor"]; taking the last element drops the empty leading piece and leaves
            // "SetColor".
            var tmpSplitArray = Regex.Split(GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = tmpSplitArray[tmpSplitArray.Length - 1];
            Transform setObj = GetSubject(0);
            if (setObj != null)
            {
                string colorHtmlStr = GetParameter(1);
                if (colorHtmlStr == null)
                {
                    string tmpMesg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                                        + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的第2的參數需要輸入顏色";
                    GlobalFuncs.SystemMsgAddWords(tmpMesg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMesg);
                }
                else
                {
                    Color colorRGBA;
                    // Unity accepts forms such as "#RRGGBB", "#RRGGBBAA" and named colors like
                    // "red"; on failure colorRGBA is not used and the error branch below runs.
                    if (ColorUtility.TryParseHtmlString(colorHtmlStr, out colorRGBA))
                    {
                        // Unity searches the subject itself first and then its children
                        // depth-first, so only the first Image found is recolored and any others
                        // keep their color.
                        Image tmpSetObjImg = setObj.GetComponentInChildren<Image>();
                        if (tmpSetObjImg == null)
                        {
                            string tmpMesg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                                                + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "的第一個參數所使用的物件沒有任何Image COmponent";
                            GlobalFuncs.SystemMsgAddWords(tmpMesg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tmpMesg);
                        }
                        else
                        {
                            tmpSetObjImg.color = colorRGBA;
                        }

                    }
                    else
                    {
                        string tmpMesg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                                            + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的第2的參數有誤:" + colorHtmlStr;
                        GlobalFuncs.SystemMsgAddWords(tmpMesg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(tmpMesg);
                    }
                }
            }
            // Reached on every path, including errors and a null subject, so the command ends
            // within Awake.
            Stop();
        }
    }
}
