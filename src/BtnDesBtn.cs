/*
 * Uses the backpack item currently shown in the description panel. It removes the item from the
 * player data and applies its attributes with PLUS. It then rebuilds the tab recorded by
 * BtnBackpackUnit in BackpackItemGroupPanelsIndex and closes the description panel. In explore
 * mode it re-checks the selectable nodes and re-initialises the fight player data. A result
 * message appears when attribute handling left text in ItemSetAttrMessage.
 */
using Doozy.Engine.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
using static GlobalValues.SETTING_PARAMETER;
using static GlobalValues.SYSTEM_PARAMETER;
using static GlobalValues.GeneralValues;

public class BtnDesBtn : BtnCtrlParent
{

	private ItemSetAttr itemSetAttr = new ItemSetAttr();

    public override void OnBtn()
    {

        // The ID is still read from ThisBapackBackItem afterward, because removal does not clear
        // that shared reference.
        new UpdatePlayerBackpackItem().Remove(ref GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.ThisBapackBackItem.ID);

        itemSetAttr.SetItemAttr(GlobalValues.GameValues.PlayerData, ItemDataType_ENUM.BACKPACKITEM, GameValues.ThisBapackBackItem.ID, ValueSet_ENUM.PLUS);

        GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel].transform.GetChild(GlobalValues.GameValues.BackpackItemGroupPanelsIndex).GetComponent<BackpackPanel>().updateNewData();

        GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].GetComponent<Doozy.Engine.UI.UIView>().Hide();


        if (GlobalValues.GameValues.IsExploreMode)
        {
            GlobalValues.GameValues.ExploreManager.CheckAllCouldChosenNode();
            GlobalValues.GameValues.FightManager.FightSceneInitPlayerData();
        }

        // The yes click does nothing itself; onYesFunction is what hides the result message.
        UnityAction onYesButtonClick = new UnityAction(() => { return; });
        UnityAction onYesFunction = new UnityAction(() => {
            GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage].SetActive(false);
            return;
        });

        // An empty ItemSetAttrMessage means there is nothing to tell the player, so no message box
        // opens.
        if (GlobalValues.GameValues.ItemSetAttrMessage != "")
        {

            GlobalFuncs.MainMessage(GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage], GlobalValues.GameValues.ItemSetAttrMessage, onYesButtonClick, onYesFunction, null);
        }


    }

}
