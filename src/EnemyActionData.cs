/*
 * Record that combines an integer Condition, two integer parameters, Para1 and Para2, and a string
 * list, SkillList. The integers default to 0 and the list starts empty.
 */
using System.Collections.Generic;

public class EnemyActionData : DataParent
{
    public int Condition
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

    public int Para1
    {
        get
        {
            return this._Para1;
        }
        set
        {
            this._Para1 = value;
        }
    }

    public int Para2
    {
        get
        {
            return this._Para2;
        }
        set
        {
            this._Para2 = value;
        }
    }

    /// <summary>
    /// The getter returns the stored list itself, so callers that add to it alter this record; a
    /// null assignment is kept as null.
    /// </summary>
    public List<string> SkillList
    {
        get
        {
            return this._SkillList;
        }
        set
        {
            this._SkillList = value;
        }
    }

    private int _Condition;

    private int _Para1;

    private int _Para2;

    private List<string> _SkillList = new List<string>();
}
