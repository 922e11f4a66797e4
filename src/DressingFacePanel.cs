/*
 * Paged list of face names taken from DressingFaceDict values. A page change records the 0-based
 * chosen index and rebuilds the entries.
 */
using System.Collections;
using System.Linq;
using static GlobalValues.GameObjs;

public class DressingFacePanel : CreateListParent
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
        commonInitData(GlobalValues.GameValues.DressingFaceDict.Count);
    }

    protected override void commonDealDataInfor(int index)
    {
        Hashtable t = new Hashtable();
        // ElementAt follows the dictionary's enumeration order.
        t.Add("TextMesh_Name", GlobalValues.GameValues.DressingFaceDict.ElementAt(index).Value);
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
        GlobalValues.GameValues.ChosenDressingFaceIndex = pageNowNumber - 1;
        updateNewData();


    }

    public void updateNewData()
    {
        initData();
        setAllData();
        base.OnEnable();
    }
}
