/*
 * Sets whether a Button, found from the first parameter, can be clicked, for example
 * BtnActive(Btn_Save,active=0), and runs in Awake. The optional "active" key defaults to "1", and
 * only "1" enables the button. The change is skipped when the target is tagged as the main-menu
 * equip button and the player data marks "BtnEquipOpen" as true. A missing object or a missing
 * Button component is reported with the conversation title and entry id.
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
    /// BtnActive(Btn_Save) or BtnActive(Btn_Save,active=(1 or 0))
    /// </summary>
    public class SequencerCommandBtnActive : SequencerCommand
    {
        protected string commandName = "";
        protected GameObject setObj;
        private Doozy.Engine.UI.UIView theUIView;

        // Use this for initialization
        protected void Awake()
        {
            string[] _ary = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = _ary[_ary.Length - 1];

            // GetSubject resolves parameter 0 to a Transform, or null when nothing is found.
            Transform setTs = GetSubject(0);

            if (setTs != null)
            {

                setObj = GetSubject(0).gameObject;

                Button _btn = setObj.GetComponent<Button>();
                if (_btn != null)
                {
                    string _equipStr = "BtnEquipOpen";

                    Dictionary<string, string> varDict = new Dictionary<string, string>();

                    // The default "1" means BtnActive(Btn_Save) with no second parameter enables
                    // the button.
                    varDict.Add("active", "1");


                    int _len = GetParameters().Split(',').Length;

                    // Parsing starts at index 1 because parameter 0 is the object; for
                    // "Btn_Save,active=0" the count is 2 and only "active=0" is read.
                    for (int i = 1; i < _len; i++)
                    {
                        string[] _parameter = GetParameter(i).Split('=');
                        string _varName = _parameter[0].ToLower();

                        if (varDict.ContainsKey(_varName))
                        {
                            varDict[_varName] = _parameter[1];
                        }
                    }


                    bool _isExecute = false;

                    // When both conditions hold, _isExecute blocks the change and the button keeps
                    // its current interactable state.
                    if (setTs.tag == GlobalValues.GameObjs.MAINMENU_TAG_ENUM.MainMenuBtnEquip.ToString() && GlobalValues.GameValues.PlayerData.SetActiveDict[_equipStr])
                    {
                        _isExecute = true;
                    }

                    if (!_isExecute)
                    {
                        // Only the exact text "1" enables the button; any other value, for example
                        // "true", disables it.
                        if (varDict["active"] == "1")
                            _btn.interactable = true;
                        else
                            _btn.interactable = false;
                    }

                }
                else
                {
                    string _msg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "此命令需要[" + GetParameter(0) + "]有任何有Button的物件";

                    GlobalFuncs.SystemMsgAddWords(_msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(_msg);
                    // This command calls Stop() in every path.
                    Stop();
                    return;
                }

            }
            else
            {
                // After this error the code continues to the Stop call at the end of the method.
                string _msg = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);

                GlobalFuncs.SystemMsgAddWords(_msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(_msg);
            }
            Stop();
        }
    }
}
