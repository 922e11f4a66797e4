/// <summary>
/// Base record that the other record classes here derive from, either directly or through
/// ItemDataParent or AVGCloseData. It holds an integer ID that starts at 0 and three strings that
/// start empty rather than null. The setters accept any value, so duplicate IDs and null strings
/// are not rejected.
/// </summary>
public class DataParent
{
    public string Lang_Name
    {
        get
        {
            return this._lang_name;
        }
        set
        {
            this._lang_name = value;
        }
    }

    public int ID
    {
        get
        {
            return this._id;
        }
        set
        {
            this._id = value;
        }
    }

    public string Lang_Description
    {
        get
        {
            return this._lang_description;
        }
        set
        {
            this._lang_description = value;
        }
    }

    public string Note
    {
        get
        {
            return this._note;
        }
        set
        {
            this._note = value;
        }
    }

    private string _lang_name = "";

    private int _id;

    private string _lang_description = "";

    private string _note = "";
}
