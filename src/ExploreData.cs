/*
 * Record with two integer codes, Type and ModeType, two strings, Turn and TimeState, and a string
 * list, ConditionList. It matches the same-named members of AVGData but has no TipIcon and no
 * ResultList.
 */
using System;
using System.Collections.Generic;

public class ExploreData : DataParent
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

    public int ModeType
    {
        get
        {
            return this._ModeType;
        }
        set
        {
            this._ModeType = value;
        }
    }

    public string Turn
    {
        get
        {
            return this._Turn;
        }
        set
        {
            this._Turn = value;
        }
    }

    public string TimeState
    {
        get
        {
            return this._TimeState;
        }
        set
        {
            this._TimeState = value;
        }
    }

    public List<string> ConditionList
    {
        get
        {
            return this._ConditionList;
        }
        set
        {
            this._ConditionList = value;
        }
    }

    private int _Type;

    /// <summary>
    /// ModeType starts at 1 while Type starts at 0, so a record that sets neither reads ModeType 1
    /// and Type 0.
    /// </summary>
    private int _ModeType = 1;

    private string _Turn = "";

    private string _TimeState = "";

    private List<string> _ConditionList = new List<string>();
}
