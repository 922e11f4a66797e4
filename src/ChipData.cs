/// <summary>
/// Item record that adds an integer SkillID, which defaults to 0, and a string Icon that starts
/// empty, unlike BackpackItemData, whose Icon is an integer.
/// </summary>
public class ChipData : ItemDataParent
{
    public int SkillID
    {
        get
        {
            return this._SkillID;
        }
        set
        {
            this._SkillID = value;
        }
    }

    public string Icon
    {
        get
        {
            return this._Icon;
        }
        set
        {
            this._Icon = value;
        }
    }

    private int _SkillID;

    private string _Icon = "";
}
