/*
 * Runs one-time tutorial conversations from button presses and lets a continue button advance
 * them. BtnExecuteTutorial picks a tutorial key, either a fixed one or one chosen by which
 * GameObject is active, and passes it to the shared Tutorial object in
 * GlobalValues.GameValues.TutorialObj. Tutorial.Execute checks that the key has a conversation,
 * waits while another conversation is running, then opens the tutorial panel, records the key in
 * the player's HasTutorialList and starts the conversation. TutorialBtnContinue advances the
 * running conversation only when that conversation's title ends in one of its listed IDs.
 */
using RotaryHeart.Lib.SerializableDictionary;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 設定為執行沒有玩過的教學用，跟BtnExecute不一樣在於，這個是只會執行一次教學
/// </summary>
public class BtnExecuteTutorial : BtnCtrlParent
{
    /// <summary>
    /// Only used in single mode: when true, a key already in HasTutorialList is skipped, and
    /// Execute is asked to check PassTime.
    /// </summary>
    public bool IsCheckHasTutorialList;
    public override void OnBtn()
    {
        // The global isCouldBtnTutorialClick flag gates every press; when it is false nothing
        // runs.
        if (GlobalValues.GameValues.isCouldBtnTutorialClick == true)
        {
            //1個教學只有1個key
            if (IsSingleTutorial == true)
            {
                if (IsCheckHasTutorialList == false)
                {
                    GlobalValues.GameValues.TutorialObj.Execute(TutorialKey, false);
                }
                else
                {
                    if (GlobalValues.GameValues.PlayerData.HasTutorialList.Contains(TutorialKey) == false)
                    {
                        GlobalValues.GameValues.TutorialObj.Execute(TutorialKey, true);
                    }
                }

                // Return here so single mode never touches NotSingleTutorialKeyDict.
                return;
            }

            //1個教學有多個活動物件key,例如英雄擁有的物件不同，有些有A裝備有些有B裝備，但是只想執行1個教學，就可以用這種方式執行
            bool IsExecute = true;
            // The first entry whose GameObject is active wins and stops the loop; before that,
            // each null or inactive entry sets the fallback TutorialKey. With {A inactive, B
            // active}, A sets TutorialKey, then B overrides it with B's value. An empty dictionary
            // leaves nowTutorialKey empty, so nothing runs.
            foreach (KeyValuePair<GameObject, string> ww in
                    NotSingleTutorialKeyDict)
            {
                if (ww.Key != null)
                {
                    if (ww.Key.activeInHierarchy == true)
                    {
                        IsExecute = false;
                        nowTutorialKey = NotSingleTutorialKeyDict[ww.Key];
                        break;
                    }
                }

                if (IsExecute == true)
                {
                    nowTutorialKey = TutorialKey;
                }
            }

            if (nowTutorialKey != "")
            {
                // Multi-key mode passes false, so neither HasTutorialList nor PassTime is checked
                // here.
                GlobalValues.GameValues.TutorialObj.Execute(nowTutorialKey, false);
                // Cleared so a later press starts again from an empty key.
                nowTutorialKey = "";
            }
        }
    }

    //單一教學
    public bool IsSingleTutorial = true;

    public string TutorialKey = "";

    private string nowTutorialKey = "";

    //非單一教學
    [Serializable]
    public class GameObjObjsDictClass : SerializableDictionaryBase<GameObject, string>
    {
    }

    public GameObjObjsDictClass NotSingleTutorialKeyDict = new GameObjObjsDictClass();
}



public class Tutorial
{
    public void Execute(string key, bool isCheckPass)
    {
        // With isCheckPass true and a PassTime above zero, the whole method does nothing.
        bool IsNotTimeTrial = true;
        if ((isCheckPass == true) && (GlobalValues.GameValues.AchievementData.PassTime > 0))
        {
            IsNotTimeTrial = false;
        }
        if (IsNotTimeTrial == true)
        {
            if (GlobalValues.GameValues.ConversationTileDict.ContainsKey(key) == false)
            {
                // Keys missing from ConversationTileDict are logged and dropped rather than
                // started.
                Debug.LogError("SynenixTalk的Database沒有ID[" + key + "]的對話,需要增加才能啟動");
                return;
            }

            UnityEngine.Events.UnityAction TempExecuteAct = delegate {
                PixelCrushers.DialogueSystem.DialogueManager.dialogueUI = GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.DialogueUI].GetComponent<PixelCrushers.DialogueSystem.StandardDialogueUI>();
                // All existing conversation-end listeners are removed before the tutorial
                // conversation starts.
                GlobalValues.GameObjs.DialogueSystemObj.GetComponent<PixelCrushers.DialogueSystem.DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();
                GlobalValues.GameValues.IsInTutorial = true;

                int KeyOrder = 0;
                int.TryParse(key, out KeyOrder);

                GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.Panel_Tutorial].SetActive(true);
                // Recording the key here is what lets BtnExecuteTutorial skip it later when
                // IsCheckHasTutorialList is set.
                if (GlobalValues.GameValues.PlayerData.HasTutorialList.Contains(key) == false)
                {
                    GlobalValues.GameValues.PlayerData.HasTutorialList.Add(key);
                }

                // Scale is reset to 1 so the talk frame is visible even if something else shrank
                // it.
                GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.TalkFrame].transform.localScale = new Vector3(1, 1, 1);

                var _TutorialContinueBtn = GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.BtnContinue].GetComponent<UnityEngine.UI.Image>();
                _TutorialContinueBtn.color = new Color(1, 1, 1, 0);
                _TutorialContinueBtn.sprite = GlobalValues.GameObjs.SprResLoadDic["black"];

                GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.BtnContinue].GetComponent<UnityEngine.UI.Button>().interactable = true;


                PixelCrushers.DialogueSystem.DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[key]);
            };

            // While another conversation is active, coroutines on the dialogue system object are
            // stopped and Execute is retried after 0.1 seconds, repeating until no conversation is
            // running.
            if (PixelCrushers.DialogueSystem.DialogueManager.currentConversationState != null)
            {
                GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.DialogueSystemObj);
                UnityEngine.Events.UnityAction TempWantInvoke = delegate {
                    Execute(key, isCheckPass);
                };
                GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.DialogueSystemObj, TempWantInvoke, 0.1f);
            }
            else
            {
                TempExecuteAct();
            }
        }
    }
}


public class TutorialBtnContinue : MyMonoBehaviour
{
    public string[] TutorialIDArr;

    public bool IsTouchOnce;
    /// <summary>
    /// Set after the first advance in IsTouchOnce mode; OnDisable clears it so the button works
    /// once more after re-enabling.
    /// </summary>
    bool IsTouchOnceMark;
    public void OnBtn()
    {
        if (PixelCrushers.DialogueSystem.DialogueManager.currentConversationState != null)
        {
            // Looks up the title of the conversation that owns the current subtitle's dialogue
            // entry.
            var CurrentTitleStr = PixelCrushers.DialogueSystem.DialogueManager.masterDatabase.GetConversation(PixelCrushers.DialogueSystem.DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
            var CurrentTitleStrArr = CurrentTitleStr.Split('/');
            // Keeps only the last '/' segment, so a title "Tutorial/Intro/5" compares as "5".
            CurrentTitleStr = CurrentTitleStrArr[CurrentTitleStrArr.Length - 1];
            if (TutorialIDArr.Contains(CurrentTitleStr) == true)
            {
                if (IsTouchOnce == true)
                {
                    if (IsTouchOnceMark == false)
                    {
                        IsTouchOnceMark = true;
                        GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.DialogueUI].GetComponent<PixelCrushers.DialogueSystem.StandardDialogueUI>().OnContinueConversation();
                    }
                }
                else
                {
                    GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.DialogueUI].GetComponent<PixelCrushers.DialogueSystem.StandardDialogueUI>().OnContinueConversation();
                }
            }
        }
    }

    void OnDisable()
    {
        IsTouchOnceMark = false;
    }
}
