/*
 * Record built on DataParent that holds background music and background file names, and win and
 * lose condition lists, each paired with an integer, WinAVG or LoseAVG. It also holds an escape
 * flag, a game-over flag, three enemy slots and result fields for money, backpack item IDs and
 * chip IDs. The enemy slots are three fixed integers, Enemy0 to Enemy2, rather than a list, so a
 * fourth slot would need a new field. All lists and strings start empty, IsCouldEscape starts
 * true, and every other value starts at 0 or false.
 */
using System.Collections.Generic;

public class FightData : DataParent
{
    public string BGMFile
    {
        get
        {
            return this._BGMFile;
        }
        set
        {
            this._BGMFile = value;
        }
    }

    public string BGFile
    {
        get
        {
            return this._BGFile;
        }
        set
        {
            this._BGFile = value;
        }
    }

    public List<int> WinConditionList
    {
        get
        {
            return this._WinConditionList;
        }
        set
        {
            this._WinConditionList = value;
        }
    }

    public int WinAVG
    {
        get
        {
            return this._WinAVG;
        }
        set
        {
            this._WinAVG = value;
        }
    }

    /// <summary>
    /// IsCouldEscape is the only flag here that starts true, so a record that never sets it reads
    /// true.
    /// </summary>
    public bool IsCouldEscape
    {
        get
        {
            return this._IsCouldEscape;
        }
        set
        {
            this._IsCouldEscape = value;
        }
    }

    public bool IsGameOver
    {
        get
        {
            return this._IsGameOver;
        }
        set
        {
            this._IsGameOver = value;
        }
    }

    public List<int> LoseConditionList
    {
        get
        {
            return this._LoseConditionList;
        }
        set
        {
            this._LoseConditionList = value;
        }
    }

    public int LoseAVG
    {
        get
        {
            return this._LoseAVG;
        }
        set
        {
            this._LoseAVG = value;
        }
    }

    /// <summary>
    /// Each enemy slot is a bare integer that defaults to 0; nothing here checks it against any
    /// other data.
    /// </summary>
    public int Enemy0
    {
        get
        {
            return this._Enemy0;
        }
        set
        {
            this._Enemy0 = value;
        }
    }

    public int Enemy1
    {
        get
        {
            return this._Enemy1;
        }
        set
        {
            this._Enemy1 = value;
        }
    }

    public int Enemy2
    {
        get
        {
            return this._Enemy2;
        }
        set
        {
            this._Enemy2 = value;
        }
    }

    public int ResultMoney
    {
        get
        {
            return this._ResultMoney;
        }
        set
        {
            this._ResultMoney = value;
        }
    }

    /// <summary>
    /// The result lists are returned by reference and accept null assignments, which replace the
    /// empty default.
    /// </summary>
    public List<int> ResultBackpackItemIDList
    {
        get
        {
            return this._ResultBackpackItemIDList;
        }
        set
        {
            this._ResultBackpackItemIDList = value;
        }
    }

    public List<int> ResultChipIDList
    {
        get
        {
            return this._ResultChipIDList;
        }
        set
        {
            this._ResultChipIDList = value;
        }
    }

    private string _BGMFile = "";

    private string _BGFile = "";

    private List<int> _WinConditionList = new List<int>();

    private int _WinAVG;

    private bool _IsCouldEscape = true;

    private bool _IsGameOver;

    private List<int> _LoseConditionList = new List<int>();

    private int _LoseAVG;

    private int _Enemy0;

    private int _Enemy1;

    private int _Enemy2;

    private int _ResultMoney;

    private List<int> _ResultBackpackItemIDList = new List<int>();

    private List<int> _ResultChipIDList = new List<int>();
}
