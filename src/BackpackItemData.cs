/*
 * Item record, derived through ItemDataParent, that holds a type code, an icon number, a flag, a
 * set of integer stats and an integer list named Set_HasBuffList. Several properties carry the
 * prefix Set_ but are ordinary get/set pairs over fields with other names. Every value starts at 0
 * or false, the list starts empty, and no setter checks its input.
 */
using System;
using System.Collections.Generic;

public class BackpackItemData : ItemDataParent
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

    public bool IsAfterFinishNeed
    {
        get
        {
            return this._IsAfterFinishNeed;
        }
        set
        {
            this._IsAfterFinishNeed = value;
        }
    }

    public int Icon
    {
        get
        {
            return this._Icon;
        }
        set
        {
            this._Icon = value;
        }
    }

    /// <summary>
    /// Despite the Set_ prefix, each Set_ property here is a plain getter and setter. This one maps
    /// onto _Strength, and the others map onto fields that lack the prefix.
    /// </summary>
    public int Set_Strength
    {
        get
        {
            return this._Strength;
        }
        set
        {
            this._Strength = value;
        }
    }

    public int Set_Drive
    {
        get
        {
            return this._Drive;
        }
        set
        {
            this._Drive = value;
        }
    }

    public int Set_Calculation
    {
        get
        {
            return this._Calculation;
        }
        set
        {
            this._Calculation = value;
        }
    }

    public int Set_Performance
    {
        get
        {
            return this._Performance;
        }
        set
        {
            this._Performance = value;
        }
    }

    public int Set_Bugs
    {
        get
        {
            return this._Bugs;
        }
        set
        {
            this._Bugs = value;
        }
    }

    /// <summary>
    /// Set_NowHP reads and writes _NowHpPercent, so a search by the field name will not find the
    /// property name, and the reverse is also true.
    /// </summary>
    public int Set_NowHP
    {
        get
        {
            return this._NowHpPercent;
        }
        set
        {
            this._NowHpPercent = value;
        }
    }

    public int Set_Armor
    {
        get
        {
            return this._Armor;
        }
        set
        {
            this._Armor = value;
        }
    }

    public int Set_Power
    {
        get
        {
            return this._Power;
        }
        set
        {
            this._Power = value;
        }
    }

    public int Set_Digit
    {
        get
        {
            return this._Digit;
        }
        set
        {
            this._Digit = value;
        }
    }

    public int Set_Tech
    {
        get
        {
            return this._Tech;
        }
        set
        {
            this._Tech = value;
        }
    }

    /// <summary>
    /// Set_ExploreAP is backed by _AP, which is another case where the property name and the field
    /// name differ.
    /// </summary>
    public int Set_ExploreAP
    {
        get
        {
            return this._AP;
        }
        set
        {
            this._AP = value;
        }
    }

    /// <summary>
    /// Starts as an empty list. The getter returns that list itself, so callers that add to it
    /// change this item, and assigning null replaces it.
    /// </summary>
    public List<int> Set_HasBuffList
    {
        get
        {
            return this._Set_HasBuffList;
        }
        set
        {
            this._Set_HasBuffList = value;
        }
    }

    private int _Type;

    private bool _IsAfterFinishNeed;

    private int _Icon;

    private int _Strength;

    private int _Drive;

    private int _Calculation;

    private int _Performance;

    private int _Bugs;

    private int _NowHpPercent;

    private int _Armor;

    private int _Power;

    private int _Digit;

    private int _Tech;

    private int _AP;

    private List<int> _Set_HasBuffList = new List<int>();
}
