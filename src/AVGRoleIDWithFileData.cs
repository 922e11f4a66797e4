/*
 * Record that adds one string list, FileNameList, to DataParent; the list starts empty and the
 * getter returns it by reference.
 */
using System.Collections.Generic;

public class AVGRoleIDWithFileData : DataParent
{
    public List<string> FileNameList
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

    private List<string> _FileNameList = new List<string>();
}
