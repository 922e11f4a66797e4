/*
 * Applies or reverses the effect of one item on a PlayerData, for equipment, backpack items and
 * chips. SetItemAttr picks the data table for the item kind and hands commonRunData a closure for
 * the matching handler. commonRunData finds the item's index by ID and stores it in findItemI, and
 * only then runs the closure, which reads its entry through that index. PLUS adds an item's stats
 * and skill IDs, and MINUS subtracts or removes them. Backpack items are applied by reflection,
 * pairing each BackpackItemData property named Set_X with PlayerData's X or XBase.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
using static GlobalFuncs;
using System.Text.RegularExpressions;


public class ItemSetAttr
{
    /// <summary>
    /// Localized result text built only by setBackPackData: cleared at its start, given one line
    /// per stat change or buff, then copied into GameValues.ShopBoughtMessage and
    /// ItemSetAttrMessage when not empty.
    /// </summary>
    public string SetStr = "";

    /// <summary>
    /// Index of the entry commonRunData matched in the table it scanned; the handlers read their
    /// data at this index, so they give correct results only when run from commonRunData.
    /// </summary>
    int findItemI;

    /// <summary>
    /// Each case wraps its handler in a lambda capturing PlayerData, the PLUS/MINUS choice and
    /// itemID, so commonRunData can run it after the lookup without knowing its parameters. An item
    /// kind with no case here changes nothing.
    /// </summary>
    public void SetItemAttr(PlayerData PlayerData, ItemDataType_ENUM dataType_ENUM, int itemID, GeneralValues.ValueSet_ENUM valueSet_ENUM)
    {

        
        switch (dataType_ENUM)
        {
            case ItemDataType_ENUM.EQUIPMENT_DATAS:
                {
                    commonRunData(
                        () => { setDataIsEqipmentInLoop(PlayerData, valueSet_ENUM, itemID); }
                        , GameValues.EquipmentDataArr, itemID);

                }
                break;
            case ItemDataType_ENUM.BACKPACKITEM:
                {
                    commonRunData(
                        () => { setBackPackData(PlayerData, valueSet_ENUM, itemID); }
                        , GameValues.BackpackItemDataArr, itemID);

                }
                break;
            case ItemDataType_ENUM.CHIP:
                {
                    commonRunData(
                        () => { setChipData(PlayerData, valueSet_ENUM, itemID); }
                        , GameValues.ChipDataArr, itemID);
                }
                break;
        }

    }

    /// <summary>
    /// Recomputes the owned copy's stats from the base EquipmentData, scaled down by that copy's
    /// Debuff, and stores them on the PlayerHasEquipItemUnit. It then adds or subtracts those
    /// stored values and the item's skill IDs on PlayerData. The owned copy is the first entry in
    /// GameValues.PlayerData.HasEquipmentList with this ID, while the totals change on the
    /// PlayerData argument.
    /// </summary>
    void setDataIsEqipmentInLoop(PlayerData PlayerData, GeneralValues.ValueSet_ENUM valueSet_ENUM, int itemID)
    {
        EquipmentData tmpData = GameValues.EquipmentDataArr[findItemI];


        //在這裡的裝備數值還要依裝備上的異常值做計算
        PlayerHasEquipItemUnit playerHasEquipItemUnitInfo = GameValues.PlayerData.HasEquipmentList.Find(unit => unit.ID == itemID);
        // The debuff cuts the four main stats by a fraction: for example, if DEBUFF_RATE times
        // Debuff came to 0.25, each of them is multiplied by 0.75.
        float rate = EQUIPMENT_PARAMETER.DEBUFF_RATE * playerHasEquipItemUnitInfo.Debuff;

        // Math.Round rounds halves to the even integer: with a multiplier of 0.75, Strength 10
        // gives 7.5, stored as 8, while Strength 6 gives 4.5, stored as 4.
        playerHasEquipItemUnitInfo.Strength = (Int32)Math.Round(tmpData.Strength * (1f - rate));
        playerHasEquipItemUnitInfo.Drive = (Int32)Math.Round(tmpData.Drive * (1f - rate));
        playerHasEquipItemUnitInfo.Calculation = (Int32)Math.Round(tmpData.Calculation * (1f - rate));
        playerHasEquipItemUnitInfo.Performance = (Int32)Math.Round(tmpData.Performance * (1f - rate));
        
        // These five values are copied from the base data unchanged; the debuff does not reduce
        // them.
        playerHasEquipItemUnitInfo.Armor = tmpData.Armor;
        playerHasEquipItemUnitInfo.Power = tmpData.Power;
        playerHasEquipItemUnitInfo.Digit = tmpData.Digit;
        playerHasEquipItemUnitInfo.Tech = tmpData.Tech;
        playerHasEquipItemUnitInfo.ActionUnhide = tmpData.ActionUnhide;

        // The totals, skill lists and log only change when this check passes; EquipSurface and the
        // bug check after the block run either way.
        if (PlayerData != null && playerHasEquipItemUnitInfo!=null)
        {
            if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.PLUS)
            {
                PlayerData.Strength += playerHasEquipItemUnitInfo.Strength;
                PlayerData.Drive += playerHasEquipItemUnitInfo.Drive;
                PlayerData.Calculation += playerHasEquipItemUnitInfo.Calculation;
                PlayerData.Performance += playerHasEquipItemUnitInfo.Performance;
                PlayerData.Armor += playerHasEquipItemUnitInfo.Armor;
                PlayerData.Power += playerHasEquipItemUnitInfo.Power;
                PlayerData.Digit += playerHasEquipItemUnitInfo.Digit;
                PlayerData.Tech += playerHasEquipItemUnitInfo.Tech;
                PlayerData.ActionUnhide += playerHasEquipItemUnitInfo.ActionUnhide;
            }
            else if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.MINUS)
            {
                PlayerData.Strength -= playerHasEquipItemUnitInfo.Strength;
                PlayerData.Drive -= playerHasEquipItemUnitInfo.Drive;
                PlayerData.Calculation -= playerHasEquipItemUnitInfo.Calculation;
                PlayerData.Performance -= playerHasEquipItemUnitInfo.Performance;
                PlayerData.Armor -= playerHasEquipItemUnitInfo.Armor;
                PlayerData.Power -= playerHasEquipItemUnitInfo.Power;
                PlayerData.Digit -= playerHasEquipItemUnitInfo.Digit;
                PlayerData.Tech -= playerHasEquipItemUnitInfo.Tech;
                PlayerData.ActionUnhide -= playerHasEquipItemUnitInfo.ActionUnhide;
            }

            // skillMsg only feeds the log message below; it lists each skill ID the item grants,
            // each followed by a comma.
            string skillMsg = "擁有技能:";
            if (tmpData.SkillList.Count != 0)
            {
                for (int i = 0; i < tmpData.SkillList.Count; i++)
                {
                    int skillID = 0;
                    try
                    {
                        // Each entry is read as the integer before its first '^', so "12^3" gives
                        // skill 12. If that part is not a number, the error is logged and
                        // reported, skillID stays 0, and 0 is added or removed like any other ID.
                        skillID = int.Parse(tmpData.SkillList[i].Split(new char[] { '^' })[0]);
                    }
                    catch (Exception ex)
                    {
                        string msg1 = ex.ToString() + "\nEquipmentData資料ID為[" + tmpData.ID.ToString() + "]的SkillList格式[" + tmpData.SkillList[i].Split(new char[] { '^' })[0] + "]有誤[應該是欄位資料該數字不是數字]";
                        GlobalFuncs.SystemMsgAddWords(msg1, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        UnityEngine.Debug.LogError(msg1);
                    }
                    skillMsg += skillID.ToString() + ",";
                    {
                        if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.PLUS)
                        {
                            // List.Add keeps duplicates and List.Remove drops only the first
                            // match, so a skill granted by two equipped items stays until both are
                            // removed.
                            PlayerData.HasSkillList.Add(skillID);
                        }
                        else if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.MINUS)
                        {
                            PlayerData.HasSkillList.Remove(skillID);
                        }
                    }
                }
            }
            if (tmpData.PassiveSkillList.Count != 0)
            {
                for (int i = 0; i < tmpData.PassiveSkillList.Count; i++)
                {
                    int skillID = 0;
                    try
                    {
                        // Passive skill entries use the same "ID^..." format and the same error
                        // path as the active skills above.
                        skillID = int.Parse(tmpData.PassiveSkillList[i].Split(new char[] { '^' })[0]);
                    }
                    catch (Exception ex)
                    {
                        string msg1 = ex.ToString() + "\nEquipmentData資料ID為[" + tmpData.ID.ToString() + "]的PassiveSkillList格式[" + tmpData.PassiveSkillList[i].Split(new char[] { '^' })[0] + "]有誤[應該是欄位資料該數字不是數字]";
                        GlobalFuncs.SystemMsgAddWords(msg1, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        UnityEngine.Debug.LogError(msg1);
                    }
                    skillMsg += skillID.ToString() + ",";

                    {
                        if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.PLUS)
                        {
                            PlayerData.HasPassiveSkillList.Add(skillID);
                        }
                        else if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.MINUS)
                        {
                            PlayerData.HasPassiveSkillList.Remove(skillID);
                        }
                    }
                }

            }
            // Custom skills come from the owned copy, not the base data, and are already integers,
            // so they need no parsing.
            int listCount = playerHasEquipItemUnitInfo.CustomSkillList.Count;
            if (listCount != 0)
            {
                skillMsg += "改造後的技能:";
                for (int i = 0; i < listCount; i++)
                {
                    // Custom skills are added on PLUS, and one copy of each is removed on MINUS.
                    if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.PLUS)
                    {
                        PlayerData.HasSkillList.Add(playerHasEquipItemUnitInfo.CustomSkillList[i]);
                    }
                    else if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.MINUS)
                    {
                        PlayerData.HasSkillList.Remove(playerHasEquipItemUnitInfo.CustomSkillList[i]);
                    }
                    // The last custom ID is written without a trailing comma.
                    if (i != listCount - 1)
                    {
                        skillMsg += playerHasEquipItemUnitInfo.CustomSkillList[i].ToString() + ",";
                    }
                    else
                    {
                        skillMsg += playerHasEquipItemUnitInfo.CustomSkillList[i].ToString();
                    }
                }
            }
            // Lists the player's whole HasSkillList after the change, duplicates included, for the
            // log.
            string msgHasSkillList = "\n擁有技能(技能如有重複沒關係,之後會在顯示時特別處理):\n";
            for (int i = 0; i < PlayerData.HasSkillList.Count; i++)
            {
                msgHasSkillList += PlayerData.HasSkillList[i].ToString() + ",";
            }
            // Any value other than PLUS or MINUS leaves this label empty and, above, changes no
            // stats or skills.
            string addOrMinus = "";
            if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.PLUS)
            {
                addOrMinus = "裝備";
            }
            else if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.MINUS)
            {
                addOrMinus = "卸下";
            }
            // The message shows the owned copy's adjusted stats and the player's resulting
            // Strength, Drive, Calculation and Performance totals.
            GlobalFuncs.SystemMsgAddWords(addOrMinus + "了ID:[" + itemID.ToString() + "]\n名字:[" + tmpData.Lang_Name + "]的裝備\n該裝備.." +
                "\n強度:" + playerHasEquipItemUnitInfo.Strength + "\n驅動:" + playerHasEquipItemUnitInfo.Drive +
                "\n運算:" + playerHasEquipItemUnitInfo.Calculation + "\n效能:" + playerHasEquipItemUnitInfo.Performance + "\n" + skillMsg +
                "\n\n所以目前角色:\n強度:" + PlayerData.Strength + "\n驅動:" + PlayerData.Drive + "\n運算:" + PlayerData.Calculation +
                "\n效能:" + PlayerData.Performance + msgHasSkillList, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

            ShowAllPlayerData();
        }
        // EquipSurface runs for both PLUS and MINUS, with the item ID of this call.
        GlobalFuncs.EquipSurface(itemID);
        // When GameValues.PlayerData.Bugs is below the Max of the first EquipBugDataArr entry,
        // CheckEquipBug is run for the ID stored at index 1 of EquipNowList.
        if(GameValues.PlayerData.Bugs < GameValues.EquipBugDataArr[0].Max)
        {
            GlobalFuncs.CheckEquipBug(GameValues.PlayerData.EquipNowList[1], 0, 0, 0);
        }
    }
    /// <summary>
    /// Applies a backpack item by reflection: each public property named Set_X changes the
    /// PlayerData member X, or XBase when that is chosen below. List properties add or remove IDs,
    /// and int properties add or subtract their value. For example, an item with Set_Strength = 3
    /// adds 3 to StrengthBase when that is used, also adds 3 to Strength, then appends one
    /// localized line to SetStr.
    /// </summary>
    void setBackPackData(PlayerData PlayerData, GeneralValues.ValueSet_ENUM valueSet_ENUM, int itemID)
    {
        BackpackItemData tmpItem = GameValues.BackpackItemDataArr[findItemI];
        PropertyInfo[] infoArr = tmpItem.GetType().GetProperties();
        int infoArrLength = infoArr.Length;
        int tmpValue;
        int setValue;
        // SetStr starts empty on every call, so it holds only this item's lines.
        SetStr = "";
        if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.PLUS)
        {
            // Array.Find returns the first entry with this ID; its Lang_Name labels the log line.
            GlobalFuncs.SystemMsgAddWords("獲得(使用)此背包道具[" + Array.Find(GameValues.BackpackItemDataArr, x => x.ID == itemID).Lang_Name + "]目前玩家:\n", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("移除此道具目前玩家:\n", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
        for (int i = 0; i < infoArrLength; i++)
        {
            //查看Set開頭
            string name = infoArr[i].Name;
            // Only properties whose first '_' segment is exactly "Set" are used: Set_Armor
            // qualifies, a property named Settings does not. Only the second segment becomes
            // realName, so Set_A_B targets A.
            string[] nameStrArr = name.Split(new char[] { '_' });
            if (nameStrArr[0] == "Set")
            {
                string realName = nameStrArr[1];
                // Any realName containing "List" takes the list path, so the PlayerData member of
                // that name must be a list of the type cast to below.
                if (realName.Contains("List"))
                {
                    // Buff lists go through a handle: PLUS adds each buff and MINUS removes it.
                    if(realName == "HasBuffList")
                    {
                        BuffAndDebuffHandleParent tmpHandle;
                        if (realName == "HasBuffList")
                        {
                            tmpHandle = new BuffHandle();
                        }
                        else
                        {
                            tmpHandle = new DebuffHandle();
                        }
                        //PlayerData內的HasXXXList
                        List<PlayerHasBuffAndDeBuffListUnit> tmp = (List<PlayerHasBuffAndDeBuffListUnit>)typeof(PlayerData).GetProperty(realName).GetValue(PlayerData);
                        //BackpackItemData內Set開頭的資料內容
                        List<int> tmpSetData = (List<int>)typeof(BackpackItemData).GetProperty(name).GetValue(tmpItem);
                        if (tmpSetData.Count != 0)
                        {
                            for (int j = 0; j < tmpSetData.Count; j++)
                            {
                                if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.PLUS)
                                {
                                    tmpHandle.Add(tmpSetData[j], false);
                                }
                                else if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.MINUS)
                                {
                                    // MINUS removes one buff with this ID if present; a missing ID
                                    // is ignored.
                                    int index = tmp.FindIndex(x => x.ID == tmpSetData[j]);
                                    if (index != -1)
                                    {
                                        // The index is a position in PlayerData's HasBuffList, and
                                        // it is passed to the handle's RemoveAt.
                                        tmpHandle.RemoveAt(index);
                                    }
                                }

                                if (realName == "HasBuffList")
                                {
                                    // One line is appended per buff ID on both PLUS and MINUS,
                                    // with the buff title looked up under Buff_Title_ plus the ID,
                                    // for example Buff_Title_5.
                                    SetStr += string.Format(GlobalFuncs.GetLangText("ResultMessage", "BackPackItem_Result_GetBuff") + "\n", GlobalFuncs.GetLangText("ResultMessage", "Buff_Title_" + tmpSetData[j].ToString()));

                                }
                            }
                        }
                    }
                    else
                    {
                        // Other lists are plain List<int> members of PlayerData with the same
                        // name; PLUS appends every ID, duplicates included.
                        List<int> tmp = (List<int>)typeof(PlayerData).GetProperty(realName).GetValue(PlayerData);
                        List<int> tmpSetData = (List<int>)typeof(BackpackItemData).GetProperty(name).GetValue(tmpItem);
                        if (tmpSetData.Count != 0)
                        {
                            if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.PLUS)
                            {
                                for (int j = 0; j < tmpSetData.Count; j++)
                                {
                                    tmp.Add(tmpSetData[j]);
                                }
                            }
                            else if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.MINUS)
                            {
                                for (int j = 0; j < tmpSetData.Count; j++)
                                {
                                    // MINUS removes one occurrence per ID listed on the item; IDs
                                    // the player lacks are skipped.
                                    if (tmp.Contains(tmpSetData[j]))
                                    {
                                        tmp.Remove(tmpSetData[j]);
                                    }
                                }
                            }
                        }

                    }
                }
                else
                {
                    // When CheckValueByString returns true for realName plus "Base", that member
                    // is changed instead, and the block further down also updates the member
                    // without the suffix.
                    if (GlobalFuncs.CheckValueByString(typeof(PlayerData), realName + "Base", false) == true)
                    {
                        realName += "Base";
                    }
                    // Both values are unboxed as int, so the PlayerData member and the Set_
                    // property must be int-typed.
                    tmpValue= (int)typeof(PlayerData).GetProperty(realName).GetValue(PlayerData);
                    setValue = (int)typeof(BackpackItemData).GetProperty(name).GetValue(tmpItem);
                    if (realName == "NowHP")
                    {
                        // For NowHP the item value is a percentage of GetHPMax(): 30 with a
                        // maximum of 250 becomes 75 points.
                        setValue = UnityEngine.Mathf.RoundToInt(GetHPMax() * (setValue/100f));
                    }
                    int setVal ;
                    // The sign only affects the log text: PLUS shows "-" for a negative value, and
                    // MINUS shows "-" unless the value is negative, so MINUS with -5 reads "(+5)".
                    string plusOrMinurStr = "+";
                    if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.PLUS)
                    {
                        setVal = tmpValue + setValue;
                        if (setValue < 0)
                        {
                            plusOrMinurStr = "-";
                        }
                        typeof(PlayerData).GetProperty(realName).SetValue(PlayerData, setVal);
                    }
                    else if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.MINUS)
                    {
                        setVal = tmpValue - setValue;
                        plusOrMinurStr = "-";
                        if (setValue < 0)
                        {
                            plusOrMinurStr = "+";
                        }
                        typeof(PlayerData).GetProperty(realName).SetValue(PlayerData, setVal);
                    }

                    GlobalFuncs.SystemMsgAddWords("目前[" + realName + "]:"
                            + typeof(PlayerData).GetProperty(realName).GetValue(PlayerData)?.ToString() +
                            "(" + plusOrMinurStr + Math.Abs(setValue).ToString() +
                            ")", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                    // Regex.Split keeps the text before the first "Base", so StrengthBase gives
                    // Strength and a name without Base stays as it is; baseName is also used for
                    // the localized text below.
                    string baseName = Regex.Split(realName, "Base")[0];
                    if (realName.Contains("Base"))
                    {
                        // The derived value gets setValue added on PLUS and subtracted on MINUS.
                        int tmp = (int)GlobalFuncs.GetValueByString(typeof(PlayerData), baseName, false, GameValues.PlayerData) + (valueSet_ENUM == GeneralValues.ValueSet_ENUM.MINUS ? -setValue : setValue);
                        GlobalFuncs.SetValueByString<int>(typeof(PlayerData), baseName, tmp, false, GameValues.PlayerData);
                        GlobalFuncs.SystemMsgAddWords("目前[" + baseName + "]:"
                                + typeof(PlayerData).GetProperty(baseName).GetValue(PlayerData)?.ToString() +
                                "(" + plusOrMinurStr + Math.Abs(setValue).ToString() +
                                ")", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

                    }

                    string setMsgStr = "";
                    // A zero value adds no text. Otherwise the Up or Down template is formatted
                    // with the localized name (key Text_ plus baseName), the absolute value and
                    // the member's value after the change.
                    if (Math.Abs(setValue) > 0)
                    {
                        if(setValue > 0)
                        {
                            setMsgStr = GlobalFuncs.GetLangText("ResultMessage", "BackPackItem_Result_Up");
                        }
                        else
                        {
                            setMsgStr = GlobalFuncs.GetLangText("ResultMessage", "BackPackItem_Result_Down");
                        }
                        SetStr += string.Format(setMsgStr, GlobalFuncs.GetLangText("ResultMessage", "Text_" + baseName), Math.Abs(setValue).ToString(), typeof(PlayerData).GetProperty(baseName).GetValue(PlayerData));

                    }
                    

                }

            }

        }
        //沒加到東西的話SetStr會是空的
        if (SetStr == "")
        {
            // With nothing recorded, the shop message falls back to the ShopFinished text in the
            // current language, and ItemSetAttrMessage keeps its previous value.
            GameValues.ShopBoughtMessage = GameObjs.TextTableResLoadDic["ResultMessage".ToLower()].GetFieldTextForLanguage("ShopFinished", GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        }
        else
        {
            GameValues.ShopBoughtMessage = SetStr;
            GameValues.ItemSetAttrMessage = SetStr;
        }
        GlobalFuncs.ShowAllPlayerData();

    }
    /// <summary>
    /// Grants or removes the chip's skill: a skill with Class 1 goes to HasSkillList, and any other
    /// goes to HasPassiveSkillList.
    /// </summary>
    void setChipData(PlayerData PlayerData, GeneralValues.ValueSet_ENUM valueSet_ENUM, int itemID)
    {
        ChipData tmpItem = GameValues.ChipDataArr[findItemI];
        int tmpSkillID = tmpItem.SkillID;
        // Array.Find yields null when no SkillData has the chip's SkillID; then nothing changes
        // and an error is logged and reported.
        SkillData tmpData= System.Array.Find(GameValues.SkillDataArr, x => x.ID == tmpSkillID);
        bool isSkill = false;
        if (tmpData != null)
        {
            if (tmpData.Class == 1)
            {
                isSkill = true;
            }

            if (isSkill)
            {
                if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.PLUS)
                {
                    PlayerData.HasSkillList.Add(tmpSkillID);
                }
                else if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.MINUS)
                {
                    PlayerData.HasSkillList.Remove(tmpSkillID);
                }
            }
            else
            {
                if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.PLUS)
                {
                    PlayerData.HasPassiveSkillList.Add(tmpSkillID);
                }
                else if (valueSet_ENUM == GeneralValues.ValueSet_ENUM.MINUS)
                {
                    PlayerData.HasPassiveSkillList.Remove(tmpSkillID);
                }
            }
        }
        else
        {
            string msg = "\nChipData ID[" + tmpItem.ID.ToString() + "]的SkillData[" + tmpItem.SkillID.ToString() + "]不存在於SkillData的ID";
            GlobalFuncs.SystemMsgAddWords(msg, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            UnityEngine.Debug.LogError(msg);
        }
        

    }

    /// <summary>
    /// Scans itemDataArr in order; at the first entry whose ID equals itemID it sets findItemI,
    /// runs action, then stops. The derived-type arrays passed by SetItemAttr are accepted here
    /// through array covariance.
    /// </summary>
    void commonRunData(UnityEngine.Events.UnityAction action, ItemDataParent[] itemDataArr, int itemID)
    {
        int arrLen = itemDataArr.Length;
        for (int i = 0; i < arrLen; i++)
        {
            if (itemDataArr[i].ID == itemID)
            {
                findItemI = i;
                action.Invoke();
                break;
            }
            else
            {
                // The not-found error fires only after the last entry fails: for IDs [5, 8, 9],
                // itemID 8 sets findItemI to 1, and itemID 4 reports an error at index 2. An empty
                // array runs no iteration and reports nothing.
                if (i == arrLen - 1)
                {
                    string msg1 = "找不到[" + itemDataArr[0].GetType().Name + "]ID為" + itemID.ToString() + "的道具";
                    UnityEngine.Debug.LogError(msg1);
                    GlobalFuncs.SystemMsgAddWords(msg1, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                }
            }
        }
    }



}
