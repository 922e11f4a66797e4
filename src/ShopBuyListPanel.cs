/*
 * Builds one shop list, either backpack items or chips depending on Type. initData hides the shop
 * tip and recreates the global list for its own Type. It keeps each ShopDataArr entry whose
 * conditions hold and gives it a stock from the player's saved shop record or from the table. It
 * adds that entry to the global list for the entry's type, and adds a player record the first time
 * an ID qualifies. commonDealDataInfor turns the entry at an index of this panel's list into a row
 * of name, cost, stock and icon; dealMoreThanAllDataUnit adds filler rows. The data is rebuilt on
 * each enable and page change.
 */
using Doozy.Engine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UIWidgets;
using UnityEngine;
using UnityEngine.Localization; 
using UnityEngine.Localization.SmartFormat;    

/// <summary>
/// 商店列表
/// </summary>
public class ShopBuyListPanel : CreateListParent
{
    /// <summary>
    /// 商店類型
    /// </summary>
    public GlobalValues.SHOP_PARAMETER.TYPE_ENUM Type;

    /// <summary>
    /// 商店列表
    /// </summary>
    List<ShopData> ShopShowList;

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 更新新資料
    /// </summary>
    public void updateNewData()
    {
        initData();
        setAllData();
    }


    /// <summary>
    /// 初始化並ShopData&ChipData讀出資料
    /// </summary>
    private void initData()
    { 
        // The tip is cleared both in the save data and on screen each time the list is built.
        GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Shop_Tip"] = false;  
        GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Shop_Tip].SetActive(false);   

        if (Type == GlobalValues.SHOP_PARAMETER.TYPE_ENUM.BACKPACKITEM)
        {
            GlobalValues.GameValues.ShopBackpackItemList = new List<ShopData>();
            // ShopShowList refers to the same list object as the global field, so entries added to
            // the global list below appear in it.
            ShopShowList = GlobalValues.GameValues.ShopBackpackItemList;
        }
        else
        {
            GlobalValues.GameValues.ShopChipList = new List<ShopData>();
            ShopShowList = GlobalValues.GameValues.ShopChipList;
        }

        int len = GlobalValues.GameValues.ShopDataArr.Length;
        for (int i = 0; i < len; i++)
        {
            int conditionLen = GlobalValues.GameValues.ShopDataArr[i].ConditionList.Count;
            bool isSatisfyCondition = true;
            for (int j = 0; j < conditionLen; j++)
            {
                string cond = GlobalValues.GameValues.ShopDataArr[i].ConditionList[j];
                // Conditions have the form kind^value, and only kind 2 is checked; other kinds
                // leave the entry allowed. Parts joined by & must all hold, and within a part, IDs
                // joined by or need one match in HasAVGList. Example: 2^5&7or8 needs 5, plus 7 or
                // 8.
                if (int.Parse(cond.Split('^')[0]) == 2)
                {
                    string[] condArr = cond.Split('^')[1].Split('&');
                    int condArrLen = condArr.Length;
                    for (int k = 0; k < condArrLen; k++)
                    {
                        int[] orArr = new int[] { };

                        try
                        {
                            orArr = System.Text.RegularExpressions.Regex.Split(condArr[k], "or", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                        }
                        catch(System.Exception ex)
                        {
                            orArr = new int[] { };

                            string callback = ex + "\n格式有誤，請檢查ShopData.xlsx,ID為["+ GlobalValues.GameValues.ShopDataArr[i].ID + "]的觸發條件參數有打錯[非中文字或多打&與or]";
                            GlobalFuncs.SystemMsgAddWords(callback, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(callback);
                        }

                        int orArrLen = orArr.Length;

                        // The loop stops at the first owned ID; reaching the last ID with no match
                        // fails the entry. An empty or unparsable part runs no iterations, so it
                        // does not fail the entry.
                        for (int l = 0; l < orArrLen; l++)
                        {
                            if (GlobalValues.GameValues.PlayerData.HasAVGList.Contains(orArr[l]))
                            {
                                break;
                            }

                            if(l == orArrLen - 1)
                            {
                                isSatisfyCondition = false;
                            }
                        }
                    }
                }
            }

            //滿足開啟條件
            if (isSatisfyCondition)
            {
                PlayerHasShopUnit theShop = new PlayerHasShopUnit();
                int inventory = GlobalValues.GameValues.ShopDataArr[i].Inventory;

                // A table Inventory of 0 is treated as 1, matching the maximum shown in
                // commonDealDataInfor.
                if (inventory == 0)
                    inventory = 1;

                // A saved record with this ID supplies the stock; without one, the new record
                // starts with the table stock.
                PlayerHasShopUnit hasShop = GlobalValues.GameValues.PlayerData.HasShopList.Find(x => x.ID == GlobalValues.GameValues.ShopDataArr[i].ID);

                if(hasShop != null)
                {
                    inventory = hasShop.Inventory;
                }
                else
                {
                    theShop.ID = GlobalValues.GameValues.ShopDataArr[i].ID;
                    theShop.Inventory = inventory;
                }

                // The row gets the resolved stock, while the maximum shown later is read from the
                // matching ShopDataArr entry.
                ShopData TheShop = GlobalFuncs.Clone(GlobalValues.GameValues.ShopDataArr[i]);
                TheShop.Inventory = inventory;

                // Entries go to the list for their own Type, not this panel's Type.
                if(TheShop.Type == (int)GlobalValues.SHOP_PARAMETER.TYPE_ENUM.BACKPACKITEM)
                {
                    GlobalValues.GameValues.ShopBackpackItemList.Add(TheShop);
                }
                else
                {
                    GlobalValues.GameValues.ShopChipList.Add(TheShop);
                }

                // The record is added only when no record with this ID exists, so rebuilding the
                // list does not add a second record for the same ID.
                if (hasShop == null)
                {
                    GlobalValues.GameValues.PlayerData.HasShopList.Add(theShop);
                }
            }
        }

        if(Type == GlobalValues.SHOP_PARAMETER.TYPE_ENUM.BACKPACKITEM)
        {
            // Only the list for this panel's Type sets the row count.
            commonInitData(GlobalValues.GameValues.ShopBackpackItemList.Count);
        }
        else
        {
            commonInitData(GlobalValues.GameValues.ShopChipList.Count);
        }
    }


    /// <summary>
    /// 執行ListItem顯示
    /// </summary>
    /// <param name="index"></param>
    protected override void commonDealDataInfor(int index)
    {
        Hashtable DataUnit = new Hashtable();
        // errTxt is read before the try block so the catch can include a SellID in its message.
        string errTxt = GlobalValues.GameValues.ShopDataArr[index].SellID.ToString();

        try
        {  
            int inventory = 0;

            inventory = ShopShowList[index].Inventory;

            // The maximum comes from the table entry with the same ID, with 0 read as 1 as in
            // initData.
            int inventoryMax = Array.Find(GlobalValues.GameValues.ShopDataArr, x => x.ID == ShopShowList[index].ID).Inventory;

            if (inventoryMax == 0)
                inventoryMax = 1;

            //=====先去取該物品名稱
            string ItemName = "";
            string iconTxt = "";

            // Backpack item names are SmartFormat templates filled from the player's
            // DialogueVarDict; chip names come directly from GetLangText.
            if (ShopShowList[index].Type == (int)GlobalValues.SHOP_PARAMETER.TYPE_ENUM.BACKPACKITEM)
            {
                BackpackItemData ItemData = Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == ShopShowList[index].SellID);
                ItemName = Smart.Format(GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()].GetFieldTextForLanguage(ItemData.ID + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), GlobalValues.GameValues.PlayerData.DialogueVarDict);
                // Icon 3 gives BackpackItem_3_1, which is lowercased below to match SprResLoadDic
                // keys.
                iconTxt = "BackpackItem_" + ItemData.Icon + "_1";
            }
            else if (ShopShowList[index].Type == (int)GlobalValues.SHOP_PARAMETER.TYPE_ENUM.CHIP)
            {
                ChipData ItemData = Array.Find(GlobalValues.GameValues.ChipDataArr, x => x.ID == ShopShowList[index].SellID);
                ItemName = GlobalFuncs.GetLangText("ChipInfo", ItemData.ID + "_name");
                iconTxt = ItemData.Icon;
            }

            DataUnit.Add("TextMesh_ItemName", ItemName);
            DataUnit.Add("TextmeshNotChangeFont_money", ShopShowList[index].Cost);


            string inventoryStr = inventory.ToString() ?? "";

            // Stock 0 is wrapped in a red rich-text colour tag; other values show as plain
            // numbers.
            if (inventory == 0)
            {
                inventoryStr = "<color=red>" + inventory.ToString() + "</color>";
            }

            DataUnit.Add("TextmeshNotChangeFont_inventory", inventoryStr);
            DataUnit.Add("TextmeshNotChangeFont_inventoryMax", inventoryMax);

            string IconPath = iconTxt.ToLower();

            // A missing icon falls back to the sprite keyed "red" and logs which item's icon was
            // not found.
            if (GlobalValues.GameObjs.SprResLoadDic.ContainsKey(IconPath))
            {
                DataUnit.Add("Image_ItemIcon", GlobalValues.GameObjs.SprResLoadDic[IconPath]);
            }
            else
            {
                DataUnit.Add("Image_ItemIcon", GlobalValues.GameObjs.SprResLoadDic["red"]);


                if (ShopShowList[index].Type == (int)GlobalValues.SHOP_PARAMETER.TYPE_ENUM.BACKPACKITEM)
                {
                    GlobalFuncs.ErrorLog("BackpackItemdata ID[" + ShopShowList[index].SellID + "] icon[" + iconTxt + "] not in the addressable Image");
                }
                else
                {
                    GlobalFuncs.ErrorLog("ChipData ID[" + ShopShowList[index].SellID + "] icon[" + iconTxt + "] not in the addressable Image");
                }
            }

            DataUnit.Add("interactable", true);

            // The row is added only when every step above succeeds; on an exception the catch logs
            // it and the list gets one row fewer.
            unit_lists_data.Add(DataUnit);
        }
        catch (System.Exception ex)
        {
            string log = ex + "\n很可能ShopData.xlsx的SellID:" + errTxt + ",BackpackItemData.xlsx找不到";
            GlobalFuncs.SystemMsgAddWords(log, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(log);
        }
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
}
