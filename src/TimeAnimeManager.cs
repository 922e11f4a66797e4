/*
 * Plays the animation for a spent action time slot and advances the in-game clock.
 * TimeStateAnimeExecute lights the action-time markers. For actions in TIMEANIME_OPEN_ARR, it
 * opens the time action panel, picks a job or invention animation and its text, and stores
 * endTimeAnime in GlobalFuncs.TimeAnimeEndHandle for later. Any other action ends at once.
 * endTimeAnime spends one action time, switches the background and effects by TimeNow, advances
 * the clock while action time remains, and then returns control through handle.CommonFlowHandle.
 * TimeStateAnimeResult closes the panel and picks the controller's next time state from TimeNow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Doozy.Engine.UI;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
using static GlobalValues.SETTING_PARAMETER;
using DG.Tweening;

using System;
using System.Linq;

public class TimeAnimeManager
{
    private UnityAction action;
    public TimeAnimeManager()
    {
    }

    public void TimeStateAnimeExecute(TimeStateEventFlowHandle handle, StateController this_controller)
    {
        // 設定時間軸
        {
            // Marker names are built as strings and parsed into the enum, so ActionTimeNow 3
            // becomes "ActionTime3", and Enum.Parse throws if no member has that name. When
            // staying up, markers 1 through the length of ACTION_TIME_STATE_ARR_Normal all play
            // "LightOverNight". Otherwise only the current marker plays "Light".
            if (GlobalValues.GameValues.IsStayUp)
            {
                for (int i = 1; i <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR_Normal.Length; i++)
                {
                    GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + (i).ToString())].GetComponent<Animator>().Play("LightOverNight");
                }
            }
            else
            {
                GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + GlobalValues.GameValues.PlayerData.ActionTimeNow)].GetComponent<Animator>().Play("Light");
            }
        }

        // Only the listed actions open the panel and defer the end step. Any other action reaches
        // endTimeAnime straight away in the else branch.
        if (TimeStateValues.TIMEANIME_OPEN_ARR.Contains(GlobalValues.GameValues.PlayerActionNow))
        {
            //開啟時間行為UI
            GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(true);

            if (GlobalValues.GameValues.PlayerActionNow == PlayerAction_ENUM.JOB)
            {
                // The trigger is picked as follows. With more than one action time left, it is
                // always "Nothing". On the last one, it is "AllGood" if this job and all jobs were
                // good, "AllBad" if this job and all jobs were bad, and otherwise "Nothing". For
                // example, LeftActionTime 1 with a good job and PlayerJobAllGood gives "AllGood".
                if (GlobalValues.GameValues.PlayerData.LeftActionTime > 1)
                {
                    GlobalValues.GameValues.TimeAnimeAnime.SetTrigger("Nothing");
                }
                else if (GlobalValues.GameValues.IsThisPlayerJobGood && GlobalValues.GameValues.PlayerJobAllGood)
                {
                    GlobalValues.GameValues.TimeAnimeAnime.SetTrigger("AllGood");
                }
                else if (!GlobalValues.GameValues.IsThisPlayerJobGood && GlobalValues.GameValues.PlayerJobAllBad)
                {
                    GlobalValues.GameValues.TimeAnimeAnime.SetTrigger("AllBad");
                }
                else
                {
                    GlobalValues.GameValues.TimeAnimeAnime.SetTrigger("Nothing");
                }

                if (GlobalValues.GameValues.IsThisPlayerJobGood)
                {
                    // Both job branches set the same Kind and AudioName on the audio component
                    // before the job animation is played.
                    AnimeResetAudioPlayWithSoundy fightanimeaudiosoundy = GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>();
                    fightanimeaudiosoundy.Kind = "Sound";
                    fightanimeaudiosoundy.AudioName = "Sound_Normal";

                    // The state name comes from the current job's ID, so ID 5 plays "Job_5_Good"
                    // on layer 0.
                    GlobalValues.GameValues.TimeAnimeAnime.Play("Job_" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].ID.ToString() + "_Good", 0);

                    string gotJobPoint = GlobalValues.GameObjs.TextTableResLoadDic["jobinfo"].GetFieldTextForLanguage("Text_TechType_" + GlobalValues.GameValues.GotJobPointTechType, GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE));
                    // The JobGood template receives three values: {0} is the money wrapped in a
                    // rich-text color tag, {1} is the localized tech-type name, and {2} is the
                    // points in the same color tag.
                    string realtext = string.Format(GlobalValues.GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("JobGood", GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)), "<color=#c770ff>" + GlobalValues.GameValues.thisGotMoney + "</color>", gotJobPoint, "<color=#c770ff>" + GlobalValues.GameValues.thisGotPoint + "</color>");

                    GlobalFuncs.SetText(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText], realtext, false, true);
                }
                else
                {
                    AnimeResetAudioPlayWithSoundy fightanimeaudiosoundy = GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>();
                    fightanimeaudiosoundy.Kind = "Sound";
                    fightanimeaudiosoundy.AudioName = "Sound_Normal";

                    GlobalValues.GameValues.TimeAnimeAnime.Play("Job_" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].ID.ToString() + "_Bad", 0);

                    // The bad-job text appends the negated JOB_FAIL_ADD_BUG inside the same color
                    // tag.
                    GlobalFuncs.SetText(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText], GlobalValues.GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("JobBad", GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)) + "<color=#c770ff>" + (-JOB_PARAMETER.JOB_FAIL_ADD_BUG) + "</color>", false, true);
                }
            }

            else if (GlobalValues.GameValues.PlayerActionNow == PlayerAction_ENUM.INVENTION)
            {
                // The invention branch sets the text before the audio and plays the fixed state
                // "Invention_Act". No good or bad variant exists for it.
                GlobalFuncs.SetText(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText], GlobalValues.GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("Inventing", GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)), false, true);
                AnimeResetAudioPlayWithSoundy fightanimeaudiosoundy = GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>();
                fightanimeaudiosoundy.Kind = "Sound";
                fightanimeaudiosoundy.AudioName = "Sound_Normal";

                GlobalValues.GameValues.TimeAnimeAnime.Play("Invention_Act", 0);

            }
            // Show is called only when the view is hidden.
            if (GlobalValues.GameValues.TimeAnimeUiview.IsHidden)
            {
                GlobalValues.GameValues.TimeAnimeUiview.Show();
            }
            // The end step is deferred. endTimeAnime runs only when something later invokes
            // TimeAnimeEndHandle, and the lambda captures this call's handle and controller.
            GlobalFuncs.TimeAnimeEndHandle = () => { endTimeAnime(handle, this_controller); };

        }
        else
        {
            endTimeAnime(handle, this_controller);
        }

    }

    /// <summary>
    /// The panel is closed first, and then the next time state is chosen and run through
    /// endTimeAnimeResult.
    /// </summary>
    public void TimeStateAnimeResult(TimeStateEventFlowHandle handle, StateController this_controller)
    {
        //關閉時間行為UI
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(false);
        endTimeAnimeResult(handle, this_controller);

    }

    public void endTimeAnimeResult(TimeStateEventFlowHandle handle, StateController this_controller)
    {
        // The index of TimeNow in ACTION_TIME_STATE_ARR selects the same index in
        // ActionTimeEndAVGStateArr. If TimeNow is absent, IndexOf returns -1 and the array access
        // throws.
        this_controller.TimeStateNow = this_controller.ActionTimeEndAVGStateArr[Array.IndexOf(TimeStateValues.ACTION_TIME_STATE_ARR, GlobalValues.GameValues.PlayerData.TimeNow)];
        this_controller.HandleTimeEvent();

    }
    public void endTimeAnime(TimeStateEventFlowHandle handle, StateController this_controller)
    {

        // One action time is spent before the background is chosen and before the clock moves, so
        // the final action leaves TimeNow unchanged.
        GlobalValues.GameValues.PlayerData.LeftActionTime -= 1;

        // TimeNow has not been advanced yet, so comparing it against each bound minus 1 equals
        // testing TimeNow + 1 against the bound itself. Each range shows one Group_BG_Main child
        // (1, 2 or 3) and enables only the matching FX child, with FX child 0 always off. Below
        // TIME_NOW_BG_VALUE_1 - 1 nothing is changed.
        if ((GlobalValues.GameValues.PlayerData.TimeNow >= TimeStateValues.TIME_NOW_BG_VALUE_1 - 1) && (GlobalValues.GameValues.PlayerData.TimeNow < TimeStateValues.TIME_NOW_BG_VALUE_2 - 1))
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(1).GetComponentInChildren<UIView>().Show(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(3).gameObject.SetActive(false);
        }
        else if ((GlobalValues.GameValues.PlayerData.TimeNow >= TimeStateValues.TIME_NOW_BG_VALUE_2 - 1) && (GlobalValues.GameValues.PlayerData.TimeNow < TimeStateValues.TIME_NOW_MID_NIGHT - 1))
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(2).GetComponentInChildren<UIView>().Show(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(3).gameObject.SetActive(false);

            // Only the middle range also updates the adventure panel background, through its child
            // 1.
            GameObject realgo = GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.BG].transform.GetChild(1).gameObject;
            UIView realview = realgo.GetComponentInChildren<UIView>();

            // 存在的情況播放顯示動畫，不存在則立即顯示
            if (realgo.activeInHierarchy)
            {
                realview.Show();
            }
            else
            {
                realview.InstantShow();
            }
        }
        else if (GlobalValues.GameValues.PlayerData.TimeNow >= TimeStateValues.TIME_NOW_MID_NIGHT - 1)
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(3).GetComponentInChildren<UIView>().Show(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(3).gameObject.SetActive(true);
        }

        // The clock advances only while action time remains. LeftActionTime going from 2 to 1 adds
        // 1 to TimeNow and ActionTimeNow, while going from 1 to 0 adds nothing.
        if (GlobalValues.GameValues.PlayerData.LeftActionTime > 0)
        {
            GlobalValues.GameValues.PlayerData.TimeNow += 1;
            GlobalValues.GameValues.PlayerData.ActionTimeNow += 1;
        }

        // The player data display is refreshed after the clock update and before the common flow
        // continues, so the shown values are current.
        GlobalFuncs.ShowAllPlayerData();
        handle.CommonFlowHandle(this_controller);

    }

}
