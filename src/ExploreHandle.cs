/*
 * Runs one exploration on a node map built from a NodeCanvas FSM. StartNewExplore resets the
 * explore state shared in GlobalValues.GameValues, grants AP once per run, builds node and line
 * objects with CreateMap, puts the robot on the start node, and then re-evaluates every node. Node
 * buttons use the public members here: CheckNodeCondition tests unlock and action conditions
 * against PlayerData, and DealAndGetResultMSG applies or only describes an action's results,
 * running a story and then a fight before onComplete. SetRoleOnTheNode moves the robot, marks
 * nodes passed and records passes. Reaching an EXIT node queues a final result message whose hide
 * action calls ExitExplore, which restores the outside UI and runs the one-shot end action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Doozy.Engine.UI;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Manager of the exploration map (GameValues.ExploreManager), on the explore scene's
/// AllObjsGroup1 object: the map's node and line groups, the moving marker, the result message,
/// the AP/Bugs/name texts, and the node checks and results the node buttons ask for.
/// The map is built from the explore FSM: every FSM node becomes a child "NodeID=&lt;id&gt;,&lt;name&gt;"
/// of MapPointGroupTra (sibling index = node ID) holding a BtnExploreNodeUnit, and every
/// connection a child "&lt;from&gt;to&lt;to&gt;" of MapLineGroupTra holding a UILineRenderer.
/// </summary>
public class ExploreHandle : MyMonoBehaviour
{
    /// <summary>
    /// CreateMap resets its RectTransform localPosition to zero, so every new map starts
    /// unscrolled.
    /// </summary>
    public Transform MapGenerationTra;//地圖(節點和線的父物件)
    /// <summary>
    /// Each child is a positioned wrapper holding one BtnExploreNodeUnit; GetNodeBtn searches
    /// these, inactive ones included, by thisNodeID.
    /// </summary>
    public Transform MapPointGroupTra;//節點群組
    /// <summary>
    /// Children are found by name ("&lt;from&gt;to&lt;to&gt;"), and the same names key
    /// lineDefaultDict.
    /// </summary>
    public Transform MapLineGroupTra;//線群組
    /// <summary>
    /// Hidden at the start of a run by CanvasGroup alpha 0 and ChangeMirror.IsMoving false.
    /// </summary>
    public GameObject MoveCtrlObj;//移動中的標記
    /// <summary>
    /// Given the same anchoredPosition as the node the robot stands on.
    /// </summary>
    public RectTransform MoveCtrlObjRectTra;//移動中的標記的RectTransform
    public ScrollRect scrollRect;//地圖的ScrollRect
    public Slider MouseScrollBar;//滾輪縮放條(0~1)
    /// <summary>
    /// Hidden when a run starts and when it ends; the exit action queued at an EXIT node also hides
    /// it before calling ExitExplore.
    /// </summary>
    public GameObject ResultMessageObj;//結果訊息
    public GameObject ScreenBlock;//擋住點擊
    /// <summary>
    /// TextName gets the localized explore title from the "ExploreInfo" table, and TextBugs is
    /// animated to PlayerData.Bugs at start.
    /// </summary>
    public TextMeshProUGUI TextAP, TextBugs, TextName;//AP、Bugs、探索名稱
    /// <summary>
    /// Rebuilt by RenewRobotFace; its localPosition is set to a node wrapper's anchoredPosition, so
    /// it must share the node group's coordinate space.
    /// </summary>
    public Transform RobotTra;//機器人的父物件

    /// <summary>
    /// Runs START_AVG results, with the fight step (or onComplete) passed on as the continuation
    /// once the story ends.
    /// </summary>
    public AVGManager avgManager = new AVGManager();

    /// <summary>
    /// 線的預設狀態(是否顯示,顏色),SetInComingLinesDefault用來還原
    /// </summary>
    private readonly Dictionary<string, ExploreLineDefault> lineDefaultDict = new Dictionary<string, ExploreLineDefault>();
    /// <summary>
    /// Snapshot of a line's state at creation, kept so later display changes can be undone by
    /// SetInComingLinesDefault.
    /// </summary>
    private class ExploreLineDefault
    {
        /// <summary>
        /// False when the reverse line was created first or the line type is NONE.
        /// </summary>
        public bool IsActive;
        public Color LineColor;
    }

    /// <summary>
    /// 重新產生機器人(換裝後更新外觀),同FightSceneRef.RenewRobotFace
    /// </summary>
    public void RenewRobotFace()
    {
        // Clearing first keeps repeated calls from stacking several robots under RobotTra.
        GlobalFuncs.DestroyChildren(RobotTra);

        // The prefab is looked up in RobotObjsDict and parented to RobotTra.
        Instantiate(GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot],
            RobotTra);
        // Every Image in the robot stops taking raycasts, so clicks pass through to the node
        // button under it.
        foreach (var image in RobotTra.GetComponentsInChildren<Image>())
        {
            image.raycastTarget = false;
        }
    }

    #region 開始與離開
    /// <summary>
    /// 開始探索exploreID,從nodeID節點開始。exploreID為-1時使用已設定好的NowExploreFSM(AVG結果7開啟的探索)
    /// </summary>
    public void StartNewExplore(int exploreID, int nodeID)
    {
        // With -1 the FSM already stored in NowExploreFSM is used; otherwise it is loaded by the
        // lower-case ID string from ExploreFSMResLoadDic.
        if (exploreID != -1)
        {
            GlobalValues.GameValues.NowExploreFSM = GlobalValues.GameObjs.ExploreFSMResLoadDic[exploreID.ToString().ToLower()];
        }
        FSM fsm = GlobalValues.GameValues.NowExploreFSM;
        // NowExploreID always comes from the FSM asset name, on the -1 path too, so that name must
        // parse as an integer or int.Parse throws.
        GlobalValues.GameValues.NowExploreID = int.Parse(fsm.name);

        // Per-run state is reset; the result string and hide-action lists are replaced with new
        // instances, which keeps them paired index by index.
        GlobalValues.GameValues.IsExploreMode = true;
        GlobalValues.GameValues.IsFinishedThisExplore = false;
        GlobalValues.GameValues.IsPassedThisExploreNode = false;
        GlobalValues.GameValues.NowExploreNodeID = nodeID;
        GlobalValues.GameValues.LastExploreNodeID = -1;
        GlobalValues.GameValues.ExploreResultStrList = new List<string>();
        GlobalValues.GameValues.ExploreResultAfterHideActionList = new List<UnityAction>();

        #region 地圖資料(名稱、音樂)
        GlobalValues.ExploreInitData initData = null;
        // The START node supplies ExploreInitData; initData is used without a null check, so that
        // node needs the value.
        GlobalFuncs.CheckFSMNodeHasValueName(fsm, (int)GlobalValues.EXPLORE_PARAMETER.FSM_NODE_ID_ENUM.START, "ExploreInitData", ref initData);
        GlobalValues.GameValues.NowExploreTitleKey = initData.NameKey;
        GlobalValues.GameValues.NowExploreBGMFile = initData.BGMFile;
        GlobalFuncs.SetText(TextName.gameObject, GlobalFuncs.GetLangText("ExploreInfo", GlobalValues.GameValues.NowExploreTitleKey));
        GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowExploreBGMFile, false, 0.5f, 0.5f);
        #endregion

        #region AP
        // 每次探索開始時給AP: 基本值,驅動超過AP_INIT_PARA_0的部分每AP_INIT_PARA_1點再加1
        if (!GlobalValues.GameValues.IsInitExploreAP)
        {
            // AP is granted once per run. Example: if Drive is 130, AP_INIT_PARA_0 is 100 and
            // AP_INIT_PARA_1 is 10, driveOver is 30 and AP is AP_INIT_BASIC + 3 after integer
            // division; a Drive at or below PARA_0 adds nothing because of Mathf.Max.
            int driveOver = Mathf.Max(0, GlobalValues.GameValues.PlayerData.Drive - GlobalValues.EXPLORE_PARAMETER.AP_INIT_PARA_0);
            GlobalValues.GameValues.PlayerData.ExploreAP = GlobalValues.EXPLORE_PARAMETER.AP_INIT_BASIC + driveOver / GlobalValues.EXPLORE_PARAMETER.AP_INIT_PARA_1;
            // ExitExplore clears this flag, so a later run computes AP again while a restart
            // inside the same run keeps the current AP.
            GlobalValues.GameValues.IsInitExploreAP = true;
        }
        GlobalFuncs.NumberChange(TextBugs.gameObject, GlobalValues.GameValues.PlayerData.Bugs, false, 0.05f, "Bugs");
        #endregion

        // Counts one entry for the whole map; completion or non-completion is added later by
        // SetRoleOnTheNode or ExitExplore.
        AddExploreTime(GlobalValues.GameValues.NowExploreID, 1, 0, 0);

        #region 畫面
        // The adventure panel is hidden only when the explore came from an adventure action, and
        // ExitExplore shows it again under the same test.
        if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE)
        {
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].SetActive(false);
        }
        // 探索中不能存讀檔(離開探索時打開,同FightHandle.LeaveFunction)
        GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad].SetActive(false);
        // Load and save stay off until ExitExplore turns them back on.
        GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave].SetActive(false);
        ResultMessageObj.SetActive(false);
        MoveCtrlObj.GetComponent<CanvasGroup>().alpha = 0;
        MoveCtrlObj.GetComponent<ChangeMirror>().IsMoving = false;
        // The group is activated before UIView.Show so the show animation can run on an active
        // object.
        GameObject groupObj = GlobalValues.GameObjs.ExploreObjsDict[GlobalValues.GameObjs.ExploreObjsDict_ENUM.AllObjsGroup1];
        groupObj.SetActive(true);
        groupObj.GetComponent<UIView>().Show();
        CloseBeforeExplorePanel();
        #endregion

        // Order matters: buttons must exist before SetRoleOnTheNode looks one up, and the start
        // node must already be PASSED when CheckAllCouldChosenNode runs, so that the nodes it
        // connects to become clickable.
        CreateMap(fsm);
        RenewRobotFace();
        // A lastNodeID of -1 marks this as the starting placement, so no pass is recorded and no
        // exit check is made.
        SetRoleOnTheNode(fsm, nodeID, -1);
        // Must be true before the node checks so the buttons accept clicks.
        GlobalValues.GameValues.IsCouldClickExploreNodeBtn = true;
        CheckAllCouldChosenNode();
        GlobalFuncs.SystemMsgAddWords("開始探索[" + fsm.name + "],AP[" + GlobalValues.GameValues.PlayerData.ExploreAP + "]", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
    }

    /// <summary>
    /// 離開探索: 沒走到出口時記一次未完成,關閉探索畫面,執行ThisExploreEndAction
    /// </summary>
    public void ExitExplore()
    {
        // Leaving without reaching an EXIT node counts as one unfinished run.
        if (!GlobalValues.GameValues.IsFinishedThisExplore)
        {
            AddExploreTime(GlobalValues.GameValues.NowExploreID, 0, 0, 1);
        }
        // Clearing IsInitExploreAP makes the next run grant fresh AP.
        GlobalValues.GameValues.IsExploreMode = false;
        GlobalValues.GameValues.IsInitExploreAP = false;
        GlobalValues.GameValues.IsFinishedThisExplore = false;
        GlobalValues.GameValues.IsPassedThisExploreNode = false;
        GlobalValues.GameValues.IsCouldClickExploreNodeBtn = false;
        GlobalValues.GameValues.ExploreResultStrList = new List<string>();
        GlobalValues.GameValues.ExploreResultAfterHideActionList = new List<UnityAction>();
        ResultMessageObj.SetActive(false);

        GameObject groupObj = GlobalValues.GameObjs.ExploreObjsDict[GlobalValues.GameObjs.ExploreObjsDict_ENUM.AllObjsGroup1];
        UIView groupUIView = groupObj.GetComponent<UIView>();
        // When the group is visible it is hidden with its animation and deactivated when the
        // animation ends.
        if (groupUIView.gameObject.activeInHierarchy)
        {
            // The callback replaces any earlier OnFinished action. It checks IsExploreMode again
            // so that a new explore started during the hide animation is not deactivated.
            groupUIView.HideBehavior.OnFinished.Action = (obj) =>
            {
                if (!GlobalValues.GameValues.IsExploreMode)
                {
                    groupObj.SetActive(false);
                }
            };
            groupUIView.Hide();
        }
        else
        {
            // An already inactive group is simply kept off, since there is nothing to animate.
            groupObj.SetActive(false);
        }

        if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE)
        {
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].SetActive(true);
        }
        // the map's equipment button (BtnExploreEquip) hid the main menu's buttons
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Btns_MainMenu].GetComponent<CanvasGroup>().alpha = 1;
        GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad].SetActive(true);
        GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave].SetActive(true);
        // Switches the music back to the in-game BGM.
        GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_INGAME, false, 0.5f, 0.5f);
        GlobalFuncs.SystemMsgAddWords("離開探索[" + GlobalValues.GameValues.NowExploreFSM.name + "]", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        // Runs last, after the UI and run state are restored, so the end action sees the game
        // outside explore mode.
        RunExploreEndAction();
    }

    /// <summary>
    /// ThisExploreEndAction只執行一次
    /// </summary>
    private void RunExploreEndAction()
    {
        // Only runs when an end action has been stored.
        if (GlobalValues.GameValues.ThisExploreEndAction != null)
        {
            UnityAction<Transform> endAction = GlobalValues.GameValues.ThisExploreEndAction;
            // The field is cleared before the call, so a callback that stores a new end action or
            // leads back here cannot run the same action twice.
            GlobalValues.GameValues.ThisExploreEndAction = null;
            endAction.Invoke(CachedTransform());
        }
    }

    private void CloseBeforeExplorePanel()
    {
        // The UIView is looked up among the panel's children, and its OnFinished action is
        // replaced so that the panel deactivates once the hide animation ends.
        GameObject beforeObj = GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeExplorePanel];
        UIView beforeUIView = beforeObj.GetComponentInChildren<UIView>();
        beforeUIView.HideBehavior.OnFinished.Action = (obj) =>
        {
            beforeObj.SetActive(false);
        };
        beforeUIView.Hide();
    }
    #endregion

    #region 這回合外出可以探索的地圖
    /// <summary>
    /// 檢查這回合每個外出地點可開啟的探索,存到PlayerData.ThisTurnAdventureExploreIDList(-1代表沒有);
    /// 與AVGManager.CheckAdventureAVG相同: 回合、時間、週目與ExploreData的條件都符合的才是候選,Type小的優先,一樣就隨機。
    /// isJustCheck時不改已存的ID; isFromPlayerData時已存的ID還是候選就保留
    /// </summary>
    public static void CheckAdventureExplore(bool isJustCheck, bool isFromPlayerData)
    {
        // PlayerData's list is changed in place and padded with -1 so it has one slot per entry in
        // AdventureDataArr.
        List<int> exploreIDList = GlobalValues.GameValues.PlayerData.ThisTurnAdventureExploreIDList;
        while (exploreIDList.Count < GlobalValues.GameValues.AdventureDataArr.Length)
        {
            exploreIDList.Add(-1);
        }
        // The current action and button index are saved, set per location while the conditions are
        // checked, and restored after the loop.
        GlobalValues.GAME_PARAMETER.PlayerAction_ENUM playerActionNow = GlobalValues.GameValues.PlayerActionNow;
        int adventureBtnIndex = GlobalValues.GameValues.AdventureBtnIndex;
        for (int k = 0; k < GlobalValues.GameValues.AdventureDataArr.Length; k++)
        {
            // Each location k is checked as if that adventure button were chosen.
            GlobalValues.GameValues.AdventureBtnIndex = k;
            GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE;
            List<ExploreData> exploreList = new List<ExploreData>();
            for (int i = 0; i < GlobalValues.GameValues.ExploreDataArr.Length; i++)
            {
                ExploreData exploreData = GlobalValues.GameValues.ExploreDataArr[i];
                // ModeType 2 entries are used only after the game is finished and ModeType 1
                // entries only before; other ModeType values pass in both cases.
                if (exploreData.ModeType == 2 && !GlobalValues.GameValues.PlayerData.IsAfterFinish)
                {
                    continue;
                }
                if (exploreData.ModeType == 1 && GlobalValues.GameValues.PlayerData.IsAfterFinish)
                {
                    continue;
                }
                // Turn and TimeState are "or" lists, and 0 is a wildcard. Example: "3or5" passes
                // only on turns 3 and 5, and "0" passes on any turn.
                int[] turnArr = SplitOrInt(exploreData.Turn);
                int[] timeStateArr = SplitOrInt(exploreData.TimeState);
                if (!(turnArr.Contains(0) || turnArr.Contains(GlobalValues.GameValues.PlayerData.Turns)))
                {
                    continue;
                }
                if (!(timeStateArr.Contains(0) || timeStateArr.Contains(GlobalValues.GameValues.PlayerData.TimeNow)))
                {
                    continue;
                }
                // The explore is passed by its index i in ExploreDataArr, not by its ID.
                if (AVGManager.CheckConditionMatch(i, false, true))
                {
                    exploreList.Add(exploreData);
                }
            }
            // A copy of the candidate list is kept in ThisCheckExploreList.
            GlobalValues.GameValues.ThisCheckExploreList = exploreList.ToList();

            ExploreData selected = null;
            // When refreshing from PlayerData, the saved ID for slot k is kept if it is still a
            // candidate.
            if (isFromPlayerData)
            {
                selected = exploreList.Find(x => x.ID == exploreIDList[k]);
            }
            // Otherwise the lowest Type wins and ties are broken at random. Example: Types {2,1,1}
            // give minPri 1, and Random.Range(0, 2) picks one of the two Type-1 entries.
            if (selected == null && exploreList.Count != 0)
            {
                int minPri = exploreList.Min(x => x.Type);
                List<ExploreData> priList = exploreList.FindAll(x => x.Type == minPri);
                selected = priList[UnityEngine.Random.Range(0, priList.Count)];
            }
            // The slot is written unless this is only a check that does not start from PlayerData;
            // a slot with no candidate becomes -1.
            if (!isJustCheck || isFromPlayerData)
            {
                exploreIDList[k] = selected != null ? selected.ID : -1;
            }
        }
        GlobalValues.GameValues.AdventureBtnIndex = adventureBtnIndex;
        GlobalValues.GameValues.PlayerActionNow = playerActionNow;
    }

    private static int[] SplitOrInt(string str)
    {
        // Splits on "or", ignoring case, and parses each part. Example: "1OR4" gives [1, 4].
        return Regex.Split(str, "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
    }
    #endregion

    #region 節點狀態
    /// <summary>
    /// 重新判斷所有節點: 未通過的節點重新選擇行動(ChosenConditionList符合的第一個),再重設顯示
    /// (解鎖條件不符為LOCK,連進來的節點都沒通過時不能點)
    /// </summary>
    public void CheckAllCouldChosenNode()
    {
        // Does nothing when no FSM is loaded or no explore is running.
        FSM fsm = GlobalValues.GameValues.NowExploreFSM;
        if (fsm == null || !GlobalValues.GameValues.IsExploreMode)
        {
            return;
        }
        // Includes inactive buttons so that hidden nodes are checked too.
        BtnExploreNodeUnit[] allBtns = MapPointGroupTra.GetComponentsInChildren<BtnExploreNodeUnit>(true);
        for (int i = 0; i < allBtns.Length; i++)
        {
            // PASSED nodes keep the action chosen earlier; only the other nodes re-pick against
            // the current PlayerData.
            if (allBtns[i].status != GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED)
            {
                SetChosenNodeData(fsm, allBtns[i]);
            }
        }
        // A second loop runs after every node has re-picked, because the display depends on the
        // chosen NodeDisplay and on the pass state of each node's sources.
        for (int i = 0; i < allBtns.Length; i++)
        {
            ResetNodeRealDisplay(fsm, allBtns[i].thisNodeID, IsCheckInConectHasPassedMark(fsm, allBtns[i].thisNodeID), false);
        }
    }

    /// <summary>
    /// 選出節點這次的行動: ActNodeDataList裡ChosenConditionList都符合的第一個;都不符合時是沒有內容的行動(Index -1)
    /// </summary>
    private void SetChosenNodeData(FSM fsm, BtnExploreNodeUnit btn)
    {
        // A node without NodeData keeps whatever chosen data it already has.
        if (btn.AllData == null)
        {
            return;
        }
        // Action order is priority order, and the first action that matches wins.
        for (int i = 0; i < btn.AllData.ActNodeDataList.Count; i++)
        {
            GlobalValues.ExploreNodeDataUnit act = btn.AllData.ActNodeDataList[i];
            // A null ChosenConditionList always matches; i is passed as the action index for the
            // condition check.
            if (act.ChosenConditionList == null || CheckNodeCondition(act.ChosenConditionList, fsm, btn.thisNodeID, i))
            {
                btn.ChosenNodeDataIndex = i;
                btn.ChosenNodeData = act;
                return;
            }
        }
        // The fallback is never null, so later reads of ChosenNodeData.NodeDisplay or NodeMark do
        // not fail for nodes with data.
        btn.ChosenNodeDataIndex = -1;
        btn.ChosenNodeData = new GlobalValues.ExploreNodeDataUnit();
    }

    /// <summary>
    /// 連進此節點的線的來源節點中是否有已通過標記的
    /// </summary>
    public bool IsCheckInConectHasPassedMark(FSM fsm, int nodeID)
    {
        // A node with no incoming connections, such as a start node, returns false.
        Node node = fsm.GetNodeWithID(nodeID);
        for (int i = 0; i < node.inConnections.Count; i++)
        {
            // Sources without a button on the map are skipped.
            BtnExploreNodeUnit sourceBtn = GetNodeBtn(node.inConnections[i].sourceNode.ID);
            if (sourceBtn != null && sourceBtn.status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 重設節點的實際顯示: 已通過的維持PASSED;否則解鎖條件不符為LOCK,符合時依行動的NodeDisplay與可看穿隱藏的技能決定SHOW/HIDE。
    /// isInConnectHasPassedMark為false(連進來的來源節點都沒通過)時不能點、顯示未知。isRefresh時狀態沒變也重設
    /// </summary>
    public void ResetNodeRealDisplay(FSM fsm, int nodeID, bool isInConnectHasPassedMark, bool isRefresh)
    {
        BtnExploreNodeUnit btn = GetNodeBtn(nodeID);
        GlobalValues.EXPLORE_PARAMETER.NODE_STATUS realStatus = GetNodeRealStatus(fsm, btn);
        // SetStatus runs only when the status changes, unless isRefresh forces it.
        if (isRefresh || btn.status != realStatus)
        {
            btn.SetStatus(realStatus);
        }
        // A PASSED node keeps its button state; only nodes that are not passed are made clickable
        // or not from their incoming connections.
        if (realStatus == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED)
        {
            return;
        }
        btn.BtnInteractable(btn.gameObject, isInConnectHasPassedMark);
    }

    private GlobalValues.EXPLORE_PARAMETER.NODE_STATUS GetNodeRealStatus(FSM fsm, BtnExploreNodeUnit btn)
    {
        // Precedence: PASSED, then LOCK from failed unlock conditions, then the hide level of the
        // chosen action.
        if (btn.status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED)
        {
            return GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED;
        }
        // The index -1 asks CheckNodeCondition for unlock conditions, not action conditions; a
        // null list never locks.
        if (btn.AllData != null && btn.AllData.UnlockConditionList != null && !CheckNodeCondition(btn.AllData.UnlockConditionList, fsm, btn.thisNodeID, -1))
        {
            return GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.LOCK;
        }
        // Both active and passive skills count.
        List<int> playerSkillList = GlobalValues.GameValues.PlayerData.HasSkillList.Concat(GlobalValues.GameValues.PlayerData.HasPassiveSkillList).ToList();
        // Each level needs every skill in its array; an empty array counts as seen because All
        // returns true.
        bool couldSeeLevel1 = GlobalValues.EXPLORE_PARAMETER.CouldSeeLevel1SkillArr.All(x => playerSkillList.Contains(x));
        bool couldSeeLevel2 = GlobalValues.EXPLORE_PARAMETER.CouldSeeLevel2SkillArr.All(x => playerSkillList.Contains(x));
        // Example for HIDE_LEVEL_2: with the level-2 skills the node shows; with only the level-1
        // skills it drops to HIDE_LEVEL_1; with neither it stays HIDE_LEVEL_2.
        switch (btn.ChosenNodeData.NodeDisplay)
        {
            case GlobalValues.EXPLORE_PARAMETER.NODE_DISPLAY_ENUM.HIDE_LEVEL_1:
                return couldSeeLevel1 ? GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.SHOW : GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.HIDE_LEVEL_1;
            case GlobalValues.EXPLORE_PARAMETER.NODE_DISPLAY_ENUM.HIDE_LEVEL_2:
                if (couldSeeLevel2)
                {
                    return GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.SHOW;
                }
                return couldSeeLevel1 ? GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.HIDE_LEVEL_1 : GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.HIDE_LEVEL_2;
            default:
                return GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.SHOW;
        }
    }

    /// <summary>
    /// 把連進此節點的線設回預設(顯示與顏色)
    /// </summary>
    public void SetInComingLinesDefault(FSM fsm, int nodeID)
    {
        Node node = fsm.GetNodeWithID(nodeID);
        for (int i = 0; i < node.inConnections.Count; i++)
        {
            // Uses the same "<source>to<target>" naming as CreateLineObj.
            string lineName = node.inConnections[i].sourceNode.ID + "to" + nodeID;
            Transform lineTra = MapLineGroupTra.Find(lineName);
            ExploreLineDefault lineDefault;
            // Skips connections with no line object or no stored default, such as a duplicate
            // connection that CreateLineObj did not build.
            if (lineTra == null || !lineDefaultDict.TryGetValue(lineName, out lineDefault))
            {
                continue;
            }
            // Restores visibility on the parent object and colour on every renderer under it.
            lineTra.gameObject.SetActive(lineDefault.IsActive);
            foreach (UILineRenderer line in lineTra.GetComponentsInChildren<UILineRenderer>(true))
            {
                line.color = lineDefault.LineColor;
            }
        }
    }

    /// <summary>
    /// 把角色放到nowNodeID節點上並標記已通過(lastNodeID是上一個節點,-1代表沒有);
    /// 記錄通過次數,走到出口(NODE_MARK.EXIT)時結束這次探索,結果訊息最後一則關閉後離開
    /// </summary>
    public void SetRoleOnTheNode(FSM fsm, int nowNodeID, int lastNodeID)
    {
        // The button is dereferenced directly, so nowNodeID must belong to a node on the current
        // map.
        BtnExploreNodeUnit nowBtn = GetNodeBtn(nowNodeID);
        // The position comes from the wrapper parent, because the button sits at its wrapper's
        // origin.
        Vector2 nodePos = nowBtn.transform.parent.GetComponent<RectTransform>().anchoredPosition;
        RobotTra.localPosition = nodePos;
        MoveCtrlObjRectTra.anchoredPosition = nodePos;
        // Taken before SetStatus, because the status becomes PASSED right after.
        bool isFirstPass = nowBtn.status != GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED;
        nowBtn.SetStatus(GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED);
        GlobalValues.GameValues.NowExploreNodeID = nowNodeID;
        GlobalValues.GameValues.LastExploreNodeID = nowNodeID;
        // Incoming lines are restored only after a real move, not on the first placement or when
        // staying on the same node.
        if (lastNodeID != -1 && lastNodeID != nowNodeID)
        {
            SetInComingLinesDefault(fsm, nowNodeID);
        }
        // 起點不算通過次數
        if (lastNodeID == -1)
        {
            // The start placement records nothing and cannot finish the run.
            return;
        }
        // Only the first pass through a node adds to PassedTime, under the action index chosen at
        // that node.
        if (isFirstPass)
        {
            AddExploreData(fsm.name, nowNodeID, nowBtn.ChosenNodeDataIndex, 0, 1, 0);
        }
        // The exit is handled once per run; a second visit to an EXIT node adds nothing.
        if (nowBtn.ChosenNodeData != null && nowBtn.ChosenNodeData.NodeMark == GlobalValues.EXPLORE_PARAMETER.NODE_MARK.EXIT && !GlobalValues.GameValues.IsFinishedThisExplore)
        {
            GlobalValues.GameValues.IsFinishedThisExplore = true;
            AddExploreTime(GlobalValues.GameValues.NowExploreID, 0, 1, 0);
            // Runs when the message is hidden: it closes the message and leaves the explore.
            UnityAction exitAction = () =>
            {
                ResultMessageObj.SetActive(false);
                ExitExplore();
            };
            // The message and its hide action are appended together, keeping the two lists aligned
            // by index with the finish entry last.
            GlobalValues.GameValues.ExploreResultStrList.Add(GlobalFuncs.GetLangText("ExploreInfo", "ExploreFinish"));
            GlobalValues.GameValues.ExploreResultAfterHideActionList.Add(exitAction);
        }
    }
    #endregion

    #region 條件
    /// <summary>
    /// 條件是否全部符合; index為-1是節點的解鎖條件,否則是第index個行動的選擇條件。
    /// </summary>
    public bool CheckNodeCondition<T>(List<T> conditionList, FSM fsm, int nodeID, int index) where T : ExploreNodeConditionUnitParent
    {
        // All conditions must hold (AND). The loop does not stop at the first failure, and an
        // empty list matches.
        bool isMatch = true;
        PlayerData playerData = GlobalValues.GameValues.PlayerData;
        for (int i = 0; i < conditionList.Count; i++)
        {
            ExploreNodeConditionUnitParent condition = conditionList[i];
            bool result = true;
            // A condition kind not listed here leaves result true.
            switch (condition.NodeCondition)
            {
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_AVG:
                    result = CheckAndOrIDs(playerData.HasAVGList, condition.HasAVGStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_AVG:
                    result = !CheckAndOrIDs(playerData.HasAVGList, condition.NoAVGStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EQUIP_NOW:
                    result = CheckAndOrIDs(playerData.EquipNowList, condition.EquipNowStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_EQUIP_NOW:
                    result = !CheckAndOrIDs(playerData.EquipNowList, condition.NoEquipNowStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_SKILL:
                    // Skill checks use active and passive skills together.
                    result = CheckAndOrIDs(playerData.HasSkillList.Concat(playerData.HasPassiveSkillList).ToList(), condition.HasSkillValue);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_SKILL:
                    result = !CheckAndOrIDs(playerData.HasSkillList.Concat(playerData.HasPassiveSkillList).ToList(), condition.NoSkillValue);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_BACKPACK_ITEM:
                    // Backpack checks also count concepts.
                    result = CheckAndOrIDs(playerData.HasBackpackItemList.Concat(playerData.HasConceptList).ToList(), condition.HasBackPackItemStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_BACKPACK_ITEM:
                    result = !CheckAndOrIDs(playerData.HasBackpackItemList.Concat(playerData.HasConceptList).ToList(), condition.NoBackPackItemStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_EQUIPMENT:
                    // Equipment and chips are compared by ID.
                    result = CheckAndOrIDs(playerData.HasEquipmentList.Select(x => x.ID).ToList(), condition.HasEquipmentStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_EQUIPMENT:
                    result = !CheckAndOrIDs(playerData.HasEquipmentList.Select(x => x.ID).ToList(), condition.NoEquipmentStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_CHIP:
                    result = CheckAndOrIDs(playerData.HasChipList.Select(x => x.ID).ToList(), condition.HasChipStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_CHIP:
                    result = !CheckAndOrIDs(playerData.HasChipList.Select(x => x.ID).ToList(), condition.NoChipStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.TEAM_MEMBER:
                    result = CheckAndOrIDs(GlobalValues.GameValues.NowExploreTeamMemberList, condition.HasTeamMemberStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_TEAM_MEMBER:
                    result = !CheckAndOrIDs(GlobalValues.GameValues.NowExploreTeamMemberList, condition.NoTeamMemberStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.WEEK:
                    // The week is wrapped in a one-item list, so "3or4" matches week 3 or week 4.
                    result = CheckAndOrIDs(new List<int> { playerData.Week }, condition.WeekStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_WEEK:
                    result = !CheckAndOrIDs(new List<int> { playerData.Week }, condition.NoWeekStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.TIME_NOW:
                    result = CheckAndOrIDs(new List<int> { playerData.TimeNow }, condition.TimeNowStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_TIME_NOW:
                    result = !CheckAndOrIDs(new List<int> { playerData.TimeNow }, condition.NoTimeNowStr);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.PLAYER_DATA_INT:
                    // Reflection reads the PlayerData property named after the enum value; that
                    // property must exist and be an int, or the call or the unboxing cast throws.
                    result = CompareValue((int)typeof(PlayerData).GetProperty(condition.PlayerDataIntKind.ToString()).GetValue(playerData), condition.PlayerDataValue, condition.PlayerDataIntMoreOrLess);
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.JOB_GOOD_TIME:
                    {
                        // A job the player does not have counts as 0 good times.
                        int goodTime = 0;
                        PlayerHasJobUnit hasJob = playerData.HasJobList.Find(x => x.ID == condition.JobID);
                        if (hasJob != null)
                        {
                            goodTime = hasJob.GoodTime;
                        }
                        result = CompareValue(goodTime, condition.JobGoodTime, condition.JobMoreOrLess);
                    }
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE:
                    {
                        // ENTER_TIME and FINISH_TIME pick those counters; any other type uses
                        // NotFinishTime; a map never entered counts 0.
                        PlayerHasExploreUnit hasExplore = playerData.HasExploreIDList.Find(x => x.ID == condition.ExploreID);
                        int times = 0;
                        if (hasExplore != null)
                        {
                            times = condition.ExploreType == GlobalValues.EXPLORE_PARAMETER.EXPLORE_CONDITION_TYPE.ENTER_TIME ? hasExplore.EnterTime
                                : condition.ExploreType == GlobalValues.EXPLORE_PARAMETER.EXPLORE_CONDITION_TYPE.FINISH_TIME ? hasExplore.FinishTime
                                : hasExplore.NotFinishTime;
                        }
                        result = CompareValue(times, condition.ExploreKindValue, condition.ExploreMoreOrLess);
                    }
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EXPLORE_NODE:
                    {
                        // The null-conditional chain yields null when the explore, the node or the
                        // action index has no record, and that case counts as 0.
                        PlayerHasExploreNodesChosenDataUnit chosenData = playerData.HasExploreIDList.Find(x => x.ID == condition.ExploreID_2)?
                            .NodesList.Find(x => x.NodeID == condition.NodeID)?
                            .ChosenDataList.Find(x => x.Index == condition.NodeIndex);
                        int times = 0;
                        if (chosenData != null)
                        {
                            // FINISH_TIME reads PassedTime and any other non-enter type reads
                            // NotPassedTime, the counters written by AddExploreData.
                            times = condition.ExploreType_2 == GlobalValues.EXPLORE_PARAMETER.EXPLORE_CONDITION_TYPE.ENTER_TIME ? chosenData.EnterTime
                                : condition.ExploreType_2 == GlobalValues.EXPLORE_PARAMETER.EXPLORE_CONDITION_TYPE.FINISH_TIME ? chosenData.PassedTime
                                : chosenData.NotPassedTime;
                        }
                        result = CompareValue(times, condition.KindValue_2, condition.MoreOrLess_2);
                    }
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.FIGHT:
                    {
                        // WIN_TIME and LOSE_TIME pick those counters; any other type compares the
                        // total fight count; a fight never fought counts 0.
                        PlayerHasFightUnit hasFight = playerData.HasFightIDList.Find(x => x.ID == condition.FightID);
                        int times = 0;
                        if (hasFight != null)
                        {
                            times = condition.FightType == GlobalValues.EXPLORE_PARAMETER.FIGHT_CONDITION_TYPE.WIN_TIME ? hasFight.WinTime
                                : condition.FightType == GlobalValues.EXPLORE_PARAMETER.FIGHT_CONDITION_TYPE.LOSE_TIME ? hasFight.LoseTime
                                : hasFight.Time;
                        }
                        result = CompareValue(times, condition.FightKindValue, condition.FightMoreOrLess);
                    }
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.ROLE_LOVE:
                    {
                        // A role with no entry in RoleLoveDict counts as 0 love.
                        int love = 0;
                        if (playerData.RoleLoveDict.ContainsKey(condition.RoleID))
                        {
                            love = playerData.RoleLoveDict[condition.RoleID];
                        }
                        result = CompareValue(love, condition.RoleLoveValue, condition.RoleLoveMoreOrLess);
                    }
                    break;
            }
            if (!result)
            {
                isMatch = false;
            }
        }
        return isMatch;
    }

    /// <summary>
    /// 與BtnExploreNodeUnit.GetCompareInfoKey同樣的比較: MORE_AND(&gt;=) LESS_AND(&lt;=) MORE(&gt;) LESS(&lt;) IS(==) NOT(!=)
    /// </summary>
    private static bool CompareValue(int nowValue, int compareValue, GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2 compare)
    {
        // The current value is on the left. Example: MORE_AND with compareValue 3 is true for 3
        // and false for 2.
        switch (compare)
        {
            case GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.MORE_AND:
                return nowValue >= compareValue;
            case GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.LESS_AND:
                return nowValue <= compareValue;
            case GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.MORE:
                return nowValue > compareValue;
            case GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.LESS:
                return nowValue < compareValue;
            case GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.IS:
                return nowValue == compareValue;
            case GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.NOT:
                return nowValue != compareValue;
        }
        // A compare kind not handled above counts as a match.
        return true;
    }

    /// <summary>
    /// "1or2&amp;3": 每個&amp;群組裡至少有一個or的ID在清單裡(同BtnExploreNodeUnit.UnlockTextAndOr的寫法)
    /// </summary>
    private static bool CheckAndOrIDs(List<int> hasIDList, string andOrStr)
    {
        // Example: "1or2&3" with list {2,3} splits into groups "1or2" and "3"; 2 satisfies the
        // first group and 3 the second, so the result is true. With {1} the second group fails.
        string[] ands = andOrStr.Split('&');
        for (int i = 0; i < ands.Length; i++)
        {
            // Each part is trimmed before parsing, so spaces around IDs are allowed.
            int[] ors = Regex.Split(ands[i], "or", RegexOptions.IgnoreCase).Select(x => int.Parse(x.Trim())).ToArray();
            if (!ors.Any(x => hasIDList.Contains(x)))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 一串ID的結果: 寫進訊息, 不是只檢查時逐一執行apply
    /// </summary>
    private static string DealIDList<T>(string title, List<int> idList, T[] dataArr, bool isJustCheck, Action<T> apply) where T : DataParent
    {
        // Example: title "獲得裝備:" with IDs [5,7] gives "獲得裝備:5,7,\n", keeping the trailing comma.
        string msg = title;
        for (int k = 0; k < idList.Count; k++)
        {
            int id = idList[k];
            msg += id + ",";
            if (!isJustCheck)
            {
                // Each ID is looked up in dataArr, and the matching entry is handed to apply.
                apply(Array.Find(dataArr, x => x.ID == id));
            }
        }
        return msg + "\n";
    }
    #endregion

    #region 結果
    /// <summary>
    /// 執行節點行動的結果並回傳結果訊息(系統訊息用); isJustCheck時只組訊息,不改PlayerData也不開劇情或戰鬥。
    /// 有劇情(START_AVG)時先開劇情,有戰鬥(START_FIGHT)時劇情後(或直接)進入戰鬥,onComplete在劇情/戰鬥結束後呼叫;
    /// 都沒有時結果處理完立刻呼叫onComplete。isForce時劇情和戰鬥也跳過,直接呼叫onComplete
    /// </summary>
    public string DealAndGetResultMSG(FSM fsm, int nodeID, GlobalValues.ExploreNodeDataUnit nodeData, UnityAction<Transform> onComplete, bool isForce, bool isJustCheck, int chosenIndex)
    {
        // -1 means no story or fight; if several START_AVG or START_FIGHT results exist, the last
        // one wins.
        string msg = "";
        int startAVGID = -1;
        int startFightID = -1;
        // Every result is applied in list order, and only afterwards is the story or fight
        // started, so stat and item changes are done before either begins.
        for (int i = 0; i < nodeData.ResultList.Count; i++)
        {
            ExploreNodeResultDataUnit result = nodeData.ResultList[i];
            switch (result.NodeResult)
            {
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.PLAYER_DATA_INT:
                    for (int k = 0; k < result.PlayerDataIntList.Count; k++)
                    {
                        // The enum name doubles as the PlayerData property name. Example: kind
                        // Drive with addValue -3 adds "Drive減少3" and lowers the property by 3.
                        string kind = result.PlayerDataIntList[k].PlayerDataIntKind.ToString();
                        PropertyInfo property = typeof(PlayerData).GetProperty(kind);
                        int addValue = result.PlayerDataIntList[k].PlayerDataAddValue;
                        msg += kind + (addValue < 0 ? "減少" : "增加") + Mathf.Abs(addValue) + "\n";
                        if (!isJustCheck)
                        {
                            property.SetValue(GlobalValues.GameValues.PlayerData, (int)property.GetValue(GlobalValues.GameValues.PlayerData) + addValue);
                        }
                    }
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.GET_BACKPACK_ITEM:
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.REMOVE_BACKPACK_ITEM:
                    {
                        // Get and remove share one branch. Items with Type 0 go to the concept
                        // list and the rest to the backpack list.
                        bool isGet = result.NodeResult == GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.GET_BACKPACK_ITEM;
                        msg += DealIDList(isGet ? "獲得道具:" : "移除背包道具:", isGet ? result.GetBackPackItemList : result.RemoveBackPackItemList,
                            GlobalValues.GameValues.BackpackItemDataArr, isJustCheck, itemData =>
                        {
                            if (itemData.Type == 0)
                            {
                                if (isGet) new UpdatePlayerConcept().Add(ref GlobalValues.GameValues.PlayerData, itemData.ID, true, null);
                                else new UpdatePlayerConcept().Remove(ref GlobalValues.GameValues.PlayerData, itemData.ID);
                            }
                            else
                            {
                                if (isGet) new UpdatePlayerBackpackItem().Add(ref GlobalValues.GameValues.PlayerData, itemData.ID, true, null);
                                else new UpdatePlayerBackpackItem().Remove(ref GlobalValues.GameValues.PlayerData, itemData.ID);
                            }
                        });
                    }
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.GET_EQUIPMENT:
                    msg += DealIDList("獲得裝備:", result.GetEquipmentList, GlobalValues.GameValues.EquipmentDataArr, isJustCheck,
                        data => new UpdatePlayerEquipment().Add(ref GlobalValues.GameValues.PlayerData, data.ID, true, null));
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.GET_CHIP:
                    msg += DealIDList("獲得晶片:", result.GetChipList, GlobalValues.GameValues.ChipDataArr, isJustCheck,
                        data => new UpdatePlayerChip().Add(ref GlobalValues.GameValues.PlayerData, data.ID, true, null));
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.JOB_OPEN:
                    // Opened jobs and adventures are also recorded in the day's unlock lists.
                    msg += DealIDList("開啟工作:", result.OpenJobIDList, GlobalValues.GameValues.JobDataArr, isJustCheck, data =>
                    {
                        new UpdatePlayerJob().Add(ref GlobalValues.GameValues.PlayerData, data.ID, false, null);
                        GlobalValues.GameValues.DayJobIDUnlockList.Add(data.ID);
                    });
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.ADVENTURE_OPEN:
                    msg += DealIDList("開啟外出:", result.OpenAdventureIDList, GlobalValues.GameValues.AdventureDataArr, isJustCheck, data =>
                    {
                        new UpdatePlayerAdventure().Add(ref GlobalValues.GameValues.PlayerData, data.ID, false, null);
                        GlobalValues.GameValues.DayAdventureIDUnlockList.Add(data.ID);
                    });
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.START_COUNTDOWN_AVG:
                    msg += result.TurnsCountDown + "回合後會啟動事件ID為" + result.AVGIDCountDown + "的AVG\n";
                    // A countdown already pending for that AVG ID is not replaced.
                    if (!isJustCheck && !GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.ContainsKey(result.AVGIDCountDown))
                    {
                        GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.Add(result.AVGIDCountDown, result.TurnsCountDown);
                    }
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.REMOVE_PASSED_MARK:
                    msg += "移除節點[" + result.RemoveMarkedNodeID + "]的通過標記\n";
                    if (!isJustCheck)
                    {
                        BtnExploreNodeUnit removeBtn = GetNodeBtn(result.RemoveMarkedNodeID);
                        if (removeBtn.status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED)
                        {
                            // 先離開PASSED,BtnExploreNodeUnit.SetStatus會修復自己和相鄰節點的顯示與線
                            removeBtn.status = GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.SHOW;
                            // The status is briefly set to SHOW so GetNodeRealStatus does not
                            // return PASSED at once. It is then set back to PASSED so that
                            // SetStatus sees a real change away from PASSED.
                            GlobalValues.EXPLORE_PARAMETER.NODE_STATUS realStatus = GetNodeRealStatus(fsm, removeBtn);
                            removeBtn.status = GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED;
                            removeBtn.SetStatus(realStatus);
                        }
                    }
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.AP:
                    msg += "AP" + (result.APDelta < 0 ? "減少" : "增加") + Mathf.Abs(result.APDelta) + "\n";
                    if (!isJustCheck)
                    {
                        // AP changes by APDelta here without any limit being applied.
                        GlobalValues.GameValues.PlayerData.ExploreAP += result.APDelta;
                    }
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.START_AVG:
                    msg += "開啟劇情ID:" + result.AVGID + "\n";
                    // Only recorded here; the story starts after the loop.
                    startAVGID = result.AVGID;
                    break;
                case GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.START_FIGHT:
                    msg += "開啟戰鬥ID:" + result.FightID + "\n";
                    startFightID = result.FightID;
                    break;
            }
        }
        // A check-only call returns before any refresh, story, fight or callback.
        if (isJustCheck)
        {
            return msg;
        }

        GlobalFuncs.ShowAllPlayerData();
        // isForce skips the story and fight even when they were set.
        if (isForce || (startAVGID == -1 && startFightID == -1))
        {
            onComplete?.Invoke(CachedTransform());
            return msg;
        }
        // The continuation chain is built backwards: fightAction is plain onComplete unless a
        // fight wraps it.
        UnityAction<Transform> fightAction = onComplete;
        if (startFightID != -1)
        {
            // The fight ID is copied into a local before the lambda captures it.
            int fightID = startFightID;
            // The fight action stores the fight, hands onComplete to the fight as its end action,
            // and opens the before-fight panel.
            fightAction = (Transform tra) =>
            {
                GlobalValues.GameValues.NowFightID = fightID;
                GlobalValues.GameValues.NowFightData = GlobalValues.GameValues.FightDataArr.Find(x => x.ID == fightID);
                GlobalValues.GameValues.ThisFightEndAction = onComplete;
                GlobalFuncs.OpenBefeorePanel(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeFightPanel], "Normal");
            };
        }
        // Example: START_AVG 12 with START_FIGHT 3 runs story 12; its end calls fightAction, which
        // opens fight 3, and the fight's end calls onComplete.
        if (startAVGID != -1)
        {
            avgManager.CheckAVGIDAndExexute(startAVGID, fightAction, "探索節點AVG:", true);
        }
        else
        {
            fightAction.Invoke(CachedTransform());
        }
        return msg;
    }
    #endregion

    #region 探索紀錄
    /// <summary>
    /// 記錄節點行動的次數(PlayerData.HasExploreIDList): 進入、通過、未通過各加多少
    /// </summary>
    public void AddExploreData(string fsmName, int nodeID, int chosenIndex, int enterTimeAdd, int finishTimeAdd, int notFinishTimeAdd)
    {
        // The FSM name is parsed as the explore ID, as in StartNewExplore.
        PlayerHasExploreUnit hasExplore = GetPlayerHasExploreUnit(int.Parse(fsmName));
        // Node and action records are created on first use, so counters are kept per explore, node
        // and chosen index, with -1 for the empty fallback action.
        PlayerHasExploreNodesUnit hasNode = hasExplore.NodesList.Find(x => x.NodeID == nodeID);
        if (hasNode == null)
        {
            hasNode = new PlayerHasExploreNodesUnit();
            hasNode.NodeID = nodeID;
            hasExplore.NodesList.Add(hasNode);
        }
        PlayerHasExploreNodesChosenDataUnit chosenData = hasNode.ChosenDataList.Find(x => x.Index == chosenIndex);
        if (chosenData == null)
        {
            chosenData = new PlayerHasExploreNodesChosenDataUnit();
            chosenData.Index = chosenIndex;
            hasNode.ChosenDataList.Add(chosenData);
        }
        chosenData.EnterTime += enterTimeAdd;
        chosenData.PassedTime += finishTimeAdd;
        chosenData.NotPassedTime += notFinishTimeAdd;
    }

    /// <summary>
    /// 記錄整張地圖的次數: 進入、完成(走到出口)、未完成(沒走到出口就離開)
    /// </summary>
    private void AddExploreTime(int exploreID, int enterTimeAdd, int finishTimeAdd, int notFinishTimeAdd)
    {
        // Whole-map counters, separate from the per-node counters in AddExploreData.
        PlayerHasExploreUnit hasExplore = GetPlayerHasExploreUnit(exploreID);
        hasExplore.EnterTime += enterTimeAdd;
        hasExplore.FinishTime += finishTimeAdd;
        hasExplore.NotFinishTime += notFinishTimeAdd;
    }

    private PlayerHasExploreUnit GetPlayerHasExploreUnit(int exploreID)
    {
        // Finds the record or appends a new zeroed one, so callers always get a non-null unit.
        PlayerHasExploreUnit hasExplore = GlobalValues.GameValues.PlayerData.HasExploreIDList.Find(x => x.ID == exploreID);
        if (hasExplore == null)
        {
            hasExplore = new PlayerHasExploreUnit();
            hasExplore.ID = exploreID;
            GlobalValues.GameValues.PlayerData.HasExploreIDList.Add(hasExplore);
        }
        return hasExplore;
    }
    #endregion

    #region 產生地圖
    /// <summary>
    /// 場上節點按鈕
    /// </summary>
    private BtnExploreNodeUnit GetNodeBtn(int nodeID)
    {
        // Scans all buttons on every call, inactive ones included, and returns null when no button
        // has that ID.
        return Array.Find(MapPointGroupTra.GetComponentsInChildren<BtnExploreNodeUnit>(true), x => x.thisNodeID == nodeID);
    }

    /// <summary>
    /// 依FSM產生節點(依ID排序,sibling index即ID)與連線
    /// </summary>
    private void CreateMap(FSM fsm)
    {
        // Nodes and lines from the previous map are removed before building.
        GlobalFuncs.DestroyChildren(MapPointGroupTra, true);
        GlobalFuncs.DestroyChildren(MapLineGroupTra, true);
        // Defaults are cleared with the lines so that no stale entries remain.
        lineDefaultDict.Clear();
        MapGenerationTra.GetComponent<RectTransform>().localPosition = Vector3.zero;

        // Nodes are created in ascending ID order, and child order follows it.
        List<Node> nodeList = fsm.allNodes.OrderBy(x => x.ID).ToList();
        for (int i = 0; i < nodeList.Count; i++)
        {
            CreateNodeObj(fsm, nodeList[i]);
        }
        // Lines are made in the same ID order. For a pair a↔b with a < b, "atob" is created first
        // and stays visible, and "btoa" then finds its reverse and starts hidden.
        for (int i = 0; i < nodeList.Count; i++)
        {
            for (int k = 0; k < nodeList[i].outConnections.Count; k++)
            {
                CreateLineObj(fsm, nodeList[i].outConnections[k]);
            }
        }
    }

    private Vector2 GetNodePosition(FSM fsm, int nodeID)
    {
        // A node without a "Position" value is placed at the origin.
        Vector2 pos = Vector2.zero;
        GlobalFuncs.CheckFSMNodeHasValueName(fsm, nodeID, "Position", ref pos);
        return pos;
    }

    /// <summary>
    /// 節點物件: "NodeID=id,name"底下一個按鈕(Button、Animator、BtnExploreNodeUnit),
    /// 按鈕底下DownObj(標記圖示)、UpObj(類型與隱藏圖示)、ExitMarkObj(出口標記)
    /// </summary>
    private void CreateNodeObj(FSM fsm, Node node)
    {
        // The wrapper carries the FSM position, and the button child stays at its wrapper's
        // origin.
        GameObject nodeObj = new GameObject("NodeID=" + node.ID + "," + node.name, typeof(RectTransform));
        nodeObj.transform.SetParent(MapPointGroupTra, false);
        nodeObj.GetComponent<RectTransform>().anchoredPosition = GetNodePosition(fsm, node.ID);

        GameObject btnObj = new GameObject("ExploreNode", typeof(RectTransform));
        // The button is built inactive and switched on only after its fields are assigned, so
        // components on it do not wake up before their references are set.
        btnObj.SetActive(false);
        btnObj.transform.SetParent(nodeObj.transform, false);
        btnObj.AddComponent<Image>();
        btnObj.AddComponent<Button>();
        Animator animeCtrl = btnObj.AddComponent<Animator>();

        // The sprite key for each icon is its name in lower case.
        GameObject downObj = CreateIconGroup(btnObj.transform, "DownObj", new[] { "EXPLORE_NODE_UNMARK", "EXPLORE_NODE_MARKED", "EXPLORE_NODE_LOCK", "EXPLORE_NODE_NOTHING", "EXPLORE_NODE_UNKNOWN" });
        // Each NODE_TYPE_ENUM name X except NOTHING gets an icon named "EXPLORE_NODE_X", plus the
        // two hide-level icons.
        List<string> upNames = Enum.GetNames(typeof(GlobalValues.EXPLORE_PARAMETER.NODE_TYPE_ENUM)).Where(x => x != "NOTHING").Select(x => "EXPLORE_NODE_" + x).ToList();
        upNames.Add("EXPLORE_NODE_HIDE_LEVEL_1");
        upNames.Add("EXPLORE_NODE_HIDE_LEVEL_2");
        GameObject upObj = CreateIconGroup(btnObj.transform, "UpObj", upNames.ToArray());
        GameObject exitMarkObj = new GameObject("ExitMarkObj", typeof(RectTransform));
        exitMarkObj.transform.SetParent(btnObj.transform, false);
        exitMarkObj.AddComponent<Image>();
        exitMarkObj.SetActive(false);

        // The icon groups, exit mark and node ID are handed to the button component.
        BtnExploreNodeUnit btn = btnObj.AddComponent<BtnExploreNodeUnit>();
        btn.AnimeCtrl = animeCtrl;
        btn.DownObj = downObj;
        btn.UpObj = upObj;
        btn.ExitMarkObj = exitMarkObj;
        btn.thisNodeID = node.ID;
        btn.Tip = btnObj.AddComponent<TextTableMouseOverTipEvent>();

        // Only nodes with NodeData get a tooltip key and an initial chosen action.
        GlobalValues.ExploreNodeData nodeData = null;
        GlobalFuncs.CheckFSMNodeHasValueName(fsm, node.ID, "NodeData", ref nodeData);
        btn.AllData = nodeData;
        if (nodeData != null)
        {
            btn.Tip.TextTableKind = "ExploreInfo";
            btn.Tip.TextTableKey = nodeData.TipKey;
            SetChosenNodeData(fsm, btn);
        }
        btn.addListener(null);
        // Activation comes last, after all references are in place.
        btnObj.SetActive(true);
    }

    private GameObject CreateIconGroup(Transform parentTra, string groupName, string[] iconNames)
    {
        // Every icon starts inactive and ignores raycasts; the button decides which icons to show.
        GameObject groupObj = new GameObject(groupName, typeof(RectTransform));
        groupObj.transform.SetParent(parentTra, false);
        for (int i = 0; i < iconNames.Length; i++)
        {
            GameObject iconObj = new GameObject(iconNames[i], typeof(RectTransform));
            iconObj.transform.SetParent(groupObj.transform, false);
            Image iconImage = iconObj.AddComponent<Image>();
            iconImage.raycastTarget = false;
            // An icon with no sprite in SprResLoadDic keeps an Image with no sprite.
            if (GlobalValues.GameObjs.SprResLoadDic.ContainsKey(iconNames[i].ToLower()))
            {
                iconImage.sprite = GlobalValues.GameObjs.SprResLoadDic[iconNames[i].ToLower()];
            }
            iconObj.SetActive(false);
        }
        return groupObj;
    }

    /// <summary>
    /// 線物件"來源to目標",底下一條UILineRenderer。點來自來源節點"LineTo目標"的ExploreLineData(LinePointList),沒有就直線;
    /// 反方向的線已存在或LineType為NONE時預設不顯示(移動時會改用反方向的線)
    /// </summary>
    private void CreateLineObj(FSM fsm, Connection connection)
    {
        int sourceID = connection.sourceNode.ID;
        int targetID = connection.targetNode.ID;
        string lineName = sourceID + "to" + targetID;
        // A second connection with the same source and target is not built again.
        if (MapLineGroupTra.Find(lineName) != null)
        {
            return;
        }
        GlobalValues.ExploreLineData lineData = null;
        // Line data lives on the source node under "LineTo<target>".
        GlobalFuncs.CheckFSMNodeHasValueName(fsm, sourceID, "LineTo" + targetID, ref lineData);

        GameObject lineObj = new GameObject(lineName, typeof(RectTransform));
        lineObj.transform.SetParent(MapLineGroupTra, false);
        GameObject rendererObj = new GameObject("Line", typeof(RectTransform));
        rendererObj.transform.SetParent(lineObj.transform, false);
        UILineRenderer line = rendererObj.AddComponent<UILineRenderer>();
        line.raycastTarget = false;
        // Points are the source position, then any bend points, then the target position. Example:
        // one bend point P gives [source, P, target]; no data gives a straight two-point line.
        List<Vector2> points = new List<Vector2>();
        points.Add(GetNodePosition(fsm, sourceID));
        if (lineData != null && lineData.LinePointList != null)
        {
            points.AddRange(lineData.LinePointList);
        }
        points.Add(GetNodePosition(fsm, targetID));
        line.Points = points.ToArray();

        ExploreLineDefault lineDefault = new ExploreLineDefault();
        // A line without data defaults to white.
        lineDefault.LineColor = lineData != null ? lineData.Color : GlobalValues.GeneralValues.WHITE_COLOR;
        // The line is visible only if the reverse line has not been built yet and its type is not
        // NONE.
        lineDefault.IsActive = MapLineGroupTra.Find(targetID + "to" + sourceID) == null
            && (lineData == null || lineData.LineType != GlobalValues.EXPLORE_PARAMETER.LINE_TYPE_ENUM.NONE);
        line.color = lineDefault.LineColor;
        lineObj.SetActive(lineDefault.IsActive);
        // The snapshot is stored under the same name that SetInComingLinesDefault builds.
        lineDefaultDict[lineName] = lineDefault;
    }
    #endregion
}
