/*
 * Builds the item list for one tab of the backpack screen, either ordinary items or concepts,
 * depending on which sibling slot the panel sits in. Each refresh reads the player's owned-ID
 * list, hands its count to the base list class, and fills unit_lists_data with one entry per ID.
 * Each entry holds a localized name, an interactable flag and an icon sprite. Enabling the panel
 * or changing the page rebuilds everything through updateNewData. In explore mode, enabling also
 * lifts the backpack canvases onto the "OVER_AVG_UI" sorting layer.
 */
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization.SmartFormat;
using UnityEngine.UI;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
using static GlobalValues.SETTING_PARAMETER;
using static GlobalValues.SYSTEM_PARAMETER;
using static GlobalValues.GeneralValues;
public class BackpackPanel : CreateListParent
{

    /// <summary>
    /// Tab kind taken from the sibling index: 0 reads HasBackpackItemList and 1 reads
    /// HasConceptList.
    /// </summary>
    private int backpackType;

    public GameObject DesBtnObj;

    public Button DesBtn;
    public Button ItemTypeBtn;

    /// <summary>
    /// Holds the player's own list object, not a copy, so later changes to the player data show up
    /// here on the next rebuild.
    /// </summary>
    private List<int> playerHasList = new List<int>();



    public override void Awake()
    {
        base.Awake();
        // The panel's position among its siblings decides its tab kind, so reordering the list
        // children changes which data it shows.
        backpackType = CachedTransform().GetSiblingIndex();
    }

    void Start()
    {

    }


    void initData()
    {

        //初始化玩家持有的(最原始的資料)
        if (backpackType==1)
        {
            playerHasList = GameValues.PlayerData.HasConceptList;
        }
        else if (backpackType == 0)
        {
            playerHasList = GameValues.PlayerData.HasBackpackItemList;
        }

        commonInitData(playerHasList.Count);

    }

    /// <summary>
    /// Fills in one unit for a position in playerHasList by looking the ID up in
    /// BackpackItemDataArr.
    /// </summary>
    protected override void commonDealDataInfor(int index)
    {


        Hashtable unit_data = new Hashtable();

        BackpackItemData findData = Array.Find(GameValues.BackpackItemDataArr, x => x.ID == playerHasList[index]);

        // An unknown ID is reported and the method returns without adding anything, so
        // unit_lists_data gets no entry for that position.
        if (findData == null)
        {
            string msg = "BackpackItemData 沒有該 ID[" + playerHasList[index] + "]";

            GlobalFuncs.SystemMsgAddWords(msg, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg);
            return;
        }


        // The name key is the ID plus "_name" (ID 12 gives "12_name"), read from the
        // "backpackiteminfo" table in the current language. Smart.Format then fills placeholders
        // from the dialogue variables.
        unit_data.Add("textMesh_name", Smart.Format(GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()].GetFieldTextForLanguage((findData.ID) + "_name", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), GameValues.PlayerData.DialogueVarDict));


        unit_data.Add("interactable", true);


        // The sprite key is built and lowercased, so Icon "Key" becomes "backpackitem_key_1". A
        // missing key falls back to the "black" sprite so the unit still gets an image.
        var tmpString = "BackpackItem_" + findData.Icon + "_1";
        var resKeyString = tmpString.ToLower();
        if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(resKeyString))
        {
            string msg = "BackpackItemData裡ID為["+ findData.ID + "]的圖檔[" + findData.Icon + "]不存在於Image Adderressable";
            GlobalFuncs.SystemMsgAddWords(msg, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg);
            resKeyString = "black";
        }
        unit_data.Add("Image_Icon", GlobalValues.GameObjs.SprResLoadDic[resKeyString]);

        unit_lists_data.Add(unit_data);
    }



    /// <summary>
    /// Adds one extra unit past the real data. It carries activeAll=false only when the no-data
    /// unit is not shown, and is an empty table otherwise.
    /// </summary>
    protected override void dealMoreThanAllDataUnit()
    {

        Hashtable tmp_hashtable = new Hashtable();

        if (!is_show_the_no_data_unit)
        {
            tmp_hashtable.Add("activeAll", false);

        }

        unit_lists_data.Add(tmp_hashtable);

    }

    protected override void OnEnable()
    {
        // In explore mode the description panel, the use button and every canvas under the
        // backpack panel move to "OVER_AVG_UI" so they draw above the other UI.
        if (GlobalValues.GameValues.IsExploreMode)
        {
            GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].GetComponent<Canvas>().sortingLayerName = "OVER_AVG_UI";
            DesBtn.GetComponent<Canvas>().sortingLayerName = "OVER_AVG_UI";

            Canvas[] arr = GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackPanel].GetComponentsInChildren<Canvas>();
            foreach (Canvas item in arr)
            {
                item.sortingLayerName = "OVER_AVG_UI";
            }
        }
        // Data is rebuilt before base.OnEnable runs.
        updateNewData();
        base.OnEnable();
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
     
    }


    /// <summary>
    /// initData must run first so that playerHasList and the count match current player data before
    /// setAllData builds the units.
    /// </summary>
    public void updateNewData()
    {
        initData();
        setAllData();
    }


}
