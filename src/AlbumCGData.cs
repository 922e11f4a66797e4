/*
 * Holds one album CG entry: a base name, empty by default, and how many numbered images the entry
 * has, one by default.
 */
using UnityEngine;

public class AlbumCGData
{
    public string Name
    {
        set
        {
            _Name = value;
        }
        get
        {
            return _Name;
        }
    }
    public int Max
    {
        set
        {
            _Max = value;
        }
        get
        {
            return _Max;
        }
    }
    private string _Name = "";
    private int _Max = 1;
}
