/*
 * Runs when the fight animator enters the "FightWinExit" state. It hides the win animation object,
 * records one win for the current fight and releases the block. In explore mode it also places the
 * role on the node, marks the node passed and refreshes the robot face. It grants the fight's
 * money, backpack items and chips to PlayerData while building the result text, then shows that
 * text in WinResultMessageObj. The message's end callback finishes the fight and then plays the
 * win AVG or calls LeaveFunction.
 */
using GlobalValues;
using UnityEngine;
using UnityEngine.Events;
using Doozy.Engine.UI;
using static GlobalValues.SETTING_PARAMETER;

public class FightWinStateMachine : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // 戰鬥結果
        if (stateInfo.IsName("FightWinExit"))
        {
            // 關閉演出物件
            UIView fightwinui_fightwinanimeobj = GlobalValues.GameValues.FightManager.FightScene.WinAnimeObj.GetComponentInChildren<UIView>();
            // Registering the finish action before Hide() means WinAnimeObj is deactivated only
            // once the hide animation ends.
            fightwinui_fightwinanimeobj.HideBehavior.OnFinished.Action = (GameObject obj) =>
            {
                GlobalValues.GameValues.FightManager.FightScene.WinAnimeObj.SetActive(false);
            };
            fightwinui_fightwinanimeobj.Hide();

            //戰鬥勝利加次數
            GlobalValues.GameValues.FightManager.AddFightWin(GlobalValues.GameValues.NowFightID, 1);

            GlobalValues.GameValues.FightManager.SetBlockActive(false);
            // 是否為探索模式
            if (GlobalValues.GameValues.IsExploreMode)
            {
                // The role is moved using the current explore FSM, the current node ID and the
                // last node ID, and the node is then flagged as passed.
                GlobalValues.GameValues.ExploreManager.SetRoleOnTheNode(GlobalValues.GameValues.NowExploreFSM, GlobalValues.GameValues.NowExploreNodeID, GlobalValues.GameValues.LastExploreNodeID);

                GlobalValues.GameValues.IsPassedThisExploreNode = true;
                // 更新機器人臉
                GlobalValues.GameValues.ExploreManager.RenewRobotFace();
            }

            // 讀取結果訊息
            UnityAction endmessage =
                () =>
                {
                    // Unlike the lose path, EndFightLastStep runs before the AVG check, so it runs
                    // on both branches.
                    GlobalValues.GameValues.FightManager.EndFightLastStep();

                    UnityAction<Transform> enddo = (Transform tra) => { GlobalValues.GameValues.FightManager.LeaveFunction(); };
                    // A WinAVG of 0 means no AVG is configured, and fight tests also skip it. Both
                    // cases invoke LeaveFunction at once, passing the manager's CachedTransform.
                    if (GlobalValues.GameValues.NowFightData.WinAVG != 0 && !GlobalValues.GameValues.IsFightTest)
                    {
                        UnityAction<Transform> enddono = (Transform tra) => { };

                        // If the win AVG contains a fight, LeaveFunction is swapped for a no-op so
                        // the fight is not left when that AVG ends.
                        if (AVGManager.CheckAVGResultHasFight(GlobalValues.GameValues.NowFightData.WinAVG))
                        {
                            enddo = enddono;
                        }

                        GlobalValues.GameValues.FightManager.avgManager.CheckAVGIDAndExexute(GlobalValues.GameValues.NowFightData.WinAVG, enddo, "執行戰鬥勝利AVG:", true);
                    }
                    else
                    {
                        enddo(GlobalValues.GameValues.FightManager.CachedTransform());

                    }

                };
            // The win and lose paths use the same WinResultMessageObj, and this close action
            // deactivates it.
            UnityAction closewinmessage = () => { GlobalValues.GameValues.FightManager.FightScene.WinResultMessageObj.SetActive(false); };

            string gottext = "";

            // Rewards are granted here, while the text is built, not in endmessage. For example, a
            // ResultMoney of 50 appends the localized money label, then "50" and a newline, and
            // adds 50 to PlayerData.Money.
            if (GlobalValues.GameValues.NowFightData.ResultMoney != 0)
            {
                gottext += GlobalValues.GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("Fight_Result_Money", GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)) + GlobalValues.GameValues.NowFightData.ResultMoney + "\n";
                GlobalValues.GameValues.PlayerData.Money += GlobalValues.GameValues.NowFightData.ResultMoney;
            }

            if (GlobalValues.GameValues.NowFightData.ResultBackpackItemIDList.Count != 0)
            {
                gottext += GlobalValues.GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("Fight_Result_BackpackItem", GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)) + "\n";

                // Each item ID is added to the backpack, and its localized name is looked up by
                // the key "<id>_name" (ID 12 gives "12_name"). Every name is followed by a comma,
                // so the list ends with a trailing comma.
                for (int i = 0; i < GlobalValues.GameValues.NowFightData.ResultBackpackItemIDList.Count; i++)
                {
                    new UpdatePlayerBackpackItem().Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.NowFightData.ResultBackpackItemIDList[i], true, null);
                    gottext += GlobalFuncs.MySmartStr(GlobalValues.GameObjs.TextTableResLoadDic["backpackiteminfo"].GetFieldTextForLanguage(GlobalValues.GameValues.NowFightData.ResultBackpackItemIDList[i].ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE))) + ",";
                }
            }

            if (GlobalValues.GameValues.NowFightData.ResultChipIDList.Count != 0)
            {
                // The leading newline moves the chip header off the line that holds the item
                // names.
                gottext += "\n" + GlobalValues.GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("Fight_Result_Chip", GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)) + "\n";

                for (int i = 0; i < GlobalValues.GameValues.NowFightData.ResultChipIDList.Count; i++)
                {
                    // Chips are granted the same way as items, with names looked up in the
                    // chipinfo table.
                    new UpdatePlayerChip().Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.NowFightData.ResultChipIDList[i], true, null);
                    gottext += GlobalFuncs.MySmartStr(GlobalValues.GameObjs.TextTableResLoadDic["chipinfo"].GetFieldTextForLanguage(GlobalValues.GameValues.NowFightData.ResultChipIDList[i].ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE))) + ",";
                }
            }

            // The "nothing" text is used only when no money, items or chips added any text.
            if (gottext == "")
            {
                gottext = GlobalFuncs.MySmartStr(GlobalValues.GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("Fight_Result_Nothing", GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)))
                    ;
            }

            GlobalFuncs.MainMessage(GlobalValues.GameValues.FightManager.FightScene.WinResultMessageObj, gottext, endmessage,
               closewinmessage, null);

        }

    }

}
