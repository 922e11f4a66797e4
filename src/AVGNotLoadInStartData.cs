/*
 * Record that pairs a string list, AVGList, with one string, AddressableName. Both start empty
 * rather than null, and the setters store whatever they receive.
 */
using System.Collections.Generic;

public class AVGNotLoadInStartData : DataParent
{
    public List<string> AVGList
    {
        get
        {
            return this._AVGList;
        }
        set
        {
            this._AVGList = value;
        }
    }

    public string AddressableName
    {
        get
        {
            return this._AddressableName;
        }
        set
        {
            this._AddressableName = value;
        }
    }

    private List<string> _AVGList = new List<string>();

    private string _AddressableName = "";
}
