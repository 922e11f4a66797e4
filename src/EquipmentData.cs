/*
 * Record built on ItemDataParent that holds a quality value, eight integer stats, ActionUnhide,
 * active and passive skill-name lists, a Date string and CondValue. Date is kept as text, and
 * DateInt converts it on every read, so sorting by DateInt parses each record's string again. The
 * Date setter replaces null with the same fixed default string that the field starts with, so Date
 * itself never returns null. The other setters store their input unchecked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class EquipmentData : ItemDataParent
{
    public int Quality
    {
        get
        {
            return this._Quality;
        }
        set
        {
            this._Quality = value;
        }
    }

    public int Strength
    {
        get
        {
            return this._strength;
        }
        set
        {
            this._strength = value;
        }
    }

    public int Drive
    {
        get
        {
            return this._drive;
        }
        set
        {
            this._drive = value;
        }
    }

    public int Calculation
    {
        get
        {
            return this._calculation;
        }
        set
        {
            this._calculation = value;
        }
    }

    public int Performance
    {
        get
        {
            return this._performance;
        }
        set
        {
            this._performance = value;
        }
    }

    public int Armor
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

    public int Power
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

    public int Digit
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

    public int Tech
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

    public int ActionUnhide
    {
        get
        {
            return this._ActionUnhide;
        }
        set
        {
            this._ActionUnhide = value;
        }
    }

    /// <summary>
    /// Both skill lists start empty and are returned by reference; assigning a new list replaces
    /// the old one rather than merging with it.
    /// </summary>
    public List<string> SkillList
    {
        get
        {
            return this._skillList;
        }
        set
        {
            this._skillList = value;
        }
    }

    public List<string> PassiveSkillList
    {
        get
        {
            return this._PassiveSkillList;
        }
        set
        {
            this._PassiveSkillList = value;
        }
    }

    public string Date
    {
        get
        {
            return this._Date;
        }
        set
        {
            // Null becomes the fixed default. An empty or malformed string is stored as it is and
            // fails only later, when DateInt tries to parse it.
            if (value == null)
            {
                this._Date = "10/21/2022 11:54:55 AM";
                return;
            }
            this._Date = value;
        }
    }

    /// <summary>
    /// Admin level the player needs (PlayerData.Admin) before this part can be chosen when
    /// dressing; 0 means always unlocked.
    /// </summary>
    public int CondValue
    {
        get
        {
            return this._CondValue;
        }
        set
        {
            this._CondValue = value;
        }
    }

    /// <summary>
    /// Parses Date with the invariant culture and returns whole seconds since the Unix epoch,
    /// treating the parsed time as UTC, so values keep their order. A string that does not parse
    /// throws FormatException on each read.
    /// </summary>
    public int DateInt
    {
        get
        {
            // The invariant culture reads numeric dates month first, so text in the default's
            // layout parses, while day-first text with a day above 12 throws.
            DateTime parsed = Convert.ToDateTime(this.Date, CultureInfo.InvariantCulture);
            // SpecifyKind relabels the time as UTC without shifting it, so the result does not
            // depend on the machine's time zone. For example, text one minute after the Unix epoch
            // yields 60. A second count above int.MaxValue does not fit the int result.
            return (int)new DateTimeOffset(DateTime.SpecifyKind(parsed, DateTimeKind.Utc)).ToUnixTimeSeconds();
        }
    }

    private int _Quality;

    private int _strength;

    private int _drive;

    private int _calculation;

    private int _performance;

    private int _Armor;

    private int _Power;

    private int _Digit;

    private int _Tech;

    private int _ActionUnhide;

    private List<string> _skillList = new List<string>();

    private List<string> _PassiveSkillList = new List<string>();

    /// <summary>
    /// Holds the same fixed default that the Date setter substitutes for null, so change both
    /// together.
    /// </summary>
    private string _Date = "10/21/2022 11:54:55 AM";

    private int _CondValue;
}
