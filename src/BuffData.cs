/*
 * Record of three integers, Type, Day and Value, on top of the shared DataParent fields; each
 * defaults to 0 and is stored without checks.
 */
using System;

public class BuffData : DataParent
{
    public int Type
    {
        get
        {
            return this._Type;
        }
        set
        {
            this._Type = value;
        }
    }

    public int Day
    {
        get
        {
            return this._Day;
        }
        set
        {
            this._Day = value;
        }
    }

    public int Value
    {
        get
        {
            return this._Value;
        }
        set
        {
            this._Value = value;
        }
    }

    private int _Type;

    private int _Day;

    private int _Value;
}
