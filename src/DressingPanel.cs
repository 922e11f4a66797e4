/*
 * Shows one list per equipment type, with the type taken from the panel's sibling position. Each
 * rebuild reapplies the worn head, body and limbs surfaces and reruns the bug check while bugs are
 * under the first limit. Entries get the localized equipment name, or "????" when the player's
 * Admin value is below the item's CondValue. The last chosen item is shown non-interactable. In
 * custom paging mode, OnEnable computes the page count and can jump to the worn item's page.
 */
using System.Collections;
using System.Linq;

public class DressingPanel : CreateListParent
{
    /// <summary>
    /// Stays -1 until Awake sets it; initData and OnEnable index lists with it, so they need Awake
    /// to run first.
    /// </summary>
    int equipmentType = -1;
    public override void Awake()
    {
        base.Awake();

        equipmentType = CachedTransform().GetSiblingIndex();

    }


    void Start()
    {

    }

    void initData()
    {
        commonInitData(GlobalValues.GameValues.DressingWithTypeList[equipmentType].Count);

        GlobalFuncs.EquipSurface(GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.HEAD]);
        GlobalFuncs.EquipSurface(GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY]);
        GlobalFuncs.EquipSurface(GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.LIMBS]);
        if (GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[0].Max)
        {
            GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY],
                 GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.HEAD],
                 GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY],
                  GlobalValues.GameValues.EquipmentPanelLastChooseIDList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.LIMBS]);
        }
    }



    protected override void commonDealDataInfor(int index)
    {
        Hashtable t = new Hashtable();

        int EID = GlobalValues.GameValues.DressingWithTypeList[equipmentType][index];
        bool access = true;

        // SingleOrDefault throws if two entries share this ID.
        if (GlobalValues.GameValues.PlayerData.Admin < GlobalValues.GameValues.EquipmentDataArr
            .SingleOrDefault(f => f.ID == EID)
            .CondValue)
        {
            access = false;
        }

        if (access)
        {
            // Reads the text key "<EID>_name" from the EquipmentInfo table in the language stored
            // in settings.
            t.Add("textMesh_name", GlobalValues.GameObjs.TextTableResLoadDic[("EquipmentInfo").ToLower()]
            .GetFieldTextForLanguage(EID.ToString() + "_name",
            (string)GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
            ));

        }
        else
        {
            t.Add("textMesh_name", "????");
        }


        bool canInteractable = true;
        // The last chosen item is made non-interactable, which marks it as selected.
        if (EID == GlobalValues.GameValues.EquipmentPanelLastChooseIDList[equipmentType])
        {
            canInteractable = false;
        }

        // IDs in SPECIAL_BODY_LIST turn on the textMesh_Set element.
        if (GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(GlobalValues.GameValues.DressingWithTypeList[equipmentType][index]))
        {
            t.Add("active_textMesh_Set", true);
        }
        else
        {
            t.Add("active_textMesh_Set", false);
        }

        t.Add("unitInteractable", canInteractable);
        unit_lists_data.Add(t);
    }

    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable t = new Hashtable();
        if (!is_show_the_no_data_unit)
        {
            t.Add("activeAll", false);
        }
        unit_lists_data.Add(t);
    }

    protected override void OnEnable()
    {
        if (is_custom && is_page)
        {
            int CustomUnitCount = custom_create_units.Length;
            int TotalUnitCount = GlobalValues.GameValues.DressingWithTypeList[equipmentType].Count;
            // Ceiling division: 14 items with 6 units per page gives 14/6+1 = 3 pages, while 12
            // items gives 3 and then 2 after the exact-multiple decrement. An empty list gives 0
            // pages.
            pages = (TotalUnitCount / CustomUnitCount) + 1;
            if (TotalUnitCount % CustomUnitCount == 0)
            {
                pages--;
            }


            // IndexOf returns -1 if the worn item is missing, and -1 / 6 is 0 in integer division,
            // so the jump lands on page 1.
            int chosenIndex = GlobalValues.GameValues.DressingWithTypeList[equipmentType].IndexOf(GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType]);
            // The jump happens only while the last choice still equals the worn item; otherwise
            // the current page stays.
            if (GlobalValues.GameValues.EquipmentPanelLastChooseIDList[equipmentType] == GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType])
            {
                pageNowNumber = chosenIndex / custom_create_units.Length + 1;
            }
        }
        updateNewData();
        // Unlike the other panels, updateNewData here does not call base.OnEnable, so OnEnable
        // calls it afterwards.
        base.OnEnable();
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();


    }

    /// <summary>
    /// Lets other code rerun the page setup and refresh from OnEnable.
    /// </summary>
    public void CallEnable()
    {
        OnEnable();
    }

    public void updateNewData()
    {

        initData();
        setAllData();
    }
}
