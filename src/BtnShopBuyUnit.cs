/*
 * Handles a click on one shop list cell. It works out which shop entry the cell shows and enables
 * the execute button only when that entry has stock and the player can afford it. It then fills
 * and shows the description panel and stores the entry in GlobalValues.GameValues.thisShopData for
 * BtnShopBuyExecute. Start caches the panel references and the cell's starting anchored position,
 * and OnEnable puts the cell back at that position whenever it is re-enabled.
 */
using Doozy.Engine.UI;
using System;
using UnityEngine;
using UnityEngine.UI;
using static GlobalValues.SHOP_PARAMETER;

public class BtnShopBuyUnit : BtnCtrlParent
{
    BtnCommonFunc btnCommonFunc = new BtnCommonFunc();

    //第幾排物品欄，初始化判斷為第一排，之後會依照物品欄位置一格=1行物品改變數值
    int thisBtnIndex;
    //如果有自定義動態生成格子機制，就會使用custom_create_units的基底
    int pageBtnIndex;
    ShopBuyListPanel ctrlPanel;
    UIView uiview;
    System.Collections.Generic.List<ShopData> ShopShowList;
    GameObject BtnExecuteObj;
    /// <summary>
    /// Set by the first Start. Unity calls OnEnable before that first Start, so OnEnable then skips
    /// restoring a position that has not been recorded yet.
    /// </summary>
    bool isInit = false;
    /// <summary>
    /// Anchored position, recorded once at the first Start.
    /// </summary>
    Vector2 oPos;
    void Start()
    {
        uiview = GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel].GetComponent<UIView>();
        ctrlPanel = CachedGameObject().GetComponentInParent<ShopBuyListPanel>();        
        // In paged custom layouts the cell's slot is its position in custom_create_units. IndexOf
        // gives -1 if the cell is not listed there.
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            pageBtnIndex = Array.IndexOf(ctrlPanel.custom_create_units, CachedGameObject());
        }
        if (!isInit)
        {
            oPos = CachedGameObject().GetComponent<RectTransform>().anchoredPosition;
        }
        isInit = true;
    }

    public override void OnBtn()
    {
        // Example: slot 2 of 5 custom cells on page 3 gives 2 + 5 * (3 - 1) = 12. Unpaged lists
        // use the sibling index directly.
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            //上一排的按钮+这一排的个数（自定义的面板Obj组长）*页数
            thisBtnIndex = pageBtnIndex + ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage() - 1);
        }
        else
        {
            thisBtnIndex = CachedTransform().GetSiblingIndex();
        }
        if (ctrlPanel.Type == TYPE_ENUM.BACKPACKITEM)
        {
            ShopShowList = GlobalValues.GameValues.ShopBackpackItemList;
            BtnExecuteObj = GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShoBackpackItemBtnExecute];
        }
        else
        {
            ShopShowList = GlobalValues.GameValues.ShopChipList;
            BtnExecuteObj = GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopChipBtnExecute];
        }
        GlobalValues.GameValues.ShopBtnLastChosenIndex = thisBtnIndex;        
        // The displayed list entry supplies only the ID. Cost, Type and SellID come from the
        // ShopDataArr record with that ID.
        ShopData thisShopData = Array.Find(GlobalValues.GameValues.ShopDataArr, x => x.ID == ShopShowList[thisBtnIndex].ID);
        // Any nonzero Inventory counts as stock. With stock, the button is turned back off if the
        // money would drop below zero, for example 50 money against a cost of 80 gives -30.
        if (ShopShowList[thisBtnIndex].Inventory != 0)
        {
            BtnExecuteObj.GetComponent<Button>().interactable = true;

            if (GlobalValues.GameValues.PlayerData.Money - thisShopData.Cost < 0)
            {
                BtnExecuteObj.GetComponent<Button>().interactable = false;
                GlobalFuncs.SystemMsgAddWords("\n<color='#ff0000'>這個你錢不夠</color>\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
        }
        else
        {
            BtnExecuteObj.GetComponent<Button>().interactable = false;
            GlobalFuncs.SystemMsgAddWords("\n<color='#ff0000'>這個沒有庫存</color>\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }

        btnCommonFunc.Toggle(CachedGameObject(), CachedTransform());
        try
        {
            string temp = "";
            // Any Type other than 1 or 2 leaves the description text empty.
            switch (thisShopData.Type)
            {
                case 1:
                    var BackpackItemData = Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == thisShopData.SellID);
                    temp = GlobalValues.GameObjs.TextTableResLoadDic[GlobalValues.LANGUAGE_PARAMETER.BackpackItemInfo.ToLower()].GetFieldTextForLanguage(BackpackItemData.ID + "_description", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
                    break;
                case 2:
                    var ChipData = Array.Find(GlobalValues.GameValues.ChipDataArr, x => x.ID == thisShopData.SellID);
                    temp = GlobalFuncs.GetLangText(GlobalValues.LANGUAGE_PARAMETER.ChipInfo, ChipData.ID + "_description");
                    break;

            }
            GlobalFuncs.SetText(GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel], temp, true, true);
            // Stored only after the description is set, so an exception above leaves the
            // previously stored selection in place.
            GlobalValues.GameValues.thisShopData = thisShopData;
        }
        catch (Exception e)
        {
            string msg = e.ToString() + "\n很可能ShopData.xlsx的SellID:" + thisShopData.SellID + ",BackpackItemData.xlsx or ChipData.xlsx找不到";
            GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg);
        }

        // Shows the description panel that BtnCloseShop hides.
        uiview.Show(false);
    }

    public void MouseEnter()
    {
    }

    public void MouseExit()
    {
    }
    private void OnEnable()
    {
        if (isInit)
        {
            RectTransform temp = CachedGameObject().GetComponent<RectTransform>();
            if (temp.anchoredPosition != oPos)
            {
                temp.anchoredPosition = oPos;
            }
        }        
    }
}
