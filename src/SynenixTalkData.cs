/*
 * Record with a TimeNow string, integer Type and ModeType values, a play-once flag and two
 * condition strings exposed as AVGCondition and SkipAVGCondition.
 */
using System;

public class SynenixTalkData : DataParent
{
    public string TimeNow
    {
        get
        {
            return this._TimeNow;
        }
        set
        {
            this._TimeNow = value;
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

    public bool IsPlayOneTime
    {
        get
        {
            return this._IsPlayOneTime;
        }
        set
        {
            this._IsPlayOneTime = value;
        }
    }

    /// <summary>
    /// AVGCondition and SkipAVGCondition read and write the fields _Condition and _SkipCondition,
    /// which have no initializer and so hold null until they are assigned.
    /// </summary>
    public string AVGCondition
    {
        get
        {
            return this._Condition;
        }
        set
        {
            this._Condition = value;
        }
    }

    public string SkipAVGCondition
    {
        get
        {
            return this._SkipCondition;
        }
        set
        {
            this._SkipCondition = value;
        }
    }

    /// <summary>
    /// TimeNow is text that starts as "0" rather than empty, and Type and ModeType both start at 1.
    /// </summary>
    private string _TimeNow = "0";

    private int _Type = 1;

    private int _ModeType = 1;

    private bool _IsPlayOneTime;

    private string _Condition;

    private string _SkipCondition;
}
