/*
 * Adds and removes adventure IDs in the player's adventure list, checking each ID against
 * AdventureDataArr. Adding also unlocks the adventure menu button. UpdatePlayerAdventure plugs the
 * add, remove and init behaviours into the addItem, removeItem and initBehaviour fields of its
 * base class.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AddPlayerAdventure : AddItemInterface
{

    #region --------外出--------
    public void Add(ref PlayerData playerData, int ID, bool isFirst = false, DataParent data = null)
    {
        // 讓玩家解鎖冒險按鈕
        string keyString = System.Enum.GetName(
             typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM),
             GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnAdventureOpen);
        // Runs before the ID is validated, so even a call that ends in an exception unlocks the
        // menu button.
        if (GlobalValues.GameValues.PlayerData.SetActiveDict[keyString] == false)
        {
            GlobalValues.GameValues.PlayerData.SetActiveDict[keyString] = true;
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtn].GetComponent<Button>().interactable = true;
        }

        // 在AdventureData中是否有此ID
        AdventureData hasThisIDInAdventureData = Array.Find(GlobalValues.GameValues.AdventureDataArr, x => x.ID == ID);
        // List.Find below returns the matching value, or 0 when none matches, so 0 means the
        // player lacks the ID. An ID the player already owns is skipped silently.
        if (hasThisIDInAdventureData != null)
        {
            // 玩家是否有此Adventure
            if (GlobalValues.GameValues.PlayerData.HasAdventureList.Find(x => x == ID) == 0)
            {
                // 增加
                if (isFirst == true)
                {
                    // isFirst puts the ID at the front. The ownership check reads the global
                    // PlayerData, while the insert writes to the playerData argument.
                    playerData.HasAdventureList.Insert(0, ID);
                }
                else
                {
                    playerData.HasAdventureList.Add(ID);
                }

                return;
            }
        }
        else
        {
            Debug.LogError("沒有該ID的資料:" + ID.ToString());
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n" +
                "您的外出資料中有找不到的ID:" + ID.ToString() + "\n*****Error*****</color></i>",
                GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            // An unknown ID is fatal here, unlike in Remove, which only reports it.
            throw new System.Exception();
        }
    }
    #endregion
}

public class InitPlayerHasAdventureUnit : InitUnitInterface
{

    /// <summary>
    /// 初始化PlayerHasAdventure
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public DataParent InitUnit(int ID, DataParent data = null)
    {
        // Returns null whatever the ID, so callers get no unit object from it.
        return null;
    }

}

public class RemovePlayerAdventure : RemoveItemInterface
{

    public void Remove(ref PlayerData playerData, int removeID)
    {
        // 在AdventureData中是否有此ID
        AdventureData hasThisIDInAdventureData = Array.Find(GlobalValues.GameValues.AdventureDataArr, x => x.ID == removeID);
        if (hasThisIDInAdventureData != null)
        {
            // 玩家是否有此Adventure
            int index = GlobalValues.GameValues.PlayerData.HasAdventureList.Find(x => x == removeID);
            // Find yields removeID itself when it is present, so Remove(index) deletes the first
            // list element equal to that ID.
            if (index == 0)
            {
                GlobalFuncs.SystemMsgAddWords("玩家沒有該ID的資料可以刪除:" + removeID.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
            else
            {
                // 刪除
                GlobalValues.GameValues.PlayerData.HasAdventureList.Remove(index);

                return;
            }
        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("沒有該ID的資料:" + removeID.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
    }
}

public class UpdatePlayerAdventure : UpdateItemAbstract
{

    /// <summary>
    /// constructor
    /// </summary>
    public UpdatePlayerAdventure()
    {
        this.addItem = new AddPlayerAdventure(); ;
        this.removeItem = new RemovePlayerAdventure();
        this.initBehaviour = new InitPlayerHasAdventureUnit();
    }
}
