/*
 * Fills the invention panel for one clicked invention entry and stages that invention for later
 * execution. OnBtn reads the entry's indices and flags from a MyDataInTheScene child and looks up
 * the invention and its equipment record. It copies the cost, base item, needed items and action
 * time into the InventionResult fields of GlobalValues, which InventDoExecute reads when the
 * player confirms. It then previews the equipment on the robot, fills the stat texts, skill slots
 * and concept slots, sets the execute button from the entry's flags and schedules an action-time
 * preview. Start must run before OnBtn, because it sets the equipment type that the lookup uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnInventionUnit : BtnCtrlParent {

    /// <summary>
    /// Row and column into NowDisplayInventionList. They are re-read from MyDataInTheScene on every
    /// click.
    /// </summary>
    private int parentIndex;
    private int childIndex;
    /// <summary>
    /// Equipment type index, compared below with HEAD, BODY and LIMBS. It is also used as the first
    /// index into NowDisplayInventionList and into EquipmentPanelLastChooseIDList.
    /// </summary>
    private int thisEquipmentType;
    /// <summary>
    /// Flags for this entry, stored as strings. They are read at the end of OnBtn to decide the
    /// execute button's state.
    /// </summary>
    private Hashtable myDataHT;
    private MyDataInTheScene myData;

    private void Start()
    {
        // The sibling index of the sixth ancestor, so the value depends on how deep this button
        // sits in the hierarchy. Moving it to another depth changes which ancestor is read.
        thisEquipmentType = this.CachedTransform().parent.parent.parent.parent.parent.parent.GetSiblingIndex();
    }

    public override void OnBtn()
    {
        // This is looked up on each click rather than in Start, so values changed on the child
        // after Start are still picked up.
        myData = this.CachedGameObject().GetComponentInChildren<MyDataInTheScene>();

        myDataHT = myData.DataHT;
        parentIndex = myData.ParentI;
        childIndex = myData.ChildI;

        //============================================

        InventionData tmpInvention = GlobalValues.GameValues.NowDisplayInventionList[thisEquipmentType][parentIndex][childIndex];

        PlayerHasEquipItemUnit tmpHasUnit = new PlayerHasEquipItemUnit();
        UpdatePlayerEquipment tmpEquitment = new UpdatePlayerEquipment();

        // A linear search by ID that returns null when no equipment record matches GotID.
        EquipmentData tmpEqData = Array.Find(GlobalValues.GameValues.EquipmentDataArr, x => x.ID == tmpInvention.GotID);

        // On a missing record the error is logged and a default EquipmentData is used instead. The
        // panel still fills, but with that object's default ID and stats.
        if (tmpEqData == null)
        {
            Debug.LogError("裝備資料沒有該ID[" + tmpInvention.GotID + "]");
            tmpEqData = new EquipmentData();
        }

        tmpHasUnit.ID = tmpEqData.ID;

        // InitUnit is given the equipment ID and a fresh unit. Its return value, cast back,
        // replaces tmpHasUnit.
        tmpHasUnit = (PlayerHasEquipItemUnit) tmpEquitment.InitUnit(tmpEqData.ID, tmpHasUnit);

        // These InventionResult values are handed to InventDoExecute. It adds the equipment,
        // charges the money, removes the base and consumables, and spends the action time.
        GlobalValues.GameValues.InventionResultEquipment = tmpHasUnit;

        GlobalValues.GameValues.InventionResultNeedMoney = tmpInvention.NeedMoney;

        GlobalValues.GameValues.InventionResultID = tmpInvention.ID;

        GlobalValues.GameValues.InventionResultBaseEquipmentID = tmpInvention.BaseEquipment;

        GlobalValues.GameValues.InventionResultNeedInconsumableList = tmpInvention.NeedInconsumableList;

        GlobalValues.GameValues.InventionResultNeedConsumableList = tmpInvention.NeedConsumableList;

        GlobalValues.GameValues.InventionResultNeedActionTime = tmpInvention.NeedActionTime;

        //============================================

        GlobalFuncs.showAllVarValue(tmpEqData, GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo], false, "");

        // The money line and the concept heading are added with +=. They therefore follow whatever
        // text is on that object after the showAllVarValue call.
        Text totalInfo = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>();

        totalInfo.text += "\n這個需要金錢:\n" + GlobalValues.GameValues.InventionResultNeedMoney + "\n";

        GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text += "\n這個需要概念ID:\n";

        //============================================

        //為了顯示兩旁設備 - 裝一組全知識的資訊

        GlobalValues.GameValues.EquipmentPanelLastChooseIDList[0] = 10001;
        GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1] = 11001;
        GlobalValues.GameValues.EquipmentPanelLastChooseIDList[2] = 12001;

        // The three fixed IDs are equipped first. The slot for this equipment type is then
        // overwritten, and the chosen item's EquipSurface call comes last.
        GlobalFuncs.EquipSurface(10001);
        GlobalFuncs.EquipSurface(11001);
        GlobalFuncs.EquipSurface(12001);

        //為了顯示中間設備

        GlobalValues.GameValues.EquipmentPanelLastChooseIDList[thisEquipmentType] = tmpEqData.ID;

        GlobalFuncs.EquipSurface(tmpEqData.ID);

        // The bug check runs only while the player's Bugs value is below the Max of the first
        // EquipBugDataArr entry. In every call, slot 1 of the last-chosen list goes first, and the
        // new ID takes the position for its type (second for head, third for body, fourth for
        // limbs) with zeros elsewhere. If the type matches none of the three, no call is made.
        if(GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[0].Max)
        {
            if (thisEquipmentType == (int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.HEAD)
            {
                GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1], tmpEqData.ID, 0, 0);
            }
            else if (thisEquipmentType == (int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY)
            {
                GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1], 0, tmpEqData.ID, 0);
            }
            else if (thisEquipmentType == (int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.LIMBS)
            {
                GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1], 0, 0, tmpEqData.ID);
            }
        }
        

        // The effect is applied twice: first with no part name, then with the part name for this
        // type. partName stays empty when the type is none of the three.
        GlobalFuncs.RobotMaterial("Synenix_FX_Invention_1", "");

        string partName = "";

        if (thisEquipmentType == (int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.HEAD) partName = "Head";
        else if (thisEquipmentType == (int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY) partName = "Body";
        else if (thisEquipmentType == (int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.LIMBS) partName = "Limbs";

        GlobalFuncs.RobotMaterial("Synenix_FX_Invention_2", partName);

        //============================================

        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_NeedMoney], GlobalValues.GameValues.InventionResultNeedMoney.ToString(), false, false);

        // The name comes from the lowercased "equipmentinfo" table under "<ID>_name" in the
        // current language. For example, ID 205 gives the key "205_name".
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_EquipmentName],
            GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(tmpEqData.ID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);

        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Strength], tmpEqData.Strength.ToString(), false, false);
        
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Drive], tmpEqData.Drive.ToString(), false, false);

        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Calculation], tmpEqData.Calculation.ToString(), false, false);

        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Performance], tmpEqData.Performance.ToString(), false, false);

        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Armor], tmpEqData.Armor.ToString(), false, false);

        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Power], tmpEqData.Power.ToString(), false, false);

        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Digit], tmpEqData.Digit.ToString(), false, false);

        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Tech], tmpEqData.Tech.ToString(), false, false);

        //============================================

        List<int> tmpAllSkillList = GlobalFuncs.GetAllSkillList(tmpEqData);

        //展示該裝備的技能

        Transform EquipmentSkillFatherTF = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Group_EquipmentSkill].transform;

        // The slot count is fixed by the panel's children, so skills beyond it are not shown.
        // Slots beyond the skill count are hidden and get SkillID -1. For example, with 4 slots
        // and 2 skills, slots 0 and 1 are filled and slots 2 and 3 are hidden.
        int EquipmentSkillTotalNum = EquipmentSkillFatherTF.childCount;

        for (int i = 0; i < EquipmentSkillTotalNum; i++)
        {
            Transform skillTransform = EquipmentSkillFatherTF.GetChild(i);

            // Each slot must hold its icon at child 1 and its name at child 2.
            GameObject iconImage = skillTransform.GetChild(1).gameObject;
            GameObject iconName = skillTransform.GetChild(2).gameObject;

            SkillMouseOver tmpSkillMouseOver = skillTransform.GetComponent<SkillMouseOver>();

            if (i < tmpAllSkillList.Count)
            {
                int skillID = tmpAllSkillList[i];

                // SkillID and visibility are set before the data lookup. If the record is missing,
                // the mouse-over keeps this ID while the icon and name keep their previous sprite
                // and text.
                tmpSkillMouseOver.SkillID = skillID;

                iconImage.SetActive(true);
                iconName.SetActive(true);

                SkillData skillData = Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == skillID);

                if (skillData == null)
                {
                    string ttmpExMessage = "SkillData沒有Skill ID[" + skillID + "]";

                    Debug.LogError(ttmpExMessage);

                    GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n" + ttmpExMessage + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                }
                else
                {
                    // The sprite key is "equipment_" plus the lowercased IconFile. If the key is
                    // missing, the error is reported and the old sprite and name stay.
                    string spriteName = "equipment_" + skillData.IconFile.ToLower();

                    if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(spriteName))
                    {
                        string ttmpExMessage = "Image Addressable沒有該圖檔名[" + spriteName + "]";

                        Debug.LogError(ttmpExMessage);

                        GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n" + ttmpExMessage + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                    }
                    else
                    {
                        iconImage.GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic[spriteName];

                        GlobalFuncs.SetText(iconName, GlobalValues.GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].GetFieldTextForLanguage(skillID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), true, true);
                    }
                }
            }
            else
            {
                tmpSkillMouseOver.SkillID = -1;

                iconImage.SetActive(false);
                iconName.SetActive(false);
            }
        }

        //============================================

        //顯示該裝備研發所需概念

        Transform ConceptSkillFatherTF = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Group_InventionConcept].transform;

        //[限制需求數量-因為欄位已經定死]
        int ConceptSkillTotalNum = ConceptSkillFatherTF.childCount;

        // The list is rebuilt on every click. InventionConceptMouseOverEvent shows entry i as the
        // tooltip of the concept slot at sibling index i.
        GlobalValues.GameValues.InventionConceptDesList = new List<string>();

        int addBase = 0;

        // When the invention needs a base equipment (a nonzero ID), slot 0 shows it and addBase
        // moves the concepts one slot to the right.
        if(GlobalValues.GameValues.InventionResultBaseEquipmentID != 0)
        {
            addBase = 1;

            Transform ConceptSkillTestTF = ConceptSkillFatherTF.GetChild(0);

            GameObject iconImage = ConceptSkillTestTF.GetChild(1).gameObject;
            GameObject iconName = ConceptSkillTestTF.GetChild(2).gameObject;

            // This is null when the player does not own the base. Ownership selects sprite suffix
            // 1 instead of 0.
            PlayerHasEquipItemUnit itemData = GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x => x.ID == GlobalValues.GameValues.InventionResultBaseEquipmentID);

            iconImage.SetActive(true);
            iconName.SetActive(true);

            int exSPRSuffix = 0;

            string baseEquipmentName = GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.InventionResultBaseEquipmentID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));

            string totalTip = GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.InventionResultBaseEquipmentID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));

            if (itemData != null)
            {
                exSPRSuffix = 1;
            }

            // The key is built from the base's equipment-type number and the ownership suffix. For
            // example, type 2 when owned gives "icon_material_2_1".
            Sprite tmp = GlobalValues.GameObjs.SprResLoadDic["icon_material_" + ((int) GlobalFuncs.CheckEquipmentType(GlobalValues.GameValues.InventionResultBaseEquipmentID)).ToString() + "_" + exSPRSuffix.ToString()];

            iconImage.GetComponent<Image>().sprite = tmp;

            GlobalFuncs.SetText(iconName, baseEquipmentName, false, true);

            // The base slot's tooltip is its name, wrapped in the default content color.
            GlobalValues.GameValues.InventionConceptDesList.Add(GlobalValues.TIP_PARAMETER.DEFAULT_CONTENT_COLOR + totalTip + "</color>");
        }

        // The loop starts after the base slot when there is one, so slot i shows concept i -
        // addBase.
        for (int i = addBase; i < ConceptSkillTotalNum;i++)
        {
            Transform ConceptSkillTestTF = ConceptSkillFatherTF.GetChild(i);

            GameObject iconImage = ConceptSkillTestTF.GetChild(1).gameObject;
            GameObject iconName = ConceptSkillTestTF.GetChild(2).gameObject;

            // For example, with a base, 3 concepts and 6 slots, slots 1–3 show concepts 0–2 and
            // slots 4–5 are hidden. Concepts beyond the slot count are never shown.
            if (i < (tmpInvention.NeedInconsumableList.Count + addBase) )
            {
                int conceptID = tmpInvention.NeedInconsumableList[i - addBase];

                iconImage.SetActive(true);
                iconName.SetActive(true);

                int exSPRSuffix = 0;

                // A concept listed in HasConceptList counts as owned. It gets suffix 1 and its
                // real name, while an unowned one gets suffix 0 and "????".
                if (GlobalValues.GameValues.PlayerData.HasConceptList.Contains(conceptID))
                {
                    exSPRSuffix = 1;
                }

                BackpackItemData itemData = Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == conceptID);

                if (itemData == null)
                {
                    string ttmpExMessage = "BackpackItemData裡沒有該ID[" + conceptID + "]";

                    GlobalFuncs.SystemMsgAddWords(ttmpExMessage, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);

                    Debug.LogError(ttmpExMessage);
                }
                else
                {
                    // The key is the lowercase prefix, then Icon as written, then the suffix. For
                    // example, an unowned Icon 7 gives "backpackitem_7_0".
                    string imageName = "BackpackItem_".ToLower() + itemData.Icon.ToString() + "_" + exSPRSuffix;

                    if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(imageName))
                    {
                        string ttmpExMessage = "BackpackItemData裡ID[" + conceptID + "]的Icon[" + itemData.Icon + "]不存在Addressable,正確檔名為[" + imageName + "]";

                        GlobalFuncs.SystemMsgAddWords(ttmpExMessage, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);

                        Debug.LogError(ttmpExMessage);
                    }
                    else
                    {
                        iconImage.GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic[imageName];

                        string tmpStr = "";

                        if (exSPRSuffix == 1)
                        {
                            tmpStr = GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()].GetFieldTextForLanguage(conceptID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
                        }
                        else
                        {
                            tmpStr = "????";
                        }

                        GlobalFuncs.SetText(iconName, tmpStr, false, true);

                        // The tooltip always uses the concept's "_description" entry, even when
                        // the label hides an unowned concept's name.
                        GlobalValues.GameValues.InventionConceptDesList.Add(GlobalValues.TIP_PARAMETER.DEFAULT_CONTENT_COLOR + GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()].GetFieldTextForLanguage(conceptID.ToString() + "_description", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + "</color>");
                    }
                }
            }
            else
            {
                iconImage.SetActive(false);
                iconName.SetActive(false);
            }
        }

        //============================================

        //決定唯一鍵是否有互動性

        if ((string)myDataHT["isGotBase"] == "True" && (string)myDataHT["isEnoughInconsumable"] == "True" && (string)myDataHT["isEnoughConsumable"] == "True")
        {
            // The flags are compared with the string "True", so a missing key or any other value
            // counts as false. Money is checked only after the base, inconsumable and consumable
            // flags all pass, and a shortfall disables the button with the no-money label.
            if ((string)myDataHT["isEnoughMoney"] != "True")
            {
                GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text += "\n<color='#ff0000'>這個你錢不夠</color>\n";
                GlobalFuncs.SystemMsgAddWords("\n<color='#ff0000'>這個你錢不夠</color>\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = false;

                GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("InventBtnNoMoney", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            }
            else
            {
                // Equipment the player already owns also leaves the button disabled, with the
                // already-owned label.
                if(GlobalValues.GameValues.PlayerData.HasEquipmentList.Find( x => x.ID == tmpEqData.ID) != null)
                {
                    GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text += "\n<color='#ff0000'>這個裝備你已經有了</color>\n";

                    GlobalFuncs.SystemMsgAddWords("\n<color='#ff0000'>這個裝備你已經有了</color>\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

                    GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = false;

                    GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("InventBtnHad", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
                }
                else
                {
                    // This is the only path that enables the button: all four flags are "True" and
                    // the equipment is not yet owned.
                    GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = true;

                    GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("InventBtnExecute", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
                }
                
            }
            
        }
        else
        {
            // The three flag values are echoed to the system message. The button is then disabled
            // with the no-concept label, whichever flag failed.
            GlobalFuncs.SystemMsgAddWords("\n<color='#00ff00'>資源不足</color>\n" +
                      "isGotBase:" + (string)myDataHT["isGotBase"] + "\n" +
                      "isEnoughInconsumable:" + (string)myDataHT["isEnoughInconsumable"] + "\n" +
                      "isEnoughConsumable" + (string)myDataHT["isEnoughConsumable"], GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

            GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("InventBtnNoConcept", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);

            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = false;
        }

        //============================================

        GlobalFuncs.RevertActionTimeImage(false);

        //開始時間預覽

        int showLfetTime = GlobalValues.GameValues.InventionResultNeedActionTime;
        // Overnight is true when the time after the action would exceed the state count plus one.
        // For example, with 6 states, ActionTimeNow 5 and a need of 3, 8 > 7 gives true.
        bool isOverNight = false;

        if (showLfetTime + GlobalValues.GameValues.PlayerData.ActionTimeNow > GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1)
        {
            isOverNight = true;
        }

        UnityEngine.Events.UnityAction delayAction = (() =>
        {
            GlobalFuncs.ActionTimePreview(showLfetTime, isOverNight);
        });

        // RevertActionTimeImage(false) runs first. The preview follows 0.1 s later through a
        // coroutine on this object and uses the captured local values.
        GlobalFuncs.RunMyCoroutine(this.CachedGameObject(), delayAction, 0.1f);
    }
}
