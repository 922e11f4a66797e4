/*
 * Keeps the unlock record that carries across playthroughs: a clear count, a money threshold,
 * several lists of unlocked IDs or names, and on/off flags for setting-screen features. The
 * constructor creates every collection empty, so callers can add to them without null checks. The
 * getters return the stored instances, and the setters replace them outright.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GlobalValues.GAME_PARAMETER;

//記錄完成部分與玩家達成(解任務)
public class AchievementData : DataParent
{
    private string _Version;
    private int _PassTime;//通關次數
    private int _PassMoney;//已經賺超過多少錢

    //CG解鎖
    private List<string> _CGList;

    //Story,Pic,Music解鎖
    private List<int> _AVGList;

    //裝備欄解鎖
    private List<int> _EquipmentList;

    //道具欄解鎖
    private List<int> _BackpackItemList;

    //造型欄解鎖
    private List<int> _ConceptList;

    //設定畫面功能解鎖
    private Dictionary<string, bool> _SetActiveDict;

    //HSpine解鎖
    private List<string> _HSpineList;

    public string Version { get { return _Version; } set { _Version = value; } }
    public int PassTime { get { return _PassTime; } set { _PassTime = value; } }
    public int PassMoney { get { return _PassMoney; } set { _PassMoney = value; } }
    public List<string> CGList { get { return _CGList; } set { _CGList = value; } }
    public List<int> AVGList { get { return _AVGList; } set { _AVGList = value; } }
    public List<int> EquipmentList { get { return _EquipmentList; } set { _EquipmentList = value; } }
    public List<int> BackpackItemList { get { return _BackpackItemList; } set { _BackpackItemList = value; } }
    public List<int> ConceptList { get { return _ConceptList; } set { _ConceptList = value; } }

    public Dictionary<string, bool> SetActiveDict { get { return _SetActiveDict; } set { _SetActiveDict = value; } }

    public List<string> HSpineList { get { return _HSpineList; } set { _HSpineList = value; } }

    //初始化
    public AchievementData()
    {
        // New records are stamped "1_0"; the public setter lets other code overwrite it, for
        // example when stored values are copied in.
        _Version = "1_0";
        _CGList = new List<string>();
        _AVGList = new List<int>();
        _EquipmentList = new List<int>();
        _BackpackItemList = new List<int>();
        _ConceptList = new List<int>();
        // Only these three feature keys are seeded, and all start locked; reading any other key
        // through the indexer throws KeyNotFoundException unless it was added first.
        _SetActiveDict = new Dictionary<string, bool>()
        {
            {"Active_Btn_Members",false },
            {"Btn_AfterFinish",false},
            {"Active_Btn_AD_Link",false},
        };
        _HSpineList = new List<string>();
    }
}
