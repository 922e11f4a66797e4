/*
 * Paged list of camera effect names from DressingEFList. A page change only records the 0-based
 * chosen index and rebuilds the entries.
 */
using System.Collections;

public class DressingEFPanel : CreateListParent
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
        commonInitData(GlobalValues.GameValues.DressingEFList.Count);
    }

    protected override void commonDealDataInfor(int index)
    {
        Hashtable t = new Hashtable();
        // Entries other than "Clear All" lose any "(Clone)" text, so "Fog(Clone)" is shown as
        // "Fog".
        if (GlobalValues.GameValues.DressingEFList[index] != "Clear All")
        {
            string efName = GlobalValues.GameValues.DressingEFList[index].Replace("(Clone)", "");
            t.Add("TextMesh_Name", efName);
        }
        else
        {
            t.Add("TextMesh_Name", "Clear All");
        }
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
        // Converts the 1-based page number to a 0-based index.
        GlobalValues.GameValues.ChosenDressingEFIndex = pageNowNumber - 1;
        updateNewData();


    }

    public void updateNewData()
    {
        initData();
        setAllData();
        base.OnEnable();
    }
}
