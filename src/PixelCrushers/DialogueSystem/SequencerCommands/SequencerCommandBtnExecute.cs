/*
 * Runs the onClick listeners of a Button named by the first parameter, as if it were clicked, for
 * example BtnExecute(Btn_Save). It runs in Awake and then ends the command. If no object is found,
 * or the object has no Button, an error with the conversation title and entry id goes to the
 * system messages and the log.
 */
namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using Doozy.Engine.UI;
    using System.Text.RegularExpressions;

    /// <summary>
    /// BtnExecute(Btn_Save)
    /// </summary>
    public class SequencerCommandBtnExecute : SequencerCommand
    {
        protected string commandName = "";
        protected GameObject setObj;
        private Doozy.Engine.UI.UIView theUIView;

        // Use this for initialization
        protected void Awake()
        {
            string[] _ary = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = _ary[_ary.Length - 1];

            // GetSubject resolves parameter 0; it is called again on the next line for the same
            // lookup.
            if (GetSubject(0) != null)
            {
                setObj = GetSubject(0).gameObject;

                Button _btn = setObj.GetComponent<Button>();
                if (_btn != null)
                {
                    // Calls the listeners directly, so they run even when the button is not
                    // interactable.
                    _btn.onClick.Invoke();
                }
                else
                {
                    string _msg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "此命令需要[" + GetParameter(0) + "]有任何有Button的物件";

                    GlobalFuncs.SystemMsgAddWords(_msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(_msg);
                    Stop();
                    return;
                }
            }
            else
            {
                string _msg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);

                GlobalFuncs.SystemMsgAddWords(_msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(_msg);
            }

            // Stop runs after a successful click and also after the missing-object error.
            Stop();
        }
    }
}
