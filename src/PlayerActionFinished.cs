/*
 * Applies the outcome of the player's current action to the global game state as soon as the
 * object is constructed, and then shows a result message. For a job, it settles money and tech
 * points through the all-bad and all-good cases, debuffs 1 and 3 and the held buffs, and writes
 * them into PlayerData before clearing the per-job globals. For an invention, it adds an
 * assessment value picked by the equipment's quality and counts the invention. It then hides the
 * time action panel if it is open, returns to the main panel and shows the message with three
 * callbacks. The first callback runs the caller's finishedAction, the second hides the message
 * object and the third applies the deferred bug penalty.
 */
using GlobalValues;
using System;
using UnityEngine;
using static GlobalValues.LANGUAGE_PARAMETER;
public class PlayerActionFinished
    {
/// <summary>
/// 設定完成要在進行的事情
/// </summary>
        public PlayerActionFinished(UnityEngine.Events.UnityAction finishedAction)
        {
            // Collects the player-facing text built by whichever action branch runs.
            string resultMessage = "";
            // Records the debuff 3 roll so that the actual Bugs reduction can wait until
            // middleFinished instead of happening here.
            bool isBugsDown =false;
            if (GameValues.PlayerActionNow == GAME_PARAMETER.PlayerAction_ENUM.JOB)
            {
                // Coloured bonus and penalty lines, placed ahead of the JobFinished line in the
                // final message.
                string resultBuff = "";//有效果的加成
                
                // The all-bad case overwrites both gains with the AllBad values; the debuff and
                // buff steps below still apply on top of them.
                if(GameValues.PlayerJobAllBad )
                {
                    GameValues.GotJobMoneyNow = GameValues.AllBadMoney;
                            GameValues.GotJobPointNow = GameValues.AllBadPoint;
                    GlobalFuncs.SystemMsgAddWords("實習工作動畫結束,結果狀態\n:全部失敗獲得一份工作的" + JOB_PARAMETER.RATE_ALL_FAIL_ONCE_GET_MONEY + "%,\n也就是獲得金錢:" + GameValues.GotJobMoneyNow.ToString(), SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

                }
                else
                {
                    // Runs only when every result was good and at least one bonus is nonzero. This
                    // branch adds text only; GotJobMoneyNow and GotJobPointNow are not changed
                    // here.
                    if (GameValues.PlayerJobAllGood && (GameValues.AllGoodBonusMoney != 0 || GameValues.AllGoodBonusPoint != 0))
                    {
                            //轉換與工作類別相關的語系:
                            string playerJobGoodType = GlobalValues.GameObjs.TextTableResLoadDic[nameof(JobInfo).ToLower()].GetFieldTextForLanguage("Text_TechType_" + GameValues.GotJobPointTechType, GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
                            // Arguments for the JobBonus template, in order: bonus money,
                            // localized tech type name, bonus points.
                            resultBuff += string.Format(GlobalValues.GameObjs.TextTableResLoadDic[nameof(ResultMessage).ToLower()].GetFieldTextForLanguage("JobBonus", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), "<color=#c770ff>" + GameValues.AllGoodBonusMoney.ToString() + "</color>", playerJobGoodType, "<color=#c770ff>" + GameValues.AllGoodBonusPoint.ToString() + "</color>") + "\n";
                    }
                    else
                    {
                        GlobalFuncs.SystemMsgAddWords("總共獲得了" + GameValues.GotJobMoneyNow.ToString() + "金錢", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

                    }

                    
                }
                // Debuff 1 scales the money with Math.Round, which rounds halves to even: at a
                // rate of 0.5, 5 becomes 2.5, which rounds to 2. It runs before the buff loop, so
                // flat buff money is not scaled.
                if (GameValues.PlayerData.HasDebuffList.Find(x => x.ID == 1) != null)
                {
                    GameValues.GotJobMoneyNow = (int)Math.Round(GameValues.GotJobMoneyNow * DEBUFF_PARAMETER.JOB_MONEY_LOST_RATE);
                    GlobalFuncs.SystemMsgAddWords("機器人因為不穩定所以全部金額下降[搞丟?]:\n全部獲得金額X" + DEBUFF_PARAMETER.JOB_MONEY_LOST_RATE + "=" + GameValues.GotJobMoneyNow, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                        resultBuff += "<color=red>" + GlobalValues.GameObjs.TextTableResLoadDic[nameof(ResultMessage).ToLower()].GetFieldTextForLanguage("JobResultDebuff_0", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + "</color>\n";


                }
                
                // Debuff 3 rolls once per job and only sets isBugsDown; the logged Bugs value is
                // still the value before the reduction.
                if (GameValues.PlayerData.HasDebuffList.Find(x => x.ID == 3) != null)
                {
                    GlobalFuncs.SystemMsgAddWords("機器人因為不穩定所以有機率降低穩定值,機率是:" + DEBUFF_PARAMETER.JOB_DOWN_BUG_RATE, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                    if (UnityEngine.Random.Range(0f,1f) <= DEBUFF_PARAMETER.JOB_DOWN_BUG_RATE)
                    {
                        isBugsDown = true;
                        GlobalFuncs.SystemMsgAddWords("機器人中了機率陷入減少穩定值的狀況,穩定值目前" + GameValues.PlayerData.Bugs + "(-" + DEBUFF_PARAMETER.JOB_DOWN_BUG + ")", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                        resultBuff += "<color=red>" + GlobalValues.GameObjs.TextTableResLoadDic[nameof(ResultMessage).ToLower()].GetFieldTextForLanguage("JobResultDebuff_1", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))+ "</color>\n";
                    }
                    else
                    {
                        GlobalFuncs.SystemMsgAddWords("機器人未減少穩定值", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

                    }
                }

                // Each held buff is looked up by ID in BuffDataArr. Missing IDs are logged as
                // errors and skipped, Type 0 adds money, Type 1 adds points and any other type is
                // ignored.
                for (int i = 0; i < GameValues.PlayerData.HasBuffList.Count; i++)
                {
                    BuffData thisBuff = Array.Find(GameValues.BuffDataArr, x => x.ID == GameValues.PlayerData.HasBuffList[i].ID);
                    if (thisBuff == null)
                    {
                        var loga = "HasBuffList裡ID為[" + GameValues.PlayerData.HasBuffList[i].ID + "]不存在於BuffData";
                        GlobalFuncs.SystemMsgAddWords(loga, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(loga);
                    }
                    else if (thisBuff.Type == 0)
                    {
                        GameValues.GotJobMoneyNow += thisBuff.Value;
                            // string.Format covers the whole concatenated text, closing tag
                            // included, with the buff value as {0}.
                            resultBuff += "<color=green>" + string.Format(GlobalValues.GameObjs.TextTableResLoadDic[nameof(ResultMessage).ToLower()].GetFieldTextForLanguage("ResultBuff_0", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + "</color>\n", thisBuff.Value);
                            

                    }
                    else if (thisBuff.Type == 1)
                    {
                        GameValues.GotJobPointNow += thisBuff.Value;
                            resultBuff += "<color=green>" + string.Format(GlobalValues.GameObjs.TextTableResLoadDic[nameof(ResultMessage).ToLower()].GetFieldTextForLanguage("ResultBuff_1", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + "</color>\n", thisBuff.Value);
                        

                    }
                    
                }
                // The same amount goes into both the earned total and the spendable balance.
                GameValues.PlayerData.EarnedMoney += GameValues.GotJobMoneyNow;
                GameValues.PlayerData.Money += GameValues.GotJobMoneyNow;
                // GotJobPointTechType names a PlayerData member: that member is read as an int,
                // the job points are added to it and the sum is written back by name.
                int result = (int)GlobalFuncs.GetValueByString(typeof(PlayerData), GameValues.GotJobPointTechType, false, GameValues.PlayerData);
                GlobalFuncs.SetValueByString<int>(typeof(PlayerData), GameValues.GotJobPointTechType, result + GameValues.GotJobPointNow, false, GameValues.PlayerData);
                GlobalFuncs.SystemMsgAddWords("[工作完畢]\n目前金錢:" + GameValues.PlayerData.Money, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                string temp2 = GlobalValues.GameObjs.TextTableResLoadDic[nameof(JobInfo).ToLower()].GetFieldTextForLanguage("Text_TechType_" + GameValues.GotJobPointTechType, GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
                resultMessage += resultBuff + string.Format(GlobalValues.GameObjs.TextTableResLoadDic[nameof(ResultMessage).ToLower()].GetFieldTextForLanguage("JobFinished", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), "<color=#c770ff>" +GameValues.GotJobMoneyNow.ToString() + "</color>", temp2, "<color=#c770ff>" +GameValues.GotJobPointNow.ToString() + "</color>");
                // Once the gains are applied, both flags are set back to true and both gains to
                // zero, so this job's values are not carried into the next settlement.
                GameValues.PlayerJobAllGood = true;
                GameValues.PlayerJobAllBad = true;
                GameValues.GotJobMoneyNow = 0;
                GameValues.GotJobPointNow = 0;

            }
            else if (GameValues.PlayerActionNow == GAME_PARAMETER.PlayerAction_ENUM.INVENTION)
            {
                // The localized equipment name is looked up with the key made from the equipment
                // ID plus "_name".
                var temp = GlobalValues.GameObjs.TextTableResLoadDic[nameof(EquipmentInfo).ToLower()].GetFieldTextForLanguage(GameValues.InventionResultEquipment.ID + "_name", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
                int temp2 = 0;
                // Quality is used as an index into the assessment table. An out-of-range value
                // throws, which is caught and logged, and Assessment stays unchanged while the
                // invention is still counted.
                try
                {
                    temp2 = EQUIPMENT_PARAMETER.INVENTION_FINISH_ASSESSMENT[GameValues.InventionResultEquipment.Quality];
                    GameValues.PlayerData.Assessment += temp2;
                }
                catch (Exception stel)
                {
                    string temper = stel.ToString() + "\n武器ID為[" + GameValues.InventionResultEquipment.ID + "]的Quality數值[" + GameValues.InventionResultEquipment.Quality + "]超過了EQUIPMENT_PARAMETER. INVENTION_FINISH_ASSESSMENT陣列長度(或不存在):" + EQUIPMENT_PARAMETER.INVENTION_FINISH_ASSESSMENT.Length;
                    GlobalFuncs.SystemMsgAddWords(temper,SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(temper);
                }



                GlobalFuncs.SystemMsgAddWords("開發完成\n您獲得了["+temp+"]",SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                resultMessage += GlobalValues.GameObjs.TextTableResLoadDic[nameof(ResultMessage).ToLower()].GetFieldTextForLanguage("InventionFinished", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + "\n<color=#c770ff>" + temp + "</color>";
                GameValues.PlayerData.InventionTime++;
            }


            // Hides the time animation view only when its panel is active, and sets the view so
            // that the panel is deactivated after the hide finishes.
            if (GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].activeSelf)
            {

                
                
                
                    GameValues.TimeAnimeUiview.Hide(false);
                    //動畫關閉後要把panel關掉
                    GameValues.TimeAnimeUiview.HideBehavior.OnFinished.Action = (obj) => GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(false);
            }


            // The refreshed display already includes the new money and assessment, but not the bug
            // reduction, which waits for middleFinished.
            GlobalFuncs.ReturnMainPanel();
            GlobalFuncs.ShowAllPlayerData();
            UnityEngine.Events.UnityAction showFinished = () =>
            {
                finishedAction.Invoke();
            };
            // Turns the result message object off once MainMessage reports that the hide has
            // finished.
            UnityEngine.Events.UnityAction hideFinished = () =>
            {
                GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage].SetActive(false);
            };
            UnityEngine.Events.UnityAction middleFinished = () =>
            {
                // The Bugs penalty is applied here, at the middle stage of the message, not at the
                // moment it was rolled.
                if (isBugsDown)
                {
                        GameValues.PlayerData.Bugs -= DEBUFF_PARAMETER.JOB_DOWN_BUG;
                        // After Bugs is lowered, CheckEquipBug runs on the second entry of
                        // EquipNowList with zero arguments.
                        GlobalFuncs.CheckEquipBug(GameValues.PlayerData.EquipNowList[1], 0, 0, 0);
                }
            };
            // When the game is over, no result message is shown and finishedAction is not invoked
            // from this constructor.
            if (!GameValues.isGameOver)
            {
                GlobalFuncs.MainMessage(GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage], resultMessage, showFinished, hideFinished, middleFinished);
            }
        }
    }
