/*
 * Record that holds the integers GotID, NeedMoney, NeedActionTime, Type and BaseEquipment, two
 * string lists of condition IDs, and two integer lists, NeedInconsumableList and
 * NeedConsumableList. NeedActionTime and Type default to 1, the other integers default to 0, and
 * every list starts empty. No setter checks its value, so negative amounts or mismatched lists are
 * stored as given.
 */
using System;
using System.Collections.Generic;

public class InventionData : DataParent
{
    public int GotID
    {
        get
        {
            return this._GotID;
        }
        set
        {
            this._GotID = value;
        }
    }

    public int NeedMoney
    {
        get
        {
            return this._NeedMoney;
        }
        set
        {
            this._NeedMoney = value;
        }
    }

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

    public int BaseEquipment
    {
        get
        {
            return this._BaseEquipment;
        }
        set
        {
            this._BaseEquipment = value;
        }
    }

    /// <summary>
    /// ConditionAVGIDList and ConditionEquipmentIDList store their IDs as strings, whereas the two
    /// Need lists store integers.
    /// </summary>
    public List<string> ConditionAVGIDList
    {
        get
        {
            return this._ConditionAVGIDList;
        }
        set
        {
            this._ConditionAVGIDList = value;
        }
    }

    public List<string> ConditionEquipmentIDList
    {
        get
        {
            return this._ConditionEquipmentIDList;
        }
        set
        {
            this._ConditionEquipmentIDList = value;
        }
    }

    public List<int> NeedInconsumableList
    {
        get
        {
            return this._NeedInconsumableList;
        }
        set
        {
            this._NeedInconsumableList = value;
        }
    }

    public List<int> NeedConsumableList
    {
        get
        {
            return this._NeedConsumableList;
        }
        set
        {
            this._NeedConsumableList = value;
        }
    }

    private int _GotID;

    private int _NeedMoney;

    private int _BaseEquipment;

    /// <summary>
    /// NeedActionTime and Type start at 1 rather than 0, which matches the NeedActionTime default
    /// in AdventureData.
    /// </summary>
    private int _NeedActionTime = 1;

    private int _Type = 1;

    private List<string> _ConditionAVGIDList = new List<string>();

    private List<string> _ConditionEquipmentIDList = new List<string>();

    private List<int> _NeedInconsumableList = new List<int>();

    private List<int> _NeedConsumableList = new List<int>();
}
