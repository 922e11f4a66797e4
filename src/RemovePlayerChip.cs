/*
 * Removes the first owned chip with the given ID, after checking that the ID exists in
 * ChipDataArr. The lookup and the removal use GlobalValues.GameValues.PlayerData, not the
 * playerData parameter. An unknown or unowned ID only posts a message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RemovePlayerChip : RemoveItemInterface
{
    ItemSetAttr itemSetAttr = new ItemSetAttr();
    public void Remove(ref PlayerData playerData, int removeID)
    {
        if (Array.Find(GlobalValues.GameValues.ChipDataArr, x => x.ID == removeID) != null)
        {
            var tmpUnit = GlobalValues.GameValues.PlayerData.HasChipList.Find(x => x.ID == removeID);
            if (tmpUnit != null)
            {
                // List.Remove takes out one matching unit, even if duplicates exist.
                GlobalValues.GameValues.PlayerData.HasChipList.Remove(tmpUnit);
            }
            else
            {
                GlobalFuncs.SystemMsgAddWords("玩家沒有該ID的資料可以刪除:" + removeID.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("沒有該ID的資料:" + removeID.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
    }
}
