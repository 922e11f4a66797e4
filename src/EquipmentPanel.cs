/*
 * Drives one equipment-type tab; its sibling index picks the entry it uses in EquipNowList,
 * EquipmentPanelLastChooseIDList and HasEquipmentWithTypeList. Each rebuild shows the stats and
 * skill icons of the item chosen for this type. It also sorts the owned items of this type by the
 * saved sort field, stores their IDs in IDList, and builds one Hashtable per item for the
 * inherited list builder. On the first visit, a deferred callback shows current stats beside
 * projected totals, and the first rebuild sets paging.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Events;
using System;

public class EquipmentPanel : CreateListParent
{
    
    /// <summary>
    /// True until the first updateNewData; that first call also sets up paging.
    /// </summary>
    public bool isFistInTheLabel = true;
    /// <summary>
    /// Owned item IDs of this type in sorted order; list position index shows IDList[index].
    /// </summary>
    public List<int> IDList = new List<int>();

    private int equipmentType;
    public override void Awake()
    {
        base.Awake();
        // Sibling order must match EquipmentType_ENUM order, because this index selects the type
        // everywhere below.
        equipmentType = CachedTransform().GetSiblingIndex();
    }
    private void Start()
    {
        // Shows the currently equipped item of this type, or a blank EquipmentData when its ID is
        // not found.
        int tempID = GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType];
        var myEquipmentChose = (EquipmentData)GlobalFuncs.IDFindData(tempID, GlobalValues.GameValues.EquipmentDataArr, true);
        if (myEquipmentChose == null)
        {
            Debug.LogError("裝備資料沒有該ID[" + tempID.ToString() + "]");
            myEquipmentChose = new EquipmentData();
        }
        GlobalFuncs.ShowEquipmentData(myEquipmentChose, tempID);

        int enumMax = Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Length;
        for (int i = 0; i < enumMax; i++)
        {
            // Writes one "old->new" label per type into EquipmentRobotBody's children, so it needs
            // one child per enum name. Both sides come from EquipNowList, so ID 7 shows "7->7".
            int newID = GlobalValues.GameValues.PlayerData.EquipNowList[i];
            string newEquipmentNameStr = GlobalValues.GameValues.PlayerData.EquipNowList[i].ToString() + "->" + newID;
            GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentRobotBody].transform.GetChild(i).gameObject.GetComponent<Text>().text = newEquipmentNameStr;
        }
    }
    
    private void initData()
    {
        // The item chosen in the panel for this type, which may differ from the equipped one.
        EquipmentData showEquipmentData = GlobalFuncs.GetPlayerEqData(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[equipmentType]);

        if (GlobalValues.GameValues.isFirstInEquipPanel)
        {
            // Built only while isFirstInEquipPanel is set, and handed to
            // GlobalFuncs.RunMyCoroutine with 0.1 instead of running inline. It animates the
            // current stats into the _Real texts, then passes each projected total with its
            // current value to SetEuipmentPanelTmpNewValue.
            UnityAction aa = new UnityAction(() => {
                //初始機體數值
                GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Strength_Real], GlobalValues.GameValues.PlayerData.Strength, false, 0.01f, "");
                GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Drive_Real], GlobalValues.GameValues.PlayerData.Drive, false, 0.01f, "");
                GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Calculation_Real], GlobalValues.GameValues.PlayerData.Calculation, false, 0.01f, "");
                GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Performance_Real], GlobalValues.GameValues.PlayerData.Performance, false, 0.01f, "");
                GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Armor_Real], GlobalValues.GameValues.PlayerData.Armor, false, 0.01f, "");
                GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Power_Real], GlobalValues.GameValues.PlayerData.Power, false, 0.01f, "");
                GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Digit_Real], GlobalValues.GameValues.PlayerData.Digit, false, 0.01f, "");
                GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Tech_Real], GlobalValues.GameValues.PlayerData.Tech, false, 0.01f, "");
                //裝備後新的數值

                int newStrength = GlobalValues.GameValues.PlayerData.StrengthBase;
                int newDrive = GlobalValues.GameValues.PlayerData.DriveBase;
                int newCalculation = GlobalValues.GameValues.PlayerData.CalculationBase;
                int newPerformance = GlobalValues.GameValues.PlayerData.PerformanceBase;
                int newArmor = GlobalValues.GameValues.PlayerData.ArmorBase;
                int newPower = GlobalValues.GameValues.PlayerData.PowerBase;
                int newDigit = GlobalValues.GameValues.PlayerData.DigitBase;
                int newTech = GlobalValues.GameValues.PlayerData.TechBase;
                int newActionUnHide = GlobalValues.GameValues.PlayerData.ActionUnhideBase;

                // Projected totals are the base stats plus the chosen item of every type, e.g.
                // StrengthBase 10 with chosen items giving 3 and 5 is 18.
                for (int j = 0; j < GlobalValues.GameValues.EquipmentPanelLastChooseIDList.Count; j++)
                {
                    EquipmentData showEquipmentDataInLoop = GlobalFuncs.GetPlayerEqData(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[j]);
                    // An unknown ID is logged and a blank EquipmentData is summed in its place, so
                    // the loop continues.
                    if (showEquipmentDataInLoop == null)
                    {
                        Debug.LogError("沒有ID為["+ GlobalValues.GameValues.EquipmentPanelLastChooseIDList[j].ToString()+"]的裝備");
                        showEquipmentDataInLoop = new EquipmentData();
                    }
                    newStrength += showEquipmentDataInLoop.Strength;
                    newDrive += showEquipmentDataInLoop.Drive;
                    newCalculation += showEquipmentDataInLoop.Calculation;
                    newPerformance += showEquipmentDataInLoop.Performance;
                    newArmor += showEquipmentDataInLoop.Armor;
                    newPower += showEquipmentDataInLoop.Power;
                    newDigit += showEquipmentDataInLoop.Digit;
                    newTech += showEquipmentDataInLoop.Tech;
                    newActionUnHide += showEquipmentDataInLoop.ActionUnhide;

                }
                //顯示新的數值
                GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Strength], newStrength, GlobalValues.GameValues.PlayerData.Strength);
                GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Drive], newDrive, GlobalValues.GameValues.PlayerData.Drive);
                GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Calculation], newCalculation, GlobalValues.GameValues.PlayerData.Calculation);
                GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Performance], newPerformance, GlobalValues.GameValues.PlayerData.Performance);
                GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Armor], newArmor, GlobalValues.GameValues.PlayerData.Armor);
                GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Power], newPower, GlobalValues.GameValues.PlayerData.Power);
                GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Digit], newDigit, GlobalValues.GameValues.PlayerData.Digit);
                GlobalFuncs.SetEuipmentPanelTmpNewValue(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Tech], newTech, GlobalValues.GameValues.PlayerData.Tech);
            });
            GlobalFuncs.RunMyCoroutine(CachedGameObject(), aa, 0.1f);

        }

        //顯示裝備數值
        if (showEquipmentData == null)
        {
            showEquipmentData = new EquipmentData();
        }

        string colorStr_Begin = "<color=";
        string colorStr = GlobalValues.EQUIPMENT_PARAMETER.EQUIPMENT_COLOR_STR_NORMAL + ">";
        // Only the first four stats get a rich-text color tag, using the debuff color when
        // GetPlayerEquipmentDebuff is above zero. Strength 4 becomes "<color=" + color +
        // ">(4)</color>".
        if (GlobalFuncs.GetPlayerEquipmentDebuff(showEquipmentData.ID) > 0)
        {
            colorStr = GlobalValues.EQUIPMENT_PARAMETER.EQUIPMENT_COLOR_STR_DEBUFF + ">";
        }
        string colorStr_End = "</color>";
        
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Strength], colorStr_Begin + colorStr + "(" + showEquipmentData.Strength.ToString() + ")" + colorStr_End, false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Drive], colorStr_Begin + colorStr + "(" + showEquipmentData.Drive.ToString() + ")" + colorStr_End, false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Calculation], colorStr_Begin + colorStr + "(" + showEquipmentData.Calculation.ToString() + ")" + colorStr_End, false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Performance], colorStr_Begin + colorStr + "(" + showEquipmentData.Performance.ToString() + ")" + colorStr_End, false, false);
        // The last four stats are shown in plain parentheses.
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Armor], "(" + showEquipmentData.Armor.ToString() + ")", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Power], "(" + showEquipmentData.Power.ToString() + ")", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Digit], "(" + showEquipmentData.Digit.ToString() + ")", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Tech], "(" + showEquipmentData.Tech.ToString() + ")", false, false);

        List<int> tempEquipmentSkillList = GlobalFuncs.GetAllSkillList(showEquipmentData);

        //裝備技能圖示
        Transform parentOfSkillIconTrans = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_EquipmentSkill].transform;
        // Each icon slot needs at least three children: child 1 is the image and child 2 the name
        // text.
        int childCntSkillIcon = parentOfSkillIconTrans.childCount;
        for (int i = 0; i < childCntSkillIcon; i++)
        {
            var tempSkillIconTrans = parentOfSkillIconTrans.GetChild(i);
            var tempSkillIconTrans_iconImage = tempSkillIconTrans.GetChild(1).gameObject;
            var tempSkillIconTrans_text = tempSkillIconTrans.GetChild(2).gameObject;
            SkillMouseOver skillMouseOverComponent = tempSkillIconTrans.GetComponent<SkillMouseOver>();
            // Slots past the item's skill count are hidden and get SkillID -1.
            if (i < tempEquipmentSkillList.Count)
            {
                int skillID = tempEquipmentSkillList[i];
                skillMouseOverComponent.SkillID = skillID;
                tempSkillIconTrans_iconImage.SetActive(true);
                tempSkillIconTrans_text.SetActive(true);

                try
                {
                    // The sprite key is "equipment_" plus the skill's IconFile in lower case. A
                    // throw means either no SkillData has this ID or no sprite is loaded under the
                    // key, and the catch looks the skill up again to report which.
                    tempSkillIconTrans_iconImage.GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic["equipment_" + Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == skillID).IconFile.ToLower()];
                }
                catch (Exception)
                {
                    SkillData tempSkillData = Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == skillID);
                    if (tempSkillData == null)
                    {
                        Debug.LogError("SkillData沒有該ID["+skillID.ToString()+"]");
                    }
                    else
                    {
                        string systemMsgStr = "SkillData資料ID為["+ skillID.ToString() + "]icon圖示" + "[" + "equipment_" + tempSkillData.IconFile + "]" + "不存在addressable";
                        GlobalFuncs.SystemMsgAddWords(systemMsgStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(systemMsgStr);
                    }
                }
                GlobalFuncs.SetText(tempSkillIconTrans_text, GlobalValues.GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].GetFieldTextForLanguage(skillID.ToString() + "_name", (string)GlobalFuncs.GetSettingValue<string>( GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE )), true, true);
            }
            else
            {
                skillMouseOverComponent.SkillID = -1;
                tempSkillIconTrans_iconImage.SetActive(false);
                tempSkillIconTrans_text.SetActive(false);
            }
         
       
        }

        //外裝排序
        string sortType = GlobalValues.GameValues.PlayerData.EquipmentSortType;
        List<EquipmentData> tempHasEquipmentDataList = new List<EquipmentData>();
        for (int j = 0; j < GlobalValues.GameValues.HasEquipmentWithTypeList[equipmentType].Count; j++)
        {
            tempHasEquipmentDataList.Add(GlobalFuncs.GetPlayerEqData(GlobalValues.GameValues.HasEquipmentWithTypeList[equipmentType][j]));
        }
        // "Date" parses each item's Date with the invariant culture, newest first. Any other value
        // names an int field of EquipmentData read through GetValueByString, highest first.
        if (sortType == "Date")
        {
            tempHasEquipmentDataList = tempHasEquipmentDataList.OrderByDescending(x => Convert.ToDateTime(x.Date, System.Globalization.CultureInfo.InvariantCulture)).ToList();
        }
        else
        {
            tempHasEquipmentDataList = tempHasEquipmentDataList.OrderByDescending(x => (int)GlobalFuncs.GetValueByString(typeof( EquipmentData ), sortType, false, x)).ToList();
        }
        // Rebuilt from the sorted list, so list positions follow the sort order.
        IDList = new List<int>();
        for (int j = 0; j < GlobalValues.GameValues.HasEquipmentWithTypeList[equipmentType].Count; j++)
        {
            IDList.Add(tempHasEquipmentDataList[j].ID);
        }
        commonInitData(GlobalValues.GameValues.HasEquipmentWithTypeList[equipmentType].Count);
    }

    protected override void commonDealDataInfor(int index)
    {
        Hashtable hashtable = new Hashtable();

        int id = IDList[index];

        hashtable.Add("textMesh_name", GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(id.ToString() + "_name", (string)GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));

        bool interactable = true;
        // The item already chosen for this type cannot be picked again.
        if (id == GlobalValues.GameValues.EquipmentPanelLastChooseIDList[equipmentType])
        {
            interactable = false;
        }
        // The marker flags the item actually equipped, which can differ from the chosen one.
        if (id == GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType])
        {
            hashtable.Add("active_Image_NewChipSpot", true);
        }
        else
        {
            hashtable.Add("active_Image_NewChipSpot", false);
        }

        // The Set text is shown only for IDs in SPECIAL_BODY_LIST.
        if (GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(IDList[index]))
        {
            hashtable.Add("active_textMesh_Set", true);
        }
        else
        {
            hashtable.Add("active_textMesh_Set", false);
        }


        hashtable.Add("unitInteractable", interactable); 

        unit_lists_data.Add(hashtable);
    }

    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable hashtable = new Hashtable();
        // The entry carries activeAll=false unless is_show_the_no_data_unit is set; otherwise it
        // is empty.
        if (!is_show_the_no_data_unit)
        {
            hashtable.Add("activeAll", false);
        }
        unit_lists_data.Add(hashtable);
    }
    
    protected override void OnEnable()
    {
        // Data is rebuilt before base.OnEnable runs.
        updateNewData();
        base.OnEnable();
    }
    public override void WhenPageChangeDo()
    {
        updateNewData();
    }
    public void updateNewData()
    {
        // Both branches rebuild with initData and then setAllData; only the first call also sets
        // paging.
        UnityAction firstInPanel = new UnityAction(() => {
            initData();
            setAllData();
        });
        
        if (isFistInTheLabel)
        {
            isFistInTheLabel = false;
            firstInPanel.Invoke();
            // The object is switched off while paging is set up and then on again. Switching it on
            // runs OnEnable again, which takes the else branch because the flag is already
            // cleared.
            gameObject.SetActive(false);
            if (is_custom && is_page)
            {
                int cntNumber = custom_create_units.Length;
                int listNumberMax = IDList.Count;
                // Page count rounds up: 9 IDs on 4 units is 9/4+1 = 3 pages, while 8 IDs gives 3
                // and then drops to 2.
                pages = listNumberMax / cntNumber + 1;
                if (listNumberMax % cntNumber == 0) //如果剛好整除的話頁面索引值要-1
                {
                    pages -= 1;
                }
                // Opens on the page holding the equipped item, e.g. position 6 with 4 units is
                // page 6/4+1 = 2. A missing ID gives -1, and -1/4 truncates to 0, so it opens page
                // 1.
                int tempTimes = IDList.IndexOf(GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType]);
                pageNowNumber = tempTimes / custom_create_units.Length + 1;
            }
            gameObject.SetActive(true);
        }
        else
        {
            firstInPanel.Invoke();
        }
    }



}
