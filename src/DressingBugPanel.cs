/*
 * Paged list of bug levels taken from DressingBugDict. Choosing a page sets the player's bug value
 * to that entry's key, reruns the bug check on the worn body, and refreshes the list.
 */
using System.Collections;
using System.Linq;
using static GlobalValues.GameObjs;
using static GlobalValues.DRESSING_PARAMETER;

public class DressingBugPanel : CreateListParent
{

    public override void Awake()
    {
        base.Awake();

    }

    void Start()
    {

    }

    void initData()
    {
        commonInitData(DressingBugDict.Count);
    }

    protected override void commonDealDataInfor(int index)
    {
        Hashtable t = new Hashtable();
        // ElementAt walks the dictionary in enumeration order, so both the shown order and the
        // page-to-key mapping follow that order.
        t.Add("TextMesh_Name", DressingBugDict.ElementAt(index).Value);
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
        updateNewData();
    }

    public override void WhenPageChangeDo()
    {
        // Page 1 maps to the dictionary's first entry.
        GlobalValues.GameValues.ChosenDressingBugIndex = pageNowNumber - 1;
        GlobalValues.GameValues.PlayerData.Bugs = DressingBugDict.ElementAt(GlobalValues.GameValues.ChosenDressingBugIndex).Key;
        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY], 0, 0, 0);
        updateNewData();


    }

    public void updateNewData()
    {
        initData();
        setAllData();
        base.OnEnable();
    }
}
