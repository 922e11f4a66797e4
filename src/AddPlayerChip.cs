/*
 * Adds a chip to a player's chip list once its ID is confirmed in ChipDataArr. The stored unit is
 * built fresh through UpdatePlayerChip's InitUnit, so its ammo and insert index come from catalog
 * data rather than from the data argument. An unknown ID shows an error message and throws.
 */
using System;
using UnityEngine;

public class AddPlayerChip : AddItemInterface
{
    ItemSetAttr itemSetAttr = new ItemSetAttr();
    public void Add(ref PlayerData playerData, 
        int ID,
        bool isFirst = false,
        DataParent data = null)
    {
        if (data == null)
        {
            data = new PlayerHasChipUnit();
            data.ID = ID;
        }
        if (Array.Find(GlobalValues.GameValues.ChipDataArr, x => x.ID == ID) != null)
        {
            
            PlayerHasChipUnit tmpUnit = GlobalValues.GameValues.PlayerData.HasChipList.Find(x => x.ID == ID);
         
            var updateObj = new UpdatePlayerChip();
            var tmpData = new PlayerHasChipUnit();
            tmpData.ID = ID;
            tmpData = (PlayerHasChipUnit)updateObj.InitUnit(tmpData.ID, tmpData);
     
            if (isFirst)
            {
                // isFirst puts the chip at the front of the list instead of the end.
                playerData.HasChipList.Insert(0, tmpData);
            }
            else
            {
                playerData.HasChipList.Add(tmpData);
            }
        }
        else
        {
            Debug.LogError("沒有該晶片ID的資料:" + ID.ToString());
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n沒有該晶片ID的資料:" + ID.ToString() + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            // Throwing stops the caller, and nothing has been added to any list at this point.
            throw new Exception();
        }
    }
}
