/*
 * Sequencer command that, in Awake, sets the material of every UI Image on the first parameter's
 * transform and its children. The second parameter is lowercased and looked up in
 * GlobalValues.GameObjs.MaterialResLoadDic; a match assigns that material, while an empty, missing
 * or "null" parameter sets the materials back to null. An unknown name or a missing subject is
 * reported through GlobalFuncs.SystemMsgAddWords and Debug.LogError, and Stop runs on every path.
 */
using PixelCrushers.DialogueSystem;
using System;
using UnityEngine;
using UnityEngine.UI;


namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// 設定母物件與其所有子物件圖片的材質,材質名稱為空或null時清除材質
    /// </summary>
    public class SequencerCommandSetMaterial : SequencerCommand
    {

        /// <summary>
        /// Holds the resolved subject; it stays null when the first parameter resolves to nothing.
        /// </summary>
        protected Transform setTra;

        protected string commandName = "";

        protected void Awake()
        {
            if (GetSubject(0) != null)
            {
                setTra = GetSubject(0);
                // A missing parameter becomes "", and lowercasing lets "NULL" or "Null" reach the
                // clearing branch; dictionary keys must be lowercase to be found.
                string getMaterialName = (GetParameter(1) ?? "").ToLower();

                if (GlobalValues.GameObjs.MaterialResLoadDic.ContainsKey(getMaterialName))
                {
                    // Includes the root and its descendants (active ones by default), and every
                    // Image gets the same material object from the dictionary.
                    var setObjImgs = setTra.GetComponentsInChildren<Image>();
                    foreach (Image _img in setObjImgs)
                    {
                        _img.material = GlobalValues.GameObjs.MaterialResLoadDic[getMaterialName];
                    }

                }
                else if (getMaterialName == "null" || getMaterialName == "")//清除效果
                {
                    var setObjImgs = setTra.GetComponentsInChildren<Image>();
                    foreach (Image _img in setObjImgs)
                    {
                        _img.material = null;
                    }
                }
                else
                {
                    string tmpMesg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                                      + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的物件:" + getMaterialName;
                    GlobalFuncs.SystemMsgAddWords(tmpMesg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMesg);
                }
            }
            else
            {
                string tmpMesg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                                  + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);
                GlobalFuncs.SystemMsgAddWords(tmpMesg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMesg);
            }
            // Called on every path, so the command finishes within Awake.
            Stop();
        }
    }
}
