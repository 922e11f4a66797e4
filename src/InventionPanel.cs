/*
 * Builds the invention list for one equipment type, chosen by this object's sibling index, and
 * shows the stats of the item currently equipped for that type. Whenever the panel is enabled or
 * its page changes, initData resets the detail area, sorts the matching inventions into three
 * groups and joins them into realAllData. setAllData then pages through that data. The two
 * overrides copy real rows, or empty padding rows, into unit_lists_data. All shared state is in
 * GlobalValues: the panel reads the player's concepts and equipment, and writes the per-type
 * invention ID list and clears the reset flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class InventionPanel : CreateListParent
{
    /// <summary>
    /// Equipment type this panel lists, set from the sibling index in Awake. It is matched against
    /// the second digit of each invention's result ID and used to index EquipNowList and
    /// HasInventionListWithTypeArr.
    /// </summary>
    int equipmentType;
    /// <summary>
    /// All rows in display order: ready to invent, then partly unlocked, then already owned. Each
    /// initData call rebuilds it from scratch.
    /// </summary>
    List<Hashtable> realAllData;
    public override void Awake()
    {
        base.Awake();
        // The panel's position among its siblings decides its type, so reordering the sibling
        // objects changes which equipment it lists.
        equipmentType = CachedTransform().GetSiblingIndex();


        // Every instance assigns the same action, each replacing the last. On each show, the three
        // last-chosen slots are reset to 10001, 11001 and 12001, those surfaces are applied and
        // the material is set. Every show therefore starts from the same state, not the previous
        // choice.
        GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionPanel].GetComponent<Doozy.Engine.UI.UIView>().ShowBehavior.OnStart.Action =
        (obj) =>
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
    void Start()
    {

    }
    /// <summary>
    /// Resets the detail texts to placeholders, shows the equipped item for this type, then
    /// rebuilds realAllData and passes its count to commonInitData. It must run before setAllData,
    /// and updateNewData keeps that order.
    /// </summary>
    private void initData()
    {
        GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Invent_Tip"] = false;
        GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Invent_Tip].SetActive(false);
        // The dash placeholders stay until a row supplies real values. Only the name fields pass
        // the extra true argument.
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_NeedMoney], "—", false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_EquipmentName], "—", false, true);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Strength], "—", false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Drive], "—", false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Calculation], "—", false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Performance], "—", false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Armor], "—", false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Power], "—", false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Digit], "—", false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Tech], "—", false);

        Transform Group_EquipmentSkill = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Group_EquipmentSkill].transform;
        int Group_EquipmentSkill_ChildNum = Group_EquipmentSkill.childCount;
        // For each skill slot, children 1 and 2 are hidden and child 0 is left as is. Every slot
        // needs at least three children, or GetChild throws.
        for (int i = 0; i < Group_EquipmentSkill_ChildNum; i++)
        {
            Transform Group_EquipmentSkill_child = Group_EquipmentSkill.GetChild(i);
            GameObject obj = Group_EquipmentSkill_child.GetChild(1).gameObject;
            GameObject obj2 = Group_EquipmentSkill_child.GetChild(2).gameObject;
            obj.SetActive(false);
            obj2.SetActive(false);
        }
        Transform Group_InventionConcept = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Group_InventionConcept].transform;
        int Group_InventionConcept_ChildNum = Group_InventionConcept.childCount;
        // Same reset as the skill slots, applied to the concept slots.
        for (int i = 0; i < Group_InventionConcept_ChildNum; i++)
        {
            Transform Group_InventionConcept_child = Group_InventionConcept.GetChild(i);
            GameObject obj = Group_InventionConcept_child.GetChild(1).gameObject;
            GameObject obj2 = Group_InventionConcept_child.GetChild(2).gameObject;
            obj.SetActive(false);
            obj2.SetActive(false);
        }
        int eqID = GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType];
        Debug.Log(eqID);
        // Looks up the owned entry whose ID matches the equipped ID for this type, to fill the
        // *_Now texts.
        PlayerHasEquipItemUnit unit = Array.Find(GlobalValues.GameValues.PlayerData.HasEquipmentList.ToArray(), (x) => x.ID == eqID);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_EquipmentName_Now]
            , GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(unit.ID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);

        // Only the first four stats are wrapped in a color tag: red when Debuff is above zero,
        // otherwise white. With Debuff 0 and Strength 5 the text is <color=white>5</color>. Armor,
        // Power, Digit and Tech are shown without a tag.
        string StartTagStr = "<color=", NowAttrStr = "white>", OverAttrStr = "</color>";
        if (unit.Debuff > 0)
        {
            NowAttrStr = "red>";
        }
            StartTagStr += NowAttrStr;
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Strength_Now], StartTagStr + unit.Strength.ToString() + OverAttrStr, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Drive_Now], StartTagStr + unit.Drive.ToString() + OverAttrStr, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Calculation_Now], StartTagStr + unit.Calculation.ToString() + OverAttrStr, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Performance_Now], StartTagStr + unit.Performance.ToString() + OverAttrStr, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Armor_Now], unit.Armor.ToString(), false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Power_Now], unit.Power.ToString(), false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Digit_Now], unit.Digit.ToString(), false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Tech_Now], unit.Tech.ToString(), false);

        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute]
, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("BtnInvent", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
        // The execute button is disabled on every rebuild, before the action check further down
        // runs.
        GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = false;

        realAllData = new List<Hashtable>();
        unit_lists_data = new List<Hashtable>();
        // The three buckets fix the display order. Bucket 0 holds rows with every needed concept
        // owned but the equipment not yet owned, bucket 1 holds rows with only some concepts
        // owned, and bucket 2 holds rows with all concepts and the equipment owned.
        List<Hashtable>[] temp = new List<Hashtable>[3];
        int allCount = GlobalValues.GameValues.InventionDataArr.Length;
        int tempCount = temp.Length;
        for (int i = 0; i < tempCount; i++)
        {
            temp[i] = new List<Hashtable>();
        }
        // This type's ID list is replaced on each rebuild and refilled in the same order as
        // realAllData.
        GlobalValues.GameValues.HasInventionListWithTypeArr[equipmentType] = new List<int>();
        for (int i = 0; i < allCount; i++)
        {
            Hashtable item = new Hashtable();

            List<int> NeedInconsumableList = GlobalValues.GameValues.InventionDataArr[i].NeedInconsumableList;
            int thisGotEqID = GlobalValues.GameValues.InventionDataArr[i].GotID;
            // The type is the second decimal digit of the result ID: 11001 gives '1', so type 1,
            // and 12001 gives type 2. An ID with fewer than two digits would throw.
            int thisEquipmentType = int.Parse(thisGotEqID.ToString()[1].ToString());
            // A row is listed only when the player owns at least one needed concept and the result
            // belongs to this panel's type.
            if (NeedInconsumableList.Intersect(GlobalValues.GameValues.PlayerData.HasConceptList).Any() && thisEquipmentType == equipmentType)
            {
                EquipmentData thisEq = Array.Find(GlobalValues.GameValues.EquipmentDataArr, (x) => x.ID == thisGotEqID);

                item.Add("textMesh_name", GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(thisEq.ID.ToString() + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
                item.Add("id", GlobalValues.GameValues.InventionDataArr[i].ID);
                item.Add("interactable", true);
                // An empty Except result means every needed concept is already owned.
                if (!NeedInconsumableList.Except(GlobalValues.GameValues.PlayerData.HasConceptList).Any())
                {
                    //完全可以發明
                    //已經發明了
                    if (GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x => x.ID == thisEq.ID) != null)
                    {
                        // The row is added before its keys are filled. This works because the list
                        // holds a reference to the same Hashtable.
                        temp[2].Add(item);
                        item.Add("imageShow_Spot", false);
                        item.Add("btnImageChangeNormal", GlobalValues.GameObjs.SprResLoadDic["Btn_EquipmentV".ToLower()]);
                        item.Add("btnImageChangeHighlighted", GlobalValues.GameObjs.SprResLoadDic["Btn_EquipmentV".ToLower()]);
                        item.Add("btnImageChangePressed", GlobalValues.GameObjs.SprResLoadDic["Btn_EquipmentV_Clicked".ToLower()]);
                        item.Add("btnImageChangeSelected", GlobalValues.GameObjs.SprResLoadDic["Btn_EquipmentV_Choose".ToLower()]);
                        item.Add("btnImageChangeDisabled", GlobalValues.GameObjs.SprResLoadDic["Btn_EquipmentV_Choose".ToLower()]);
                        item.Add("image_ATTR", GlobalValues.GameObjs.SprResLoadDic[("ATTR_" + GlobalFuncs.GetEqAttrMaxStr(thisEq)).ToLower()]);
                    }
                    else
                    {
                        // Only this bucket sets the spot marker and stores NeedMoney. The sort
                        // below casts that key, so this is the only bucket it can be run on.
                        temp[0].Add(item);
                        item.Add("imageShow_Spot", true);
                        item.Add("btnImageChangeNormal", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                        item.Add("btnImageChangeHighlighted", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                        item.Add("btnImageChangePressed", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Clicked".ToLower()]);
                        item.Add("btnImageChangeSelected", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);
                        item.Add("btnImageChangeDisabled", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);
                        item.Add("image_ATTR", GlobalValues.GameObjs.SprResLoadDic[("ATTR_" + GlobalFuncs.GetEqAttrMaxStr(thisEq)).ToLower()]);
                        item.Add("NeedMoney", GlobalValues.GameValues.InventionDataArr[i].NeedMoney);
                    }
                }
                else
                {
                    //只能拿一部份材料，不準確要拿的材料
                    temp[1].Add(item);
                    // Partly unlocked rows use the normal button sprites, show no spot and carry
                    // no NeedMoney. Like every row, they stay interactable.
                    item.Add("imageShow_Spot", false);
                    item.Add("btnImageChangeNormal", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                    item.Add("btnImageChangeHighlighted", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                    item.Add("btnImageChangePressed", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Clicked".ToLower()]);
                    item.Add("btnImageChangeSelected", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);
                    item.Add("btnImageChangeDisabled", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);
                    item.Add("image_ATTR", GlobalValues.GameObjs.SprResLoadDic[("ATTR_" + GlobalFuncs.GetEqAttrMaxStr(thisEq)).ToLower()]);
                }
            }
        }
        // The parameters are named in swapped order, so s1.CompareTo(s2) sorts by NeedMoney from
        // high to low. Costs 300, 100, 200 end up as 300, 200, 100.
        temp[0].Sort((Hashtable s2, Hashtable s1) => { return ((int)s1["NeedMoney"]).CompareTo(((int)s2["NeedMoney"])); });
        // Buckets are appended in the order 0, 1, 2, and each row's id is recorded at the same
        // time. This keeps the ID list and realAllData on matching indices.
        for (int i = 0; i < tempCount; i++)
        {
            for (int j = temp[i].Count, k = 0; k < j; k++)
            {
                realAllData.Add(temp[i][k]);
                GlobalValues.GameValues.HasInventionListWithTypeArr[equipmentType].Add((int)temp[i][k]["id"]);
            }
        }

        // pages is read right after commonInitData receives the row count. A value of zero or less
        // shows the no-data page.
        commonInitData(realAllData.Count);

        if (pages <= 0)
        {
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.PageNoData].SetActive(true);
        }
        else
        {
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.PageNoData].SetActive(false);
        }

        // This runs after the button was disabled above, so any interactable state this check sets
        // takes precedence over that reset.
        GlobalFuncs.CheckPlayerActionBtnExecute(
                                                GlobalValues.GameValues.InventionResultNeedActionTime,
                                                GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute]
                                                       );

        GlobalFuncs.ShowModifyNoData();
    }
    /// <summary>
    /// Copies the row at index into the visible list. The index refers to realAllData, so it must
    /// be below realAllData.Count.
    /// </summary>
    protected override void commonDealDataInfor(int index)
    {
        unit_lists_data.Add(realAllData[index]);
    }
    /// <summary>
    /// Fills slots past the end of the data with an empty row. Unless is_show_the_no_data_unit is
    /// set, that row carries activeAll false.
    /// </summary>
    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable item = new Hashtable();
        if (!is_show_the_no_data_unit)
        {
            item.Add("activeAll", false);
        }
        unit_lists_data.Add(item);
    }
    /// <summary>
    /// The reset block runs only while IsInitInventionPanel is set, and then clears it. It makes
    /// the first type tab non-interactable and the other two interactable, shows the first list and
    /// hides the other two, and returns to page 1 when paging is custom. Data is rebuilt before
    /// base.OnEnable runs.
    /// </summary>
    protected override void OnEnable()
    {
        if (GlobalValues.GameValues.IsInitInventionPanel)
        {
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnTypeList].transform.GetChild(0).GetComponent<Button>().interactable = false;
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnTypeList].transform.GetChild(1).GetComponent<Button>().interactable = true;
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnTypeList].transform.GetChild(2).GetComponent<Button>().interactable = true;
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel].transform.GetChild(0).gameObject.SetActive(true);
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel].transform.GetChild(1).gameObject.SetActive(false);
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel].transform.GetChild(2).gameObject.SetActive(false);

            if (is_custom && is_page)
            {
                pageNowNumber = 1;
            }

            GlobalValues.GameValues.IsInitInventionPanel = false;
        }
        updateNewData();
        base.OnEnable();
    }
    /// <summary>
    /// initData fills realAllData, and setAllData then reads it, so the two calls must stay in this
    /// order.
    /// </summary>
    public void updateNewData()
    {
        initData();
        setAllData();
    }
    /// <summary>
    /// A page change rebuilds the whole list from global state before the new page is filled.
    /// </summary>
    public override void WhenPageChangeDo()
    {
        updateNewData();
    }
}
