/*
 * Drives the tree view for one equipment slot of the invention panel. Each rebuild unlocks
 * inventions whose story and equipment conditions the player now meets, groups the unlocked but
 * unowned results for this slot by Type, sorts each group, and pages the groups into parent and
 * child tree nodes. The slot index comes from the parent transform's sibling position and selects
 * entries in EquipNowList and NowDisplayInventionList. IsInventionDataCouldInvent answers whether
 * an invention can be made and also leaves four requirement flags in fields, which GetData reads
 * right after each call to tag child nodes. Page changes rebuild by re-running OnEnable.
 */
using Doozy.Engine;
using Doozy.Engine.UI;
using Doozy.Engine.UI.Animation;
using PixelCrushers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using UIWidgets;
using Spine.Unity;
using Spine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class InventionTreeView : TreeViewMySampleData
{
    /// <summary>
    /// Requirement flags left by the most recent IsInventionDataCouldInvent call. GetData reads
    /// them straight after that call, so any other call made in between would change what gets
    /// tagged.
    /// </summary>
    private bool isEnoughMoney = true;
    private bool isGotBase = true;
    private bool isEnoughInconsumable = true;
    private bool isEnoughConsumable = true;

    /// <summary>
    /// Slot index taken from the parent's sibling order in Awake. It indexes EquipNowList and
    /// NowDisplayInventionList and is compared with the second digit of each invention's GotID.
    /// </summary>
    private int equipmentType;

    private List<Hashtable> realAllData;

    public new void Awake()
    {
        base.Awake();
        // Moving the parent in the hierarchy changes which slot this view shows, because the index
        // is the parent's position among its siblings.
        equipmentType = (int)CachedTransform().parent.GetSiblingIndex();

        // Assigning Action replaces whatever handler was set before, so every instance writes this
        // same lambda and the last Awake wins. Each time the panel starts showing, the remembered
        // choice per slot is reset to 10001, 11001 and 12001, those surfaces are equipped, and the
        // invention robot material is applied.
        GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionPanel].GetComponent<UIView>().ShowBehavior.OnStart.Action = obj => 
        {
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList[0] = 10001;
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1] = 11001;
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList[2] = 12001;

            GlobalFuncs.EquipSurface(10001);
            GlobalFuncs.EquipSurface(11001);
            GlobalFuncs.EquipSurface(12001);

            GlobalFuncs.RobotMaterial("Synenix_FX_Invention_1", "");
        };
    }

    /// <summary>
    /// Returns true only when money, base equipment, concepts and backpack items are all
    /// sufficient. The per-requirement results stay in the four flag fields for the caller to read
    /// afterwards.
    /// </summary>
    public bool IsInventionDataCouldInvent(InventionData addData)
    {
        bool canInvent = false;
        // Flags start true on every call, so a requirement that is skipped (no base, or a list
        // containing 0 or empty) counts as met.
        isEnoughMoney = true;
        isGotBase = true;
        isEnoughInconsumable = true;
        isEnoughConsumable = true;

        // Money equal to NeedMoney is enough; only a strictly larger cost fails.
        if (addData.NeedMoney > GlobalValues.GameValues.PlayerData.Money)
        {
            isEnoughMoney = false;
        }

        // BaseEquipment 0 means no base is required; otherwise the player must own that equipment
        // ID.
        if (addData.BaseEquipment != 0 && GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x => x.ID == addData.BaseEquipment) == null)
        {
            isGotBase = false;
        }

        // A 0 anywhere in the list skips the whole check, so [0] marks "none needed". Otherwise
        // every listed ID must be in HasConceptList, and the first missing one stops the loop.
        if (!addData.NeedInconsumableList.Contains(0))
        {
            int aryLen = addData.NeedInconsumableList.Count;
            for (int i = 0; i < aryLen; i++)
            {
                if (!GlobalValues.GameValues.PlayerData.HasConceptList.Contains(addData.NeedInconsumableList[i]))
                {
                    isEnoughInconsumable = false;
                    break;
                }
            }

        }

        // Same rule against HasBackpackItemList: a 0 disables the check, otherwise every ID must
        // be present. Only membership of each ID is tested.
        if (!addData.NeedConsumableList.Contains(0))
        {
            int aryLen = addData.NeedConsumableList.Count;
            for (int i = 0; i < aryLen; i++)
            {
                if (!GlobalValues.GameValues.PlayerData.HasBackpackItemList.Contains(addData.NeedConsumableList[i]))
                {
                    isEnoughConsumable = false;
                    break;
                }
            }

        }

        if (isEnoughMoney && isGotBase && isEnoughInconsumable && isEnoughConsumable)
        {
            canInvent = true;
        }

        return canInvent;
    }

    /// <summary>
    /// Rebuilds the panel for this slot. It resets the execute button and the comparison columns,
    /// shows the equipped item's stats, unlocks newly qualified inventions, regroups the visible
    /// ones, and returns tree nodes for the current page only.
    /// </summary>
    protected override ObservableList<TreeNode<ITreeViewMySampleItem>> GetData()
    {

        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("InventBtnExecute", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
        // The execute button is left disabled after each rebuild; nothing in this method enables
        // it again.
        GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = false;

        // Equipped item ID for this slot; it fills the *_Now texts.
        int eqID = GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType];

        //顯示的是裝備啦

        EquipmentData addEquipment = GlobalFuncs.GetPlayerEqData(eqID);
        // Expects the equipped ID to be present in HasEquipmentList, since checkEquipment.Debuff
        // is read directly below.
        PlayerHasEquipItemUnit checkEquipment = Array.Find(GlobalValues.GameValues.PlayerData.HasEquipmentList.ToArray(), x => x.ID == eqID);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_EquipmentName_Now], GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(addEquipment.ID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);

        string colorTagWithHead = "<color=", colorTagWithFoot = "</color>";
        string alertColor = "white>";

        // Any debuff on the owned copy tints the four core stats red. For example, Debuff 2 and
        // Strength 15 give "<color=red>15</color>", while Armor, Power, Digit and Tech stay
        // untinted.
        if (checkEquipment.Debuff > 0)//當前裝備===================
        {
            alertColor = "red>";
        }

        colorTagWithHead = colorTagWithHead + alertColor;

        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Strength_Now], colorTagWithHead + addEquipment.Strength + colorTagWithFoot, false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Drive_Now], colorTagWithHead + addEquipment.Drive + colorTagWithFoot, false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Calculation_Now], colorTagWithHead + addEquipment.Calculation + colorTagWithFoot, false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Performance_Now], colorTagWithHead + addEquipment.Performance + colorTagWithFoot, false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Armor_Now], addEquipment.Armor.ToString(), false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Power_Now], addEquipment.Power.ToString(), false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Digit_Now], addEquipment.Digit.ToString(), false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Tech_Now], addEquipment.Tech.ToString(), false, false);
        // The tip button is hidden both in the saved SetActiveDict state and on the live object,
        // so the two agree.
        GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Invent_Tip"] = false;
        GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Invent_Tip].SetActive(false);
        //清除表格內容===================
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_NeedMoney], "—", false, false);
        // Columns for the chosen invention are reset to a dash on every rebuild, so no values from
        // an earlier selection remain.
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_EquipmentName], "—", false, true);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Strength], "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Drive], "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Calculation], "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Performance], "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Armor], "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Power], "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Digit], "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Tech], "—", false, false);
        // Each skill slot needs at least three children. Children 1 and 2 are the off and on
        // effect objects and are both hidden here, and SkillID -1 clears the hover target.
        Transform addTrans = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Group_EquipmentSkill].transform;
        {
            int count = addTrans.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform ownEqSkillTrans = addTrans.GetChild(i);

                ownEqSkillTrans.GetComponent<SkillMouseOver>().SkillID = -1;

                GameObject effectOff = ownEqSkillTrans.GetChild(1).gameObject, effectOn = ownEqSkillTrans.GetChild(2).gameObject;

                effectOff.SetActive(false);
                effectOn.SetActive(false);
            }
        }
        // Concept slots get the same effect reset, without a SkillMouseOver change.
        Transform shadowTrans = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Group_InventionConcept].transform;
        {
            int count = shadowTrans.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform ownEqSkillTrans = shadowTrans.GetChild(i);

                GameObject effectOff = ownEqSkillTrans.GetChild(1).gameObject, effectOn = ownEqSkillTrans.GetChild(2).gameObject;

                effectOff.SetActive(false);
                effectOn.SetActive(false);
            }
        }

        //檢查將要解鎖的資料=======================================================
        for (int idDataIndex = 0; idDataIndex < GlobalValues.GameValues.InventionDataArr.Length; idDataIndex++)//檢查並append玩家目前可解鎖的發明
        {
            // Each ConditionAVGIDList entry is an OR group, and all entries must hold. An
            // invention with no entries passes.
            bool regAVGCount = true;
            int arrLen = GlobalValues.GameValues.InventionDataArr[idDataIndex].ConditionAVGIDList.Count;
            for (int i = 0; i < arrLen; i++)
            {
                int[] tmpStrArr = null;
                try
                {
                    // Splits on "or" in any case, so "101or102" or "101 OR 102" both give [101,
                    // 102]. int.Parse accepts the surrounding spaces.
                    tmpStrArr = Regex.Split(GlobalValues.GameValues.InventionDataArr[idDataIndex].ConditionAVGIDList[i], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (Exception e)
                {
                    // A malformed entry becomes an empty group, which the loop below treats as
                    // met. The problem is reported to the in-game system messages and the Unity
                    // console.
                    tmpStrArr = new int[] { };

                    string debugString = e + "\nInventiob裡ID為[" + GlobalValues.GameValues.InventionDataArr[idDataIndex].ID + "]的ConditionAVGIDList資料格式有誤[可能or或&間輸入了非數字的字串]";

                    GlobalFuncs.SystemMsgAddWords(debugString, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(debugString);
                }
                int lenght = tmpStrArr.Length;
                for (int j = 0; j < lenght; j++)
                {
                    // A 0 or any ID in HasAVGList satisfies the group. Reaching the last ID
                    // without a match fails the whole condition; for example, [101, 102] fails
                    // when only 103 is in the list.
                    if (tmpStrArr[j] == 0 || GlobalValues.GameValues.PlayerData.HasAVGList.Contains(tmpStrArr[j])) break;
                    if (j == lenght - 1)
                    {
                        regAVGCount = false;
                    }


                }
            }

            // Equipment conditions use the same rule, OR within an entry and AND across entries,
            // matched against the IDs in HasEquipmentList.
            bool regTechCount = true;
            arrLen = GlobalValues.GameValues.InventionDataArr[idDataIndex].ConditionEquipmentIDList.Count;
            for (int i = 0; i < arrLen; i++)
            {
                int[] tmpStrArr = null;
                try
                {
                    tmpStrArr = Regex.Split(GlobalValues.GameValues.InventionDataArr[idDataIndex].ConditionEquipmentIDList[i], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (Exception e)
                {
                    tmpStrArr = new int[] { };

                    string debugString = e + "\nInventiob裡ID為[" + GlobalValues.GameValues.InventionDataArr[idDataIndex].ID + "]的ConditionEquipmentIDList資料格式有誤[可能or或&間輸入了非數字的字串]";

                    GlobalFuncs.SystemMsgAddWords(debugString, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(debugString);
                }

                int lenght = tmpStrArr.Length;
                for (int j = 0; j < lenght; j++)
                {
                    if (tmpStrArr[j] == 0) break;
                    if (GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x => x.ID == tmpStrArr[j]) != null) break;
                    if (j == lenght - 1)
                    {
                        regTechCount = false;
                    }
                }
            }

            // Unlocks are only added here, never removed. The Contains check keeps each ID in the
            // list once, so later rebuilds treat it as already unlocked.
            if (regAVGCount && regTechCount && !GlobalValues.GameValues.PlayerData.HasUnlockInventionlList.Contains(GlobalValues.GameValues.InventionDataArr[idDataIndex].ID))
            {
                GlobalValues.GameValues.PlayerData.HasUnlockInventionlList.Add(GlobalValues.GameValues.InventionDataArr[idDataIndex].ID);
            }
        }
        //=================================================================

        //組合要顯示的資料=======================================================
        GlobalValues.GameValues.NowDisplayInventionList[equipmentType] = new List<List<InventionData>>();
        // Walks the unlocked list backwards, so the most recently appended IDs are grouped first.
        for (int inventionUnitId = GlobalValues.GameValues.PlayerData.HasUnlockInventionlList.Count - 1; inventionUnitId >= 0; inventionUnitId--)
        {
            InventionData addData = Array.Find(GlobalValues.GameValues.InventionDataArr, x => x.ID == GlobalValues.GameValues.PlayerData.HasUnlockInventionlList[inventionUnitId]);
            // An unlocked ID with no InventionData entry is reported and skipped, and the rest of
            // the list is still processed.
            if (addData == null) 
            {
                string debugString = "PlayerData HasUnlockInventionlList裡ID為[" + GlobalValues.GameValues.PlayerData.HasUnlockInventionlList[inventionUnitId] + "]的資料不存在於InventionData";

                GlobalFuncs.SystemMsgAddWords(debugString, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(debugString);
                continue;
            }

            // Lists only inventions whose GotID has a second digit equal to this slot index and
            // whose result the player does not own yet; for example, GotID 11005 belongs to slot
            // 1. GotID needs at least two digits for Substring, and slot indexes above 9 never
            // match a single character.
            if (addData.GotID.ToString().Substring(1, 1) == equipmentType.ToString() && GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x => x.ID == addData.GotID) == null)
            {

                if (GlobalValues.GameValues.NowDisplayInventionList[equipmentType].Count == 0)
                {
                    List<InventionData> tmpInventionData = new List<InventionData>();
                    tmpInventionData.Add(addData);

                    GlobalValues.GameValues.NowDisplayInventionList[equipmentType].Add(tmpInventionData);
                }
                else
                {
                    // Each group holds inventions of one Type. A Type match places addData into
                    // that group, and a new group is appended only when no group matches.
                    int dataKind = GlobalValues.GameValues.NowDisplayInventionList[equipmentType].Count;
                    bool noSameKindOfData = false;
                    for (int i = 0; i < dataKind; i++)
                    {

                        int inventionUnitAmount = GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i].Count;
                        bool getSameKind = false;
                        for (int j = 0; j < inventionUnitAmount; j++)
                        {
                            if (GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i][j].Type == addData.Type)//更新該類型List
                            {

                                // Within a group, inventions that can be made come first in
                                // non-increasing NeedMoney order, and the rest follow. Example:
                                // group [A 500 ok, B 200 ok, C 800 not] plus D 300 ok. Since 300 <
                                // 500 the walk passes A, reaches B where 300 >= 200, and inserts D
                                // at index 1, giving [A, D, B, C].
                                if (IsInventionDataCouldInvent(addData))
                                {
                                    if (addData.NeedMoney >= GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i][0].NeedMoney)
                                    {
                                        GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i].Insert(0, addData);
                                    }
                                    else
                                    {
                                        int lenght = GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i].Count;
                                        for (int k = 0; k < lenght; k++)
                                        {
                                            if (IsInventionDataCouldInvent(GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i][k]))
                                            {
                                                if (addData.NeedMoney >= GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i][k].NeedMoney)
                                                {
                                                    GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i].Insert(k, addData);
                                                    break;
                                                }
                                                else if (k == lenght - 1)
                                                {
                                                    GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i].Add(addData);
                                                    break;
                                                }

                                            }
                                            else
                                            {
                                                // The first entry that cannot be invented marks the
                                                // end of the run of entries that can, so addData
                                                // goes just before it.
                                                GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i].Insert(k, addData);
                                                break;
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    // Entries that cannot be invented are appended in processing
                                    // order.
                                    GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i].Add(addData);
                                }
                                noSameKindOfData = false;
                                getSameKind = true;
                                break;

                            }
                            else
                            {
                                // Set true on a mismatch and cleared only on a match, so after the
                                // loop it is true exactly when no group shares addData's Type.
                                noSameKindOfData = true;
                            }
                        }

                        if (getSameKind) break;
                    }
                    if (noSameKindOfData)//該類型List未建立過
                    {
                        List<InventionData> tmpInventionData = new List<InventionData>();
                        tmpInventionData.Add(addData);

                        GlobalValues.GameValues.NowDisplayInventionList[equipmentType].Add(tmpInventionData);
                    }
                }
            }

        }
        //=================================================================

        ObservableList<TreeNode<ITreeViewMySampleItem>> items = new ObservableList<TreeNode<ITreeViewMySampleItem>>();

        // Paging counts groups, not single inventions: each group becomes one parent node.
        int notNullCount = GlobalValues.GameValues.NowDisplayInventionList[equipmentType].Count;
        if (notNullCount != 0)
        {
            // pageNowNumber is 1-based. The end index is capped at the group count, and a page
            // past the last one yields no rows.
            int show_end_length = pageNowNumber * onePageNumber;

            if (show_end_length > GlobalValues.GameValues.NowDisplayInventionList[equipmentType].Count)
            {
                show_end_length = GlobalValues.GameValues.NowDisplayInventionList[equipmentType].Count;
            }

            // Ceiling division: 7 groups with onePageNumber 3 give 2 + 1 = 3 pages, and page 3
            // shows only group index 6.
            pages = Mathf.FloorToInt(notNullCount / onePageNumber);
            if (notNullCount % onePageNumber != 0)
            {
                pages = pages + 1;
            }


            for (int i = (pageNowNumber - 1) * onePageNumber; i < show_end_length; i++)//增加父節點資料進去
            {

                parentUnitData = new Hashtable();
                childData = new List<Hashtable>();


                // Set when any child can be invented and stored as the parent's ImageShow_Spot, so
                // a group shows the marker if at least one entry is ready.
                bool hideSpot = false;

                for (int j = 0; j < GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i].Count; j++)//增加子節點資料進去
                {

                    if (j == 0)
                    {
                        // The parent label comes from the first entry's Type, which every entry in
                        // the group shares.
                        parentUnitData.Add("TextMesh_ParentName", GlobalFuncs.GetLangText("EquipmentInfo", "Type_" + GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i][j].Type + "_name"));

                    }

                    Hashtable childUnitData = new Hashtable();
                    // Indexes refer to the full group list, not to the page. On page 2 with three
                    // groups per page, the first row is ParentI=3.
                    childUnitData.Add("MyData_string_GotParentIndexAndChildIndex", "ParentI=" + i + ",ChildI=" + j);
                    childUnitData.Add("TextMesh_ChildName", GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i][j].GotID.ToString()+ "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));

                    EquipmentData tmpEquipment = Array.Find(GlobalValues.GameValues.EquipmentDataArr, x => x.ID == GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i][j].GotID);
                    // A GotID missing from EquipmentDataArr is logged and replaced by a blank
                    // EquipmentData, so the attribute icon lookup still runs.
                    if (tmpEquipment == null)
                    {
                        Debug.LogError("裝備資料沒有該ID[" + GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i][j].GotID + "]");

                        tmpEquipment = new EquipmentData();
                    }

                    // Besides choosing the spot flag, this call refreshes the four requirement
                    // fields appended to this child's tag below. The sprite keys are the same in
                    // both branches; only ImageShow_Spot differs.
                    if (IsInventionDataCouldInvent(GlobalValues.GameValues.NowDisplayInventionList[equipmentType][i][j]))
                    {
                        hideSpot = true;

                        childUnitData.Add("ImageShow_Spot", true);
                        childUnitData.Add("btnImageChangeNormal", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                        childUnitData.Add("btnImageChangeHighlighted", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                        childUnitData.Add("btnImageChangePressed", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Clicked".ToLower()]);
                        childUnitData.Add("btnImageChangeSelected", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);
                        childUnitData.Add("btnImageChangeDisabled", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);
                        childUnitData.Add("image_ATTR", GlobalValues.GameObjs.SprResLoadDic[("ATTR_" + GlobalFuncs.GetEqAttrMaxStr(tmpEquipment)).ToLower()]);

                    }
                    else
                    {
                        childUnitData.Add("ImageShow_Spot", false);
                        childUnitData.Add("btnImageChangeNormal", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                        childUnitData.Add("btnImageChangeHighlighted", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                        childUnitData.Add("btnImageChangePressed", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Clicked".ToLower()]);
                        childUnitData.Add("btnImageChangeSelected", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);
                        childUnitData.Add("btnImageChangeDisabled", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);
                        childUnitData.Add("image_ATTR", GlobalValues.GameObjs.SprResLoadDic[("ATTR_" + GlobalFuncs.GetEqAttrMaxStr(tmpEquipment)).ToLower()]);
                    }

                    // Hashtable values are objects, so += joins them as strings, giving for
                    // example
                    // "ParentI=0,ChildI=1,isEnoughMoney=True,isGotBase=False,isEnoughInconsumable=True,isEnoughConsumable=True".
                    childUnitData["MyData_string_GotParentIndexAndChildIndex"] += ",isEnoughMoney=" + isEnoughMoney + ",isGotBase=" + isGotBase + ",isEnoughInconsumable=" + isEnoughInconsumable + ",isEnoughConsumable=" + isEnoughConsumable;

                    childData.Add(childUnitData);
                }

                parentUnitData.Add("ImageShow_Spot", hideSpot);

                // Each parent node receives all of its group's children, not just a page of them.
                items.Add(Node(new TreeViewMySampleItemParent(parentUnitData), ChildDatasConvert(childData)));
            }
        }
        else
        {
            // With nothing to show, the pager resets to a single page 1.
            pages = 1;
            pageNowNumber = 1;
        }

        return items;
    }

    /// <summary>
    /// A page change is handled by running this component's OnEnable again.
    /// </summary>
    public override void WhenPageChangeDo()
    {
        OnEnable();
    }
}
