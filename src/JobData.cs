/*
 * Record that holds a level, a float RateVar1, an icon string, action-time and money values, four
 * Need integers, a PassAttribute string, two skill-name lists, an OpenCondition integer and three
 * Tech fields. RateVar1 defaults to 1f, the two lists start empty, and every integer starts at 0.
 * PassAttribute and TechType start as null, unlike Icon and the DataParent strings, which start
 * empty. The setters store values without range checks.
 */
using System.Collections.Generic;

public class JobData : DataParent
{
    public int LV
    {
        get
        {
            return this._lv;
        }
        set
        {
            this._lv = value;
        }
    }

    public float RateVar1
    {
        get
        {
            return this._RateVar1;
        }
        set
        {
            this._RateVar1 = value;
        }
    }

    public string Icon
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
    /// NeedActionTime starts at 0 here, while AdventureData and InventionData default their
    /// NeedActionTime to 1.
    /// </summary>
    public int NeedActionTime
    {
        get
        {
            return this._needActionTime;
        }
        set
        {
            this._needActionTime = value;
        }
    }

    public int GiveMoney
    {
        get
        {
            return this._giveMoney;
        }
        set
        {
            this._giveMoney = value;
        }
    }

    public int NeedStrength
    {
        get
        {
            return this._needStrength;
        }
        set
        {
            this._needStrength = value;
        }
    }

    public int NeedDrive
    {
        get
        {
            return this._needDrive;
        }
        set
        {
            this._needDrive = value;
        }
    }

    public int NeedCalculation
    {
        get
        {
            return this._needCalculation;
        }
        set
        {
            this._needCalculation = value;
        }
    }

    public int NeedPerformance
    {
        get
        {
            return this._needPerformance;
        }
        set
        {
            this._needPerformance = value;
        }
    }

    /// <summary>
    /// PassAttribute has no initializer, so it reads null until it is assigned; string method calls
    /// on it before then throw NullReferenceException.
    /// </summary>
    public string PassAttribute
    {
        get
        {
            return this._passAttribute;
        }
        set
        {
            this._passAttribute = value;
        }
    }

    /// <summary>
    /// Both skill lists are returned by reference, so adding to them alters this record; assigning
    /// null replaces the empty default.
    /// </summary>
    public List<string> MoneySkillList
    {
        get
        {
            return this._MoneySkillList;
        }
        set
        {
            this._MoneySkillList = value;
        }
    }

    public List<string> PointSkillList
    {
        get
        {
            return this._PointSkillList;
        }
        set
        {
            this._PointSkillList = value;
        }
    }

    public int OpenCondition
    {
        get
        {
            return this._openCondition;
        }
        set
        {
            this._openCondition = value;
        }
    }

    public string TechType
    {
        get
        {
            return this._TechType;
        }
        set
        {
            this._TechType = value;
        }
    }

    public int TechPoint
    {
        get
        {
            return this._TechPoint;
        }
        set
        {
            this._TechPoint = value;
        }
    }

    /// <summary>
    /// TechPoint and TechPointMax are independent: setting TechPoint to 12 while TechPointMax is 10
    /// is stored unchanged.
    /// </summary>
    public int TechPointMax
    {
        get
        {
            return this._TechPointMax;
        }
        set
        {
            this._TechPointMax = value;
        }
    }

    private int _lv;

    private float _RateVar1 = 1f;

    private string _Icon = "";

    private int _needActionTime;

    private int _giveMoney;

    private int _needStrength;

    private int _needDrive;

    private int _needCalculation;

    private int _needPerformance;

    private string _passAttribute;

    private List<string> _MoneySkillList = new List<string>();

    private List<string> _PointSkillList = new List<string>();

    private int _openCondition;

    /// <summary>
    /// TechType is also null by default, like PassAttribute.
    /// </summary>
    private string _TechType;

    private int _TechPoint;

    private int _TechPointMax;
}
