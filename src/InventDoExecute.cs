/*
 * Applies the invention staged by BtnInventionUnit once the player confirms it. It adds
 * InventionResultEquipment to the player, subtracts the money, replaces the base equipment when
 * one is needed, removes the consumables and passes the action time to the state controller. Money
 * is subtracted here without a check; BtnInventionUnit enabled the execute button only when the
 * entry's isEnoughMoney flag was "True".
 */
using System.Collections.Generic;
using UnityEngine;

public class InventDoExecute : PlayerActionDoExecuteInterface
{
    public void DoExecute(StateController stateController)
    {
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.INVENTION;

        GlobalFuncs.SystemMsgAddWords("目前玩家選擇執行開發", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        UpdatePlayerEquipment tmpClass = new UpdatePlayerEquipment();

        tmpClass.Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.InventionResultEquipment.ID, true, GlobalValues.GameValues.InventionResultEquipment);

        // The new equipment is added before anything is removed, so it is already in the player's
        // data when the base is equipped over and dropped.
        GlobalValues.GameValues.PlayerData.Money -= GlobalValues.GameValues.InventionResultNeedMoney;

        if (GlobalValues.GameValues.InventionResultBaseEquipmentID != 0)
        {
            // If the base is currently worn, the new item is equipped in the slot for its own type
            // and its surface is applied. The last-chosen entry for the base's type switches to
            // the new ID only if it still holds the base ID.
            if (GlobalValues.GameValues.PlayerData.EquipNowList.Contains(GlobalValues.GameValues.InventionResultBaseEquipmentID))
            {   
                int ttmpEquipType = (int)GlobalFuncs.CheckEquipmentType(GlobalValues.GameValues.InventionResultBaseEquipmentID);
                int ttmpNow = (int)GlobalFuncs.CheckEquipmentType(GlobalValues.GameValues.InventionResultEquipment.ID);

                if(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[ttmpEquipType] == GlobalValues.GameValues.InventionResultBaseEquipmentID)
                {
                    GlobalValues.GameValues.EquipmentPanelLastChooseIDList[ttmpEquipType] = GlobalValues.GameValues.InventionResultEquipment.ID;
                }

                GlobalValues.GameValues.EquipmentsClassList[(int) GlobalFuncs.CheckEquipmentType(GlobalValues.GameValues.InventionResultEquipment.ID)].Equip(GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.InventionResultEquipment.ID);

                GlobalFuncs.EquipSurface(GlobalValues.GameValues.InventionResultEquipment.ID);

                // This is the same bug check as the panel preview, keyed on the new item's type.
                if (GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[0].Max)
                {
                    if (ttmpNow == (int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.HEAD)
                    {
                        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1], GlobalValues.GameValues.InventionResultEquipment.ID, 0, 0);
                    }
                    else if (ttmpNow == (int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY)
                    {
                        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1], 0, GlobalValues.GameValues.InventionResultEquipment.ID, 0);
                    }
                    else if (ttmpNow == (int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.LIMBS)
                    {
                        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1], 0, 0, GlobalValues.GameValues.InventionResultEquipment.ID);
                    }
                }
            }

            // The base is removed whether or not it was worn, and only after any re-equip above.
            tmpClass.Remove(ref GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.InventionResultBaseEquipmentID);
        }


        // A 0 anywhere in the consumable list skips every removal. Otherwise Remove is called once
        // per entry, including repeated IDs.
        if (!GlobalValues.GameValues.InventionResultNeedConsumableList.Contains(0))
        {
            for (int i = 0; i < GlobalValues.GameValues.InventionResultNeedConsumableList.Count; i++)
            {
                new UpdatePlayerBackpackItem().Remove(ref GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.InventionResultNeedConsumableList[i]);
            }
        }

        // The action time is spent last, after all changes to the player data.
        GlobalValues.GameValues.stateController.DealLeftTime(GlobalValues.GameValues.InventionResultNeedActionTime);
    }
}
