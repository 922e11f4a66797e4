/// <summary>
/// Record with two integers: NeedActionTime defaults to 1 and OpenWeek defaults to 0, and neither
/// setter checks its value.
/// </summary>
public class AdventureData : DataParent
{
    public int NeedActionTime
    {
        get
        {
            return this._NeedActionTime;
        }
        set
        {
            this._NeedActionTime = value;
        }
    }

    public int OpenWeek
    {
        get
        {
            return this._OpenWeek;
        }
        set
        {
            this._OpenWeek = value;
        }
    }

    private int _OpenWeek;

    private int _NeedActionTime = 1;
}
