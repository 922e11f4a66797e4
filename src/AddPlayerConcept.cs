/*
 * Records a concept ID for the player and reacts to it. It enables the invention menu button on
 * the first concept, records an achievement when the backpack entry needs one, and adds the item's
 * attributes through ItemSetAttr. It then checks whether any invention now has all of its required
 * concepts. The duplicate check and the invention scan use playerData, while the menu flags and
 * the unlock list live in GlobalValues. RemovePlayerConcept reverses the list entry and the
 * attributes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AddPlayerConcept : AddItemInterface
{
    ItemSetAttr itemSetAttr = new ItemSetAttr();
    public void Add(ref PlayerData playerData, 
        int ID,
        bool isFirst = false,
        DataParent data = null)
    {
        string InventMenuBtnKeyStr = System.Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnInventOpen);
        // The flag stored in SetActiveDict is checked first, so the button is switched on only
        // once.
        if (GlobalValues.GameValues.PlayerData.SetActiveDict[InventMenuBtnKeyStr] == false)
        {
            GlobalValues.GameValues.PlayerData.SetActiveDict[InventMenuBtnKeyStr] = true;
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.MenuBtn].GetComponent<Button>().interactable = true;
        }

        if (data == null)
        {
            data = new DataParent();
            data.ID = ID;
        }
       
        bool isInvalid = false;
        for (int i = 0, length = playerData.HasConceptList.Count; i < length; i++)
        {
            // Duplicates are rejected only outside album mode; in album mode the same ID is added
            // again.
            if (ID == playerData.HasConceptList[i] && !GlobalValues.GameValues.IsAlbumMood)
            {
                isInvalid = true;
                Debug.LogError("你已經有該ID的概念資料囉:" + ID.ToString());
                GlobalFuncs.SystemMsgAddWords("你已經有該ID的概念資料囉:" + ID.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
        }

        var backpackItemData = Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == ID);
        if(backpackItemData == null)
        {
            string errorMsg = "要加概念資料時,該資料ID[" + ID.ToString() + "]不存在於BackpackItemData裡";
            GlobalFuncs.SystemMsgAddWords(errorMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(errorMsg);
        }
        else
        {
            // The achievement is recorded before the duplicate gate below, so it also runs for a
            // rejected duplicate.
            if(backpackItemData.IsAfterFinishNeed)
            {
                GlobalValues.GameValues.DataManager.AddAchivementDataList(GlobalValues.GameValues.AchievementData.ConceptList, ID);
            }
        }
        
        if (!isInvalid)
        {
            if (isFirst)
            {
                playerData.HasConceptList.Insert(0, ID);
            }
            else
            {
                playerData.HasConceptList.Add(ID);
            }
            
            // Applies the concept's BACKPACKITEM attributes with PLUS, and RemovePlayerConcept
            // applies MINUS for the same ID.
            itemSetAttr.SetItemAttr(playerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.BACKPACKITEM, ID, GlobalValues.GeneralValues.ValueSet_ENUM.PLUS);
            
            // The new ID is already in HasConceptList here, so it counts toward an invention's
            // needs. Example: an invention needs [3, 7], the player holds 3 and 7 is being added.
            // At j=0 the code finds 3; at j=1 it finds 7 and j equals Count-1, so the invention
            // unlocks.
            for (int i = 0; i < GlobalValues.GameValues.InventionDataArr.Length; i++)
            {
                if (GlobalValues.GameValues.InventionDataArr[i].NeedInconsumableList.Contains(ID))
                {
                    for (int j = 0; j < GlobalValues.GameValues.InventionDataArr[i].NeedInconsumableList.Count; j++)
                    {
                        // An invention whose resulting equipment the player already owns is
                        // skipped.
                        var value = playerData.HasEquipmentList.Find(x => x.ID == GlobalValues.GameValues.InventionDataArr[i].GotID);
                        if (value != null)
                        {
                            break;
                        }
                        if (!playerData.HasConceptList.Contains(GlobalValues.GameValues.InventionDataArr[i].NeedInconsumableList[j]))
                        {
                            break;
                        }
                        else
                        {
                            // Reaching the last index means every required concept was found,
                            // because any missing one breaks out earlier.
                            if (j == (GlobalValues.GameValues.InventionDataArr[i].NeedInconsumableList.Count - 1))
                            {
                                GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Invent_Tip"] = true;
                                GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Invent_Tip].SetActive(true);

                                GlobalValues.GameValues.DayInventIDUnlockList.Add(GlobalValues.GameValues.InventionDataArr[i].ID);
                            }
                        }

                    }
                }
            }
        }
    }
}
