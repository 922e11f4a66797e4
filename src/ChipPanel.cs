/*
 * Fills a paged list of the player's chips from PlayerData.HasChipList, building one Hashtable of
 * display values per chip for the inherited list builder. Each rebuild first removes chips with no
 * Ammo left and clears the chip title and description. It then hands the remaining count to
 * commonInitData, and setAllData runs after that. A chip is made unclickable while it sits in a
 * used-chip slot. That is judged from saved InsertIndex values on first setup and from the slot
 * buttons afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

public class ChipPanel : CreateListParent
{

    void Start()
    {

    }
    void initData()
    {
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasChipList.Count; i++)
        {
            // Chips with Ammo at or below zero are removed through UpdatePlayerChip and then
            // adjusted by ItemSetAttr with MINUS.
            if (GlobalValues.GameValues.PlayerData.HasChipList[i].Ammo <= 0)
            {
                Debug.Log(GlobalValues.GameValues.PlayerData.HasChipList[i].ID);
                int removedChipID = GlobalValues.GameValues.PlayerData.HasChipList[i].ID;
                (new UpdatePlayerChip()).Remove(ref GlobalValues.GameValues.PlayerData, removedChipID);
                (new ItemSetAttr()).SetItemAttr(GlobalValues.GameValues.PlayerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.CHIP, removedChipID, GlobalValues.GeneralValues.ValueSet_ENUM.MINUS);
                // Steps back so the same index is checked again, so an entry that moves into slot
                // i after the removal is not skipped.
                i--;
            }
        }
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_ChipTitle], "", false, true);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_ChipDescription], "", false, true);
        
        commonInitData(GlobalValues.GameValues.PlayerData.HasChipList.Count);

    }
    protected override void commonDealDataInfor(int index) {

        List<int> indexList = new List<int> { };
        // Reads the first ChipMax children of Group_UsedChip, each of which must carry a
        // BtnUsedChipUnit.
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.ChipMax; i++)
        {
            BtnUsedChipUnit usedChipUnit = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_UsedChip].transform.GetChild(i).GetComponent<BtnUsedChipUnit>();
            indexList.Add(usedChipUnit.PlayerDataChipIndex);
            
        }


        bool isUnitActive = true;
        Hashtable unit_data_text = new Hashtable();
       

        int unitID = GlobalValues.GameValues.PlayerData.HasChipList[index].ID;
        unit_data_text.Add("textMesh_name", GlobalValues.GameObjs.TextTableResLoadDic["ChipInfo".ToLower()].GetFieldTextForLanguage(unitID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));

        // On first setup, slotted chips come from HasChipList entries with InsertIndex >= 0
        // instead of from the slot buttons.
        if (GlobalValues.GameValues.IsFirstInitUsedChipPanel)
        {
            indexList = new List<int>();
            for(int i = 0; i < GlobalValues.GameValues.PlayerData.HasChipList.Count; i++)
            {
                if (GlobalValues.GameValues.PlayerData.HasChipList[i].InsertIndex >= 0)
                {
                    indexList.Add(i);
                }
            }
        }
        if(indexList.Contains(index))
        {
            isUnitActive = false;
        }

        // E.g. Ammo 3 gives the localized "ChipLeftTime" text followed by " x3".
        unit_data_text.Add("textMesh_LeftTime", GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("ChipLeftTime", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))+" x"+GlobalValues.GameValues.PlayerData.HasChipList[index].Ammo.ToString());

        unit_data_text.Add("unitInteractable", isUnitActive);

        // The marker image flags chips that have a saved slot (InsertIndex >= 0).
        if (GlobalValues.GameValues.PlayerData.HasChipList[index].InsertIndex >= 0)
        {
            unit_data_text.Add("active_Image_NewChipSpot", true);
        }
        else
        {
            unit_data_text.Add("active_Image_NewChipSpot", false);
        }


        unit_lists_data.Add(unit_data_text);
    }

    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable active_group = new Hashtable();
        // The entry carries activeAll=false unless is_show_the_no_data_unit is set; otherwise it
        // is empty.
        if (!is_show_the_no_data_unit)
        {
            active_group.Add("activeAll", false);
        }
        unit_lists_data.Add(active_group);
    }
    protected override void OnEnable()
    {
        if(is_custom && is_page)
        {
            int pageCreateUnitNum = custom_create_units.Length;//有幾個項目
            int dataCount = GlobalValues.GameValues.PlayerData.HasChipList.Count;
            // Page count rounds up: 10 chips on 4 units gives 10/4+1 = 3, 8 chips gives 3 and then
            // drops to 2, and 0 chips gives 0.
            pages = dataCount / pageCreateUnitNum + 1;
            if(dataCount % pageCreateUnitNum == 0)
            {
                pages--;
            }

            // Opens on the page holding the last chosen chip, e.g. index 5 with 4 units is page
            // 5/4+1 = 2; an out-of-range index keeps the current page.
            if (GlobalValues.GameValues.LastChosenChipIndex < GlobalValues.GameValues.PlayerData.HasChipList.Count)
            {
                pageNowNumber = GlobalValues.GameValues.LastChosenChipIndex / custom_create_units.Length + 1;
            }
        }
        // Page values and unit data are set before base.OnEnable runs.
        updateNewData();
        base.OnEnable();
    }
    public override void WhenPageChangeDo()
    {
        // After a page change, slotted chips are judged from the slot buttons instead of saved
        // InsertIndex values.
        GlobalValues.GameValues.IsFirstInitUsedChipPanel = false;
        updateNewData();
    }
    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
