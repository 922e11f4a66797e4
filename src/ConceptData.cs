/// <summary>
/// Record that holds three integers, Head, Body and Limbs, each defaulting to 0; the setters store
/// any value, including negatives, with no range check.
/// </summary>
public class ConceptData : DataParent
{
    public int Head
    {
        get
        {
            return this._Head;
        }
        set
        {
            this._Head = value;
        }
    }

    public int Body
    {
        get
        {
            return this._Body;
        }
        set
        {
            this._Body = value;
        }
    }

    public int Limbs
    {
        get
        {
            return this._Limbs;
        }
        set
        {
            this._Limbs = value;
        }
    }

    private int _Head;

    private int _Body;

    private int _Limbs;
}
