/*
 * Runs when the player commits to the selected job: it marks the current action as JOB, posts
 * system messages, resets the chosen unit's sprite and spends the job's NeedActionTime through the
 * state controller. The unit is found through custom_create_units[PlayerJobIndex], so
 * PlayerJobIndex must come from the custom layout.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class JobDoExecute : PlayerActionDoExecuteInterface
{
    public void DoExecute(StateController stateController)
    {
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.JOB; //依玩家選擇的項目做不同的動作設定
        GlobalFuncs.SystemMsgAddWords("目前玩家選擇了實習工作", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units[GlobalValues.GameValues.PlayerJobIndex].GetComponentInChildren<BtnJobUnitCtrl>().ResetNormalSprite();

        GlobalValues.GameValues.stateController.DealLeftTime(GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].NeedActionTime);
        // The message reads LeftActionTime after DealLeftTime has run.
        GlobalFuncs.SystemMsgAddWords("玩家選擇了等級" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].LV.ToString() + "的[" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].Lang_Name + "]實習工作(會消耗" + GlobalValues.GameValues.PlayerData.LeftActionTime.ToString() + "點的時間)", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
    }
}
