/*
 * Gives the player a job after checking JobDataArr, and enables the job menu button the first time
 * any job is added. The ownership check reads the global PlayerData.HasJobList, while the new unit
 * goes into playerData. An unknown ID shows an error and throws.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AddPlayerJob : AddItemInterface
{
    public void Add(ref PlayerData playerData, 
        int ID,
        bool isFirst = false,
        DataParent data = null)
    {
        string JobMenuBtnKeyStr = System.Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen);
        // The flag is checked first, so the button is switched on only once.
        if (GlobalValues.GameValues.PlayerData.SetActiveDict[JobMenuBtnKeyStr] == false)
        {
            GlobalValues.GameValues.PlayerData.SetActiveDict[JobMenuBtnKeyStr] = true;
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.MenuBtn].GetComponent<Button>().interactable = true;
        }

        if (data == null)
        {
            data = new PlayerHasJobUnit();
            data.ID = ID;
        }

        if (Array.Find(GlobalValues.GameValues.JobDataArr, x => x.ID == ID) != null)
        {
            // When IsAlbumMood is true, no job is added and the already-owned message appears,
            // whether or not the player has the job.
            if (GlobalValues.GameValues.PlayerData.HasJobList.Find(x => x.ID == ID) == null && !GlobalValues.GameValues.IsAlbumMood)
            {
                // The new unit carries only the ID; the data argument is not stored.
                PlayerHasJobUnit tmpData = new PlayerHasJobUnit();
                tmpData.ID = ID;

                if (isFirst)
                {
                    playerData.HasJobList.Insert(0, tmpData);
                }
                else
                {
                    playerData.HasJobList.Add(tmpData);
                }
                
            }
            else
            {
                GlobalFuncs.SystemMsgAddWords("你已經有該ID的工作資料囉:" + ID.ToString(), GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
        }
        else
        {
            Debug.LogError("沒有該工作ID的資料:" + ID.ToString());
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n沒有該工作ID的資料:" + ID.ToString() + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            // Throwing aborts the caller after the error has been shown.
            throw new System.Exception();
        }
    }
}
