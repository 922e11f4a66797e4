/*
 * Carries out a purchase of the entry that BtnShopBuyUnit stored in
 * GlobalValues.GameValues.thisShopData, so a unit must be selected first. It charges the cost,
 * lowers the owned stock and grants the sold item by kind. It then runs the shared after-action
 * steps and refreshes the list that matches this button's Type. The execute button ends disabled,
 * so another purchase needs a fresh selection, which repeats the unit's stock and money checks.
 */
using System;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;
using static GlobalValues.SHOP_PARAMETER;
public class BtnShopBuyExecute : BtnCtrlParent
{
    ItemSetAttr itemSetAttr = new ItemSetAttr();
    /// <summary>
    /// Selects which list panel and execute button are refreshed and disabled after the purchase.
    /// </summary>
    public TYPE_ENUM Type;
    public override void OnBtn()
    {
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.SHOP;
        GlobalFuncs.SystemMsgAddWords("目前玩家選擇執行商店", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        // The cost is taken before anything else, even if the stock lookup below fails.
        GlobalValues.GameValues.PlayerData.Money -= GlobalValues.GameValues.thisShopData.Cost;
        // Any exception from finding the owned shop entry or lowering its Inventory is sent to the
        // system message log and the Unity console, and the purchase still continues.
        try
        {
            var playerHasShop = GlobalValues.GameValues.PlayerData.HasShopList.Find(x => x.ID == GlobalValues.GameValues.thisShopData.ID);
            playerHasShop.Inventory -= 1;
        }
        catch (Exception e)
        {
            string msg = e.ToString() + "\nShopData ID:" + GlobalValues.GameValues.thisShopData.ID + ",GlobalValues.GameValues.PlayerData.HasShopList找不到";
            GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg);
        }
        // Shop Type 1 sells a backpack item and Type 2 sells a chip; SellID is looked up in the
        // matching data array.
        switch (GlobalValues.GameValues.thisShopData.Type)
        {
            case 1:       
                var data = Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == GlobalValues.GameValues.thisShopData.SellID);
                // Item Type 0 is granted as a concept, and Types 1, 3 and 4 go into the backpack.
                // Type 2 is applied through SetItemAttr with PLUS, and any other value is only
                // logged.
                switch (data.Type)
                {
                    case 0:
                        new UpdatePlayerConcept().Add(ref GlobalValues.GameValues.PlayerData, data.ID);
                        break;
                    case 1:
                    case 4:
                    case 3:
                        new UpdatePlayerBackpackItem().Add(ref GlobalValues.GameValues.PlayerData, data.ID);
                        break;
                    case 2:
                        itemSetAttr.SetItemAttr(GlobalValues.GameValues.PlayerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.BACKPACKITEM, data.ID, GlobalValues.GeneralValues.ValueSet_ENUM.PLUS);
                        break;
                    default:
                        Debug.LogError("BackpackItem.xlsx的ID[" + data.ID + "]輸入錯的Type:" + data.Type);
                        break;
                }
                break;
            case 2:
                ChipData dataChip = Array.Find(GlobalValues.GameValues.ChipDataArr, x => x.ID == GlobalValues.GameValues.thisShopData.SellID);
                new UpdatePlayerChip().Add(ref GlobalValues.GameValues.PlayerData, dataChip.ID);
                // Only chip purchases set ShopBoughtMessage.
                GlobalValues.GameValues.ShopBoughtMessage = GlobalValues.GameObjs.TextTableResLoadDic[GlobalValues.LANGUAGE_PARAMETER.ResultMessage.ToLower()].GetFieldTextForLanguage("ShopFinished", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
                break;
        }
        new AVGManager().NormalAVGExecute();
        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1]);
        if (Type == TYPE_ENUM.BACKPACKITEM)
        {
            GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBackpackItemListPanel].GetComponent<ShopBuyListPanel>().updateNewData();//不採用更新特定物件
            GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShoBackpackItemBtnExecute].GetComponent<Button>().interactable = false;
        }
        else
        {
            GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopChipListPanel].GetComponent<ShopBuyListPanel>().updateNewData();//不採用更新特定物件
            GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopChipBtnExecute].GetComponent<Button>().interactable = false;
        }
        GlobalFuncs.ShowAllPlayerData();
    }
}
