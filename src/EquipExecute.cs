/*
 * Applies the player's equipment choices from the equipment panel. For each equipment type whose
 * chosen ID differs from the equipped one, it calls that type's Equip and records the new ID, then
 * sets the action's time cost. EquipExecute plugs this step into PlayerActionExecuteAbstract.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipDoExecute : PlayerActionDoExecuteInterface {
    int equipmentCounts;
    public EquipDoExecute() {
        // One entry per EquipmentType_ENUM name; EquipNowList and the chosen-ID list must be at
        // least this long.
        equipmentCounts = System.Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Length;
    }
    public void DoExecute(StateController stateController) {
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.EQUIPEMNT;
        GlobalFuncs.SystemMsgAddWords("目前玩家選擇執行裝備", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        GlobalValues.GameValues.EquipmentNowNewList = new List<int>();
        for (int i = 0; i < equipmentCounts; i++)
        {
            if (GlobalValues.GameValues.PlayerData.EquipNowList[i] != GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i])
            {
                GlobalValues.GameValues.EquipmentsClassList[i].Equip(GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i]);
                // Holds only the changed IDs, in type order, so its positions do not line up with
                // equipment types.
                GlobalValues.GameValues.EquipmentNowNewList.Add(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i]);
            }
        }
        GlobalValues.GameValues.PlayerData.LeftActionTime = GlobalValues.EQUIPMENT_PARAMETER.EQUIPMENT_COST_ACTION_TIME;
    }
}
public class EquipExecute : PlayerActionExecuteAbstract {
    public EquipExecute() {
        playerActionDoExecute = new EquipDoExecute();
    }
}
