/// <summary>
/// Record that pairs two integers, AVGID and QuestType, with the shared DataParent fields; both
/// default to 0 and the setters store values unchecked.
/// </summary>
public class AfterFinishData : DataParent
{
    public int AVGID
    {
        get
        {
            return this._AVGID;
        }
        set
        {
            this._AVGID = value;
        }
    }

    public int QuestType
    {
        get
        {
            return this._QuestType;
        }
        set
        {
            this._QuestType = value;
        }
    }

    private int _AVGID;

    private int _QuestType;
}
