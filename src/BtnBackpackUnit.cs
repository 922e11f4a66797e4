/*
 * Handles one slot button in the backpack list. A click works out the absolute index of the item,
 * reads the item's ID from the tab's player list and loads its data into the shared
 * ThisBapackBackItem. It then sets up the description panel's use button and text, and shows that
 * panel. The tab index and the chosen index are stored in GameValues so that BtnDesBtn can later
 * refresh the right tab. OnDisable and OnEnable together restore the button's anchored position
 * each time it is shown again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
using static GlobalValues.SETTING_PARAMETER;
using static GlobalValues.SYSTEM_PARAMETER;
using static GlobalValues.GeneralValues;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;

public class BtnBackpackUnit : BtnCtrlParent
{


    /// <summary>
    /// Absolute index into the player's list, recomputed on each click.
    /// </summary>
    int thisBtnIndex;
    /// <summary>
    /// Position of this button inside custom_create_units; used only when the panel pages custom
    /// units.
    /// </summary>
    int pageBtnIndex;

    BackpackPanel ctrlPanel;
    int thisType;


    int BackpackItemID;


    private BtnCommonFunc btnCommonFunc = new BtnCommonFunc();

    private bool isInit;
    /// <summary>
    /// Anchored position recorded on the first disable and restored on every later enable.
    /// </summary>
    private Vector2 oPos;

    // Start is called before the first frame update
    void Start()
    {
        // The grandparent's sibling index gives the tab, matching the BackpackPanel at the same
        // child index under BackpackListPanel.
        thisType = CachedTransform().parent.parent.GetSiblingIndex();

        ctrlPanel = GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel].transform.GetChild(thisType).gameObject.GetComponent<BackpackPanel>();

        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            // Array.IndexOf gives -1 if this object is not in custom_create_units.
            pageBtnIndex = Array.IndexOf(ctrlPanel.custom_create_units, this.CachedGameObject());


            
        }




    }

    public override void OnBtn()
    {

        GlobalValues.GameValues.BackpackItemGroupPanelsIndex = thisType;





        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            // Converts the on-page slot into a list index. For example, with 8 units per page,
            // slot 2 on page 3 gives 2 + 8 × 2 = 18.
            thisBtnIndex = pageBtnIndex + ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage()-1);
        }
        else
        {
            thisBtnIndex = CachedTransform().GetSiblingIndex();
        }

        GlobalValues.GameValues.BackpackItemBtnLastChosenIndex = thisBtnIndex;


        btnCommonFunc.Toggle(this.CachedGameObject(), this.CachedTransform());





        // Tab 0 reads items and tab 1 reads concepts. Any other tab keeps the ID from the previous
        // click.
        if (thisType == 1)
        {
            BackpackItemID = GlobalValues.GameValues.PlayerData.HasConceptList[thisBtnIndex];
        }
        else if (thisType == 0)
        {
            BackpackItemID = GlobalValues.GameValues.PlayerData.HasBackpackItemList[thisBtnIndex];
        }


        try
        {
            // Array.Find returns null for an unknown ID. The .Type read below then throws, and the
            // catch reports it.
            GlobalValues.GameValues.ThisBapackBackItem = Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == BackpackItemID);

            // The normal use label is set first; only the non-explore branch of type 4 replaces
            // it.
            GlobalFuncs.SetText(ctrlPanel.DesBtnObj, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("BackpackItem_Des_Btn_Text_Normal_Use", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));


            // Type 3 items can always be used, and type 4 only in explore mode. All other types
            // hide the use button.
            if (GlobalValues.GameValues.ThisBapackBackItem.Type == 3)
            {
                ctrlPanel.DesBtnObj.SetActive(true);
                ctrlPanel.DesBtn.interactable = true;

            }
            else if (GlobalValues.GameValues.ThisBapackBackItem.Type == 4)
            {
                ctrlPanel.DesBtnObj.SetActive(true);

                if (GlobalValues.GameValues.IsExploreMode)
                {
                    ctrlPanel.DesBtn.interactable = true;
                }
                else
                {

                    GlobalFuncs.SetText(ctrlPanel.DesBtnObj, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("BackpackItem_Des_Btn_Text_Only_Explore", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
                    ctrlPanel.DesBtn.interactable = false;
                }

            }
            else
            {
                ctrlPanel.DesBtnObj.SetActive(false);
            }


            // The description key is the ID plus "_description", read in the current language.
            GlobalFuncs.SetText(GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel], GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()].GetFieldTextForLanguage((GlobalValues.GameValues.ThisBapackBackItem.ID) + "_description", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), true);


        }
        catch (Exception)
        {


            string msg = "很可能BackpackItemData.xlsx的不存在該ID:" + BackpackItemID;

            GlobalFuncs.SystemMsgAddWords(msg, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg);
        }
        // This sits outside the try, so the description panel is shown even when the lookup
        // failed.
        GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].GetComponent<Doozy.Engine.UI.UIView>().Show();
    }


    private void OnDisable()
    {
        // Only the first disable records the position, so oPos keeps the layout position from
        // before any later movement.
        if (isInit == false)
        {
            oPos = this.CachedGameObject().GetComponent<RectTransform>().anchoredPosition;
        }
        isInit = true;
    }

    private void OnEnable()
    {
        // Before the first disable there is no saved position, so nothing is restored.
        if (isInit==true)
        {
            RectTransform tmpCom = this.CachedGameObject().GetComponent<RectTransform>();
            if (tmpCom.anchoredPosition != oPos)
            {
                tmpCom.anchoredPosition = oPos;
            }

        }
    }


}
