/*
 * Takes one copy of a concept ID out of playerData.HasConceptList and subtracts its BACKPACKITEM
 * attributes with MINUS, mirroring the PLUS in AddPlayerConcept. A missing ID posts a message.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemovePlayerConcept : RemoveItemInterface
{
    ItemSetAttr itemSetAttr = new ItemSetAttr();
    public void Remove(ref PlayerData playerData, int removeID)
    {
        bool isCanRemove = false;
        for (int i = playerData.HasConceptList.Count, j = 0; j < i; j++)
        {
            if (removeID == playerData.HasConceptList[j])
            {
                isCanRemove = true;
                playerData.HasConceptList.Remove(removeID);
                itemSetAttr.SetItemAttr(playerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.BACKPACKITEM, removeID, GlobalValues.GeneralValues.ValueSet_ENUM.MINUS);
                // Stopping after the first match removes one copy per call, even when album mode
                // has stored duplicates.
                break;
            }
        }
        if (!isCanRemove)
        {
            GlobalFuncs.SystemMsgAddWords("玩家沒有該ID的資料可以刪除:" + removeID.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
    }
}
