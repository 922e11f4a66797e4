/*
 * Handles a chip button in the right-hand chip list of the equipment panel. Pressing it places
 * that chip into the left-hand group of used-chip slots. It fills the first empty, interactable
 * slot; when every slot is taken it replaces slot 0 and re-enables the button of the chip that
 * slot held. The button's index into PlayerData.HasChipList comes from its place in the current
 * page of pooled units, or else from its sibling index. After each placement, IsSameChip and
 * BtnEquipmentUnit.isEquipSame decide whether the execute button is enabled, and hovering shows
 * the chip's localized name and description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BtnChipUnit : BtnCtrlParent
{
    /// <summary>
    /// Parent of the left-hand used-chip slots; each child holds a BtnUsedChipUnit, and a negative
    /// PlayerDataChipIndex marks that slot as empty.
    /// </summary>
    private Transform GroupUsedChipTra;
    private ChipPanel ctrlPanel;
    /// <summary>
    /// Index into PlayerData.HasChipList, recomputed on every press and hover rather than in Start,
    /// because in paged mode the same unit shows a different chip on each page.
    /// </summary>
    public int thisBtnIndex;
    /// <summary>
    /// Position of this unit inside custom_create_units, set once in Start; it stays at its default
    /// 0 when the panel is not both custom and paged.
    /// </summary>
    public int pageBtnIndex;
    private Button thisBtn;
    private ChipData chipData;

    // Start is called before the first frame update
    void Start()
    {
        thisBtn = gameObject.GetComponent<Button>();
        GroupUsedChipTra = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_UsedChip].transform;
        ctrlPanel = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.ChipPanel].GetComponent<ChipPanel>();
        // In paged custom mode the units are a fixed pool reused on every page, so only the pool
        // slot is stored here and the page offset is added later.
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            pageBtnIndex = Array.IndexOf(ctrlPanel.custom_create_units, CachedGameObject());
        }
    }

    //進左邊prefab
    public override void OnBtn()
    {
        // Disables this button so the same chip is not placed twice; the full-slot branch below
        // turns a chip button back on when its chip is pushed out of slot 0.
        thisBtn.interactable = false;
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            // Example: with 8 units per page, unit 2 on page 3 gives 2 + 8 * (3 - 1) = 18.
            thisBtnIndex = pageBtnIndex + ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage() - 1);
        }
        else
        {
            thisBtnIndex = CachedTransform().GetSiblingIndex();
        }
        //找到左邊有塞或沒塞晶片的格子
        int tmp_forSet = -1; //紀錄空的晶片格的index
        int tmpUsedChipCount = GroupUsedChipTra.childCount;
        if (GlobalValues.GameValues.IsFirstInitUsedChipPanel == false) { GlobalValues.GameValues.IsFirstInitUsedChipPanel = true; }
        Animator tmpAnime = null;
        // Scans the slots in order for the first one that is both empty and interactable; an empty
        // but non-interactable slot is skipped. tmpAnime follows the last slot visited, which
        // after the break is the chosen slot.
        for (int i = 0; i < tmpUsedChipCount; i++)
        {
            Transform usedChipUnitTra = GroupUsedChipTra.GetChild(i);
            BtnUsedChipUnit btnUsedChipUnit = usedChipUnitTra.GetComponent<BtnUsedChipUnit>();
            tmpAnime = btnUsedChipUnit.animeCtrl;
            Button usedChipUnitButton = usedChipUnitTra.GetComponent<Button>();
            if (btnUsedChipUnit.PlayerDataChipIndex < 0 && usedChipUnitButton.interactable == true)
            {
                tmp_forSet = i;
                break;
            }
        }
        // No free slot: slot 0 is overwritten, so the chip it held has to get its panel button
        // back.
        if (tmp_forSet == -1) { //全滿
            tmp_forSet = 0; //取index=0的晶片格
            BtnUsedChipUnit btnUsedChipUnit = GroupUsedChipTra.GetChild(0).GetComponent<BtnUsedChipUnit>();
            tmpAnime = btnUsedChipUnit.animeCtrl;
            // The looked-up value is not used; the lookup only reports, through the system message
            // and the error log, a slot-0 index that HasChipList does not contain.
            try
            {
                PlayerHasChipUnit debugVal = GlobalValues.GameValues.PlayerData.HasChipList[btnUsedChipUnit.PlayerDataChipIndex];
            } catch(Exception ex)
            {
                string tmp_debugstr = ex.ToString() + "要存取PlayerData的HasChipList並沒有[" + btnUsedChipUnit.PlayerDataChipIndex + "]index值";
                GlobalFuncs.SystemMsgAddWords(tmp_debugstr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmp_debugstr);
            }

            if (ctrlPanel.is_custom && ctrlPanel.is_page)
            { //將Panel上的對應晶片btn反灰變回
                for (int i = 0; i < ctrlPanel.custom_create_units.Length; i++)
                {
                    BtnChipUnit tmpbtnchip = ctrlPanel.custom_create_units[i].GetComponent<BtnChipUnit>();
                    Button tmpChipButton = ctrlPanel.custom_create_units[i].GetComponent<Button>();

                    // Only the unit on the current page whose page-adjusted index equals the
                    // evicted chip is re-enabled; if that chip sits on another page, no button
                    // changes here.
                    if (i + ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage() - 1) == btnUsedChipUnit.PlayerDataChipIndex)
                    {
                        tmpChipButton.interactable = true; //反灰變回
                    }
                }
            }
            else if (btnUsedChipUnit.PlayerDataChipIndex >= 0 && btnUsedChipUnit.PlayerDataChipIndex < CachedTransform().parent.childCount)
            { //將Panel上的對應晶片btn反灰變回
                // Non-paged case: the evicted chip index is used as a sibling index under this
                // button's parent, guarded by the range check above.
                CachedTransform().parent.GetChild(btnUsedChipUnit.PlayerDataChipIndex).GetComponent<Button>().interactable = true;
            }
        }

        //左邊格子塞晶片
        tmpAnime.Play("ChipDataIn");
        // The animation just played belongs to the chosen slot, which now stores this chip's
        // HasChipList index and shows its name and Ammo count.
        BtnUsedChipUnit thisBtnUsedChipUnit = GroupUsedChipTra.GetChild(tmp_forSet).GetComponent<BtnUsedChipUnit>();
        thisBtnUsedChipUnit.PlayerDataChipIndex = thisBtnIndex;
        // The name key is the chip ID plus "_name" in the "chipinfo" text table, read in the
        // language from the settings.
        string tempText = GlobalValues.GameObjs.TextTableResLoadDic["ChipInfo".ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.PlayerData.HasChipList[thisBtnIndex].ID + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        GlobalFuncs.SetText(thisBtnUsedChipUnit.NameText.gameObject, tempText, false, true);
        GlobalFuncs.SetText(thisBtnUsedChipUnit.LeftTimeText.gameObject, GlobalValues.GameValues.PlayerData.HasChipList[thisBtnIndex].Ammo.ToString(), false, true);
        // True when the parts or the chips differ from the saved ones; it enables apply.
        bool isAnyChanged = false;
        // Apply becomes available when either the chosen parts or the chip layout differ from the
        // saved ones.
        if (BtnEquipmentUnit.isEquipSame() == false || BtnChipUnit.IsSameChip() == false)
        {
            isAnyChanged = true;
        }
        GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = isAnyChanged;
    }

    //右邊晶片格子與左邊index晶片是否相同
    public static bool IsSameChip()
    {
        // Builds the saved layout as ChipMax entries, where entry k holds the HasChipList index
        // whose InsertIndex is k or -1, then reads the first ChipMax slots the same way and
        // compares element by element. Example: ChipMax 3 with chips 0 and 4 inserted at 2 and 0
        // gives [4, -1, 0]; slots holding 4, -1, 0 return true. An empty slot matches only if it
        // holds exactly -1.
        bool ret = false; //剛好晶片配置和索引一模一樣才會是true
        List<int> playerDataIndexList = new List<int>(); //代表正確的晶片接法和索引
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.ChipMax; i++)
        {
            playerDataIndexList.Add(-1);
        }
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasChipList.Count; i++)
        {
            if (GlobalValues.GameValues.PlayerData.HasChipList[i].InsertIndex >= 0)
            {
                // If two chips share one InsertIndex, the later one in HasChipList wins the entry.
                playerDataIndexList[GlobalValues.GameValues.PlayerData.HasChipList[i].InsertIndex] = i;
            }
        }

        List<int> chipPanelIndexList = new List<int>();//代表左邊晶片格子的設定和索引
        Transform GroupUsedChipTra = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_UsedChip].transform;
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.ChipMax; i++)
        {
            int tmpChipId = GroupUsedChipTra.GetChild(i).GetComponent<BtnUsedChipUnit>().PlayerDataChipIndex;
            chipPanelIndexList.Add(tmpChipId);
        }

        if (chipPanelIndexList.SequenceEqual(playerDataIndexList))
        {
            ret = true;
        }
        return ret;
    }

    //使用小按鈕效果
    public void OnMouseOver()
    {
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            // Same index rule as in OnBtn, so the hover text describes the chip a press would
            // place.
            thisBtnIndex = pageBtnIndex + ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage() - 1);
        }
        else
        {
            thisBtnIndex = CachedTransform().GetSiblingIndex();
        }
        string titleText = GlobalValues.GameObjs.TextTableResLoadDic["ChipInfo".ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.PlayerData.HasChipList[thisBtnIndex].ID + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        // The description uses the same table and language as the name, with the "_description"
        // suffix.
        string dictionaryText = GlobalValues.GameObjs.TextTableResLoadDic["ChipInfo".ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.PlayerData.HasChipList[thisBtnIndex].ID + "_description", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_ChipTitle], titleText, false, true);
        GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_ChipDescription], dictionaryText, false, true);
    }
}
