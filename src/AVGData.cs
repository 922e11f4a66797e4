/*
 * Plain record that puts three integer codes, two strings and two string lists on top of
 * DataParent. It only stores what its setters receive and checks nothing.
 */
using System;
using System.Collections.Generic;

public class AVGData : DataParent
{
    public int TipIcon
    {
        get
        {
            return this._TipIcon;
        }
        set
        {
            this._TipIcon = value;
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

    public List<string> ResultList
    {
        get
        {
            return this._ResultList;
        }
        set
        {
            this._ResultList = value;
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

    private int _TipIcon;

    /// <summary>
    /// ModeType starts at 1 rather than 0, so a record whose ModeType is never set reads as 1.
    /// </summary>
    private int _ModeType = 1;

    private int _Type;

    /// <summary>
    /// Turn and TimeState start as empty strings, not null, so string calls on them do not meet
    /// null unless a caller assigns null.
    /// </summary>
    private string _Turn = "";

    private string _TimeState = "";

    /// <summary>
    /// Both lists start empty, and their getters return the stored list itself, so adding to it
    /// changes this record.
    /// </summary>
    private List<string> _ResultList = new List<string>();

    private List<string> _ConditionList = new List<string>();
}
