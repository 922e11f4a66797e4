/*
 * Removes one owned job by ID after checking JobDataArr. Like RemovePlayerChip, it reads and
 * changes GlobalValues.GameValues.PlayerData.HasJobList rather than playerData. An unknown or
 * unowned ID only posts a system message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RemovePlayerJob : RemoveItemInterface
{
    public void Remove(ref PlayerData playerData, int removeID)
    {
        if (Array.Find(GlobalValues.GameValues.JobDataArr, x => x.ID == removeID) != null)
        {
            var tmpData = GlobalValues.GameValues.PlayerData.HasJobList.Find(x => x.ID == removeID);
            if (tmpData != null)
            {
                // Only the first matching unit is removed.
                GlobalValues.GameValues.PlayerData.HasJobList.Remove(tmpData);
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
