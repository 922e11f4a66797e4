/*
 * Gives the player a piece of equipment, at most one per ID. After the ID is confirmed in
 * EquipmentDataArr, it builds a unit through UpdatePlayerEquipment's InitUnit and stamps it with
 * the current time. The ID then goes into playerData.HasEquipmentList and into the
 * HasEquipmentWithTypeList bucket chosen by CheckEquipmentType, and an achievement is recorded.
 * RemovePlayerEquipment undoes both list entries.
 */
using System;
using System.Linq;
using UnityEngine;

public class AddPlayerEquipment : AddItemInterface
{
    public void Add(ref PlayerData playerData, 
        int ID,
        bool isFirst = false,
        DataParent data = null)
    {
        string EquipMenuBtnKeyStr = System.Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnEquipOpen);
        _ = GlobalValues.GameValues.PlayerData.SetActiveDict[EquipMenuBtnKeyStr];

        if (data == null)
        {
            data = new PlayerHasEquipItemUnit();
            data.ID = ID;
        }
        PlayerHasEquipItemUnit newEquipMentUnit = (PlayerHasEquipItemUnit)data;
        
        EquipmentData eqData = (EquipmentData)GlobalFuncs.IDFindData(ID, GlobalValues.GameValues.EquipmentDataArr, true);
        if (eqData != null)
        {
            
            bool isInvalid = false;
            // An ID the player already owns is ignored without any message.
            for (int i = playerData.HasEquipmentList.Count, j = 0; j < i; j++)
            {
                if (newEquipMentUnit.ID == playerData.HasEquipmentList[j].ID)
                {
                    isInvalid = true;
                    break;
                }
            }
            
            if (!isInvalid)
            {
                var updateObj = new UpdatePlayerEquipment();
                var tmpData = new PlayerHasEquipItemUnit();
                tmpData.ID = eqData.ID;
                tmpData = (PlayerHasEquipItemUnit)updateObj.InitUnit(tmpData.ID, tmpData);

                // The en-US culture gives the date string one layout on any machine culture. This
                // value replaces the Date copied by InitUnit.
                System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");
                tmpData.Date = System.DateTime.Now.ToString(cultureInfo);

                if (isFirst)
                {
                    playerData.HasEquipmentList.Insert(0, tmpData);
                    // isFirst applies to both lists: the entry goes at the front of each, or at
                    // the end of each.
                    GlobalValues.GameValues.HasEquipmentWithTypeList[(int)GlobalFuncs.CheckEquipmentType(newEquipMentUnit.ID)].Insert(0, newEquipMentUnit.ID);
                }
                else
                {
                    playerData.HasEquipmentList.Add(tmpData);
                    GlobalValues.GameValues.HasEquipmentWithTypeList[(int)GlobalFuncs.CheckEquipmentType(newEquipMentUnit.ID)].Add(newEquipMentUnit.ID);
                }
                GlobalValues.GameValues.DataManager.AddAchivementDataList(GlobalValues.GameValues.AchievementData.EquipmentList, ID);
            }
        }
        else
        {
            // An unknown ID is only logged; unlike chips and jobs, nothing is thrown.
            GlobalFuncs.ErrorLog("要加入ID為[" + ID.ToString() + "]的裝備但EquipmentData沒有該ID");
        }
    }
}
