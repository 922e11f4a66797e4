/// <summary>
/// Record that pairs an integer AVGID, which defaults to 0, with a string FileName that starts
/// empty instead of null.
/// </summary>
public class AlbumMemoryData : DataParent
{
    public int AVGID
    {
        get
        {
            return this._AVGID;
        }
        set
        {
            this._AVGID = value;
        }
    }

    public string FileName
    {
        get
        {
            return this._FileName;
        }
        set
        {
            this._FileName = value;
        }
    }

    private int _AVGID;

    private string _FileName = "";
}
