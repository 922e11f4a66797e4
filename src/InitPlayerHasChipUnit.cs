/*
 * Builds a fresh chip unit from catalog data. The ID comes from data.ID, and the ID parameter is
 * not read. InsertIndex starts at -1, and Ammo is copied from the SkillData named by the chip's
 * SkillID.
 */
using System;
using UnityEngine;

public class InitPlayerHasChipUnit : InitUnitInterface
{
    public DataParent InitUnit(int ID, DataParent data = null)
    {
        PlayerHasChipUnit tmpdata = new PlayerHasChipUnit();
        int id = data.ID;
        ChipData eqData = (ChipData)GlobalFuncs.IDFindData(id, GlobalValues.GameValues.ChipDataArr, true);
        tmpdata.ID = eqData.ID;
        tmpdata.InsertIndex = -1;

        SkillData skillData = Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == eqData.SkillID);
        // A missing skill is reported, and Ammo keeps its default value.
        if (skillData == null)
        {
            string errorMsg = "ChipoData裡ID[" + eqData.ID.ToString() + "]設定的SkillID[" + eqData.SkillID.ToString() + "]不存在於SkillData";
            GlobalFuncs.SystemMsgAddWords(errorMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(errorMsg);
        }
        else
        {
            tmpdata.Ammo = skillData.Ammo;
        }
        
        return tmpdata;
    }
}
