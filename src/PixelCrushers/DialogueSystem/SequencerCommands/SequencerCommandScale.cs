/*
 * Sets the X and Y scale of an object, or of its MarkToGetGroupObj child when it has one, in a
 * single step during Awake and then stops the command. The first parameter is the subject, the
 * second is the X scale and the optional third is the Y scale; Z keeps its current value.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using System.Text.RegularExpressions;
using System.Globalization;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// Sets the scale of an object.
    /// 
    /// Parameters: subject, x, y
    /// </summary>
    public class SequencerCommandScale : SequencerCommand
    {
        protected Transform setTra;
        /// <summary>
        /// Holds the class name minus the SequencerCommand prefix ("Scale" here), used in error
        /// messages.
        /// </summary>
        protected string commandName = "";
        protected virtual void Awake()
        {
            string[] tokens = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = tokens[tokens.Length - 1];
            //輸入參數
            if (GetSubject(0)!=null)
            {
                setTra = GetSubject(0);
                string content1 = GetParameter(1);
                float scaleX = 1,scaleY = 1;
                // float.TryParse here uses the invariant culture, like the parsing in
                // Loop and Move, so a "1.5" parameter is read the same under any culture.
                if (float.TryParse(content1, NumberStyles.Float, CultureInfo.InvariantCulture, out scaleX))//測試string類型能否轉成數字格式
                {
                    string content2 = GetParameter(2);
                    // With no third parameter, Y takes the absolute value of X, so a negative X
                    // mirrors only horizontally: 0.5 gives (0.5, 0.5), and -1 gives (-1, 1).
                    if (content2 == null)
                    {
                        if (scaleX < 0)
                        {
                            scaleY = -scaleX;
                        }
                        else
                        {
                            scaleY = scaleX;
                        }
                    }
                    else
                    {
                        // When the third parameter fails to parse, TryParse leaves scaleY at 0.
                        // The error is reported, and the scale below is still applied with that
                        // value.
                        if (!float.TryParse(content2, NumberStyles.Float, CultureInfo.InvariantCulture, out scaleY))
                        {
                            string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                            + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的第2個參數輸入錯:" + content2 + "[不是數字]";
                            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(str);
                        }
                    }
                    
                    Transform setTransform;
                    // The group child is preferred when present, the same object the Move command
                    // tweens.
                    if (setTra.GetComponentInChildren<MarkToGetGroupObj>() == null)
                    {
                        setTransform = setTra;
                    }
                    else
                    {
                        setTransform = setTra.GetComponentInChildren<MarkToGetGroupObj>().transform;
                    }
                    setTransform.localScale = new Vector3(scaleX, scaleY, setTransform.localScale.z);//使用z是為了不改變原本尺寸
                }
                else
                {
                    //輸入參數錯誤的處理
                    string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                            + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的第2個參數輸入錯:" + content1 + "[不是數字]";
                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str);
                }
            }
            else
            {
                //輸入參數錯誤的處理
                string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title
                    + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);
                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
				Debug.LogError(str);
            }
            // Stop runs whether scaling succeeded or failed; the change is instant, so there is
            // nothing left to wait for.
            Stop();
            
        }
    }
}
