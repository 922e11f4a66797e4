/*
 * Record that adds one integer list, CloseIDList, which starts empty, to the shared DataParent
 * fields.
 */
using System.Collections.Generic;

public class AVGCloseData : DataParent
{
    public List<int> CloseIDList
    {
        get
        {
            return this._CloseIDList;
        }
        set
        {
            this._CloseIDList = value;
        }
    }

    private List<int> _CloseIDList = new List<int>();
}
