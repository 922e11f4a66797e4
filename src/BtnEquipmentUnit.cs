/*
 * Handles an equipment button in one part type's list. Pressing it records the chosen ID for that
 * type, toggles the button highlight, changes the robot's surface, and previews the resulting
 * stats and skills. The type is the sibling index of the button's grandparent; it selects the
 * matching EquipmentPanel and the slot in EquipmentPanelLastChooseIDList. Stat previews add every
 * chosen part to the player's base values and show the sums next to the current totals, while the
 * pressed part's own values and skills fill the detail area. isEquipSame, together with
 * BtnChipUnit.IsSameChip, decides whether the execute button is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnEquipmentUnit : BtnCtrlParent
{
    /// <summary>
    /// Index into the controlling panel's IDList, recomputed on each press.
    /// </summary>
    private int thisBtnIndex;
    private int pageBtnIndex;
    /// <summary>
    /// Part type from the hierarchy; it indexes the list panel's children,
    /// EquipmentPanelLastChooseIDList, HasEquipmentWithTypeList and the robot body's children.
    /// </summary>
    private int thisEquipmentType;
    private int thiseqID;
    /// <summary>
    /// Data of the pressed part, used for the detail texts and the skill list.
    /// </summary>
    private EquipmentData thisEqIndexInData;
    private GameObject thisEqTypeTextObj;
    private EquipmentPanel ctrlPanel;
    private BtnCommonFunc btnCommonFunc = new BtnCommonFunc();
    // Start is called before the first frame update
    void Start()
    {
        // Example: if the grandparent is the third child, the type is 2 and the third child of
        // EquipmentListPanel controls this button.
        thisEquipmentType = CachedTransform().parent.parent.GetSiblingIndex();
        ctrlPanel = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(thisEquipmentType).gameObject.GetComponent<EquipmentPanel>();
        if(ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            // Pool position for paged panels; the page offset is added on each press.
            pageBtnIndex = Array.IndexOf(ctrlPanel.custom_create_units, CachedGameObject());
        }
    }

    //進Execute
    public override void OnBtn()
    {
        //小按鈕按下，進行ListIndexTypeToggle
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            // Pool position plus units per page times the pages before the current one, as in the
            // chip buttons.
            thisBtnIndex = pageBtnIndex + ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage() - 1);
        }
        else
        {
            thisBtnIndex = CachedTransform().GetSiblingIndex();
        }
        // IDList maps a button index to its equipment ID.
        thiseqID = ctrlPanel.IDList[thisBtnIndex];


        //更換Equip的參數 

        thisEqIndexInData = GlobalFuncs.GetPlayerEqData(thiseqID);
        if(thisEqIndexInData == null)
        {
            // An unknown ID logs an error and continues with a new EquipmentData, so the display
            // steps below still run.
            Debug.LogError("沒有ID為[" + thiseqID + "]的裝備");
            thisEqIndexInData = new EquipmentData();
        }
        thisEqTypeTextObj = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentRobotBody].transform.GetChild(thisEquipmentType).gameObject;
        //value
        GlobalValues.GameValues.EquipmentPanelLastChooseIDList[thisEquipmentType] = thiseqID;
        //按鈕default

        if(BtnEquipmentUnit.isEquipSame() == false || BtnChipUnit.IsSameChip() == false)
        {
            // This check runs after the chosen ID is stored, because isEquipSame reads
            // EquipmentPanelLastChooseIDList.
            GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = true;
        }
        else
        {
            GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = false;
        }


        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            // Paged toggling receives the unit's pool position, the current page and the number of
            // owned parts of this type; non-paged toggling works on this button alone.
            btnCommonFunc.Toggle(ctrlPanel.custom_create_units, Array.IndexOf(ctrlPanel.custom_create_units, CachedGameObject()), ctrlPanel.GetNowPage(), GlobalValues.GameValues.HasEquipmentWithTypeList[thisEquipmentType].Count);
        }
        else
        {
            btnCommonFunc.Toggle(CachedGameObject(), CachedTransform());
        }

        GlobalFuncs.EquipSurface(thiseqID);

        //年度debug
        if(GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[0].Max)
        {
            // Runs only while PlayerData.Bugs is below Max of the first EquipBugDataArr entry; it
            // receives the chosen IDs of types 1, 0, 1 and 2, in that order.
            GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1], GlobalValues.GameValues.EquipmentPanelLastChooseIDList[0], GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1], GlobalValues.GameValues.EquipmentPanelLastChooseIDList[2]);
        }
        // Preview sums start from the player's base values. Example: StrengthBase 10 with chosen
        // parts of Strength 3, 0 and 5 gives a preview of 18.
        int tempStrengthBase = GlobalValues.GameValues.PlayerData.StrengthBase;
        int tempDriveBase = GlobalValues.GameValues.PlayerData.DriveBase;
        int tempCalculationBase = GlobalValues.GameValues.PlayerData.CalculationBase;
        int tempPerformanceBase = GlobalValues.GameValues.PlayerData.PerformanceBase;
        int tempArmorBase = GlobalValues.GameValues.PlayerData.ArmorBase;
        int tempPowerBase = GlobalValues.GameValues.PlayerData.PowerBase;
        int tempDigitBase = GlobalValues.GameValues.PlayerData.DigitBase;
        int tempTechBase = GlobalValues.GameValues.PlayerData.TechBase;
        int tempActionUnhideBase = GlobalValues.GameValues.PlayerData.ActionUnhideBase;

        // Adds every chosen part, including the one just pressed; missing IDs are logged and
        // counted as a new EquipmentData.
        for (int i = 0; i < GlobalValues.GameValues.EquipmentPanelLastChooseIDList.Count; i++)
        {
            EquipmentData tempEq = GlobalFuncs.GetPlayerEqData(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i]);
            if(tempEq == null)
            {
                Debug.LogError("沒有ID為[" + GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i] + "]的裝備");
                tempEq = new EquipmentData();
            }
            tempStrengthBase += tempEq.Strength;
            tempDriveBase += tempEq.Drive;
            tempCalculationBase += tempEq.Calculation;
            tempPerformanceBase += tempEq.Performance;
            tempArmorBase += tempEq.Armor;
            tempPowerBase += tempEq.Power;
            tempDigitBase += tempEq.Digit;
            tempTechBase += tempEq.Tech;
            tempActionUnhideBase += tempEq.ActionUnhide;
        }

        //$$$出戰面板參數更新
        //tmptxt
        GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Strength], tempStrengthBase, GlobalValues.GameValues.PlayerData.Strength);
        // Each preview text receives the summed value together with the current PlayerData stat of
        // the same name.
        GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Drive], tempDriveBase, GlobalValues.GameValues.PlayerData.Drive);
        GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Calculation], tempCalculationBase, GlobalValues.GameValues.PlayerData.Calculation);
        GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Performance], tempPerformanceBase, GlobalValues.GameValues.PlayerData.Performance);
        GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Armor], tempArmorBase, GlobalValues.GameValues.PlayerData.Armor);
        GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Power], tempPowerBase, GlobalValues.GameValues.PlayerData.Power);
        GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Digit], tempDigitBase, GlobalValues.GameValues.PlayerData.Digit);
        GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Tech], tempTechBase, GlobalValues.GameValues.PlayerData.Tech); 
        //dotween
        GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Strength_Real], GlobalValues.GameValues.PlayerData.Strength, false, 0.01f, "");
        // The "Real" texts move toward the current PlayerData values, not toward the preview sums.
        GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Drive_Real], GlobalValues.GameValues.PlayerData.Drive, false, 0.01f, "");
        GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Calculation_Real], GlobalValues.GameValues.PlayerData.Calculation, false, 0.01f, "");
        GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Performance_Real], GlobalValues.GameValues.PlayerData.Performance, false, 0.01f, "");
        GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Armor_Real], GlobalValues.GameValues.PlayerData.Armor, false, 0.01f, "");
        GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Power_Real], GlobalValues.GameValues.PlayerData.Power, false, 0.01f, "");
        GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Digit_Real], GlobalValues.GameValues.PlayerData.Digit, false, 0.01f, "");
        GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Tech_Real], GlobalValues.GameValues.PlayerData.Tech, false, 0.01f, "");
        //colorSet
        string tmpHeadString = "<color=";
        string tmpMidString = GlobalValues.EQUIPMENT_PARAMETER.EQUIPMENT_COLOR_STR_NORMAL + ">";
        // Uses the debuff color when GetPlayerEquipmentDebuff reports more than zero for the
        // pressed part, otherwise the normal color.
        if (GlobalFuncs.GetPlayerEquipmentDebuff(thiseqID) > 0) { tmpMidString = GlobalValues.EQUIPMENT_PARAMETER.EQUIPMENT_COLOR_STR_DEBUFF + ">"; }
        string tmpEndString = "</color>";

        //副本面板
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Strength], tmpHeadString + tmpMidString + "(" + thisEqIndexInData.Strength + ")" + tmpEndString, false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Drive], tmpHeadString + tmpMidString + "(" + thisEqIndexInData.Drive + ")" + tmpEndString, false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Calculation], tmpHeadString + tmpMidString + "(" + thisEqIndexInData.Calculation + ")" + tmpEndString, false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Performance], tmpHeadString + tmpMidString + "(" + thisEqIndexInData.Performance + ")" + tmpEndString, false, false);
        // Armor, power, digit and tech are written without the color tags, so only the first four
        // detail texts change color.
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Armor], "(" + thisEqIndexInData.Armor + ")", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Power], "(" + thisEqIndexInData.Power + ")", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Digit], "(" + thisEqIndexInData.Digit + ")", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Tech], "(" + thisEqIndexInData.Tech + ")", false, false);

        //skill_setting
        List<int> skillList = GlobalFuncs.GetAllSkillList(thisEqIndexInData);
        // Each skill slot has its icon at child 1 and its name at child 2; slots beyond the skill
        // count are hidden and get SkillID -1.
        Transform skillGroupTra = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_EquipmentSkill].transform;
        int skillGroupUnitCount = skillGroupTra.childCount;
        for (int i = 0; i < skillGroupUnitCount; i++)
        {
            Transform skillGroupUnitTra = skillGroupTra.GetChild(i);
            GameObject skillIconObj = skillGroupUnitTra.GetChild(1).gameObject;
            GameObject skillNameObj = skillGroupUnitTra.GetChild(2).gameObject;
            SkillMouseOver skillMouseOverScript = skillGroupUnitTra.GetComponent<SkillMouseOver>();

            
            // Skills fill slots in list order; extra skills beyond the slot count are not shown.
            if (i < skillList.Count)
            {
                //sprite
                int skillID = skillList[i];
                skillMouseOverScript.SkillID = skillID;

                skillIconObj.SetActive(true);
                skillNameObj.SetActive(true);
                SkillData skillData = Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == skillID);
                // An unknown skill ID falls back to a new SkillData with icon "skill_101", so the
                // sprite lookup still has a key.
                if (skillData == null)
                {
                    Debug.LogError("技能資料沒有ID為[" + skillID + "]的資料");
                    skillData = new SkillData();
                    skillData.IconFile = "skill_101";
                }
                // The key is prefixed with "equipment_" and lower-cased; if it is missing, the
                // icon keeps whatever sprite it already had.
                string skillIconKey = ("equipment_" + skillData.IconFile).ToLower();
                if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(skillIconKey))
                {
                    Debug.LogError("技能資料ID為[" + skillID + "]的資料的icon圖[" + skillIconKey + "]不存在於addressable Image裡");
                }
                else
                {
                    skillIconObj.GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic[skillIconKey];
                }


                //text
                string skillNameTextKey = "skillinfo";
                string skillNameTextFieldKey = skillID + "_name";
                // The name comes from the "skillinfo" table, using the skill ID plus "_name".
                GlobalFuncs.SetText(skillNameObj, GlobalValues.GameObjs.TextTableResLoadDic[skillNameTextKey.ToLower()].GetFieldTextForLanguage(skillNameTextFieldKey, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), true, true);
            }
            else
            {
                skillMouseOverScript.SkillID = -1;

                skillIconObj.SetActive(false);
                skillNameObj.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Walks the chosen IDs and returns false at the first one that differs from
    /// PlayerData.EquipNowList at the same index; an empty list returns true. EquipNowList has to
    /// be at least as long as the chosen list.
    /// </summary>
    public static bool isEquipSame()
    {
        bool tempIsSame = true;
        int tmpCount = GlobalValues.GameValues.EquipmentPanelLastChooseIDList.Count;
        for (int i = 0; i < tmpCount; i++)
        {
            if (GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i] != GlobalValues.GameValues.PlayerData.EquipNowList[i])
            {
                tempIsSame = false;
                break;
            }
        }

        return tempIsSame;
    }
}
