/*
 * Record built on DataParent that holds a picture string, HP, Atk and Def, three rate values,
 * ActUnHideRate and two skill-name lists. HP, Atk and Def start at 1, ActUnHideRate starts at 100,
 * and the other numbers start at 0. Only CriticalRate, HitRate and DodgeRate guard their input:
 * they clamp zero or negative values to 0. No upper bound is enforced on any value.
 */
using System.Collections.Generic;

public class EnemyData : DataParent
{
    public string Pic
    {
        get
        {
            return this._Pic;
        }
        set
        {
            this._Pic = value;
        }
    }

    public int HP
    {
        get
        {
            return this._HP;
        }
        set
        {
            this._HP = value;
        }
    }

    public int Atk
    {
        get
        {
            return this._Atk;
        }
        set
        {
            this._Atk = value;
        }
    }

    public int Def
    {
        get
        {
            return this._Def;
        }
        set
        {
            this._Def = value;
        }
    }

    public int CriticalRate
    {
        get
        {
            return this._CriticalRate;
        }
        set
        {
            // Clamps at the bottom only: setting -15 stores 0, setting 0 stores 0, and setting 250
            // stores 250 unchanged.
            if (value <= 0)
            {
                this._CriticalRate = 0;
                return;
            }
            this._CriticalRate = value;
        }
    }

    public int HitRate
    {
        get
        {
            return this._HitRate;
        }
        set
        {
            if (value <= 0)
            {
                this._HitRate = 0;
                return;
            }
            this._HitRate = value;
        }
    }

    public int DodgeRate
    {
        get
        {
            return this._DodgeRate;
        }
        set
        {
            if (value <= 0)
            {
                this._DodgeRate = 0;
                return;
            }
            this._DodgeRate = value;
        }
    }

    public int ActUnHideRate
    {
        get
        {
            return this._ActUnHideRate;
        }
        // Unlike the three rates above, this setter has no clamp, so a negative value is stored as
        // given.
        set
        {
            this._ActUnHideRate = value;
        }
    }

    public List<string> ActSkillList
    {
        get
        {
            return this._ActSkillList;
        }
        set
        {
            this._ActSkillList = value;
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

    private string _Pic = "";

    /// <summary>
    /// HP, Atk and Def default to 1, so a record whose values are never set reads 1 rather than 0
    /// for these three.
    /// </summary>
    private int _HP = 1;

    private int _Atk = 1;

    private int _Def = 1;

    private int _CriticalRate;

    private int _HitRate;

    private int _DodgeRate;

    private int _ActUnHideRate = 100;

    private List<string> _ActSkillList = new List<string>();

    private List<string> _PassiveSkillList = new List<string>();
}
