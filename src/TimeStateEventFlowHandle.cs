/*
 * Holds the handlers a StateController calls for each time state. ActionTimeHandle resets the day
 * for player input, and the anime and AVG handlers hand off to TimeAnimeManager and AVGManager,
 * passing this handler and the controller. Every handler moves on the same way: it sets
 * this_controller.TimeStateNow from one of the controller's state arrays, chosen by
 * PlayerData.TimeNow, then calls HandleTimeEvent. CommonTimeStateAVGFlowHandle advances TimeNow by
 * one, and CommonFlowHandle picks the next state from the remaining action time and from which
 * TimeStateValues array contains TimeNow. All shared state lives in the static GameValues and
 * TimeStateValues members.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
using static GlobalValues.GameObjs;
using static GlobalValues.ROBOTACTION_PARAMETER;
using static GlobalValues.SYSTEM_PARAMETER;
using static GlobalValues.TimeStateValues;
using PixelCrushers.DialogueSystem;
using System;

public class TimeStateEventFlowHandle
{
    /// <summary>
    /// Job results are checked through this instance only in TimeAnimeHandle.
    /// </summary>
    JobExecute jobsExecute;
    /// <summary>
    /// Receives this handler and the controller so that the animation flow can call back into them.
    /// </summary>
    TimeAnimeManager timeAnimeManager;
    /// <summary>
    /// Used by TimeAVGHandle and ActionTimeEndAVGHandle.
    /// </summary>
    AVGManager avgManager;

    public TimeStateEventFlowHandle()
    {
        jobsExecute = new JobExecute();
        timeAnimeManager = new TimeAnimeManager();
        avgManager = new AVGManager();
    }

    /// <summary>
    /// 啟動指定時間狀態的功能
    /// </summary>
    /// <param name="this_controller"></param>
    public void ActionTimeHandle(StateController this_controller)
    {
        //切換回一般時間狀態的時間陣列資料
        CHECK_AVG_TIME_STATE_ARR = CHECK_AVG_TIME_STATE_ARR_Normal;
        ACTION_TIME_STATE_ARR = ACTION_TIME_STATE_ARR_Normal;
        TIME_STATE_CLASS_NAME_ARR = TIME_STATE_CLASS_NAME_ARR_Normal;
        TIME_STATE_AVG_CLASS_NAME_ARR = TIME_STATE_AVG_CLASS_NAME_ARR_Normal;
        TIME_STATE_ANIME_CLASS_NAME_ARR = TIME_STATE_ANIME_CLASS_NAME_ARR_Normal;
        TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR = TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR_Normal;
        TIME_STATE_END_AVG_CLASS_NAME_ARR = TIME_STATE_END_AVG_CLASS_NAME_ARR_Normal;
        TIME_SATE_NAME_ARR = TIME_SATE_NAME_ARR_Normal;

        //切換回一般時間狀態的各個TimeState物件
        GameValues.stateController.ChangeTimeState();

        //調整早上起來的一些東西
        GameValues.PlayerActionNow = PlayerAction_ENUM.NOTHING;//設置成預設值的沒有任何在做
        // TimeNow is 1-based, so TimeNow - 1 indexes the state name array: a TimeNow of 1 shows
        // the first name.
        GlobalFuncs.SystemMsgAddWords("此時是第" + GameValues.PlayerData.Turns.ToString() + "回,星期" + GameValues.PlayerData.Week.ToString()
            + "的" + TIME_SATE_NAME_ARR[GameValues.PlayerData.TimeNow - 1] + "狀態", SYSYEM_MSG_ENUM.NOTHING);
        GlobalFuncs.SystemMsgAddWords("<color='#EC8516'>玩家目前的選擇從此開始</color>", SYSYEM_MSG_ENUM.NOTHING);
        GameValues.AdventureBtnIndex = 0;
        GlobalFuncs.RevertActionTimeImage(false);
        //把外出結果給清空
        GlobalFuncs.SetText(AdventurePanelObjsDict[AdventurePanelObjsDict_ENUM.Location], "");
        // Right-click and the settings toggle are re-enabled for the player's choice phase.
        GameValues.isCouldRightClick = true;
        MainPanelObjsDict[MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;

        //檢查工作按紐要開哪幾個
        GlobalFuncs.CheckJobBtn();

        //回合初的檢查微拉的對話
        SynenixTalkData talkData = GameValues.SynenixAction.CheckTalkData(AINOTALK_TYPE_ENUM.ActionTimeEnd, false);

        //覆蓋掉回合結果對話
        SynenixTalkData result_talk_data = GameValues.SynenixAction.CheckTalkData(AINOTALK_TYPE_ENUM.DayResult, false);
        // A DayResult talk replaces the ActionTimeEnd talk whenever both exist.
        if (result_talk_data != null) talkData = result_talk_data;

        // No robot talk is played on the first turn.
        if (talkData != null && GameValues.PlayerData.Turns != 1)
            GameValues.SynenixAction.ExecuteSynenixTalk(talkData);

        //檢查菜單tip要不要開
        AdventurePanelObjsDict[AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(AVGManager.CheckAdventureAVG(false, false));

        //重置東西
        GameValues.IsRunningTimeState = false;
        // Clears the running flag and restores normal game speed before the player acts.
        Time.timeScale = 1;

        //因為新的一天開始，所以要重置
        GameValues.DayQuestIDUnlockList = new List<int>();
        GameValues.DayInventIDUnlockList = new List<int>();
        GameValues.DayJobIDUnlockList = new List<int>();
        GameValues.DayShopIDUnlockList = new List<int>();
        GameValues.DayAdventureIDUnlockList = new List<int>();
        // The per-day unlock lists above are replaced with empty lists, so each day starts with no
        // recorded unlocks.
        MainPanelObjsDict[MainPanelObjsDict_ENUM.BtnHoverBlock].SetActive(false);
    }

    /// <summary>
    /// 啟動並處理時間狀態動畫
    /// </summary>
    /// <param name="this_controller"></param>
    public void TimeAnimeHandle(StateController this_controller)
    {
        GlobalFuncs.SystemMsgAddWords("開始要啟動" + TIME_SATE_NAME_ARR[GameValues.PlayerData.TimeNow - 1] + "時間的動畫", SYSYEM_MSG_ENUM.NOTHING);

        switch (GameValues.PlayerActionNow)
        {
            // Only a job computes something here: its result is stored in IsThisPlayerJobGood. The
            // other actions only log, and the animation at the end runs for every action.
            case PlayerAction_ENUM.JOB:
                //處理工作動畫
                GlobalFuncs.SystemMsgAddWords("處理實習工作的動畫:", SYSYEM_MSG_ENUM.NOTHING);
                //執行實習結果判斷,同時判斷實習表現
                GameValues.IsThisPlayerJobGood = jobsExecute.JobResultCheck();
                break;
            case PlayerAction_ENUM.EQUIPEMNT:
                GlobalFuncs.SystemMsgAddWords("處理裝備的動畫:", SYSYEM_MSG_ENUM.NOTHING);
                break;
            case PlayerAction_ENUM.INVENTION:
                GlobalFuncs.SystemMsgAddWords("處理開發裝備的動畫:", SYSYEM_MSG_ENUM.NOTHING);
                break;
            case PlayerAction_ENUM.SHOP:
                GlobalFuncs.SystemMsgAddWords("處理商店的動畫:", SYSYEM_MSG_ENUM.NOTHING);
                break;
            default:
                break;
        }
        timeAnimeManager.TimeStateAnimeExecute(this, this_controller);
    }

    /// <summary>
    /// 處理時間狀態動畫的結果
    /// </summary>
    /// <param name="this_controller"></param>
    public void TimeAnimeResultHandle(StateController this_controller)
    {
        // Only an invention resets the robot's equipment and materials before the animation result
        // is handled.
        if (GameValues.PlayerActionNow == PlayerAction_ENUM.INVENTION)
            GlobalFuncs.ResetSynenixEQAndMaterial();

        timeAnimeManager.TimeStateAnimeResult(this, this_controller);
    }

    /// <summary>
    /// 處理檢查時間狀態AVG的情況
    /// </summary>
    /// <param name="this_controller"></param>
    public void CheckAVGTimeHandle(StateController this_controller)
    {
        // Debuff GameOverCountdown
        if (GameValues.PlayerData.DebuffGameOverCountdown != -1 && GameValues.PlayerData.TimeNow == 1)
            GameValues.PlayerData.DebuffGameOverCountdown--;
        // A countdown of -1 is inactive. Otherwise it drops by one each time TimeNow is 1, so a
        // countdown of 2 reaches 0 two such states later and ends the game there.
        if (GameValues.PlayerData.DebuffGameOverCountdown == 0 && GameValues.PlayerData.TimeNow == 1)
        {
            GlobalFuncs.SystemMsgAddWords("Debuff GameOver", SYSYEM_MSG_ENUM.WARNNING);
            // A robot talk still open is closed first: a second conversation would not start.
            if (DialogueManager.currentConversationState != null)
                DialogueManager.ConversationController.Close();
            GameValues.IsInAVG = true;
            GameValues.IsInSynenixTalk = false;
            DialogueManager.dialogueUI = AVGPanelObjsDict[AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();
            DialogueManager.StartConversation(GameValues.ConversationTileDict[DEBUFF_PARAMETER.GAMEOVER_AVG_ID.ToString()]);
            // Removes every end-of-conversation listener registered so far. The return then skips
            // the rest of the time flow, so the game-over talk leads to no normal state change.
            DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();
            return;
        }

        //外出時，除了早上與最後的檢查時間以外，要跳過時間推進的AVG檢查
        if (GameValues.PlayerActionNow == PlayerAction_ENUM.ADVENTURE &&
            GameValues.PlayerData.TimeNow != TIME_NOW_MORNING &&
            GameValues.PlayerData.TimeNow != CHECK_AVG_TIME_STATE_ARR[CHECK_AVG_TIME_STATE_ARR.Length - 1]
        )
        {
            GlobalFuncs.SystemMsgAddWords("因為目前是外出所以現在跳過時間推進的AVG檢查狀態", SYSYEM_MSG_ENUM.NOTHING);
            // While the player is out, states other than morning and the last check state go
            // straight to the advance step without looking for an AVG.
            CommonTimeStateAVGFlowHandle(this_controller);
        }
        else
        {
            // At the last check state, the current action is cleared to NOTHING.
            if (GameValues.PlayerData.TimeNow == CHECK_AVG_TIME_STATE_ARR[CHECK_AVG_TIME_STATE_ARR.Length - 1])
                GameValues.PlayerActionNow = PlayerAction_ENUM.NOTHING;

            GlobalFuncs.SystemMsgAddWords("目前是"
                + TIME_SATE_NAME_ARR[GameValues.PlayerData.TimeNow - 1]
                + "時間推進會有的檢查AVG狀態[早上,午後,深夜(臨晨)]", SYSYEM_MSG_ENUM.NOTHING);

            // 因steam發行版功能要將回合結束可開啟全部功能
            if (IsPublicInSteamNextFest
                && GameValues.PlayerData.TimeNow == TIME_NOW_MORNING
                && TURNS_MAX - GameValues.PlayerData.Turns + 1 <= 0)
            {
                // With the fest flag set, morning ends the game once Turns exceeds TURNS_MAX. For
                // example, with TURNS_MAX 10 and Turns 11, 10 - 11 + 1 = 0.
                GameValues.isGameOver = true;
                GameValues.NowExecuteAVGData = Array.Find(GameValues.AVGDataArr, x => x.ID == AVG_PARAMETER.STEAM_NEXT_FEST_END_AVG);
                // AVGTimeStateArr follows the order of CHECK_AVG_TIME_STATE_ARR: if TimeNow is the
                // second check time, the second AVG state is used.
                this_controller.TimeStateNow = this_controller.AVGTimeStateArr[Array.IndexOf(CHECK_AVG_TIME_STATE_ARR, GameValues.PlayerData.TimeNow)];
                this_controller.HandleTimeEvent();
                return;
            }

            //檢查有沒有要觸發的AVG
            GameValues.NowExecuteAVGData = AVGManager.CheckAndGetAVGEvent();

            // A null result means no event is due, so the flow advances without an AVG.
            if (GameValues.NowExecuteAVGData != null) //有時間觸發的AVG
            {
                this_controller.TimeStateNow = this_controller.AVGTimeStateArr[Array.IndexOf(CHECK_AVG_TIME_STATE_ARR, GameValues.PlayerData.TimeNow)];
                this_controller.HandleTimeEvent();
            }
            else //沒有AVG要觸發
            {
                GlobalFuncs.SystemMsgAddWords("沒有觸發" + TIME_SATE_NAME_ARR[GameValues.PlayerData.TimeNow - 1] + "AVG", SYSYEM_MSG_ENUM.NOTHING);
                CommonTimeStateAVGFlowHandle(this_controller);
            }
        }
    }



    /// <summary>
    /// 處理可以啟動AVG的動作
    /// </summary>
    /// <param name="this_controller"></param>
    public void TimeAVGHandle(StateController this_controller)
    {
        GlobalFuncs.SystemMsgAddWords(TIME_SATE_NAME_ARR[GameValues.PlayerData.TimeNow - 1] + "AVG事件ing", SYSYEM_MSG_ENUM.NOTHING);
        // The AVG manager receives this handler so that it can continue the flow when the event
        // ends.
        avgManager.TimeStateAVGExecute(this, this_controller);
    }

    /// <summary>
    /// 判斷要走哪一個時間推進方式
    /// </summary>
    /// <param name="this_controller"></param>
    public void CommonFlowHandle(StateController this_controller)
    {
        while (true)
        {
            // With no action time left, the flow jumps to the animation-result state at TimeNow's
            // position in ACTION_TIME_STATE_ARR.
            if (GameValues.PlayerData.LeftActionTime <= 0)//檢查現在是不是沒有任何行動時間的剩餘
            {
                this_controller.TimeStateNow = this_controller.animeResultTimeStateArr[Array.IndexOf(ACTION_TIME_STATE_ARR, GameValues.PlayerData.TimeNow)];
                this_controller.HandleTimeEvent();
                return;
            }
            else
            {
                // Check-AVG times are tested before action times. flowTimeStateArr is indexed
                // directly by TimeNow - 1, while the action arrays are indexed by position.
                if (CHECK_AVG_TIME_STATE_ARR.Contains(GameValues.PlayerData.TimeNow))
                {
                    this_controller.TimeStateNow = this_controller.flowTimeStateArr[GameValues.PlayerData.TimeNow - 1];
                    this_controller.HandleTimeEvent();
                    return;
                }
                else if (ACTION_TIME_STATE_ARR.Contains(GameValues.PlayerData.TimeNow))
                {
                    // The animation state at TimeNow's position in ACTION_TIME_STATE_ARR starts
                    // that action period.
                    this_controller.TimeStateNow = this_controller.animeTimeStateArr[Array.IndexOf(ACTION_TIME_STATE_ARR, GameValues.PlayerData.TimeNow)];
                    this_controller.HandleTimeEvent();
                    return;
                }
                else
                {
                    // Logs a TimeNow that is in neither array and dumps the player data.
                    Debug.LogError("GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR not contains " + GameValues.PlayerData.TimeNow);
                    GlobalFuncs.ShowAllPlayerData();
                }
            }
        }
    }

    /// <summary>
    /// Always advances TimeNow by one. With no action time left, it goes to the flow state for the
    /// new TimeNow while TimeNow is below the number of time states; for example, with 5 states,
    /// reaching 5 goes to the day result. With action time left, CommonFlowHandle chooses the next
    /// state.
    /// </summary>
    public void CommonTimeStateAVGFlowHandle(StateController this_controller)
    {
        if (GameValues.PlayerData.LeftActionTime <= 0)//檢查現在是不是沒有任何行動時間的剩餘
        {
            GameValues.PlayerData.TimeNow++;

            if (GameValues.PlayerData.TimeNow < TIME_STATE_CLASS_NAME_ARR.Length)
            {
                this_controller.TimeStateNow = this_controller.flowTimeStateArr[GameValues.PlayerData.TimeNow - 1];
                this_controller.HandleTimeEvent();
            }
            else//等於要進入回合結果
            {
                UnityAction action = () => { this_controller.AfterClickBtnDayResult(this_controller); };
                // The day result is passed to GlobalFuncs.RunMyCoroutine on the main camera with
                // 0.1f, not called directly.
                GlobalFuncs.RunMyCoroutine(Camera.main.gameObject, action, 0.1f);
            }
        }
        else
        {
            GameValues.PlayerData.TimeNow++;
            CommonFlowHandle(this_controller);
        }
        // Player data is shown again after either branch.
        GlobalFuncs.ShowAllPlayerData();
    }

    /// <summary>
    /// 處理ActionTimeEnd當發生時的AVG結束方式
    /// </summary>
    /// <param name="this_controller"></param>
    public void ActionTimeEndAVGHandle(StateController this_controller)
    {
        // Ends an AVG raised at the end of an action period through the AVG manager.
        avgManager.ActionTimeEndAVGExecute(this, this_controller);
    }
}
