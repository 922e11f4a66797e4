/*
 * Serializable record of a buff or debuff ID and its remaining days; LeftDay starts at -1.
 */
using System;

[Serializable]
public class PlayerHasBuffAndDeBuffListUnit
{
    int _ID;
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }

    int _LeftDay = -1;
    public int LeftDay
    {
        get { return _LeftDay; }
        set { _LeftDay = value; }
    }
   
}
