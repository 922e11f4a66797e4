using System.Collections.Generic;
using NodeCanvas.StateMachines;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Manager of the exploration map (GameValues.ExploreManager), on the explore scene's
/// AllObjsGroup1 object: the map's node and line groups, the moving marker, the result message,
/// the AP/Bugs/name texts, and the node checks and results the node buttons ask for.
/// </summary>
public class ExploreHandle : MyMonoBehaviour
{
    public Transform MapGenerationTra;//地圖(節點和線的父物件)
    public Transform MapPointGroupTra;//節點群組
    public Transform MapLineGroupTra;//線群組
    public GameObject MoveCtrlObj;//移動中的標記
    public RectTransform MoveCtrlObjRectTra;//移動中的標記的RectTransform
    public ScrollRect scrollRect;//地圖的ScrollRect
    public Slider MouseScrollBar;//滾輪縮放條(0~1)
    public GameObject ResultMessageObj;//結果訊息
    public GameObject ScreenBlock;//擋住點擊
    public TextMeshProUGUI TextAP, TextBugs, TextName;//AP、Bugs、探索名稱
    public Transform RobotTra;//機器人的父物件

    /// <summary>
    /// 重新產生機器人(換裝後更新外觀),同FightSceneRef.RenewRobotFace
    /// </summary>
    public void RenewRobotFace()
    {
        GlobalFuncs.DestroyChildren(RobotTra);

        Instantiate(GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot],
            RobotTra);
        foreach (var image in RobotTra.GetComponentsInChildren<Image>())
        {
            image.raycastTarget = false;
        }
    }

    /// <summary>
    /// 開始探索exploreID,從nodeID節點開始
    /// </summary>
    public void StartNewExplore(int exploreID, int nodeID)
    {
    }

    /// <summary>
    /// 離開探索
    /// </summary>
    public void ExitExplore()
    {
    }

    /// <summary>
    /// 檢查這回合冒險可開啟的探索; isJustCheck時只檢查不改資料
    /// </summary>
    public static void CheckAdventureExplore(bool isJustCheck, bool isFromPlayerData)
    {
    }

    /// <summary>
    /// 重新判斷所有節點是否可以點選
    /// </summary>
    public void CheckAllCouldChosenNode()
    {
    }

    /// <summary>
    /// 條件是否全部符合; index為-1是節點的解鎖條件,否則是第index個行動的選擇條件
    /// </summary>
    public bool CheckNodeCondition<T>(List<T> conditionList, FSM fsm, int nodeID, int index) where T : ExploreNodeConditionUnitParent
    {
        return true;
    }

    /// <summary>
    /// 執行節點行動的結果並回傳結果訊息; onComplete在結果處理完後呼叫
    /// </summary>
    public string DealAndGetResultMSG(FSM fsm, int nodeID, GlobalValues.ExploreNodeDataUnit nodeData, UnityAction<Transform> onComplete, bool isForce, bool isJustCheck, int chosenIndex)
    {
        return "";
    }

    /// <summary>
    /// 記錄探索次數: 進入、完成、未完成各加多少
    /// </summary>
    public void AddExploreData(string fsmName, int nodeID, int chosenIndex, int enterTimeAdd, int finishTimeAdd, int notFinishTimeAdd)
    {
    }

    /// <summary>
    /// 連進此節點的線的來源節點中是否有已通過標記的
    /// </summary>
    public bool IsCheckInConectHasPassedMark(FSM fsm, int nodeID)
    {
        return false;
    }

    /// <summary>
    /// 重設節點的實際顯示(isInConnectHasPassedMark: 連進來的來源節點有已通過標記)
    /// </summary>
    public void ResetNodeRealDisplay(FSM fsm, int nodeID, bool isInConnectHasPassedMark, bool isRefresh)
    {
    }

    /// <summary>
    /// 把連進此節點的線設回預設
    /// </summary>
    public void SetInComingLinesDefault(FSM fsm, int nodeID)
    {
    }

    /// <summary>
    /// 把角色放到nowNodeID節點上(lastNodeID是上一個節點,-1代表沒有)
    /// </summary>
    public void SetRoleOnTheNode(FSM fsm, int nowNodeID, int lastNodeID)
    {
    }
}
