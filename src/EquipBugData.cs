/*
 * Record with an integer pair, Min and Max, plus two integer lists, FileNameList and
 * RestorePartList. Nothing ties Min to Max: each setter stores its value alone, so a Min greater
 * than Max is accepted.
 */
using System.Collections.Generic;

public class EquipBugData : DataParent
{
    public int Min
    {
        get
        {
            return this._Min;
        }
        set
        {
            this._Min = value;
        }
    }

    public int Max
    {
        get
        {
            return this._Max;
        }
        set
        {
            this._Max = value;
        }
    }

    /// <summary>
    /// FileNameList holds integers here, unlike the string FileNameList in AVGRoleIDWithFileData.
    /// </summary>
    public List<int> FileNameList
    {
        get
        {
            return this._FileNameList;
        }
        set
        {
            this._FileNameList = value;
        }
    }

    public List<int> RestorePartList
    {
        get
        {
            return this._RestorePartList;
        }
        set
        {
            this._RestorePartList = value;
        }
    }

    private int _Min;

    private int _Max;

    private List<int> _FileNameList = new List<int>();

    private List<int> _RestorePartList = new List<int>();
}
