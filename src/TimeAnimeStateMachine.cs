/*
 * Animator state behaviour that reacts to the named exit states of the time, loading and
 * turn-change animations, and to job result states. Turn change hides its panel, counts down event
 * timers, advances the week and restocks shops at week one. It then hands control to either the
 * mini robot panel or the time events. Job result states listed in the all-good and all-bad name
 * arrays set the result sound, compute bonus or consolation amounts and write the localized result
 * text.
 */
using System.Linq;
using Doozy.Engine.UI;
using System.Collections.Generic;
using UnityEngine;

public class TimeAnimeStateMachine : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("ActionExit"))
        {
            // All three effects and the sound object are switched off before the end handler runs,
            // so the handler starts from a cleared animation set.
            GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.Effect1].SetActive(false);
            GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.Effect2].SetActive(false);
            GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.Effect3].SetActive(false);
            GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.SoundObj].SetActive(false);
            GlobalFuncs.TimeAnimeEndHandle.Invoke();
        }
        else if (stateInfo.IsName("LoadingAnimationExit"))
        {
            GlobalValues.GameObjs.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadAnimation].SetActive(false);
        }
        else if (stateInfo.IsName("ChangTurnExit"))
        {
            // The finished action is assigned, not added, so it replaces any earlier one. It must
            // be set before Hide starts the hide step.
            UIView thisUIV = GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].GetComponentInChildren<UIView>();
            thisUIV.HideBehavior.OnFinished.Action = (obj) => {
                GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].SetActive(false);
            };
            thisUIV.Hide(false);

            //倒數處理:跨回合減回事件倒數，歸0則把結束的事件冒出說明
            //1. 如果there are any entries ，就來遞減回合倒數
            if (GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.Count > 0)
            {
                // Iterates over a copy because each pass writes values back through the indexer of
                // the dictionary being counted down.
                foreach (KeyValuePair<int, int> kvp in GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.ToDictionary(i => i.Key, i => i.Value))
                {
                    // Example: 2 becomes 1 with no message. 0 becomes -1, which posts the delayed
                    // message and is clamped back to 0, so every later turn change repeats that
                    // message while the entry remains.
                    GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict[kvp.Key]--;
                    if (GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict[kvp.Key] < 0)
                    {
                        GlobalFuncs.SystemMsgAddWords(kvp.Key.ToString() + "事件延後一回合");
                        //跨回合倒數中，結束的事件
                        GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict[kvp.Key] = 0;
                    }
                }
            }
            // The week advances after the countdowns and before the restock check, so a change
            // from 0 to 1 triggers the restock.
            GlobalValues.GameValues.PlayerData.Week++; //週數+1

            //如果是週初要重置商店物品庫存
            if (GlobalValues.GameValues.PlayerData.Week == 1)
            {
                int shopsCount = GlobalValues.GameValues.PlayerData.HasShopList.Count;
                for (int i = 0; i < shopsCount; i++)
                {
                    // Matches the owned shop to its template by ID. Owned shops with no template,
                    // or whose template stock is 0, keep their current stock.
                    ShopData findShopData = System.Array.Find(GlobalValues.GameValues.ShopDataArr, x => x.ID == GlobalValues.GameValues.PlayerData.HasShopList[i].ID);
                    if (findShopData != null)
                    {
                        if (findShopData.Inventory != 0)
                        {
                            GlobalValues.GameValues.PlayerData.HasShopList[i].Inventory = findShopData.Inventory;
                        }
                    }
                }
            }

            //印出玩家資料
            GlobalFuncs.ShowAllPlayerData();

            //如果是要週末，要執行小機器人報告
            if (GlobalValues.GameValues.IsShowMiniRobotState)
            {
                // Only one of the two runs here: either the mini robot panel is shown, or the time
                // events run at once.
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_MiniRobotAnime].SetActive(true);
            }
            //不是週末直接跑時間相關事件
            else
            {
                GlobalValues.GameValues.stateController.HandleTimeEvent();
            }
        }

        // This check is separate from the state chain above, so it runs on every state entered,
        // including the three exit states, and it needs both arrays to be set.
        if (GlobalValues.GameValues.JobAllGoodStrArr != null && GlobalValues.GameValues.JobAllBadStrArr != null)
        {
            for (int i = 0; i < GlobalValues.GameValues.JobAllGoodStrArr.Length; i++)
            {
                if (stateInfo.IsName(GlobalValues.GameValues.JobAllGoodStrArr[i]))
                {
                    // Changes the fields that the audio object's enable handler reads, so the
                    // success sound plays the next time that object is enabled.
                    AnimeResetAudioPlayWithSoundy ta = GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>();
                    ta.Kind = "Sound";
                    ta.AudioName = "Sound_Success";

                    int moneySkillMultiple = JobExecute.GetMoneySkillMultiple();
                    float pointSkillMultiple = JobExecute.GetPointSkillMultiple();
                    GlobalFuncs.SystemMsgAddWords("玩家有該工作的技能相乘數量(金錢):" + moneySkillMultiple);
                    GlobalFuncs.SystemMsgAddWords("玩家有該工作的技能相乘數量(技術點):" + pointSkillMultiple);
                    //計算全部成功的獎金，全部成功亂數加成
                    float allGoodRateMul = UnityEngine.Random.Range(GlobalValues.JOB_PARAMETER.RATE_ALL_GOOD_BONUS_MIN, GlobalValues.JOB_PARAMETER.RATE_ALL_GOOD_BONUS_MAX);
                    GlobalFuncs.SystemMsgAddWords("Bonus加成機率(" + GlobalValues.JOB_PARAMETER.RATE_ALL_GOOD_BONUS_MIN + "~" + GlobalValues.JOB_PARAMETER.RATE_ALL_GOOD_BONUS_MAX + "):" + allGoodRateMul);

                    // Keeps the pre-bonus amount for the log line below.
                    int tempMoney = GlobalValues.GameValues.GotJobMoneyNow;
                    // Example: base pay 100, factor 1.5 and money multiplier 2 give 300.
                    // Math.Round sends halves to the even neighbour, so 2.5 becomes 2.
                    GlobalValues.GameValues.AllGoodBonusMoney = (int)System.Math.Round(GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].GiveMoney * allGoodRateMul * moneySkillMultiple); //金錢=基本報酬*亂數 * 技能加乘
                    // Example: 10 tech points with multiplier 1.5 give 15. Both bonuses are then
                    // added to the running job totals.
                    GlobalValues.GameValues.AllGoodBonusPoint = (int)System.Math.Round((GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].TechPoint * pointSkillMultiple)); //技術點=基本報酬*技能加乘
                    GlobalValues.GameValues.GotJobMoneyNow += GlobalValues.GameValues.AllGoodBonusMoney;
                    GlobalValues.GameValues.GotJobPointNow += GlobalValues.GameValues.AllGoodBonusPoint;
                    GlobalFuncs.SystemMsgAddWords("因為全部成功有Bonus總共獲得了" + GlobalValues.GameValues.GotJobMoneyNow + "金錢(全部成功報酬[" + tempMoney + "]+Bonus[" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].GiveMoney + "*" + allGoodRateMul + "*" + moneySkillMultiple + "=" + GlobalValues.GameValues.AllGoodBonusMoney + "]");

                    // With a money multiplier of 0 the money bonus is also 0, so the text then
                    // depends on the points alone. When both are zero, the result text is cleared.
                    if (moneySkillMultiple != 0 || GlobalValues.GameValues.AllGoodBonusPoint != 0)
                    {
                        // The tech type value is appended to a fixed key prefix to look up its
                        // name in the current language.
                        string techtypePoint = GlobalValues.GameObjs.TextTableResLoadDic["jobinfo"].GetFieldTextForLanguage("Text_TechType_" + GlobalValues.GameValues.GotJobPointTechType, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
                        // The localized template's placeholders 0, 1 and 2 receive the colored
                        // money, the tech type name and the colored points, in that order.
                        GlobalFuncs.SetText(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText], string.Format(GlobalValues.GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("JobBonus", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), "<color=#c770ff>" + GlobalValues.GameValues.AllGoodBonusMoney.ToString() + "</color>", techtypePoint, "<color=#c770ff>" + GlobalValues.GameValues.AllGoodBonusPoint.ToString() + "</color>"));
                    }
                    else
                    {
                        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText].GetComponent<TMPro.TextMeshProUGUI>().text = "";
                    }
                }
            }

            for (int i = 0; i < GlobalValues.GameValues.JobAllBadStrArr.Length; i++)
            {
                if (stateInfo.IsName(GlobalValues.GameValues.JobAllBadStrArr[i]))
                {
                    // Same audio object as the success branch, switched to the failure sound for
                    // its next enable.
                    AnimeResetAudioPlayWithSoundy ta = GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>();
                    ta.Kind = "Sound";
                    ta.AudioName = "Sound_Fail";

                    // Unlike the all-good branch, these amounts are only stored and shown here;
                    // they are not added to the running job totals. Mathf.RoundToInt also sends
                    // halves to the even neighbour.
                    GlobalValues.GameValues.AllBadMoney = Mathf.RoundToInt(GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].GiveMoney * GlobalValues.JOB_PARAMETER.RATE_ALL_FAIL_ONCE_GET_MONEY);
                    GlobalValues.GameValues.AllBadPoint = Mathf.RoundToInt(GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].TechPoint * GlobalValues.JOB_PARAMETER.RATE_ALL_FAIL_ONCE_GET_POINT);
                    string techtypePoint2 = GlobalValues.GameObjs.TextTableResLoadDic["jobinfo"].GetFieldTextForLanguage("Text_TechType_" + GlobalValues.GameValues.GotJobPointTechType, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
                    // Uses the same three-placeholder order as the bonus text.
                    GlobalFuncs.SetText(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText], string.Format(GlobalValues.GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("JobAllBad", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), "<color=#c770ff>" + GlobalValues.GameValues.AllBadMoney.ToString() + "</color>", techtypePoint2, "<color=#c770ff>" + GlobalValues.GameValues.AllBadPoint.ToString() + "</color>"));
                }//state       
            }//IsJobBad array check

        }//if allgood,allbad  != null  

    }//function
}
