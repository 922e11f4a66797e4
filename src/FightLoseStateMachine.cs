/*
 * Runs when the fight animator enters the "FightLoseExit" state. It hides the lose animation
 * object, records one loss for the current fight and releases the block. Outside a fight in
 * explore mode, it also refreshes the robot face. It then shows a localized lose message whose end
 * callback either plays the fight's lose AVG or goes straight to the game-over lose handling.
 */
using GlobalValues;
using UnityEngine;
using UnityEngine.Events;
using Doozy.Engine.UI;
using static GlobalValues.SETTING_PARAMETER;

public class FightLoseStateMachine : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // 戰鬥結果
        if (stateInfo.IsName("FightLoseExit"))
        {
            // 關閉演出物件
            UIView fightloseui_fightloseanimeobj = GlobalValues.GameValues.FightManager.FightScene.LoseAnimeObj.GetComponentInChildren<UIView>();
            // The finish callback is attached before Hide() so that LoseAnimeObj is deactivated
            // only after the hide animation has completed.
            fightloseui_fightloseanimeobj.HideBehavior.OnFinished.Action = (GameObject obj) =>
            {
                GlobalValues.GameValues.FightManager.FightScene.LoseAnimeObj.SetActive(false);
            };
            fightloseui_fightloseanimeobj.Hide();

            //戰鬥失敗加次數
            GlobalValues.GameValues.FightManager.AddFightLose(GlobalValues.GameValues.NowFightID, 1);

            GlobalValues.GameValues.FightManager.SetBlockActive(false);
            // 更新機器人臉
            if (GlobalValues.GameValues.IsExploreMode && !GlobalValues.GameValues.IsFight)
            {
                GlobalValues.GameValues.ExploreManager.RenewRobotFace();
            }

            // 讀取結果訊息
            UnityAction closewinmessage = () => { GlobalValues.GameValues.FightManager.FightScene.WinResultMessageObj.SetActive(false); };

            // A LoseAVG of 0 means no AVG is configured, and fight tests skip the AVG as well. In
            // either case CheckGameOverLoseHandle runs directly.
            UnityAction endmessage =
                () =>
                {
                    if (GlobalValues.GameValues.NowFightData.LoseAVG != 0 && !GlobalValues.GameValues.IsFightTest)
                    {
                        // EndFightLastStep runs only on the AVG path. The else branch does not
                        // call it.
                        GlobalValues.GameValues.FightManager.EndFightLastStep();

                        UnityAction<Transform> enddo = (Transform tra) => { GlobalFuncs.CheckGameOverLoseHandle(); };
                        UnityAction<Transform> enddono = (Transform tra) => { };

                        // When the lose AVG itself leads into a fight, the game-over callback is
                        // replaced by a no-op, so the lose handling does not run after that AVG.
                        if (AVGManager.CheckAVGResultHasFight(GlobalValues.GameValues.NowFightData.LoseAVG))
                        {
                            enddo = enddono;
                        }

                        GlobalValues.GameValues.FightManager.avgManager.CheckAVGIDAndExexute(GlobalValues.GameValues.NowFightData.LoseAVG, enddo, "執行戰鬥失敗有填表的AVG:", true);
                    }
                    else
                    {
                        GlobalFuncs.CheckGameOverLoseHandle();
                    }

                };

            string gottext = "";

            gottext += GlobalFuncs.MySmartStr(GlobalValues.GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("Fight_Result_Lose", GlobalFuncs.GetSettingValue<string>(GET_VALUE_ENUM.LANGUAGE)));


            GlobalFuncs.MainMessage(GlobalValues.GameValues.FightManager.FightScene.WinResultMessageObj, gottext, endmessage,
               closewinmessage, null);

        }

    }
}
