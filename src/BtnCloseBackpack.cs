/*
 * Closes the backpack by hiding its description panel. If the player is exploring and the current
 * action is ADVENTURE, it also reactivates the adventure panel.
 */
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Events;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
using static GlobalValues.SETTING_PARAMETER;
using static GlobalValues.SYSTEM_PARAMETER;
using static GlobalValues.GeneralValues;

public class BtnCloseBackpack : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].GetComponent<Doozy.Engine.UI.UIView>().Hide();

        if (GlobalValues.GameValues.IsExploreMode && GlobalValues.GameValues.PlayerActionNow == GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE)
        {
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].SetActive(true);
        }

    }

}
