/*
 * Builds the display data for the adventure panel each time the panel is enabled. OnEnable calls
 * updateNewData, which runs initData and then setAllData. initData localizes the labels on each
 * custom unit's button, marks the player as adventuring, and writes the date and time of day into
 * the time label. It then fills unit_lists_data with one Hashtable per entry of AdventureDataArr.
 * Each Hashtable records whether the entry is open this week and, when this turn has an AVG for
 * the entry, which tip icon and effect flags to show.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine.UI;
using TMPro;

public class AdventurePanel : CreateListParent
{
    public override void Awake()
    {
        base.Awake();
    }
    /// <summary>
    /// Rebuilds unit_lists_data from scratch, so entries from an earlier enable never linger. The
    /// list follows the order of AdventureDataArr, and so does the index into
    /// ThisTurnAdventureAVGIDList, which must be at least as long.
    /// </summary>
    void initData()
    {
        for (int z = 0; z < custom_create_units.Length; z++) //左下按鈕
        {
            BtnAdventureUnitCtrl buttonCtrl = custom_create_units[z].GetComponentInChildren<BtnAdventureUnitCtrl>();

            if (buttonCtrl != null)
            {
                GlobalFuncs.SetText(buttonCtrl.TextBtnAVG.gameObject, GlobalFuncs.GetLangText("AdventureInfo".ToLower(),"TextBtnAVG"), false, true);
                GlobalFuncs.SetText(buttonCtrl.TextBtnExplore.gameObject, GlobalFuncs.GetLangText("AdventureInfo".ToLower(),"TextBtnExplore"), false, true);

            }
        }
        //Is Current Adventure Panel
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE;

        unit_lists_data = new List<Hashtable>();
        int length = GlobalValues.GameValues.AdventureDataArr.Length;
        string timeText ="";
        // ActionTimeNow picks the time-of-day word: 2, 3 and 4 map to afternoon, dusk and night,
        // and any other value, 1 included, falls to the default forenoon text.
        switch(GlobalValues.GameValues.PlayerData.ActionTimeNow)
        {
            default:
                timeText =GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Beforenoon", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
                break;
            case 2:
                timeText =GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Afternoon", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) ;
                break;
            case 3:
                timeText =GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Dusk", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) ;
                break;
            case 4:
                timeText =GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Night", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
                break;
        }

        // The label reads Month, a space, Day, a hyphen and the localized period word.
        GlobalFuncs.SetText(GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.Time], $"{GlobalValues.GameValues.Month} {GlobalValues.GameValues.Day}-{timeText}", false, false);


        for (int itemI = 0; itemI < length; itemI++)//設定Button
        {
            Hashtable hashTable = new Hashtable();
            // This is written on every pass, so once the loop ends it holds the last entry's
            // index.
            GlobalValues.GameValues.AdventureBtnIndex = itemI;

            bool activeAll = false;
            if (GlobalValues.GameValues.PlayerData.HasAdventureList.Any(ListUnit => ListUnit == GlobalValues.GameValues.AdventureDataArr[itemI].ID))
            {
                activeAll = true; //已解锁 activeALL是true
            }

            //周數判定(直接鎖活門)
            if (GlobalValues.GameValues.AdventureDataArr[itemI].OpenWeek != 0)//只要有填入週數限定(不为0)
            {
                // An entry with a nonzero OpenWeek is locked in every week but that one, even if
                // the player has unlocked it; OpenWeek 0 means no week limit.
                if (GlobalValues.GameValues.PlayerData.Week != GlobalValues.GameValues.AdventureDataArr[itemI].OpenWeek)
                {
                    activeAll = false;
                }
            }

            hashTable.Add("activeAll", activeAll); //所有unit都有btn 這裡的activeAll是沒鎖的 false代表變成pass的按鈕

            // This is never set to false here, so every entry that gets this key stores true.
            bool unitInteractable = true;

            //START UNIT
            if (GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[itemI] != -1) //have avg ,need to be have this_avg_btn!!
            {
                // Looks up the AVG record whose ID equals this turn's AVG ID for the entry. If
                // none matches, the entry keeps only activeAll and unitInteractable, with no image
                // or effect keys.
                AVGData AVGData_  = (Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[itemI]));
                if(AVGData_ != null)
                {
                    // The tip icon shows only for an unlocked entry whose AVG has a nonzero
                    // TipIcon. ICON_EFFECT then maps that icon to at most one effect flag: H sets
                    // active_FX_H, IMPORTANT sets active_FX_Mark, IDOLE sets active_FX_Node, and
                    // any other kind sets none.
                    if (AVGData_.TipIcon != 0 && unitInteractable && activeAll)//don't have IconTip_0
                    {
                        hashTable.Add("active_image_mark", true);
                        hashTable.Add("image_mark", GlobalValues.GameObjs.SprResLoadDic["adventure_tip_" + AVGData_.TipIcon]);
                        if (GlobalValues.ADVENTURE_PARAMETER.ICON_EFFECT[AVGData_.TipIcon] == GlobalValues.ADVENTURE_PARAMETER.TIP_ICON_EFFECT_KIND_ENUM.H)
                        {
                            hashTable.Add("active_FX_Mark", false);
                            hashTable.Add("active_FX_Node", false);
                            hashTable.Add("active_FX_H", true);
                        }
                        else if (GlobalValues.ADVENTURE_PARAMETER.ICON_EFFECT[AVGData_.TipIcon] == GlobalValues.ADVENTURE_PARAMETER.TIP_ICON_EFFECT_KIND_ENUM.IMPORTANT)
                        {
                            hashTable.Add("active_FX_Mark", true);
                            hashTable.Add("active_FX_Node", false);
                            hashTable.Add("active_FX_H", false);
                        }
                        else if (GlobalValues.ADVENTURE_PARAMETER.ICON_EFFECT[AVGData_.TipIcon] == GlobalValues.ADVENTURE_PARAMETER.TIP_ICON_EFFECT_KIND_ENUM.IDOLE)
                        {
                            hashTable.Add("active_FX_Mark", false);
                            hashTable.Add("active_FX_Node", true);
                            hashTable.Add("active_FX_H", false);
                        }                        
                        else
                        {
                            hashTable.Add("active_FX_Mark", false);
                            hashTable.Add("active_FX_H", false);
                            hashTable.Add("active_FX_Node", false);
                        }
                    }
                    else
                    {
                        hashTable.Add("active_image_mark", false);
                        hashTable.Add("active_FX_Node", false);
                        hashTable.Add("active_FX_Mark", false);
                        hashTable.Add("active_FX_H", false);
                    }
                }

                hashTable.Add("unitInteractable", unitInteractable);
                unit_lists_data.Add(hashTable);
            }
            else //not have avg data
            {
                // Entries without an AVG this turn carry only the activeAll key.
                unit_lists_data.Add(hashTable);
            }
        }
    }

    protected override void OnEnable()
    {
        updateNewData();
        
        base.OnEnable();
    }


	/// <summary>
	/// Public so the panel can be refreshed without being re-enabled; initData runs first so that
	/// unit_lists_data is filled before setAllData is called.
	/// </summary>
	public void updateNewData()
	{
		initData();
        setAllData();

	}
}
