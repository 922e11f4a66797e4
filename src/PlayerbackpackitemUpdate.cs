/*
 * Adds and removes backpack item IDs in the player's list, checking each ID against
 * BackpackItemDataArr. Items of the SKILLBOOK_BUFF type also change player attributes through
 * ItemSetAttr, with PLUS on add and MINUS on remove. UpdatePlayerBackpackItem wires the add,
 * remove and init behaviours into its base class.
 */
using System;
using UnityEngine;

public class AddPlayerBackpackItem : AddItemInterface
{
    /// <summary>
    /// One ItemSetAttr per instance, reused for every call.
    /// </summary>
    private ItemSetAttr itemSetAttr = new ItemSetAttr();

    #region --------BackpackItem--------
    public void Add(ref PlayerData playerData, int ID, bool isFirst = false, DataParent data = null)
    {
        // 在BackpackItemData中是否有此ID
        BackpackItemData hasThisIDInBackpackItemData = Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == ID);
        // The table lookup comes before every change, so an unknown ID leaves the list and the
        // attributes as they were.
        if (hasThisIDInBackpackItemData != null)
        {
            // 玩家是否有此BackpackItem
            int index = GlobalValues.GameValues.PlayerData.HasBackpackItemList.Find(x => x == ID);
            // No ownership check gates the insert, so the same ID can be held more than once.
            // isFirst puts the ID at the front.
            if (isFirst == true)
            {
                playerData.HasBackpackItemList.Insert(0, ID);
            }
            else
            {
                playerData.HasBackpackItemList.Add(ID);
            }

            // 有效道具要增加屬性
            if (hasThisIDInBackpackItemData.Type == (int)GlobalValues.GAME_PARAMETER.BACKPACKITEM_TYPE.SKILLBOOK_BUFF)
            {
                itemSetAttr.SetItemAttr(playerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.BACKPACKITEM,
                    ID, GlobalValues.GeneralValues.ValueSet_ENUM.PLUS);
            }

            // 有需要增加成就紀錄
            if (hasThisIDInBackpackItemData.IsAfterFinishNeed)
            {
                // Only items flagged IsAfterFinishNeed are also recorded in the achievement data.
                GlobalValues.GameValues.DataManager.AddAchivementDataList<int>(GlobalValues.GameValues.AchievementData.BackpackItemList, ID);
            }
            return;
        }
        else
        {
            Debug.LogError("沒有該ID的資料:" + ID.ToString());
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n" +
                "您的背包資料中有找不到的ID:" + ID.ToString() + "\n*****Error*****</color></i>",
                GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            // An unknown ID throws after it is reported, whereas Remove only reports it.
            throw new System.Exception();
        }
    }
    #endregion
}

public class InitPlayerHasBackpackItemUnit : InitUnitInterface
{

    /// <summary>
    /// 初始化PlayerHasBackpackItemUnit
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public DataParent InitUnit(int ID, DataParent data = null)
    {
        // Returns null for every ID.
        return null;
    }
}

public class RemovePlayerBackpackItem : RemoveItemInterface
{
    private ItemSetAttr itemSetAttr = new ItemSetAttr();

    public void Remove(ref PlayerData playerData, int removeID)
    {
        // 在BackpackItemData中是否有此ID
        BackpackItemData hasThisIDInBackpackItemData = Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == removeID);
        if (hasThisIDInBackpackItemData != null)
        {
            // 玩家是否有此BackpackItem
            int index = GlobalValues.GameValues.PlayerData.HasBackpackItemList.Find(x => x == removeID);
            // Find returns the held value or 0, so 0 means there is nothing to remove.
            if (index == 0)
            {
                GlobalFuncs.SystemMsgAddWords("玩家沒有該ID的資料可以刪除:" + removeID.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
            else
            {
                // 刪除
                GlobalValues.GameValues.PlayerData.HasBackpackItemList.Remove(index);

                // 有效道具要刪除屬性
                if (hasThisIDInBackpackItemData.Type == (int)GlobalValues.GAME_PARAMETER.BACKPACKITEM_TYPE.SKILLBOOK_BUFF)
                {
                    // Attributes are taken off only after the ID was found and removed.
                    // List.Remove deletes just the first copy, so any other copies stay held.
                    itemSetAttr.SetItemAttr(playerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.BACKPACKITEM,
                        removeID, GlobalValues.GeneralValues.ValueSet_ENUM.MINUS);
                }
                return;
            }
        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("沒有該ID的資料:" + removeID.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
    }
}

public class UpdatePlayerBackpackItem : UpdateItemAbstract
{

    /// <summary>
    /// constructor
    /// </summary>
    public UpdatePlayerBackpackItem()
    {
        this.addItem = new AddPlayerBackpackItem(); ;
        this.removeItem = new RemovePlayerBackpackItem();
        this.initBehaviour = new InitPlayerHasBackpackItemUnit();
    }
}
