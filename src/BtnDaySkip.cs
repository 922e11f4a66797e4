/*
 * Ends the current day when pressed. It switches the player to the adventure action and works out
 * how many action-time steps remain. It logs that cost, sets the state controller's time state to
 * the one matching the player's current time, and fires its time events before returning to the
 * main panel. When the button is the item variant, OnEnable enables it only while the player owns
 * the skip item. UseItem consumes that item and then runs the same press logic.
 */
using Doozy.Engine;
using Doozy.Engine.UI.Animation;
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;  

/// <summary>
/// 結束這天 按下按鈕處理
/// </summary>
public class BtnDaySkip : BtnCtrlParent
{
    /// <summary>
    /// 是補點道具
    /// </summary>
    public bool isBtnItem = false;

    /// <summary>
    /// 這個按鈕[是否可以按]
    /// </summary>
    public UnityEngine.UI.Button thisBtn;

    /// <summary>
    /// 依是否持有道具設定按鈕可否按下
    /// </summary>
    private void OnEnable()
    {
        // Only the item variant checks the backpack; a normal button keeps whatever interactable
        // state it already has.
        if (isBtnItem)
        {
            if (!GlobalValues.GameValues.PlayerData.HasBackpackItemList.Contains(GlobalValues.BACKPACKITEM_PARAMETER.BTN_SKIP_ITEM))
            {
                thisBtn.interactable = false;
            }
            else
            {
                thisBtn.interactable = true;
            }
        }
    }

    /// <summary>
    /// 按下按鈕
    /// </summary>
    public override void OnBtn()
    { 
        GlobalValues.GameValues.IsBtnDaySkipNormal = true;
        GlobalValues.GameValues.isCouldRightClick = false;
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE;
        // The remaining count includes the current step: with 4 entries in ACTION_TIME_STATE_ARR
        // and ActionTimeNow at 2, LeftActionTime becomes 4 - 2 + 1 = 3.
        GlobalValues.GameValues.PlayerData.LeftActionTime = (GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length - GlobalValues.GameValues.PlayerData.ActionTimeNow) + 1;
        GlobalValues.GameValues.DaySkipLeftAction = GlobalValues.GameValues.PlayerData.LeftActionTime;

        GlobalFuncs.SystemMsgAddWords("玩家選擇了休息(會消耗" + GlobalValues.GameValues.PlayerData.LeftActionTime + "點的時間)", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        // animeTimeStateArr is indexed by the position of TimeNow in ACTION_TIME_STATE_ARR, so the
        // two arrays are used as parallel lists.
        GlobalValues.GameValues.stateController.TimeStateNow = GlobalValues.GameValues.stateController.animeTimeStateArr[Array.IndexOf(GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR, GlobalValues.GameValues.PlayerData.TimeNow)];
        GlobalValues.GameValues.stateController.HandleTimeEvent();//觸發時間事件(ex:任務)

        GlobalFuncs.ReturnMainPanel();//返回主選單
    }

    /// <summary>
    /// 按了回體力道具
    /// </summary>
    public void UseItem()
    {
        GlobalValues.GameValues.IsUseItemDayBugsAdd = true;
        // The flag is set and the item removed before OnBtn runs, so both are already in place
        // when the shared press logic executes.
        new UpdatePlayerBackpackItem().Remove(ref GlobalValues.GameValues.PlayerData, GlobalValues.BACKPACKITEM_PARAMETER.BTN_SKIP_ITEM);
        this.OnBtn();
    }
}
