/*
 * Scans the game's loaded data for anything that starts a given fight, and reports it as readable
 * text. The explore state machines are walked from node to node down to each result entry. The AVG
 * records are matched on their result strings. A helper lists the fights that include a given
 * enemy, and two callbacks finish the loading panel. A concrete string-to-GameObject dictionary
 * type is also declared so Unity can serialize it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using NodeCanvas.StateMachines;
using NodeCanvas.Framework;
using PixelCrushers.DialogueSystem;
using Spine.Unity;

using Doozy.Engine.Soundy;
using Doozy.Engine.UI;
using ParadoxNotion;
using RotaryHeart.Lib.SerializableDictionary;

public partial class GameInit : MyMonoBehaviour
{
    /// <summary>
    /// Returns one line for each matching node result, or an empty string if there are none.
    /// </summary>
    public static string CheckExploreFSMActNodeResults(string kind, int ID)
    {
        string tmpStr = "";
        foreach (KeyValuePair<string, FSM> fsm in GlobalValues.GameObjs.ExploreFSMResLoadDic)
        {
            FSM tmpFSM = fsm.Value;

            int tmpInt;
            // Only state machines whose name parses as an integer are searched, and that number is
            // used as the FSM ID in the report.
            if (int.TryParse(tmpFSM.name, out tmpInt))
            {
                for (int N = 0; N < tmpFSM.allNodes.Count; N++)
                {
                    GlobalValues.ExploreNodeData tmpND = null;
                    // Nodes without a NodeData value leave tmpND null and are skipped.
                    GlobalFuncs.CheckFSMNodeHasValueName<GlobalValues.ExploreNodeData>(tmpFSM, tmpFSM.allNodes[N].ID, "NodeData", ref tmpND, false);
                    if (tmpND != null && tmpND.ActNodeDataList != null)
                    {
                        for (int AN = 0; AN < tmpND.ActNodeDataList.Count; AN++)
                        {
                            if (tmpND.ActNodeDataList[AN].ResultList != null)
                            {
                                for (int RL = 0; RL < tmpND.ActNodeDataList[AN].ResultList.Count; RL++)
                                {
                                    
                                    // Only kind "FightData" can match, so any other kind returns
                                    // an empty string.
                                    if (kind == "FightData" && tmpND.ActNodeDataList[AN].ResultList[RL].NodeResult == GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.START_FIGHT
                                        && tmpND.ActNodeDataList[AN].ResultList[RL].FightID == ID)
                                    {
                                        tmpStr += "FSM ID["+tmpInt+"]的節點["+tmpFSM.allNodes[N].ID+"]有開啟戰鬥ID["+ID+"]\n";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        return tmpStr;
    }
    
    
    public static string CheckAVGResults(string kind, int ID)
    {
        string tmpStr = "";
        for (int D = 0; D < GlobalValues.GameValues.AVGDataArr.Length; D++)
        {
            for (int R = 0; R < GlobalValues.GameValues.AVGDataArr[D].ResultList.Count; R++)
            {
                string tmpStrR = GlobalValues.GameValues.AVGDataArr[D].ResultList[R];
                
                if (kind == "FightData")
                {
                    // An entry such as "8^12" has first field 8 and second field "12", so it
                    // matches ID 12. The second field is compared as text, so "012" would not
                    // match. int.Parse throws if the first field is not numeric.
                    string[] tmpStrRArr = tmpStrR.Split('^');
                    if (int.Parse(tmpStrRArr[0]) == 8)
                    {
                        string FID = tmpStrRArr[1];
                        if (ID.ToString() == FID)
                        {
                            tmpStr += "AVG ID["+GlobalValues.GameValues.AVGDataArr[D].ID.ToString() + "]有開啟戰鬥ID[" + ID + "]\n";
                        }
                    }
                }
            }
        }
        return tmpStr;
    }
    
    
    
    public static List<int> GetFightIDListWithEnemyID(int enemyID)
    {
        List<int> tmpIntL = new List<int>();

        for (int F = 0; F < GlobalValues.GameValues.FightDataArr.Length; F++)
        {
            // A fight is added once even if the enemy fills several of its three slots, because
            // the tests are OR-ed together.
            if (GlobalValues.GameValues.FightDataArr[F].Enemy0 == enemyID || GlobalValues.GameValues.FightDataArr[F].Enemy1 == enemyID || GlobalValues.GameValues.FightDataArr[F].Enemy2 == enemyID)
            {
                tmpIntL.Add(GlobalValues.GameValues.FightDataArr[F].ID);
            }
        }
        
        return tmpIntL;
    }

    private void LoadingPanelOnStart()
    {
        GlobalValues.GameValues.LoadingPercent = 1;
    }
    /// <summary>
    /// Forces the percent to 1 before hiding the panel, so anything reading it sees loading as
    /// finished.
    /// </summary>
    private void LoadingPanelOnComplete()
    {
        GlobalValues.GameValues.LoadingPercent = 1;
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Loading].SetActive(false);
    }

	
	/// <summary>
	/// Unity does not serialize generic dictionaries directly, so this non-generic subclass lets
	/// the dictionary be serialized.
	/// </summary>
	[System.Serializable]
	public class TmpDictClass : SerializableDictionaryBase<string, GameObject> { }
}
