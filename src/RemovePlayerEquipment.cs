/*
 * Removes one owned equipment entry by ID from playerData.HasEquipmentList and from its type
 * bucket in HasEquipmentWithTypeList, reversing AddPlayerEquipment. The ID must exist in
 * EquipmentDataArr. If it does not, or if the player does not own it, the error is logged and
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RemovePlayerEquipment : RemoveItemInterface
{
    public void Remove(ref PlayerData playerData, int removeID)
    {
        if (GlobalFuncs.IDFindData(removeID, GlobalValues.GameValues.EquipmentDataArr, true) != null)
        {
            bool isFoundData = false;
            // The count is captured once, so the break after removing is needed; continuing over
            // the shortened list would index past its end.
            for (int i = playerData.HasEquipmentList.Count, j = 0; j < i; j++)
            {
                if (removeID == playerData.HasEquipmentList[j].ID)
                {
                    isFoundData = true;
                    playerData.HasEquipmentList.Remove(playerData.HasEquipmentList[j]);
                    // CheckEquipmentType picks the same bucket AddPlayerEquipment used, which
                    // keeps the two lists in step.
                    GlobalValues.GameValues.HasEquipmentWithTypeList[(int)GlobalFuncs.CheckEquipmentType(removeID)].Remove(removeID);
                    break;
                }
            }
            if (!isFoundData)
            {
                Debug.LogError("Player do not have this euipment ID:" + removeID.ToString());
                GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\nPlayer do not have this euipment ID:" + removeID.ToString() + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
        }
        else
        {
            Debug.LogError("not have the remove Equipment ID:" + removeID.ToString());
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\nnot have the remove Equipment ID:" + removeID.ToString() + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
    }
}
