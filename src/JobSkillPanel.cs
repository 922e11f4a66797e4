/*
 * Lists the skills that help the player's current job, taken from the job's MoneySkillList and
 * PointSkillList, with owned skills first and unowned ones after. Each entry of those lists is a
 * group of skill IDs joined by "or", and a group's position picks the level color for its skills.
 * initData parses the groups and builds SkillList. commonDealDataInfor turns one index into a
 * Hashtable of icon, name and colors, plus a tooltip line in JobSkillDesList. updateNewData
 * rebuilds all of it on enable and on each page change.
 */
using Doozy.Engine.UI;
using PixelCrushers;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public class JobSkillPanel : CreateListParent
{
    List<int> SkillList = new List<int>();
    /// <summary>
    /// One inner list per MoneySkillList group, in group order; the outer index is the color level.
    /// </summary>
    List<List<int>> MoneySkillHelpList = new List<List<int>>();
    /// <summary>
    /// Same layout for the PointSkillList groups.
    /// </summary>
    List<List<int>> PointSkillHelpList = new List<List<int>>();
    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Parses each group string and sorts its IDs into the owned and unowned lists. It also appends
    /// the parsed group to the Money or Point help list, chosen by kind. Example: "101or102"
    /// becomes [101, 102], and int.Parse accepts spaces around each number.
    /// </summary>
    void DealHelpSkillList(List<string> helpSkillList, ref List<int> PlayerHasSkillList, ref List<int> PlayerHasNoneSkillList, string kind)
    {
        for (int i = 0; i < helpSkillList.Count; i++)
        {
            int[] helpSkillStrArr = null;
            try
            {
                helpSkillStrArr = (from helpSkill in Regex.Split(helpSkillList[i], "or", RegexOptions.IgnoreCase) select int.Parse(helpSkill)).ToArray();

                if (kind == "Money") MoneySkillHelpList.Add(helpSkillStrArr.ToList());
                else PointSkillHelpList.Add(helpSkillStrArr.ToList());
            }
            catch (Exception e)
            {
                // A group that fails to parse adds no help-list entry, so later groups move up one
                // level index, and it contributes no skills.
                helpSkillStrArr = new int[] { };
                string msg = e.ToString() + "\nJobData裡ID為[" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].ID + "]的" + kind + "技能加成資料格式有誤[可能or或&間輸入了非數字的字串]";
                GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(msg);
            }
            for (int j = 0; j < helpSkillStrArr.Length; j++)
            {

                // A skill counts as owned if it is in either the active or the passive skill list.
                if (GlobalValues.GameValues.PlayerData.HasSkillList.Contains(helpSkillStrArr[j]) || GlobalValues.GameValues.PlayerData.HasPassiveSkillList.Contains(helpSkillStrArr[j]))
                {
                    // Owned IDs are kept unique. An unowned ID is added once for every group it
                    // appears in.
                    if (!PlayerHasSkillList.Contains(helpSkillStrArr[j]))
                        PlayerHasSkillList.Add(helpSkillStrArr[j]);
                }
                else
                {
                    PlayerHasNoneSkillList.Add(helpSkillStrArr[j]);
                }

            }
        }
    }

    void initData()
    {
        #region 設定SkillList
        // Every list is recreated here so repeated refreshes do not pile up earlier results.
        SkillList = new List<int>();
        List<int> playerHasSkill = new List<int>();
        List<int> playerNoneSkill = new List<int>();
        MoneySkillHelpList = new List<List<int>>();
        PointSkillHelpList = new List<List<int>>();


        //取得幫助技能的ID陣列
        DealHelpSkillList(GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].MoneySkillList, ref playerHasSkill, ref playerNoneSkill,"Money");
        // Money groups are read before Point groups, so Money helpers come first within each
        // ownership section.
        DealHelpSkillList(GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].PointSkillList, ref playerHasSkill, ref playerNoneSkill,"Point");

        SkillList = playerHasSkill.Concat(playerNoneSkill).ToList();

        // Reset here, then filled by commonDealDataInfor with one line per entry it builds.
        GlobalValues.GameValues.JobSkillDesList = new List<string>();
        #endregion

        commonInitData(SkillList.Count);
    }

    protected override void commonDealDataInfor(int index)
    {
        var thisData = new Hashtable();
        // A missing skill record returns before anything is added, so neither unit_lists_data nor
        // JobSkillDesList gets an entry for that index.
        var skillData = Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == SkillList[index]);
        if (skillData == null)
        {
            Debug.Log("SkillData找不到ID為:[" + SkillList[index] + "]的資料");
            return;
        }
        // Icon key example: IconFile "Fire" becomes "equipment_fire". When the key is absent, the
        // entry has no Image_Icon.
        string iconFile = "equipment_" + skillData.IconFile.ToLower();
        if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(iconFile))
        {
            Debug.LogError("SkillData ID為[" + SkillList[index] + "]的圖檔:[" + iconFile + "]不存在Image Addressable");
        }
        else
        {
            thisData.Add("Image_Icon", GlobalValues.GameObjs.SprResLoadDic[iconFile]);
        }
        thisData.Add("TextMesh_Skill", GlobalValues.GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].GetFieldTextForLanguage(SkillList[index] + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));

        var tipJobTextTable = GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()];
        string tipJob = tipJobTextTable.GetFieldTextForLanguage("Tip_Job_Skill", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));

        string equipList = "";
        //發明概念可裝備這個技能的裝備        
        for (int i = 0; i < GlobalValues.GameValues.EquipmentDataArr.Length; i++)
        {
            if (GlobalFuncs.GetAllSkillList(GlobalValues.GameValues.EquipmentDataArr[i]).Contains(SkillList[index]))
            {
                //有發明概念的
                InventionData equip = Array.Find(GlobalValues.GameValues.InventionDataArr, x => x.GotID == GlobalValues.GameValues.EquipmentDataArr[i].ID);
                if (equip != null)
                {
                    // 有發明概念
                    if (equip.NeedInconsumableList.Intersect(GlobalValues.GameValues.PlayerData.HasConceptList).Count() > 0)
                    {
                        equipList = equipList + GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.EquipmentDataArr[i].ID + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + "\n";
                    }

                }
                //無發明概念，是初始就有的
                else if (GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x => x.ID == GlobalValues.GameValues.EquipmentDataArr[i].ID) != null)
                {
                    equipList = equipList + GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.EquipmentDataArr[i].ID + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + "\n";
                }
            }
        }
        // When no such equipment is found, a fallback text from the UIText table is used instead.
        if (equipList == "")
            equipList = GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Tip_Job_Skill_No_Concept", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));

        // The equipment text goes in at {0} of the tip template, and the result is wrapped in the
        // default content color.
        tipJob = string.Format(tipJob, equipList);
        GlobalValues.GameValues.JobSkillDesList.Add(GlobalValues.TIP_PARAMETER.DEFAULT_CONTENT_COLOR + tipJob + "</color>");

        // Colors come from the first group that holds the skill, Money groups before Point groups,
        // and goto BreakHelp leaves every loop at that match. Example: with Money groups [[105],
        // [101, 102]], skill 101 matches group 1, so an owned 101 takes
        // MONEY_SKILL_LEVEL_COLOR_ARR[1]. Each color array needs at least as many entries as there
        // are groups.
        if (GlobalValues.GameValues.PlayerData.HasSkillList.Contains(SkillList[index]) || GlobalValues.GameValues.PlayerData.HasPassiveSkillList.Contains(SkillList[index]))
        {
            for (int i = 0; i < MoneySkillHelpList.Count; i++)
            {
                for (int j = 0; j < MoneySkillHelpList[i].Count; j++)
                {
                    if (SkillList[index] == MoneySkillHelpList[i][j])
                    {
                        thisData.Add("TextMeshColor_TextMesh_Skill", GlobalValues.JOB_PARAMETER.MONEY_SKILL_LEVEL_COLOR_ARR[i]);
                        thisData.Add("Color_Image_Icon", Color.white);
                        goto BreakHelp;
                    }
                }
            }
            for (int i = 0; i < PointSkillHelpList.Count; i++)
            {
                for (int j = 0; j < PointSkillHelpList[i].Count; j++)
                {
                    if (SkillList[index] == PointSkillHelpList[i][j])
                    {
                        if (thisData.ContainsKey("TextMeshColor_TextMesh_Skill"))
                            goto BreakHelp;
                        thisData.Add("TextMeshColor_TextMesh_Skill", GlobalValues.JOB_PARAMETER.POINT_SKILL_LEVEL_COLOR_ARR[i]);
                        thisData.Add("Color_Image_Icon", Color.white);
                        goto BreakHelp;
                    }
                }
            }
        }
        else
        {
            // Unowned skills get only a text color in the matching branches; no icon color is set
            // there.
            for (int i = 0; i < MoneySkillHelpList.Count; i++)
            {
                for (int j = 0; j < MoneySkillHelpList[i].Count; j++)
                {
                    if (SkillList[index] == MoneySkillHelpList[i][j])
                    {
                        thisData.Add("TextMeshColor_TextMesh_Skill", GlobalValues.JOB_PARAMETER.NO_MONEY_HELP_SKILL_TEXT_COLOR_ARR[i]);
                        goto BreakHelp;
                    }
                }
            }
            for (int i = 0; i < PointSkillHelpList.Count; i++)
            {
                for (int j = 0; j < PointSkillHelpList[i].Count; j++)
                {
                    if (SkillList[index] == PointSkillHelpList[i][j])
                    {
                        if (thisData.ContainsKey("TextMeshColor_TextMesh_Skill"))
                            goto BreakHelp;
                        thisData.Add("TextMeshColor_TextMesh_Skill", GlobalValues.JOB_PARAMETER.NO_POINT_HELP_SKILL_TEXT_COLOR_ARR[i]);
                        goto BreakHelp;
                    }
                }
            }
            thisData.Add("Color_Image_Icon", GlobalValues.JOB_PARAMETER.NO_HELP_SKILL_ICON_COLOR);

        }

    BreakHelp:
        unit_lists_data.Add(thisData);
    }

    /// <summary>
    /// Builds the entry for a slot past the end of the data. When is_show_the_no_data_unit is
    /// false, the entry carries activeAll set to false.
    /// </summary>
    protected override void dealMoreThanAllDataUnit()
    {
        var thisData = new Hashtable();
        if(!is_show_the_no_data_unit)
        {
            thisData.Add("activeAll", false);
        }
        unit_lists_data.Add(thisData);
    }  
    /// <summary>
    /// Overrides the base OnEnable without calling it and rebuilds the list from the current player
    /// data.
    /// </summary>
    protected override void OnEnable()
    {
        updateNewData();
    }
    public override void WhenPageChangeDo()
    {
        updateNewData();
    }
    public void updateNewData()
    {
        // initData runs before setAllData, so the rebuilt lists exist when setAllData is called.
        initData();
        setAllData();
    }
}
