/*
 * Builds the quest list from the player's quest slots. initData turns each ID in HasQuestList into
 * a Hashtable of display fields and moves locked slots to the end. It publishes the result as
 * GlobalValues.GameValues.SortedQuestPanelDataList and passes the slot count to commonInitData.
 * commonDealDataInfor and dealMoreThanAllDataUnit override the base list hooks that add a real row
 * or a filler row to unit_lists_data. updateNewData runs the build and then setAllData, on each
 * enable and page change; BtnQuestUnit reads the published list by sibling index.
 */
using Doozy.Engine;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UIWidgets;
using UnityEngine;

/// <summary>
/// 任務面板
/// </summary>
public class QuestPanel : CreateListParent
{
    /// <summary>
    /// 任務預排序 
    /// </summary>
    List<Hashtable> sortedDataList;

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 初始化並QuestData讀出資料
    /// </summary>
    private void initData()
    {  
        // Both lists start empty on each build, so rows from a previous build are dropped from
        // unit_lists_data.
        sortedDataList = new List<Hashtable>();
        unit_lists_data = new List<Hashtable>();

        string no_data_str = GlobalValues.QUEST_PARAMETER.NO_DATA_STR;


        //最先產生任務陣列
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasQuestList.Count; i++)
        {
            // A slot ID of 0 marks a locked slot and has no QuestData; a missing match is treated
            // as an error only for non-zero IDs.
            QuestData questData = Array.Find(GlobalValues.GameValues.QuestDataArr, x => x.ID == GlobalValues.GameValues.PlayerData.HasQuestList[i]);

            //不是未解鎖(等於0)但是找不到資料(表Questdata有問題)
            if ((GlobalValues.GameValues.PlayerData.HasQuestList[i] != 0) && questData == null)
            {
                Debug.LogError("Player HasQuestList ID:" + GlobalValues.GameValues.PlayerData.HasQuestList[i] + "不存在於QuestData");

                // Returning here skips the sort, the publish and commonInitData, so
                // SortedQuestPanelDataList keeps its previous value while sortedDataList holds
                // only the rows built so far.
                return;
            }

            Hashtable childDataUnit = new Hashtable();

            childDataUnit.Add("ID", GlobalValues.GameValues.PlayerData.HasQuestList[i]);

            //未解鎖
            if (GlobalValues.GameValues.PlayerData.HasQuestList[i] == 0)
            {  
                // Locked slots get a background by position: slots 0–1 adventure, 2–3 side, 4–5
                // special, and any later slot keeps the side default.
                int TypeBTg = (int)GlobalValues.QUEST_PARAMETER.BG_ENUM.SIDE;

                if (i == 0 || i == 1)
                {
                    TypeBTg = (int)GlobalValues.QUEST_PARAMETER.BG_ENUM.ADVENTURE;
                }
                else if (i == 2 || i == 3)
                {
                    TypeBTg = (int)GlobalValues.QUEST_PARAMETER.BG_ENUM.SIDE;
                }
                else if (i == 4 || i == 5)
                {
                    TypeBTg = (int)GlobalValues.QUEST_PARAMETER.BG_ENUM.SPECIAL;
                }

                // The sprite key is QUEST_COLOR_RESOURCES_NAME, then the numeric background type,
                // then COLOR_IMAGE_PATH_END.
                childDataUnit.Add("Image_BG", GlobalValues.GameObjs.SprResLoadDic[GlobalValues.QUEST_PARAMETER.QUEST_COLOR_RESOURCES_NAME + TypeBTg + GlobalValues.ERROR_PARAMETER.COLOR_IMAGE_PATH_END]);
                childDataUnit.Add("color_Image_BG", GlobalValues.GameObjs.MyColorResLoadDic[GlobalValues.GAME_PARAMETER.MY_COLOR_NAME[(int)GlobalValues.GAME_PARAMETER.MY_COLOR.DARK]]);
                // A title equal to NO_DATA_STR is what marks this row as locked, both for the sort
                // below and for BtnQuestUnit's hover text.
                childDataUnit.Add("Textmesh_title", no_data_str);
                childDataUnit.Add("TextmeshNotChangeFont_total", GlobalValues.QUEST_PARAMETER.NO_DATA_SYSTEM_DASH + "/" + GlobalValues.QUEST_PARAMETER.NO_DATA_SYSTEM_DASH);
                childDataUnit.Add("active_Image_Icon", false); 
            }
            else//有解鎖
            {
                int TypeBTg;

                //[第五章]
                if (questData.Color == (int)GlobalValues.QUEST_PARAMETER.QUEST_COLOR.COLOR5)
                {
                    QuestData QuestData126 = Array.Find(GlobalValues.GameValues.QuestDataArr, x => x.ID == (int)GlobalValues.QUEST_PARAMETER.QUEST_ID.ID126);
                    TypeBTg = QuestData126.Color;

                    childDataUnit.Add("active_Image_Clear", true);
                }
                else
                {
                    TypeBTg = questData.Color;
                    childDataUnit.Add("active_Image_Clear", false);
                }


                childDataUnit.Add("Image_BG", GlobalValues.GameObjs.SprResLoadDic[GlobalValues.QUEST_PARAMETER.QUEST_COLOR_RESOURCES_NAME + TypeBTg + GlobalValues.ERROR_PARAMETER.COLOR_IMAGE_PATH_END]);
                childDataUnit.Add("color_Image_BG", GlobalValues.GameObjs.MyColorResLoadDic[GlobalValues.GAME_PARAMETER.MY_COLOR_NAME[(int)GlobalValues.GAME_PARAMETER.MY_COLOR.NOTHING]]);

                // TotalCount starts as the number of quests sharing this quest's Type and is
                // reduced below once for each of them whose colour is in NOT_COUNT_COLOR.
                int TotalCount = Array.FindAll(GlobalValues.GameValues.QuestDataArr, x => x.Type == questData.Type).Length;



                int count = 0;
                bool isBreak = true;

                // count becomes this quest's 1-based position among the counted quests of its
                // Type, in QuestDataArr order. Example: a Type with four quests, one of them in
                // NOT_COUNT_COLOR and the others with IDs 10, 11 and 12, shows 2/3 for quest 11.
                for (int j = 0; j < GlobalValues.GameValues.QuestDataArr.Length; j++)
                {
                    if (GlobalValues.GameValues.QuestDataArr[j].Type == questData.Type)
                    {//找到型態分類一樣的任務                    

                        //找到數量扣除不顯示數量 (ex 第五章)
                        if (GlobalValues.QUEST_PARAMETER.NOT_COUNT_COLOR.Contains(GlobalValues.GameValues.QuestDataArr[j].Color))
                        {
                            TotalCount--;
                        }
                        else

                        if (isBreak)
                        {
                            if (questData.ID != GlobalValues.GameValues.QuestDataArr[j].ID)
                            {
                                count++;
                            }
                            else
                            {
                                count++;
                                isBreak = false;
                            }
                        }
                    }
                }

                childDataUnit.Add("TextmeshNotChangeFont_total", count + "/" + TotalCount);

                // The icon sprite key uses the same prefix and suffix as the background, with the
                // quest's Icon value in between.
                childDataUnit.Add("Image_Icon", GlobalValues.GameObjs.SprResLoadDic[GlobalValues.QUEST_PARAMETER.QUEST_COLOR_RESOURCES_NAME + questData.Icon + GlobalValues.ERROR_PARAMETER.COLOR_IMAGE_PATH_END]);
                childDataUnit.Add("active_Image_Icon", true);  
                string mes_new = "";
                // HasQuestNewTipList is indexed by the same slot i as HasQuestList; an IS_NEW
                // value appends a coloured new marker to the title.
                if (GlobalValues.GameValues.PlayerData.HasQuestNewTipList[i] == (int)GlobalValues.QUEST_PARAMETER.QUEST_NEW_ENUM.IS_NEW)
                {
                    mes_new = GlobalValues.HTML_COLOR.HTML_START + GlobalValues.QUEST_PARAMETER.HTML_COLOR.QUEST_NEW + GlobalValues.HTML_COLOR.COLOR_END + GlobalValues.QUEST_PARAMETER.MESS_NEW + GlobalValues.HTML_COLOR.HTML_END;
                }
                childDataUnit.Add("Textmesh_title", GlobalValues.GameObjs.TextTableResLoadDic[GlobalValues.QUEST_PARAMETER.CLASS_NAME.ToLower()].GetFieldTextForLanguage(questData.ID + GlobalValues.QUEST_PARAMETER.QUEST_TITLE, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + mes_new);
        
            }
             
            sortedDataList.Add(childDataUnit);
        }


        //再把沒解鎖的移到最後面  
        for (int i = 0; i < sortedDataList.Count; ++i)
        {
            for (int j = i + 1; j < sortedDataList.Count; ++j)
            {
                if (sortedDataList[i]["Textmesh_title"].ToString() == no_data_str)
                {
                    Hashtable temp = sortedDataList[i];
                    sortedDataList.RemoveAt(i);
                    sortedDataList.Add(temp);
                }
            }
        }

        // The list is published before commonInitData, so hover lookups in BtnQuestUnit index the
        // same sorted rows that are displayed.
        GlobalValues.GameValues.SortedQuestPanelDataList = sortedDataList;
        // The slot count equals sortedDataList's length once the loop has finished without
        // returning early.
        commonInitData(GlobalValues.GameValues.PlayerData.HasQuestList.Count);
    }

    /// <summary>
    /// 執行ListItem顯示
    /// </summary>
    /// <param name="index"></param>
    protected override void commonDealDataInfor(int index)
    {   
        // index is a position in the sorted list, so on-screen order follows the sort, not
        // HasQuestList.
        unit_lists_data.Add(sortedDataList[index]);
    }


    /// <summary>
    /// 補空unit
    /// </summary>
    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable DataUnit = new Hashtable();
        // When is_show_the_no_data_unit is false, the filler row is marked inactive; otherwise it
        // stays a row with no fields.
        if (!this.is_show_the_no_data_unit)
        {
            //文字即便什麼都不顯示 就算間隔也會影響 因此要使用顯示消失
            DataUnit.Add("activeAll", false);
        }

        unit_lists_data.Add(DataUnit);
    }


    protected override void OnEnable()
    {
        // Data is rebuilt before base.OnEnable runs, so the base enable logic works with the fresh
        // rows.
        updateNewData();

        base.OnEnable();
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
    }

    /// <summary>
    /// 更新新資料
    /// </summary>
    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
