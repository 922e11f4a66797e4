/*
 * Returns a new equipment unit with base stats copied from the EquipmentDataArr entry that matches
 * data.ID. The player-specific parts of data carry over: the custom skill lists, LV and
 * ModifiedTime. An ID not found in the catalog is logged, and a default EquipmentData supplies the
 * stats.
 */
using System;
using System.Linq;
using UnityEngine;

public class InitPlayerHasEquipmentUnit : InitUnitInterface
{
    public DataParent InitUnit(int ID, DataParent data = null)
    {
        PlayerHasEquipItemUnit tmpdata = new PlayerHasEquipItemUnit();
        EquipmentData eqData = Array.Find(GlobalValues.GameValues.EquipmentDataArr, x => x.ID == data.ID);
        if(eqData == null)
        {
            Debug.LogError("裝備資料沒有該ID[" + data.ID.ToString() + "]");
            eqData = new EquipmentData();
        }
        tmpdata.ID = eqData.ID;
        tmpdata.Quality = eqData.Quality;
        tmpdata.Strength = eqData.Strength;
        tmpdata.Drive = eqData.Drive;
        tmpdata.Calculation = eqData.Calculation;
        tmpdata.Performance = eqData.Performance;
        tmpdata.Armor = eqData.Armor;
        tmpdata.Power = eqData.Power;
        tmpdata.Digit = eqData.Digit;
        tmpdata.Tech = eqData.Tech;
        tmpdata.ActionUnhide = eqData.ActionUnhide;
        tmpdata.Date = eqData.Date;

        if(data == null)
        {
            data = new PlayerHasEquipItemUnit();
        }
        else
        {
            // The skill lists are copied into new lists, so changing the returned unit's lists
            // leaves the passed unit's lists unchanged.
            tmpdata.CustomSkillList = ((PlayerHasEquipItemUnit)data).CustomSkillList.Select(static (x) => x).ToList();
            tmpdata.CustomPassiveSkillList = ((PlayerHasEquipItemUnit)data).CustomPassiveSkillList.Select(static (x) => x).ToList();
            tmpdata.LV = ((PlayerHasEquipItemUnit)data).LV;
            tmpdata.ModifiedTime = ((PlayerHasEquipItemUnit)data).ModifiedTime;
        }
        
       
        return tmpdata;
    }
}
