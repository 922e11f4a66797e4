/*
 * Exposes game-state functions to Dialogue System Lua, so conversation conditions and scripts can
 * read and change player data, check flags, mark exploration nodes passed, return to the main menu
 * and unlock CG entries. The functions are registered in OnEnable with this instance as context
 * and removed in OnDisable, so Lua can call them only while the component is enabled. Attributes
 * are reached by reflection on PlayerData by property name. A wrong name or unparsable value is
 * reported to the system message panel and the Unity log, tagged with the current conversation
 * title and dialogue entry id.
 */
using System.Collections.Generic;
using UnityEngine;
using PixelCrushers.DialogueSystem;
using System;
using PixelCrushers;
using DG.Tweening;
using System.Globalization;
using UnityEngine.Rendering;
using Spine.Unity;
using System.Linq;
using System.Text.RegularExpressions;

public class MyLuaFunctions : MyMonoBehaviour
{
    void Awake()
    {

    }

    void OnEnable()
    {
        // The lambda only identifies the method for GetMethodInfo; its empty-string arguments just
        // match the parameter list.
        Lua.RegisterFunction(
            name: "SetTalk",
            context: this,
            method: SymbolExtensions.GetMethodInfo(() => SetTalk(string.Empty)));
        Lua.RegisterFunction(
            name: "GetPlayerAttr",
            context: this,
            method: SymbolExtensions.GetMethodInfo(() => GetPlayerAttr(string.Empty)));
        Lua.RegisterFunction(
           name: "SetPlayerAttr",
           context: this,
           method: SymbolExtensions.GetMethodInfo(() => SetPlayerAttr(string.Empty, string.Empty)));
        Lua.RegisterFunction(
           name: "HasID",
           context: this,
           method: SymbolExtensions.GetMethodInfo(() => HasID(string.Empty, string.Empty)));
        Lua.RegisterFunction(
        name: "ChangeActorName",
           context: this,
           method: SymbolExtensions.GetMethodInfo(() => ChangeActorName(string.Empty, string.Empty)));
        Lua.RegisterFunction(
          name: "CheckR18",
              context: this,
              method: SymbolExtensions.GetMethodInfo(() => CheckR18()));
        Lua.RegisterFunction(
          name: "CheckUsedItem",
             context: this,
             method: SymbolExtensions.GetMethodInfo(() => CheckUsedItem()));
        Lua.RegisterFunction(
          name: "SetNodePass",
             context: this,
             method: SymbolExtensions.GetMethodInfo(() => SetNodePass()));
        Lua.RegisterFunction(
          name: "ReturnMainMenu",
             context: this,
             method: SymbolExtensions.GetMethodInfo(() => ReturnMainMenu()));
        Lua.RegisterFunction(
          name: "GetAllCG",
             context: this,
             method: SymbolExtensions.GetMethodInfo(() => GetAllCG()));
    }

    void OnDisable()
    {
        // These are the same ten names registered in OnEnable; a name left out here would stay
        // registered after the component is disabled.
        Lua.UnregisterFunction("SetTalk");
        Lua.UnregisterFunction("GetPlayerAttr");
        Lua.UnregisterFunction("SetPlayerAttr");
        Lua.UnregisterFunction("HasID");
        Lua.UnregisterFunction("ChangeActorName");
        Lua.UnregisterFunction("CheckR18");
        Lua.UnregisterFunction("CheckUsedItem");
        Lua.UnregisterFunction("SetNodePass");
        Lua.UnregisterFunction("ReturnMainMenu");
        Lua.UnregisterFunction("GetAllCG");

    }

    /// <summary>
    /// 改顯示的角色名
    /// </summary>
    /// <param name="actorName"></param>
    /// <param name="newDisplayName">角色名有兩種，1.原本的Dialogue System的名稱與2."Other Name"。
    /// 如果要改最前面的角色名，輸入Other Name的名稱
    /// </param>
    public void ChangeActorName(string actorName, string newDisplayName)
    {
        // Name-typing mode is turned off and the menu and talk frame made fully visible before the
        // rename is passed on.
        GlobalValues.GameValues.IsInPlayerTypeNameMode = false;
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame].GetComponent<CanvasGroup>().alpha = 1;
        GlobalFuncs.ChangeActorName(actorName, newDisplayName);
    }

    /// <summary>
    /// 改變永久變數(和DialogueDatabase裡的一樣)，後面的??才是這個函式真正改變的變數(?代表數字字母等等)，去Debug中看會更清楚
    /// </summary>
    /// <param name="value"></param>
    public static void SetTalk(string value)
    {
        DialogueLua.SetVariable("Talk", value);
    }

    /// <summary>
    /// 讀玩家永久屬性
    /// </summary>
    /// <param name="attrName"></param>
    /// <returns></returns>
    public int GetPlayerAttr(string attrName)
    {
        // Stays 0 when the property name is wrong, so a Lua condition comparing against it sees 0
        // instead of a thrown error.
        int returnValue = 0;
        var attrProperti = typeof(PlayerData).GetProperty(attrName);
        if (attrProperti == null)
        {
            // The message names the conversation title and the current entry id so the faulty
            // condition can be found in the database.
            string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的[孩子]有關的Condition裡的GetPlayerAttr輸入錯的屬性:" + attrName;
            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(str);
        }
        else
        {
            // Only int properties can be read here, because the value is unboxed straight to int.
            returnValue = (int)attrProperti.GetValue(GlobalValues.GameValues.PlayerData);
        }
        return returnValue;
    }

    /// <summary>
    /// 設定玩家永久屬性，如果載入DB中的value有「+」則為增加的意思
    /// </summary>
    /// <param name="attrName"></param>
    /// <param name="varValue"></param>
    public void SetPlayerAttr(string attrName, string varValue)
    {
        // When PlayerData has a property named attrName plus "Base", the Base property is edited
        // instead, and further down the derived property is shifted by the same amount.
        if (GlobalFuncs.CheckValueByString(typeof(PlayerData), attrName + "Base", false))
        {
            attrName = attrName + "Base";
        }
        var attrProperti = typeof(PlayerData).GetProperty(attrName);
        if (attrProperti == null)
        {
            string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的[孩子]有關的Script裡的SetPlayerAttr輸入錯的屬性:" + attrName;
            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(str);
            // An unknown property stops here, so ShowAllPlayerData is not called.
            return;
        }

        string[] addValue = varValue.Split('+');//判斷是否為相加修改
        string[] reduceValue = varValue.Split('-');//判斷是否為相減修改

        // Any '+' or '-' in the text marks a relative change: "+5" or "-3" is added to the current
        // value, while "5" replaces it.
        bool IsAddOrReduceValue = false;

        if (addValue.Length > 1)
        {
            IsAddOrReduceValue = true;
        }
        else if (reduceValue.Length > 1)
        {
            IsAddOrReduceValue = true;
        }

        if (attrProperti.PropertyType == typeof(int))
        {
            //如果是ChipMax做特殊處理
            if (attrName == "ChipMax")
            {
                // The value is parsed with its sign, so "+2" gives 2 and "-2" gives -2.
                int NewMaxChipNum = (int)float.Parse(varValue, CultureInfo.InvariantCulture.NumberFormat);
                // Growth goes through AddChipMax with the magnitude, while a shrink adds the
                // negative number straight to ChipMax.
                if (addValue.Length > 1)
                {
                    //加格數
                    GlobalFuncs.AddChipMax(Mathf.Abs(NewMaxChipNum));
                }
                else if (reduceValue.Length > 1)
                {
                    //減格數
                    GlobalValues.GameValues.PlayerData.ChipMax += NewMaxChipNum;
                }
                else
                {
                    //設定砍格子為NewMaxChipNum
                    int ChipGride = NewMaxChipNum - GlobalValues.GameValues.PlayerData.ChipMax;
                    // Absolute value: with ChipMax 6, "4" gives ChipGride -2 and ChipMax drops to
                    // 4, while "8" gives 2 and calls AddChipMax(2); a value equal to ChipMax adds
                    // 0.
                    if (ChipGride > 0)
                    {
                        GlobalFuncs.AddChipMax(Mathf.Abs(ChipGride));
                    }
                    else
                    {
                        GlobalValues.GameValues.PlayerData.ChipMax += ChipGride;
                    }
                }
            }
            else
            {
                //一般的Int值
                int temp = (int)attrProperti.GetValue(GlobalValues.GameValues.PlayerData);
                // oldValue keeps the value before the change so the Base case can pass on only the
                // difference.
                int oldValue = temp;
                // For an absolute value the current value is zeroed, so the sum is just the parsed
                // number.
                if (IsAddOrReduceValue == false)
                {
                    temp = 0;
                }
                // Parsing as float and then casting accepts decimal text and truncates toward
                // zero: "2.7" gives 2 and "-2.7" gives -2.
                int intValue = (int)float.Parse(varValue, CultureInfo.InvariantCulture.NumberFormat);
                int result = temp + intValue;
                attrProperti.SetValue(GlobalValues.GameValues.PlayerData, result);
                if (attrName.Contains("Base"))
                {
                    // The text before "Base" names the derived property. Example: a Base property
                    // at 10 set with "+5" becomes 15, and the derived property grows by 15 - 10 =
                    // 5.
                    string[] splitStr = Regex.Split(attrName, "Base");
                    string baseAttrName = splitStr[0];
                    int valueByString = (int)GlobalFuncs.GetValueByString(typeof(PlayerData), baseAttrName, false, GlobalValues.GameValues.PlayerData) + (result - oldValue);
                    GlobalFuncs.SetValueByString(typeof(PlayerData), baseAttrName, valueByString, false, GlobalValues.GameValues.PlayerData);
                }
            }

        }
        else if (attrProperti.PropertyType == typeof(string))
        {
            // Strings are stored as given, with no relative handling, so "+x" is kept literally.
            attrProperti.SetValue(GlobalValues.GameValues.PlayerData, varValue);
        }
        else if (attrProperti.PropertyType == typeof(bool))
        {
            // Convert.ToBoolean accepts only "true" or "false" in any letter case; other text
            // throws.
            attrProperti.SetValue(GlobalValues.GameValues.PlayerData, Convert.ToBoolean(varValue));
        }
        else if (attrProperti.PropertyType == typeof(float))
        {
            // Floats follow the same relative or absolute rule as ints, without truncation.
            float temp = (float)attrProperti.GetValue(GlobalValues.GameValues.PlayerData);
            if (IsAddOrReduceValue == false)
            {
                temp = 0;
            }
            attrProperti.SetValue(GlobalValues.GameValues.PlayerData, temp + float.Parse(varValue, CultureInfo.InvariantCulture.NumberFormat));
        }
        else if (attrProperti.PropertyType == typeof(double))
        {
            // Doubles follow the same relative or absolute rule, parsed with the invariant culture
            // so '.' is the decimal separator.
            double temp = (double)attrProperti.GetValue(GlobalValues.GameValues.PlayerData);
            if (IsAddOrReduceValue == false)
            {
                temp = 0;
            }
            attrProperti.SetValue(GlobalValues.GameValues.PlayerData, temp + double.Parse(varValue, CultureInfo.InvariantCulture.NumberFormat));
        }
        else if (attrProperti.PropertyType.IsGenericType == true)
        {
            int[] resultIDArr = new int[0];
            try
            {
                // One non-numeric piece makes the whole parse fail, leaving the array empty so no
                // id is added.
                resultIDArr = varValue.Split('&').Select(int.Parse).ToArray();
            }
            catch (Exception)
            {
                string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的[孩子]有關的script裡的SetPlayerAttr(" + attrName + ")輸入可能不是數字的Value:" + varValue;
                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(str);
            }

            // Only these three list names are handled; any other generic property is left
            // unchanged, though the player data is still refreshed below.
            if (attrName == "HasBackpackItemList")
            {
                for (int i = 0, length = resultIDArr.Length; i < length; i++)
                {
                    // Each id is looked up in the item data. Concept-type items go to the concept
                    // store, others to the backpack, and unknown ids are reported and skipped.
                    BackpackItemData backpackItemData = Array.Find(GlobalValues.GameValues.BackpackItemDataArr, unit => unit.ID == resultIDArr[i]);
                    if (backpackItemData == null)
                    {
                        string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的[孩子]有關的script裡的SetPlayerAttr(" + attrName + ")輸入的道具[" + resultIDArr[i] + "]不存在於BackpackItemData ";
                        GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(str);
                    }
                    else
                    {
                        if (backpackItemData.Type == (int)GlobalValues.BACKPACKITEM_PARAMETER.TYPE_ENUM.CONCEPT)
                        {
                            new UpdatePlayerConcept().Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[i]);
                        }
                        else
                        {
                            new UpdatePlayerBackpackItem().Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[i]);
                        }
                    }
                }
            }
            else if (attrName == "HasBuffList")
            {
                // One BuffHandle adds every id in order, each with false as its second argument.
                BuffHandle buffHandle = new BuffHandle();
                for (int i = 0, length = resultIDArr.Length; i < length; i++)
                {
                    buffHandle.Add(resultIDArr[i], false);
                }
            }
            else if (attrName == "HasChipList")
            {
                for (int i = 0, length = resultIDArr.Length; i < length; i++)
                {
                    new UpdatePlayerChip().Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[i]);
                }
            }
        }
        // attrName may have been renamed above, so this matches only when there is no "BugsBase"
        // property; the robot face is renewed only in exploration mode.
        if (attrName == "Bugs")
        {
            if (GlobalValues.GameValues.IsExploreMode)
            {
                GlobalValues.GameValues.ExploreManager.RenewRobotFace();
            }
        }
        // Runs after every type branch, including strings, bools and lists, so the displayed
        // player data matches the change.
        GlobalFuncs.ShowAllPlayerData();
    }

    /// <summary>
    /// playerHasIDListStr裡是否含有idStr裡「or」隔開的任意一個或是「&」隔開的全部
    /// </summary>
    /// <param name="playerHasIDListStr"></param>
    /// <param name="idStr"></param>
    /// <returns></returns>
    public bool HasID(string playerHasIDListStr, string idStr)
    {
        // Starts true and turns false only when a group has no match; a wrong property name
        // therefore leaves it true.
        bool returnValue = true;
        // Groups split by IDStrSplitChar must all match, while ids inside a group split by the
        // RegexOr pattern need just one; with groups "1or2" and "5", the list must hold 5 and
        // either 1 or 2.
        string[] splitByAnd = idStr.Split(GlobalValues.SYSTEM_PARAMETER.IDStrSplitChar);
        var attrProperti = typeof(PlayerData).GetProperty(playerHasIDListStr);
        if (attrProperti == null)
        {
            string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的[孩子]有關的Condition裡的HasID[第一格]輸入錯的屬性:" + playerHasIDListStr;
            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(str);
        }
        else
        {
            // The property must hold a List<int>, since the value is cast to it.
            List<int> playerHasIDList = (List<int>)attrProperti.GetValue(GlobalValues.GameValues.PlayerData);
            // HasSkillList is matched ignoring case and replaced by a new list of passive skills
            // followed by skills, so both kinds count as held without changing PlayerData.
            if (playerHasIDListStr.ToLower() == "HasSkillList".ToLower())
            {
                //隱藏屬性肉戰技&主動技一起顯示
                playerHasIDList = new List<int>(GlobalValues.GameValues.PlayerData.HasPassiveSkillList.Count + GlobalValues.GameValues.PlayerData.HasSkillList.Count);
                playerHasIDList.AddRange(GlobalValues.GameValues.PlayerData.HasPassiveSkillList);
                playerHasIDList.AddRange(GlobalValues.GameValues.PlayerData.HasSkillList);
            }
            for (int i = 0, length1 = splitByAnd.Length; i < length1; i++)
            {
                int[] intArrType;
                try
                {
                    // A group that fails to parse becomes empty, so its inner loop never runs and
                    // it cannot turn the result false.
                    intArrType = Regex.Split(splitByAnd[i], GlobalValues.SYSTEM_PARAMETER.RegexOr, RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (Exception ex)
                {
                    intArrType = new int[0];
                    string str = ex + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的[孩子]有關的Condition裡的HasID[第二格]輸入錯的格式:" + idStr;
                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str);
                }
                // A hit breaks out of the group at once; the result turns false only when the last
                // id of the group also misses. Later groups are still checked, but a false result
                // never turns back to true.
                for (int j = 0, length2 = intArrType.Length; j < length2; j++)
                {
                    if (playerHasIDList.Contains(intArrType[j]))
                    {
                        break;
                    }
                    if (j == length2 - 1)
                    {
                        returnValue = false;
                    }
                }
            }
        }
        return returnValue;
    }

    public bool CheckR18()
    {
        return GlobalValues.GameValues.IsR18;
    }

    public bool CheckUsedItem()
    {
        return GlobalValues.GameValues.IsUseItemDayBugsAdd;
    }

    public void SetNodePass()
    {
        // Outside exploration mode it does nothing; inside, the role is placed on the current node
        // with the FSM and last node id, and the node is marked passed.
        if (GlobalValues.GameValues.IsExploreMode)
        {
            GlobalValues.GameValues.ExploreManager.SetRoleOnTheNode(GlobalValues.GameValues.NowExploreFSM, GlobalValues.GameValues.NowExploreNodeID, GlobalValues.GameValues.LastExploreNodeID);
            GlobalValues.GameValues.IsPassedThisExploreNode = true;
        }
    }

    public void ReturnMainMenu()
    {
        GlobalFuncs.ReturnMainPanel();
    }

    /// <summary>
    /// 開CG的Debug命令列用
    /// </summary>
    public void GetAllCG()
    {
        // The flag is raised only around the album loop and cleared right after, so it covers just
        // those adds.
        GlobalValues.GameValues.NowAddAVGNotShowError = true;
        for (int i = 0; i < GlobalValues.GameValues.AlbumMemoryDataArr.Length; i++)
        {
            new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.AlbumMemoryDataArr[i].AVGID, false);
        }
        GlobalValues.GameValues.NowAddAVGNotShowError = false;
        for (int i = 0; i < GlobalValues.GameValues.AVGNotLoadInStartDataArr.Length; i++)
        {
            // Each addressable name not loaded at start goes into the spine achievement list,
            // followed by the fixed "HCG_0" entry.
            GlobalValues.GameValues.DataManager.AddAchivementDataList(GlobalValues.GameValues.AchievementData.HSpineList, GlobalValues.GameValues.AVGNotLoadInStartDataArr[i].AddressableName);
        }
        GlobalValues.GameValues.DataManager.AddAchivementDataList(GlobalValues.GameValues.AchievementData.HSpineList, "HCG_0");

        foreach (var item in GlobalValues.GameObjs.SprResLoadDic)
        {
            // The check is case-sensitive; a matching key is stored uppercased, so "cg_01" is
            // recorded as "CG_01".
            if (item.Key.Contains("cg_"))
            {
                GlobalValues.GameValues.DataManager.AddAchivementDataList(GlobalValues.GameValues.AchievementData.CGList, item.Key.ToUpper());
            }
        }
    }
}
