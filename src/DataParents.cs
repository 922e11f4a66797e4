/*
 * Holds game values as properties over private backing fields, and most of these classes derive
 * from DataParent. A few setters normalise input so that readers never see certain raw values: a
 * chip slot index is capped, shop stock has a floor of zero, a null equipment timestamp falls back
 * to a fixed default, and a skill animation state of "0" becomes empty. Collection properties
 * start as empty lists, so they stay non-null until a caller assigns null. Explore progress nests
 * three levels deep: an explore unit holds node units, and each node unit holds chosen-data units.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class PlayerHasChipUnit : DataParent
{
    /// <summary>
    /// Starts at -1. The setter never raises values, so negative values pass through unchanged.
    /// </summary>
    private int _InsertIndex = -1;

    public int InsertIndex
    {
        get { return _InsertIndex; }
        set
        {
            // Values at or above CHIP_NUMBER_MAX are pinned to the last slot, so with a maximum of
            // 4, setting 9 stores 3.
            if (value >= GlobalValues.FIGHT_PARAMETER.CHIP_NUMBER_MAX)
            {
                _InsertIndex = GlobalValues.FIGHT_PARAMETER.CHIP_NUMBER_MAX - 1;
            }
            else
            {
                _InsertIndex = value;
            }
        }

    }

    private int _Ammo;
    public int Ammo
    {
        get { return _Ammo; }
        set
        {
            _Ammo = value;
        }
    }

}

public class PlayerHasEquipItemUnit : DataParent
{
    /// <summary>
    /// Level and quality start at 1 rather than 0, as does ModifiedTime further down.
    /// </summary>
    private int _LV = 1;
    public int LV
    {
        get { return _LV; }
        set { _LV = value; }

    }

    private int _Quality = 1;
    public int Quality
    {
        get { return _Quality; }
        set { _Quality = value; }

    }

    private int _strength;
    public int Strength
    {
        get { return _strength; }
        set { _strength = value; }

    }

    private int _drive;
    public int Drive
    {
        get { return _drive; }
        set { _drive = value; }

    }

    private int _calculation;
    public int Calculation
    {
        get { return _calculation; }
        set { _calculation = value; }

    }

    private int _performance;
    public int Performance
    {
        get { return _performance; }
        set { _performance = value; }

    }

    private int _Armor;
    public int Armor
    {
        get { return _Armor; }
        set { _Armor = value; }

    }

    private int _Power;
    public int Power
    {
        get { return _Power; }
        set { _Power = value; }

    }

    private int _Digit;
    public int Digit
    {
        get { return _Digit; }
        set { _Digit = value; }

    }

    private int _Tech;
    public int Tech
    {
        get { return _Tech; }
        set { _Tech = value; }

    }

    private int _ActionUnhide;
    public int ActionUnhide
    {
        get { return _ActionUnhide; }
        set { _ActionUnhide = value; }

    }

    /// <summary>
    /// The getter returns the list itself, so a caller that adds to it changes this unit directly.
    /// CustomPassiveSkillList works the same way.
    /// </summary>
    private List<int> _CustomSkillList = new List<int>();
    public List<int> CustomSkillList
    {
        get
        {
            return _CustomSkillList;
        }

        set
        {
            _CustomSkillList = value;
        }
    }

    private List<int> _CustomPassiveSkillList = new List<int>();
    public List<int> CustomPassiveSkillList
    {
        get
        {
            return _CustomPassiveSkillList;
        }

        set
        {
            _CustomPassiveSkillList = value;
        }
    }

    private int _ModifiedTime = 1;
    public int ModifiedTime
    {
        get { return _ModifiedTime; }
        set { _ModifiedTime = value; }

    }

    private int _Debuff;
    public int Debuff
    {
        get { return _Debuff; }
        set { _Debuff = value; }

    }

    /// <summary>
    /// Starts as a fixed timestamp string in month/day/year form with AM/PM, which is the form
    /// DateInt parses.
    /// </summary>
    private string _Date = "10/21/2022 11:54:55 AM";
    public string Date
    {
        get { return _Date; }
        set
        {
            // A null assignment restores the default, so DateInt never receives null. Any other
            // string is stored unchecked, and an unparsable one only fails, with a
            // FormatException, when DateInt is read.
            if (value == null)
            {
                _Date = "10/21/2022 11:54:55 AM";
            }
            else
            {
                _Date = value;
            }
        }
    }

    /// <summary>
    /// Parses the date string with the invariant culture (it is written in en-US) and returns whole
    /// seconds since the Unix epoch, treating the parsed time as UTC, so values keep their order.
    /// </summary>
    public int DateInt
    {
        get
        {
            DateTime tempPlayerDateTime = System.Convert.ToDateTime(_Date, CultureInfo.InvariantCulture);
            // SpecifyKind relabels the parsed time as UTC without shifting it, so the result does
            // not depend on the machine's time zone. A time one minute past the Unix epoch gives
            // 60.
            return (int)new DateTimeOffset(DateTime.SpecifyKind(tempPlayerDateTime, DateTimeKind.Utc)).ToUnixTimeSeconds();
        }
    }
}


/// <summary>
/// Not a DataParent. It is marked Serializable so that it can be serialised as part of a node's
/// ChosenDataList.
/// </summary>
[Serializable]
public class PlayerHasExploreNodesChosenDataUnit
{
    private int _Index;
    public int Index
    {
        get { return _Index; }
        set { _Index = value; }
    }

    private int _EnterTime;
    public int EnterTime
    {
        get { return _EnterTime; }
        set { _EnterTime = value; }
    }

    private int _PassedTime;
    public int PassedTime
    {
        get { return _PassedTime; }
        set { _PassedTime = value; }
    }

    private int _NotPassedTime;
    public int NotPassedTime
    {
        get { return _NotPassedTime; }
        set { _NotPassedTime = value; }
    }
}

/// <summary>
/// Pairs a node ID with the chosen-data records for that node. It is also Serializable and is not a
/// DataParent.
/// </summary>
[Serializable]
public class PlayerHasExploreNodesUnit
{
    private int _NodeID;
    public int NodeID
    {
        get { return _NodeID; }
        set { _NodeID = value; }
    }

    private List<PlayerHasExploreNodesChosenDataUnit> _ChosenDataList = new List<PlayerHasExploreNodesChosenDataUnit>();
    public List<PlayerHasExploreNodesChosenDataUnit> ChosenDataList
    {
        get { return _ChosenDataList; }
        set { _ChosenDataList = value; }
    }
}

/// <summary>
/// Top of the explore nesting: three counters plus NodesList, which holds one entry per node unit.
/// </summary>
public class PlayerHasExploreUnit : DataParent
{
    private int _EnterTime;
    public int EnterTime
    {
        get { return _EnterTime; }
        set { _EnterTime = value; }
    }

    private int _FinishTime;
    public int FinishTime
    {
        get { return _FinishTime; }
        set { _FinishTime = value; }
    }

    private int _NotFinishTime;
    public int NotFinishTime
    {
        get { return _NotFinishTime; }
        set { _NotFinishTime = value; }
    }

    private List<PlayerHasExploreNodesUnit> _NodesList = new List<PlayerHasExploreNodesUnit>();
    public List<PlayerHasExploreNodesUnit> NodesList
    {
        get { return _NodesList; }
        set { _NodesList = value; }
    }
}

public class PlayerHasFightUnit : DataParent
{
    /// <summary>
    /// Public fields rather than properties, so nothing checks the values assigned to them.
    /// </summary>
    public int WinTime;
    public int LoseTime;
    public int Time;
}

public class PlayerHasJobUnit : DataParent
{

    private int _GoodTime;
    public int GoodTime
    {
        get { return _GoodTime; }
        set { _GoodTime = value; }

    }
}

public class PlayerHasShopUnit : DataParent
{
    private int _Inventory;
    public int Inventory
    {
        get { return _Inventory; }
        set
        {
            // Zero and negative values are stored as 0, so setting -3 stores 0 and stock never
            // goes below zero.
            if (value <= 0)
            {
                _Inventory = 0;
            }
            else
            {
                _Inventory = value;
            }
        }
    }
}
public class QuestData : DataParent
{
    private int _AVGID;
    public int AVGID
    {
        get { return _AVGID; }
        set { _AVGID = value; }

    }

    private int _Type;
    public int Type
    {
        get { return _Type; }
        set { _Type = value; }

    }

    private int _Color;
    public int Color
    {
        get { return _Color; }
        set { _Color = value; }

    }

    private int _Icon;
    public int Icon
    {
        get { return _Icon; }
        set { _Icon = value; }

    }
}
public class ShopData : DataParent
{
    private int _SellID;
    public int SellID
    {
        get { return _SellID; }
        set { _SellID = value; }
    }

    /// <summary>
    /// Type defaults to 1, while the other numbers here default to 0.
    /// </summary>
    private int _Type = 1;
    public int Type
    {
        get { return _Type; }
        set { _Type = value; }

    }

    private int _Cost;
    public int Cost
    {
        get { return _Cost; }
        set { _Cost = value; }
    }

    private int _Inventory;
    public int Inventory
    {
        get { return _Inventory; }
        set { _Inventory = value; }
    }

    /// <summary>
    /// AddPlayerAVG reads each entry as "kind^params". Entries whose kind is the AVGID kind hold
    /// &amp;-joined groups of "or"-joined AVG IDs.
    /// </summary>
    private List<string> _ConditionList = new List<string>();
    public List<string> ConditionList
    {
        get
        {
            return _ConditionList;
        }

        set
        {
            _ConditionList = value;
        }
    }
}
public class SkillData : DataParent
{
    /// <summary>
    /// Class and Target default to 1, while the other numbers here default to 0.
    /// </summary>
    private int _Class = 1;
    public int Class
    {
        get { return _Class; }
        set { _Class = value; }
    }

    private int _TargetAttr;
    public int TargetAttr
    {
        get { return _TargetAttr; }
        set { _TargetAttr = value; }

    }

    private string _IconFile = "";
    public string IconFile
    {
        get { return _IconFile; }
        set { _IconFile = value; }
    }

    private string _ActorAnimeState = "";
    public string ActorAnimeState
    {
        get { return _ActorAnimeState; }
        set
        {
            // A "0" from the data is stored as an empty string. Null is not equal to "0", so it is
            // stored as null.
            if (value != "0")
            {
                _ActorAnimeState = value;
            }
            else
            {
                _ActorAnimeState = "";
            }
        }
    }

    private string _TargetAnimeState = "";
    public string TargetAnimeState
    {
        get { return _TargetAnimeState; }
        set
        {
            // Same rule as ActorAnimeState: "0" becomes empty and anything else is kept.
            if (value != "0")
            {
                _TargetAnimeState = value;
            }
            else
            {
                _TargetAnimeState = "";
            }
        }
    }

    private int _Ammo;
    public int Ammo
    {
        get { return _Ammo; }
        set
        {
            _Ammo = value;
        }
    }

    private int _CoolDown;
    public int CoolDown
    {
        get { return _CoolDown; }
        set
        {
            _CoolDown = value;
        }
    }

    private int _Target = 1;
    public int Target
    {
        get { return _Target; }
        set
        {
            _Target = value;
        }
    }

    private int _OverloadGain;
    public int OverloadGain
    {
        get { return _OverloadGain; }
        set
        {
            _OverloadGain = value;
        }
    }

    /// <summary>
    /// EffectList and OverLoadEffectList start empty and hold raw strings whose format is not
    /// checked here.
    /// </summary>
    private List<string> _EffectList = new List<string>();
    public List<string> EffectList
    {
        get
        {
            return _EffectList;
        }

        set
        {
            _EffectList = value;
        }
    }

    private List<string> _OverLoadEffectList = new List<string>();
    public List<string> OverLoadEffectList
    {
        get
        {
            return _OverLoadEffectList;
        }

        set
        {
            _OverLoadEffectList = value;
        }
    }
}
public class SteamData : DataParent
{
    /// <summary>
    /// APIName starts empty rather than null.
    /// </summary>
    private string _APIName = "";
    public string APIName
    {
        get { return _APIName; }
        set { _APIName = value; }
    }

    /// <summary>
    /// Conditions are kept as raw strings and are not parsed in this class.
    /// </summary>
    private List<string> _ConditionList = new List<string>();
    public List<string> ConditionList
    {
        get
        {
            return _ConditionList;
        }

        set
        {
            _ConditionList = value;
        }
    }
}
