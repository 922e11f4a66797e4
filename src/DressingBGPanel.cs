/*
 * Paged list of dressing backgrounds. On each page change it stores the chosen index, sets the
 * dressing background to the sprite named by the lowercased DressingBGList entry, and rebuilds the
 * list data.
 */
using System.Collections;
using static GlobalValues.GameObjs;

public class DressingBGPanel : CreateListParent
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
        commonInitData(GlobalValues.GameValues.DressingBGList.Count);
    }

    protected override void commonDealDataInfor(int index)
    {
        Hashtable t = new Hashtable();
        t.Add("TextMesh_Name", GlobalValues.GameValues.DressingBGList[index]);
        unit_lists_data.Add(t);
    }

    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable t = new Hashtable();
        // Filler entries beyond the real data are hidden unless is_show_the_no_data_unit is set.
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
        // Pages are 1-based, so page 1 selects DressingBGList[0].
        GlobalValues.GameValues.ChosenDressingBGIndex = pageNowNumber - 1;
        DressingObjsDict[DressingObjsDict_ENUM.Dressing_BG].GetComponent<UnityEngine.UI.Image>().sprite
            = SprResLoadDic[GlobalValues.GameValues.DressingBGList[GlobalValues.GameValues.ChosenDressingBGIndex].ToLower()];
        updateNewData();


    }

    /// <summary>
    /// The data is reset and refilled before base.OnEnable is called.
    /// </summary>
    public void updateNewData()
    {
        initData();
        setAllData();
        base.OnEnable();
    }
}
