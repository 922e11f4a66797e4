/*
 * Rewrites the language-dependent UI for the current LANGUAGE setting, and checks AVG
 * trigger-condition strings. UILang looks up every text registered in UITextObjsDict in the
 * "uitext" table and writes it back. It applies the language's font, size and spacing to the
 * dialogue input and response texts and sets the week label. Then, for each panel that is active
 * right now, it rebuilds the panel's list. Where a description panel is open, it re-selects the
 * entry at a shared last-chosen index so that text is redrawn too. CheckAVGAndOrCondition only
 * reports bad conditions: it splits a condition string into '&' groups of 'or' alternatives and
 * reports any entry that does not parse or is not an AVGData ID.
 */
using UnityEngine;
using GlobalValues;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Collections.Generic;
using TMPro;
using System.Text.RegularExpressions;

using static GlobalValues.GameObjs;
using static GlobalValues.GameValues;
using static GlobalValues.SYSTEM_PARAMETER;
using static GlobalFuncs;

using DG.Tweening;


public partial class GameInit : MyMonoBehaviour
{

    public static void UILang() {
        //Lang
        GameValues.PlayerData.ActionTimeNow = GameValues.PlayerData.ActionTimeNow;
        // Each enum key's name, as a string, is the field name looked up in the UIText table, so
        // renaming an enum member changes which text row it reads.
        foreach (KeyValuePair<UITextObjsDict_ENUM, GameObject> kv in GlobalValues.GameObjs.UITextObjsDict) {
            // SetText always writes the text and the language's font, so each entry is rewritten even
            // if its key is unchanged.
            SetText(kv.Value, TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage(kv.Key.ToString(), GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        // FontDict and FontSizeDict are indexed directly, so a language missing from either
        // dictionary throws here. FontCharSpacingDict is optional: without an entry, the previous
        // spacing stays.
        CustomFont tmp_to_cf1 = GlobalValues.GameObjs.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.InPutNameText].GetComponent<CustomFont>();
        TextMeshProUGUI tmp_text1 = GlobalValues.GameObjs.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.InPutNameText].GetComponent<TextMeshProUGUI>();
        tmp_text1.font = tmp_to_cf1.FontDict[GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        // Setting both fontSizeMax and fontSize keeps the upper bound in line with the new size.
        tmp_text1.fontSizeMax = tmp_to_cf1.FontSizeDict[GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        tmp_text1.fontSize = tmp_to_cf1.FontSizeDict[GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        if (tmp_to_cf1.FontCharSpacingDict.ContainsKey(GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))) {
            tmp_text1.characterSpacing = tmp_to_cf1.FontCharSpacingDict[GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        }

        CustomFont tmp_to_cf2 = GlobalValues.GameObjs.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.Text_Response].GetComponent<CustomFont>();
        TextMeshProUGUI tmp_text2 = GlobalValues.GameObjs.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.Text_Response].GetComponent<TextMeshProUGUI>();
        tmp_text2.font = tmp_to_cf2.FontDict[GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        tmp_text2.fontSizeMax = tmp_to_cf2.FontSizeDict[GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        tmp_text2.fontSize = tmp_to_cf2.FontSizeDict[GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        if (tmp_to_cf2.FontCharSpacingDict.ContainsKey(GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))) {
            tmp_text2.characterSpacing = tmp_to_cf2.FontCharSpacingDict[GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        }
        // Each response option copies font and sizes from Text_Response, but not its character
        // spacing. Children with no TextMeshProUGUI in their hierarchy are skipped.
        Transform tf_text_response = GlobalValues.GameObjs.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.Group_Response].transform;
        for (int i = 0; i < tf_text_response.childCount; i++) {
            TextMeshProUGUI response_text = tf_text_response.GetChild(i).GetComponentInChildren<TextMeshProUGUI>();
            if (response_text) {
                response_text.font = tmp_text2.font;
                response_text.fontSizeMax = tmp_text2.fontSizeMax;
                response_text.fontSize = tmp_text2.fontSize;
            }
        }

        // The row key is built from the week number, so Week 3 reads the field "Week_3".
        SetText(GlobalValues.GameObjs.MainPanelObjsDict[MainPanelObjsDict_ENUM.Text_Week], TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Week_" + GameValues.PlayerData.Week.ToString(), GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        ChangDialogueFont();

        // Only active panels are refreshed. OnEnable is called by hand on the first child of each
        // active list entry so the tree view re-runs its enable logic without being toggled.
        if (GlobalValues.GameObjs.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.InventionListPanel].activeInHierarchy) {
            for (int i = 0; i < GlobalValues.GameObjs.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.InventionListPanel].transform.childCount; i++) {
                if (GlobalValues.GameObjs.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.InventionListPanel].transform.GetChild(i).gameObject.activeInHierarchy) {
                    GlobalValues.GameObjs.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.InventionListPanel].transform.GetChild(i).GetChild(0).GetComponent<InventionTreeView>().OnEnable();
                }
            }
        }

        if (GlobalValues.GameObjs.EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.EquipmentListPanel].activeInHierarchy) {
            for (int i = 0; i < GlobalValues.GameObjs.EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.childCount; i++) {
                if (GlobalValues.GameObjs.EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(i).gameObject.activeInHierarchy) {
                    GlobalValues.GameObjs.EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(i).GetComponent<EquipmentPanel>().updateNewData();
                }
            }
        }

        if (GlobalValues.GameObjs.BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.BackpackListPanel].activeInHierarchy) {
            for (int i = 0; i < GlobalValues.GameObjs.BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.BackpackListPanel].transform.childCount; i++) {
                if (GlobalValues.GameObjs.BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.BackpackListPanel].transform.GetChild(i).gameObject.activeInHierarchy) {
                    BackpackPanel backpackPanel = GlobalValues.GameObjs.BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.BackpackListPanel].transform.GetChild(i).GetComponent<BackpackPanel>();
                    backpackPanel.updateNewData();
                    // With the description open, the item at BackpackItemBtnLastChosenIndex is
                    // clicked again to redraw its description in the new language, and its button
                    // is then disabled. The index must still be below the rebuilt list's child
                    // count, or GetChild throws.
                    if (GlobalValues.GameObjs.BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.DescriptionPanel].activeInHierarchy) {
                        Transform unit_obj = backpackPanel.GetComponent<BackpackPanel>().list_group_obj.transform.GetChild(BackpackItemBtnLastChosenIndex);
                        unit_obj.GetComponent<BtnBackpackUnit>().OnBtn();
                        unit_obj.GetComponent<Button>().interactable = false;
                    }
                }
            }
        }

        if (GlobalValues.GameObjs.JobPanelObjsDict[JobPanelObjsDict_ENUM.CompanyTabPanel].activeInHierarchy) {
            GlobalValues.GameObjs.JobPanelObjsDict[JobPanelObjsDict_ENUM.CompanyTabPanel].GetComponent<JobCompanyTabsPanel>().OnEnable();
        }

        if (GlobalValues.GameObjs.JobPanelObjsDict[JobPanelObjsDict_ENUM.JobPanel].activeInHierarchy) {
            GlobalValues.GameObjs.JobPanelObjsDict[JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().updateNewData();
            GlobalValues.GameObjs.JobPanelObjsDict[JobPanelObjsDict_ENUM.JobSkillPanel].GetComponent<JobSkillPanel>().updateNewData();
            JobSkillPanel jobSkillPanel = GlobalValues.GameObjs.JobPanelObjsDict[JobPanelObjsDict_ENUM.JobSkillPanel].GetComponent<JobSkillPanel>();
            // The job unit at PlayerJobIndex is clicked again only when the skill list already has
            // entries. This check runs after both updateNewData calls.
            if (jobSkillPanel != null && jobSkillPanel.list_group_obj.transform.childCount > 0) {
                GlobalValues.GameObjs.JobPanelObjsDict[JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units[PlayerJobIndex].GetComponent<BtnJobUnitCtrl>().OnBtn();
            }
        }

        // Both shop lists read the same ShopBtnLastChosenIndex. The re-click therefore points at
        // the same position in whichever list is active.
        if (GlobalValues.GameObjs.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopBackpackItemListPanel].activeInHierarchy) {
            GlobalValues.GameObjs.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopBackpackItemListPanel].GetComponent<ShopBuyListPanel>().updateNewData();
            if (GlobalValues.GameObjs.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopDescriptionPanel].activeInHierarchy) {
                Transform unit_obj = GlobalValues.GameObjs.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopBackpackItemListPanel].GetComponent<ShopBuyListPanel>().list_group_obj.transform.GetChild(ShopBtnLastChosenIndex);
                unit_obj.GetComponent<BtnShopBuyUnit>().OnBtn();
                unit_obj.GetComponent<Button>().interactable = false;
            }
        }

        if (GlobalValues.GameObjs.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopChipListPanel].activeInHierarchy) {
            GlobalValues.GameObjs.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopChipListPanel].GetComponent<ShopBuyListPanel>().updateNewData();
            if (GlobalValues.GameObjs.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopDescriptionPanel].activeInHierarchy) {
                Transform unit_obj = GlobalValues.GameObjs.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopChipListPanel].GetComponent<ShopBuyListPanel>().list_group_obj.transform.GetChild(ShopBtnLastChosenIndex);
                unit_obj.GetComponent<BtnShopBuyUnit>().OnBtn();
                unit_obj.GetComponent<Button>().interactable = false;
            }
        }

        if (GlobalValues.GameObjs.AdventurePanelObjsDict[AdventurePanelObjsDict_ENUM.AdventurePanel].activeInHierarchy) {
            GlobalValues.GameObjs.AdventurePanelObjsDict[AdventurePanelObjsDict_ENUM.AdventurePanel].GetComponent<AdventurePanel>().updateNewData();
        }

        if (GlobalValues.GameObjs.QuestPanelObjsDict[QuestPanelObjsDict_ENUM.QuestPanel].activeInHierarchy) {
            QuestPanel questPanel = GlobalValues.GameObjs.QuestPanelObjsDict[QuestPanelObjsDict_ENUM.QuestPanel].GetComponent<QuestPanel>();
            questPanel.updateNewData();
            if (GlobalValues.GameObjs.QuestPanelObjsDict[QuestPanelObjsDict_ENUM.DescriptionPanel].activeInHierarchy) {
                // Quest entries are re-selected through OnMouseOver rather than a button handler,
                // and their button's interactable state is not changed here.
                questPanel.list_group_obj.transform.GetChild(QuestBtnLastChosenIndex).GetComponent<BtnQuestUnit>().OnMouseOver();
            }
        }
    }

    //========================================================================================================
    #region Album

    private void albumMood() {
        // This only activates the album panel. Nothing here deactivates it.
        GlobalValues.GameObjs.AlbumObjsDict[AlbumObjsDict_ENUM.PanelAlbum].SetActive(true);
    }

    #endregion
    //========================================================================================================

    private void CheckAVGAndOrCondition(string conditionStr, string DattaExcellName, int ID, string conditionType) {
        // Example "12or15&0": the '&' split gives the groups "12or15" and "0". These become the ID
        // arrays [12,15] and [0].
        string[] tmpAndIDArrStrArr = conditionStr.Split('&');
        for (int tmpAndIDArrStrArrI = 0, tmpAndIDArrStrArrLen = tmpAndIDArrStrArr.Length; tmpAndIDArrStrArrI < tmpAndIDArrStrArrLen; tmpAndIDArrStrArrI++) {
            int[] tmpOrIDArr = null;
            try {
                // The "or" separator matches any letter case, so "12OR15" splits the same way.
                // int.Parse allows surrounding spaces, so "12 or 15" parses. An empty piece, such
                // as from "12&&15" or a trailing "or", makes int.Parse throw.
                tmpOrIDArr = Regex.Split(tmpAndIDArrStrArr[tmpAndIDArrStrArrI], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            } catch (Exception e) {
                // On a parse failure the whole group becomes empty, so none of its IDs are
                // checked. The error message naming the table, row ID and condition type is sent
                // to both the in-game system message and the Unity log, and checking carries on
                // with the next group.
                tmpOrIDArr = new int[0];
                string errorMsgStr = e.ToString() + "\n格式有誤，請檢查" + DattaExcellName + ",ID為[" + ID.ToString() + "]的觸發條件裡種類為[" + conditionType + "]的是否參數有打錯[非中文字或多打&與or]";
                SystemMsgAddWords(errorMsgStr, SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(errorMsgStr);
            }
            for (int tmpOrIDArrI = 0, tmpOrIDArrLen = tmpOrIDArr.Length; tmpOrIDArrI < tmpOrIDArrLen; tmpOrIDArrI++) {
                // An ID of 0 is accepted without a lookup. Any other ID must match the ID of some
                // AVGDataArr entry, or an error is reported. The method returns nothing and does
                // not evaluate whether the condition holds.
                if (tmpOrIDArr[tmpOrIDArrI] != 0 && Array.Find(AVGDataArr, x => x.ID == tmpOrIDArr[tmpOrIDArrI]) == null) {
                    string errorMsgStr = "\n格式有誤，請檢查" + DattaExcellName + ",ID為[" + ID.ToString() + "]的觸發條件裡種類為[" + conditionType + "]的參數裡的ID[" + tmpOrIDArr[tmpOrIDArrI].ToString() + "]是否為AVGData裡的ID或0";
                    SystemMsgAddWords(errorMsgStr, SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(errorMsgStr);
                }
            }
        }
    }
}
