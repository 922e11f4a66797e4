/*
 * Plain data holder for one log entry: name, talk text, string-keyed sound map, title, node ID.
 */
using System.Collections.Generic;
using UnityEngine;
public class AVGLogUnit
{
    public string Name = "";
    public string Talk = "";
    public Dictionary<string, string> SoundyDict = new Dictionary<string, string>();
    public string ConverSationTitle = "";

    public int NodeID = -1;
}
