/*
 * Picks and plays talk lines from GlobalValues.GameValues.SynenixTalkDataArr. CheckTalkData
 * filters entries by type, current time, story mode, play-once history and AVG conditions. It logs
 * the candidate IDs and returns one chosen at random, or null when none qualify.
 * ExecuteSynenixTalk runs the chosen entry, or the base conversation, at once, or queues it on
 * AfterCurrentDialogueAction while a conversation is active. commonExecuteTalk picks the dialogue
 * UI, records the ID as heard and starts the conversation, retrying after a short delay while
 * another conversation is running.
 */
using Doozy.Engine;
using Doozy.Engine.UI;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using UIWidgets;
using PixelCrushers.DialogueSystem;
using UnityEngine.Events;


/// <summary>
/// Aino行為
/// </summary>
public class RobotAction
{ 

    public RobotAction()
    {

    }

    /// <summary>
    /// 檢查是否有要說的事件
    /// </summary>
    /// <returns>事件</returns>
    public SynenixTalkData CheckTalkData(GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM type, bool isCheck = false)
    {
        SynenixTalkData currentData = null;
        List<SynenixTalkData> CanTalkList = new List<SynenixTalkData>();

        //依照類型語者類型與時間做尋找
        for (int i = 0; i < GlobalValues.GameValues.SynenixTalkDataArr.Length; i++)
        {
            if (GlobalValues.GameValues.SynenixTalkDataArr[i].Type == (int)type)
            {         
                int[] topTimeList;

                try
                {
                    // TimeNow is a list of integers joined by "or" in any letter case, so "1or3"
                    // gives {1, 3}. If any part is not a number, the parse throws and the entry
                    // gets an empty list, which can never match a time below.
                    topTimeList = System.Text.RegularExpressions.Regex.Split(GlobalValues.GameValues.SynenixTalkDataArr[i].TimeNow, "or", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                } 
                catch (System.Exception ex)
                {
                    string callback = ex + "\n格式有誤，請檢查AinoTalk.xlsx, ID為[" + GlobalValues.GameValues.SynenixTalkDataArr[i].ID + "]的TimeNow:[" + GlobalValues.GameValues.SynenixTalkDataArr[i].TimeNow + "]是否參數有打錯[非中文字或多打&與or]";

                    topTimeList = new int[] { };

                    GlobalFuncs.SystemMsgAddWords(callback, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(callback);
                }

                int[] acttionTime = new int[1] { 0 };

                // Allowed time values are the action time states plus 0; Union also drops
                // duplicates.
                int[] commonArr = GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Union(acttionTime).ToArray();

                // Sandbox entries need IsAfterFinish set and after-story entries need it unset;
                // entries of any other mode pass both checks.
                if (GlobalValues.GameValues.SynenixTalkDataArr[i].ModeType != (int)GlobalValues.ROBOTACTION_PARAMETER.SYNENIX_STORY_MODE.SANDBOX || GlobalValues.GameValues.PlayerData.IsAfterFinish)
                {
                    if (GlobalValues.GameValues.SynenixTalkDataArr[i].ModeType != (int)GlobalValues.ROBOTACTION_PARAMETER.SYNENIX_STORY_MODE.AFTER_STORY || !GlobalValues.GameValues.PlayerData.IsAfterFinish)
                    {

                        //檢查參數
                        int[] ans = topTimeList.Except(commonArr).ToArray();
                        // Values outside the allowed set are only logged; the entry is still
                        // tested against the current time.
                        if (ans.Length != 0)
                        {
                            Debug.LogError("SynenixTalk.xlsx的ID[" + GlobalValues.GameValues.SynenixTalkDataArr[i].ID + "]的TimeNow只能" + String.Join("、", commonArr) + ", 不能輸入[" + GlobalValues.GameValues.SynenixTalkDataArr[i].TimeNow + "]");
                        }

                        // An entry matches when its list contains the player's current time or the
                        // NOT_USE value, which stands for any time.
                        if (topTimeList.Contains(GlobalValues.GameValues.PlayerData.TimeNow) //語者指定時間
                        || topTimeList.Contains((int)GlobalValues.ROBOTACTION_PARAMETER.ALL_TIME_STATE.NOT_USE)) //任意時間可判斷
                        {
                            //只播放一次且有曾說過話的列表
                            if ((GlobalValues.GameValues.SynenixTalkDataArr[i].IsPlayOneTime && GlobalValues.GameValues.PlayerData.HasSynenixTalkList.Contains(GlobalValues.GameValues.SynenixTalkDataArr[i].ID)) == false)
                            {
                                //但是只媚媚語者世界沒有跳過劇情AVG需未有播放過劇情AVG需求達成
                                if (!GlobalFuncs.CheckMyAndOrCondition(GlobalValues.GameValues.PlayerData.HasAVGList, GlobalValues.GameValues.SynenixTalkDataArr[i].SkipAVGCondition, "SynenixTalkData.xlsx", GlobalValues.GameValues.SynenixTalkDataArr[i].ID, "SkipAVGCondition"))
                                {
                                    // Past the play-once check, which skips an entry only when it
                                    // is play-once and its ID is in HasSynenixTalkList, the entry
                                    // needs SkipAVGCondition unmet by HasAVGList, and AVGCondition
                                    // either met or equal to "0".
                                    if (GlobalFuncs.CheckMyAndOrCondition(GlobalValues.GameValues.PlayerData.HasAVGList, GlobalValues.GameValues.SynenixTalkDataArr[i].AVGCondition, "SynenixTalkData.xlsx", GlobalValues.GameValues.SynenixTalkDataArr[i].ID, "AVGCondition") || GlobalValues.GameValues.SynenixTalkDataArr[i].AVGCondition == "0")
                                    {//需求達成或沒有設定需求

                                        // With isCheck true nothing is collected, so the method
                                        // returns null whatever matched.
                                        if (!isCheck)
                                        {
                                            CanTalkList.Add(GlobalValues.GameValues.SynenixTalkDataArr[i]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        if (CanTalkList.Count > 0)
        {
            GlobalFuncs.SystemMsgAddWords("目前Aino說話選到的事件ID列表有這些:\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            for (int j = 0; j < CanTalkList.Count; j++)
            {
                GlobalFuncs.SystemMsgAddWords(CanTalkList[j].ID + "\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
            // Random.Range with int arguments excludes the upper bound, so any index from 0 to
            // Count - 1 can be picked.
            currentData = CanTalkList[UnityEngine.Random.Range(0, CanTalkList.Count)];
            GlobalFuncs.SystemMsgAddWords("最後選擇了:" + currentData.ID, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }


        return currentData;
    }

    /// <summary>
    /// 執行語者說的話
    /// </summary>
    /// <param name="executeTalkData">對話事件</param>
    public void ExecuteSynenixTalk(SynenixTalkData executeTalkData, bool isNullExecuteBase = false)
    {
        // Wrapping the work in a delegate lets it run now or be queued until the current
        // conversation ends; its Transform argument is never read.
        UnityAction<Transform> stateAction = (o) =>
        {
            if (executeTalkData != null)
            {
                string key = executeTalkData.ID.ToString();

                // Talk IDs must exist as keys in ConversationTileDict; a missing key is logged and
                // the talk is skipped.
                if (!GlobalValues.GameValues.ConversationTileDict.ContainsKey(key))
                {
                    Debug.LogError("SynenixTalk的Database沒有ID[" + key + "]的對話,需要增加才能啟動");
                    return;
                }
                commonExecuteTalk(key);
            }
            else
            {
                // A null entry plays the base conversation only when isNullExecuteBase is set,
                // passing isStr so the non-numeric key stays out of the heard list.
                if (isNullExecuteBase)
                {
                    commonExecuteTalk("SynenixTalk_Base", true);
                }
            }
        };

        //當目前場上有右鍵AinoTalk把排程丟到等待右鍵AinoTalk然後將等待方法設置進去並且當完畢之後執行
        if (PixelCrushers.DialogueSystem.DialogueManager.currentConversationState != null)
        {
            // Using += keeps earlier queued actions on the multicast delegate, so several talks
            // can wait for the same conversation to end.
            if (GlobalValues.GameValues.AfterCurrentDialogueAction != null)
            {
                GlobalValues.GameValues.AfterCurrentDialogueAction += stateAction;
            }
            else
            {
                GlobalValues.GameValues.AfterCurrentDialogueAction = stateAction;
            }
        }
        else
        {
            // With no conversation running, the action runs at once; Camera.main.transform only
            // fills the unused parameter.
            stateAction(Camera.main.transform);
        }
    }

    /// <summary>
    /// 執行對話
    /// </summary>
    /// <param name="key">對話名稱</param>
    private void commonExecuteTalk(string key, bool isStr = false)
    {
        UnityAction stateAction = () =>
        {
            // The dialogue UI is chosen when the action runs, not when it was requested, so a
            // delayed retry uses whichever panel is open at that moment.
            if (GlobalValues.GameValues.IsinJobTabPanel)
            {
                PixelCrushers.DialogueSystem.DialogueManager.dialogueUI = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.JobTalkDialogueUI].GetComponent<PixelCrushers.DialogueSystem.StandardDialogueUI>();
            }
            else
            {
                PixelCrushers.DialogueSystem.DialogueManager.dialogueUI = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.SynenixTalkDialogueUI].GetComponent<PixelCrushers.DialogueSystem.StandardDialogueUI>();
            }

            // Conversation-end listeners are cleared before each start, so listeners added for an
            // earlier conversation do not fire when this one ends.
            GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();

            GlobalValues.GameValues.IsInSynenixTalk = true;

            int theid = 0;
            // A key that is not a number gives 0; isStr keeps such keys out of HasSynenixTalkList.
            int.TryParse(key, out theid);

            // Numeric IDs are added to HasSynenixTalkList once, and CheckTalkData reads that list
            // for play-once entries.
            if (!isStr)
            {
                if (!GlobalValues.GameValues.PlayerData.HasSynenixTalkList.Contains(theid))
                {
                    GlobalValues.GameValues.PlayerData.HasSynenixTalkList.Add(theid);
                }
            }

            PixelCrushers.DialogueSystem.DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[key]);
            
        };

        //當目前場上有同時間有系統對話進來播放執行,設置他為右鍵對話
        if (DialogueManager.currentConversationState != null)
        {
            // When another conversation is active, coroutines run on the dialogue system object
            // are stopped before a retry is scheduled.
            GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.DialogueSystemObj);

            UnityAction backAction = () =>
            {
                commonExecuteTalk(key, isStr);
            };

            // The retry calls commonExecuteTalk again with the same key and flag after a 0.1
            // delay, so it keeps checking until no conversation is active.
            GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.DialogueSystemObj, backAction, 0.1f);
        }
        else
        {
            stateAction();
        }
    }
     
}
