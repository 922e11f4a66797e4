/*
 * Drives one clickable node on the exploration map. It shows the node's icons and state, reacts to
 * clicks, and animates the player marker along the drawn line from a passed neighbour. It then
 * applies the node's results. A click in OnBtn either lists the unmet unlock conditions of a
 * locked node or starts a chain of DOTween callbacks: map pan, marker fade-in, path walk,
 * fade-out, and finally DealNodeEnter. Most state is shared through GlobalValues.GameValues, above
 * all IsCouldClickExploreNodeBtn, which blocks further clicks until a move and its result messages
 * are finished. SetStatus and OnEnable keep the icons and animator in step with the node's status,
 * including after the object is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using NodeCanvas.Framework;
using DG.Tweening;
using UnityEngine.UI.Extensions;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using System.Reflection;

/// <summary>
/// A map node button; each instance sits under a parent whose name carries its node ID and whose
/// sibling position is expected to equal that ID.
/// </summary>
public class BtnExploreNodeUnit : BtnCtrlParent
{
    public TextTableMouseOverTipEvent Tip;
    /// <summary>
    /// Current display state, changed through SetStatus; OnBtn reads it to pick a click sound and
    /// to choose between entering the node, listing unlock conditions, or doing nothing for PASSED.
    /// </summary>
    public GlobalValues.EXPLORE_PARAMETER.NODE_STATUS status;
    /// <summary>
    /// Driven with the "HideUp" and "ShowUp" states by SetStatus and BtnInteractable.
    /// </summary>
    public Animator AnimeCtrl;
    /// <summary>
    /// Container of the lower icons (marked, lock, nothing, unmark, unknown); SetStatus and
    /// BtnInteractable choose one by passing its child name to GlobalFuncs.ActiveOne.
    /// </summary>
    public GameObject DownObj;
    /// <summary>
    /// Container of the upper icons, named "EXPLORE_NODE_" plus a node type or hide level.
    /// </summary>
    public GameObject UpObj;
    /// <summary>
    /// Only its UnlockConditionList is read here, when a LOCK node is clicked; null skips the
    /// condition list and shows just the opening line.
    /// </summary>
    public GlobalValues.ExploreNodeData AllData = null;
    /// <summary>
    /// Marker path built in OnBtn before the move chain starts and read as a DOTween path in
    /// ShowMoveAnimeOnComplete.
    /// </summary>
    List<Vector3> MovePointList = null;
    /// <summary>
    /// Index of the chosen data entry, handed on to AddExploreData and DealAndGetResultMSG.
    /// </summary>
    public int ChosenNodeDataIndex = 0;   
    //用於當該Node被deactive時如會顯示要記得先關閉Animation不然會reset回去
    private bool whenDisableisInit;
    /// <summary>
    /// Written together with whenDisableisInit on every SetStatus call so OnEnable can repeat the
    /// last call with the same arguments.
    /// </summary>
    private GlobalValues.EXPLORE_PARAMETER.NODE_STATUS whenDisableStatus;
    /// <summary>
    /// Parsed in Start from the parent object's name and also used as a direct index into
    /// NowExploreFSM.allNodes, so node IDs must match list positions.
    /// </summary>
    public int thisNodeID;
    /// <summary>
    /// Shown for EXIT, FAKE_EXIT and FLAG marks by the ChosenNodeData setter and hidden for any
    /// other mark.
    /// </summary>
    public GameObject ExitMarkObj;
    /// <summary>
    /// Starts as a fresh empty unit rather than null, so ChosenNodeData is non-null until something
    /// assigns null to it.
    /// </summary>
    private GlobalValues.ExploreNodeDataUnit _ChosenNodeData = new GlobalValues.ExploreNodeDataUnit();
    /// <summary>
    /// Assigning a value also updates the exit marker; assigning null stores null but leaves
    /// ExitMarkObj and the upper icons as they were.
    /// </summary>
    public GlobalValues.ExploreNodeDataUnit ChosenNodeData {
        get{ return _ChosenNodeData;}
        set{
            _ChosenNodeData = value;
            if (_ChosenNodeData!=null)
            {
                // Exit-like marks show ExitMarkObj and switch off every upper icon, so the node's
                // type icon does not appear underneath the mark.
                if (_ChosenNodeData.NodeMark==GlobalValues.EXPLORE_PARAMETER.NODE_MARK.EXIT||
                _ChosenNodeData.NodeMark==GlobalValues.EXPLORE_PARAMETER.NODE_MARK.FAKE_EXIT||
                _ChosenNodeData.NodeMark==GlobalValues.EXPLORE_PARAMETER.NODE_MARK.FLAG)
                {
                    ExitMarkObj.SetActive(true);
                    GlobalFuncs.ChildAllSetActive(UpObj.transform, false);
                }
                else
                {
                    ExitMarkObj.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Takes the text before the first comma of the parent name, splits it on '=' and parses the
    /// second piece, so a parent named "NodeID=7,Pos" gives 7. int.Parse throws on a non-numeric
    /// piece, and a name without '=' fails on the index.
    /// </summary>
    protected void Start()
    {
        //透過場上一定要唯一的Node Obj名去取得Node ID 
        thisNodeID = int.Parse(transform.parent.name.Split(new char[] { ',' })[0].Split(new char[] { '=' })[1]);
        // Other code indexes allNodes and finds neighbours by this ID, so a mismatch with the
        // sibling position is reported on screen and in the log; the parsed ID is still kept.
        if (thisNodeID != transform.parent.GetSiblingIndex())
        {            
            string msg = "Node Index與場上名字不合:場上名字["+transform.parent.name+"],實際Index:["+transform.parent.GetSiblingIndex().ToString()+"]";
            GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg);           
        }
    }
    /// <summary>
    /// Applies entering this node once the marker has arrived: it spends the normal AP cost,
    /// records the node as current and queues result texts into the shared lists. It then either
    /// hands HandlerOnComplete to DealAndGetResultMSG or calls it directly. Whether clicks come
    /// back depends on the branch taken and on whether any messages were queued.
    /// </summary>
    public void DealNodeEnter()
    {        
        GlobalValues.GameValues.PlayerData.ExploreAP -= GlobalValues.EXPLORE_PARAMETER.AP_NORMAL_DOWN;
        // Set before the results are handled so the error texts and SetRoleOnTheNode below refer
        // to this node.
        GlobalValues.GameValues.NowExploreNodeID = thisNodeID;
        string msg = "";       
        // Copied into a local so the handler, which may run later, reports the index as it was on
        // entry.
        int nowChosenIndex = ChosenNodeDataIndex;
        //避免一進來就handler所以先宣告卡狀況
        UnityAction<Transform> HandlerOnComplete = (Transform tra) =>
        {            
            if (GlobalValues.GameValues.IsPassedThisExploreNode)
            {
                GlobalValues.GameValues.IsPassedThisExploreNode = false;
                // Clicks return at once only when there are no result messages and the exploration
                // is not finished; otherwise they stay off until FinishedEndCanShowEnd runs from
                // the last message's hide action.
                if ((ChosenNodeData==null||ChosenNodeData.ResultMessageList.Count==0)&&GlobalValues.GameValues.IsFinishedThisExplore==false)
                {
                    GlobalValues.GameValues.IsCouldClickExploreNodeBtn = true;
                    GlobalValues.GameValues.ExploreManager.CheckAllCouldChosenNode();
                }
                else
                {
                    GlobalValues.GameValues.IsCouldClickExploreNodeBtn = false;
                }
                //Result
                if (GlobalValues.GameValues.ExploreResultStrList.Count != 0)
                {                    
                    // The text list and the hide-action list are filled in step below, one action
                    // per text, so both are passed together.
                    GlobalFuncs.MessageRecursive(GlobalValues.GameValues.ExploreManager.ResultMessageObj,GlobalValues.GameValues.ExploreResultStrList
                    ,GlobalValues.GameValues.ExploreResultAfterHideActionList,null);
                }
                
            }
            else
            {
                // Reached when the flag is false, as after an AVG or fight result, which do not
                // set it here; the visit goes to AddExploreData with the index captured on entry.
                GlobalValues.GameValues.ExploreManager.AddExploreData(GlobalValues.GameValues.NowExploreFSM.name,thisNodeID, nowChosenIndex,0, 0, 1);
            }
        };

        if (this.ChosenNodeData != null)
        {            
            //result msg
            GlobalValues.GameValues.ExploreResultAfterHideActionList = new List<UnityAction>();
            // Both shared lists are recreated before filling, so texts from an earlier node are
            // not shown again.
            GlobalValues.GameValues.ExploreResultStrList = new List<string>();
            // Hide action attached to each queued text; it only closes the result message object.
            UnityAction ShowMainOnly= () =>
            {
                GlobalValues.GameValues.ExploreManager.ResultMessageObj.SetActive(false);
            };

            // Each entry's ExploreInfoKey is looked up in the "exploreinfo" table for the current
            // language setting, then its placeholders are filled from ParameterList in order; a
            // text "Lost {0} HP" with parameters ["3"] becomes "Lost 3 HP".
            for (int l = 0; l < ChosenNodeData.ResultMessageList.Count; l++)
            {
                string infoStr = GlobalValues.GameObjs.TextTableResLoadDic["ExploreInfo".ToLower()].GetFieldTextForLanguage(ChosenNodeData.ResultMessageList[l].ExploreInfoKey, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));    
                string noticeStr = "";
                // string.Format throws a FormatException when the text refers to more parameters
                // than the list holds. The catch replaces the message with an error description
                // plus the exception text, reports it, and still queues that description for
                // display.
                try 
                {
                    noticeStr = string.Format(infoStr,ChosenNodeData.ResultMessageList[l].ParameterList.ToArray());
                } 
                catch (Exception e) 
                {
                    noticeStr="ExploreFSM檔案["+GlobalValues.GameValues.NowExploreFSM.name+"]裡ID["+GlobalValues.GameValues.NowExploreNodeID.ToString()+"]的某個ResultData裡想顯示的訊息["+infoStr+"]裡的參數個數和ResultMessage個數不合\n";
                    noticeStr += e.ToString();
                    GlobalFuncs.SystemMsgAddWords(noticeStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(noticeStr);
                }
                
                // Only an empty formatted result is kept out of the queue, with an error saying
                // the entry had no content.
                if (noticeStr!="")
                {
                    GlobalValues.GameValues.ExploreResultStrList.Add(noticeStr);
                    GlobalValues.GameValues.ExploreResultAfterHideActionList.Add(ShowMainOnly);
                }
                else
                {
                    string msgResult = "ExploreFSM檔案["+GlobalValues.GameValues.NowExploreFSM.name+"]裡ID["+GlobalValues.GameValues.NowExploreNodeID.ToString()+"]的某個ResultMessageList優資料但內容是空的";
                    GlobalFuncs.SystemMsgAddWords(msgResult, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(msgResult);
                }                
            }
            //得到物品和卡片                                        
            string GetResultMsg="";
            // Builds one summary of gained things. Every backpack item, equipment and chip ID in
            // the results becomes its localized "<id>_name" text, one per line, and other result
            // kinds add nothing here.
            if (ChosenNodeData.ResultList!=null)
            {
                for (int i = 0; i < ChosenNodeData.ResultList.Count; i++)
                {
                    if (ChosenNodeData.ResultList[i].NodeResult==GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.GET_BACKPACK_ITEM)
                    {
                        for (int k = 0; k < ChosenNodeData.ResultList[i].GetBackPackItemList.Count; k++)
                        {
                            GetResultMsg += GlobalFuncs.GetLangText("BackpackItemInfo", ChosenNodeData.ResultList[i].GetBackPackItemList[k].ToString() + "_name")+"\n";
                        }
                    }
                    else if (ChosenNodeData.ResultList[i].NodeResult==GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.GET_EQUIPMENT)
                    {
                        for (int k = 0; k < ChosenNodeData.ResultList[i].GetEquipmentList.Count; k++)
                        {
                            GetResultMsg += GlobalFuncs.GetLangText("EquipmentInfo", ChosenNodeData.ResultList[i].GetEquipmentList[k].ToString() + "_name")+"\n";
                        }
                    }
                    else if (ChosenNodeData.ResultList[i].NodeResult==GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.GET_CHIP)
                    {
                        for (int k = 0; k < ChosenNodeData.ResultList[i].GetChipList.Count; k++)
                        {
                            GetResultMsg += GlobalFuncs.GetLangText("ChipInfo", ChosenNodeData.ResultList[i].GetChipList[k].ToString() + "_name")+"\n";
                        }
                    }
                }
            }

            // A non-empty summary gets the "GetResultTitle" heading and is queued after the result
            // messages with its own hide action.
            if (GetResultMsg!="")
            {
                GetResultMsg = GlobalFuncs.GetLangText("ExploreInfo", "GetResultTitle") + "\n" + GetResultMsg;
                GlobalValues.GameValues.ExploreResultStrList.Add(GetResultMsg);
                GlobalValues.GameValues.ExploreResultAfterHideActionList.Add(ShowMainOnly);
            }

            //探索狀態重製
            UnityAction FinishedEndCanShowEnd = () =>
            {
                // Once the exploration is marked finished, clicks stay disabled after the messages
                // close.
                if (!GlobalValues.GameValues.IsFinishedThisExplore)
                {
                    GlobalValues.GameValues.IsCouldClickExploreNodeBtn = true;
                    GlobalValues.GameValues.ExploreManager.CheckAllCouldChosenNode();
                }
            };

            // The re-enable step is combined onto the last queued hide action with +=, so it runs
            // once, after the final message closes. With an empty queue nothing is attached.
            if (GlobalValues.GameValues.ExploreResultAfterHideActionList.Count!=0)
            {
                GlobalValues.GameValues.ExploreResultAfterHideActionList[GlobalValues.GameValues.ExploreResultAfterHideActionList.Count-1]+= FinishedEndCanShowEnd;
            }
            

            // An AVG or fight result keeps clicks disabled and leaves both the role and
            // IsPassedThisExploreNode untouched. START_AVG is checked first, so a node with both
            // counts as AVG. Any other result set moves the role onto the node and marks it passed
            // for the handler.
            if (ChosenNodeData.ResultList!=null && ChosenNodeData.ResultList.Count!=0)
            {   
                if (ChosenNodeData.ResultList.Find(x=>x.NodeResult==GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.START_AVG)!=null)
                {                    
                    //AVG
                    GlobalValues.GameValues.IsCouldClickExploreNodeBtn = false;
                }
                else if (ChosenNodeData.ResultList.Find(x=>x.NodeResult==GlobalValues.EXPLORE_PARAMETER.NODE_RESULT_ENUM.START_FIGHT)!=null)
                {
                    //FIGHT
                    GlobalValues.GameValues.IsCouldClickExploreNodeBtn = false;
                }
                else
                {
                    GlobalValues.GameValues.ExploreManager.SetRoleOnTheNode(GlobalValues.GameValues.NowExploreFSM,GlobalValues.GameValues.NowExploreNodeID,GlobalValues.GameValues.LastExploreNodeID);
                    GlobalValues.GameValues.IsPassedThisExploreNode = true;
                }
                                             
                // DealAndGetResultMSG receives HandlerOnComplete and returns the text logged at
                // the end; when the handler is called is left to that method.
                msg = GlobalValues.GameValues.ExploreManager.DealAndGetResultMSG(GlobalValues.GameValues.NowExploreFSM, thisNodeID, ChosenNodeData, HandlerOnComplete,false,false,nowChosenIndex);
                
                // Runs right after the results are applied, whether or not an AVG or fight was
                // started.
                GlobalValues.GameValues.ExploreManager.RenewRobotFace();
                
                //確認有沒有存在問題
                int outc = GlobalValues.GameValues.NowExploreFSM.allNodes[thisNodeID].outConnections.Count;                
                for (int i = 0; i < outc; i++)
                {
                    int count = GlobalValues.GameValues.ExploreManager.MapPointGroupTra.childCount;
                    for (int k = 0; k < count; k++)
                    {
                        Transform realNextNodeTra = GlobalValues.GameValues.ExploreManager.MapPointGroupTra.GetChild(k);
                        if (realNextNodeTra.name.Contains("NodeID=" + GlobalValues.GameValues.NowExploreFSM.allNodes[thisNodeID].outConnections[i].targetNode.ID.ToString()))
                        {
                            break;
                        }
                        else
                        {                            
                            // The error is raised only on the last child, so a match at any
                            // earlier child breaks out before reaching it.
                            if (k == count - 1)
                            {
                                string errStr = "\nExploreFSM檔案["+GlobalValues.GameValues.NowExploreFSM.name+"]裡ID["+GlobalValues.GameValues.NowExploreFSM.allNodes[thisNodeID].outConnections[i].targetNode.ID.ToString()+"]不存在場上";
                                GlobalFuncs.SystemMsgAddWords(errStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);                                
                                Debug.LogError(errStr);
                            }
                        }
                    }                    
                }
                
            }
            else
            {   
                // With no result list the role moves in, clicks are enabled, the node counts as
                // passed, and the handler runs immediately, so any queued messages appear at once.
                GlobalValues.GameValues.ExploreManager.SetRoleOnTheNode(GlobalValues.GameValues.NowExploreFSM, GlobalValues.GameValues.NowExploreNodeID, GlobalValues.GameValues.LastExploreNodeID);
                GlobalValues.GameValues.IsCouldClickExploreNodeBtn = true;
                GlobalValues.GameValues.IsPassedThisExploreNode = true;
                msg = "Nothing";
                HandlerOnComplete(this.CachedTransform());
            }
        }
        else
        {   
            // Without chosen data no texts are queued in this call. The same immediate path runs,
            // and the handler re-enables clicks because ChosenNodeData is null.
            GlobalValues.GameValues.ExploreManager.SetRoleOnTheNode(GlobalValues.GameValues.NowExploreFSM, GlobalValues.GameValues.NowExploreNodeID, GlobalValues.GameValues.LastExploreNodeID);
            GlobalValues.GameValues.IsCouldClickExploreNodeBtn = true;
            msg = "Nothing";
            GlobalValues.GameValues.IsPassedThisExploreNode = true;
            HandlerOnComplete(this.CachedTransform());
        }
        // The outcome text, "Nothing" or the one returned by DealAndGetResultMSG, is logged at
        // NOTHING level; then the manager rechecks which nodes can be chosen.
        GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);        
        GlobalValues.GameValues.ExploreManager.CheckAllCouldChosenNode();
    }

    /// <summary>
    /// Handles a click and does nothing while IsCouldClickExploreNodeBtn is false. With Bugs
    /// non-zero it plays a sound, then either enters the node (any status but LOCK and PASSED) or,
    /// for LOCK, lists the unmet conditions. With Bugs at zero a clickable node only shows a "could
    /// not click" message.
    /// </summary>
    public override void OnBtn()
    {
        if (GlobalValues.GameValues.IsCouldClickExploreNodeBtn == true)
        {
            if (GlobalValues.GameValues.PlayerData.Bugs !=0)
            {
                #region 音效
                // Sound choice is first-match. A marked node with an interactable button gets the
                // goal sound, then the status decides (lock, hide levels, nothing), then the node
                // type. PASSED nodes play nothing. A SHOW node of type TRAP without a mark reaches
                // the TRAP branch.
                if (status != GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED)
                {
                    // ChosenNodeData is read here, so any clicked node that is not PASSED needs it
                    // to be non-null.
                    if (ChosenNodeData.NodeMark != GlobalValues.EXPLORE_PARAMETER.NODE_MARK.NOTHING && CachedGameObject().GetComponentInChildren<Button>().interactable)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_GOAL", false, 0.5f, 0.5f);
                    }
                    else if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.LOCK)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_LOCK", false, 0.5f, 0.5f);
                    }
                    else if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.HIDE_LEVEL_1)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_HIDE_LEVEL_1", false, 0.5f, 0.5f);
                    }
                    else if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.HIDE_LEVEL_2)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_HIDE_LEVEL_1", false, 0.5f, 0.5f);
                    }
                    else if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.NOTHING)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_NOTHING", false, 0.5f, 0.5f);
                    }
                    else if (ChosenNodeData.NodeType == GlobalValues.EXPLORE_PARAMETER.NODE_TYPE_ENUM.AVG_NORMAL)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_AVG_NORMAL", false, 0.5f, 0.5f);
                    }
                    else if (ChosenNodeData.NodeType == GlobalValues.EXPLORE_PARAMETER.NODE_TYPE_ENUM.AVG_SPECIAL)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_AVG_SPECIAL", false, 0.5f, 0.5f);
                    }
                    else if (ChosenNodeData.NodeType == GlobalValues.EXPLORE_PARAMETER.NODE_TYPE_ENUM.FIGHT_BOSS)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_FIGHT_BOSS", false, 0.5f, 0.5f);
                    }
                    else if (ChosenNodeData.NodeType == GlobalValues.EXPLORE_PARAMETER.NODE_TYPE_ENUM.FIGHT_NORMAL)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_FIGHT_NORMAL", false, 0.5f, 0.5f);
                    }
                    else if (ChosenNodeData.NodeType == GlobalValues.EXPLORE_PARAMETER.NODE_TYPE_ENUM.GET_ITEM)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_GET_ITEM", false, 0.5f, 0.5f);
                    }
                    else if (ChosenNodeData.NodeType == GlobalValues.EXPLORE_PARAMETER.NODE_TYPE_ENUM.NOTHING)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_NOTHING", false, 0.5f, 0.5f);
                    }
                    else if (ChosenNodeData.NodeType == GlobalValues.EXPLORE_PARAMETER.NODE_TYPE_ENUM.TRAP)
                    {
                        GlobalFuncs.PlayAudio("General", "Btn_Explore_TRAP", false, 0.5f, 0.5f);
                    }
                }
                #endregion

                // Entering records the click, blocks further clicks and prepares the marker's move
                // from a passed neighbour. Clicks stay blocked until the animation chain reaches
                // DealNodeEnter and its messages are handled.
                if (status != GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.LOCK && status != GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED)
                {
                    GlobalValues.GameValues.ExploreManager.AddExploreData(GlobalValues.GameValues.NowExploreFSM.name,thisNodeID, ChosenNodeDataIndex,1, 0, 0);
                    GlobalValues.GameValues.IsCouldClickExploreNodeBtn = false;                    
                    //執行移動畫面                    
                    //找出自己的來源Node
                    int hasPassedSourceNodeID = -1;//-1代表沒有來源
                    // The node is found by ID here rather than by index; if it is missing, that is
                    // reported and the click ends there.
                    Node thisNode = GlobalValues.GameValues.NowExploreFSM.allNodes.Find(x => x.ID==thisNodeID);
                    if (thisNode == null)
                    {
                        string msg = "EXploreFSM Data["+GlobalValues.GameValues.NowExploreFSM.name+"]的找不到Node ID["+thisNodeID.ToString()+"]資料";
                        GlobalFuncs.SystemMsgAddWords(msg,GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(msg);
                        return;
                    }
                    BtnExploreNodeUnit from = null;
                    // Takes the first incoming source whose button on the map is PASSED; sources
                    // without a button are reported and skipped. If none is passed,
                    // hasPassedSourceNodeID stays -1 and no move starts.
                    for (int i = 0; i < thisNode.inConnections.Count; i++)
                    {
                        // Searches every node button under the map point group on each pass,
                        // matching by thisNodeID.
                        from = Array.Find(GlobalValues.GameValues.ExploreManager.MapPointGroupTra.GetComponentsInChildren<BtnExploreNodeUnit>(),x=>x.thisNodeID==thisNode.inConnections[i].sourceNode.ID);
                        if (from==null)
                        {
                            string msg = "EXploreFSM Data["+GlobalValues.GameValues.NowExploreFSM.name+"]在場上按鈕找不到Node ID["+thisNode.inConnections[i].sourceNode.ID+"]資料";
                            GlobalFuncs.SystemMsgAddWords(msg,GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(msg);
                        }
                        else if (from.status==GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED)
                        {
                            hasPassedSourceNodeID = thisNode.inConnections[i].sourceNode.ID;                            
                            break;
                        }
                    }
                    //準備相對應NodeID的兩節點間的線段UILine位置                                        
                    if (hasPassedSourceNodeID!=-1&&from!=null)
                    {
                        // Lines are named "<from>to<to>", e.g. "3to7" for a move from node 3 to
                        // node 7.
                        string lineGO2BtnStr=hasPassedSourceNodeID.ToString()+"to"+thisNodeID.ToString();//線段名字規則[從誰到誰]
                        Transform btn2BtnTra = GlobalValues.GameValues.ExploreManager.MapLineGroupTra.Find(lineGO2BtnStr);//找線段
                        //先檢查方向反了沒，會有這樣的問題是因為連線連錯了
                        bool isReverse = false;//判斷可不可以反轉                                         
                        // If that line exists but is inactive, the reverse name "7to3" is tried
                        // instead and isReverse is set so its points are walked backward.
                        if (btn2BtnTra != null&&btn2BtnTra.gameObject.activeInHierarchy==false)
                        {
                            lineGO2BtnStr = thisNodeID.ToString()+"to"+hasPassedSourceNodeID.ToString();//將字串替換成另外一種
                            btn2BtnTra = GlobalValues.GameValues.ExploreManager.MapLineGroupTra.Find(lineGO2BtnStr);//找另外一種線段
                            isReverse = true;
                        }
                        //防止找不到
                        if (btn2BtnTra==null)
                        {
                            string msg = "EXploreFSM Data["+GlobalValues.GameValues.NowExploreFSM.name+"]的Node ID["+hasPassedSourceNodeID.ToString()+"]和ID["+thisNodeID.ToString()+"]中間應該要有線["+lineGO2BtnStr+"]但可能因為設定錯誤而不存在線";
                            GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(msg);                            
                            return;
                        }
                        // A line that is still inactive after the optional swap cannot be walked,
                        // so the click is reported and abandoned.
                        if (btn2BtnTra.gameObject.activeInHierarchy==false)
                        {
                            string msg = "EXploreFSM Data["+GlobalValues.GameValues.NowExploreFSM.name+"]的Node ID["+hasPassedSourceNodeID.ToString()+"]和ID["+thisNodeID.ToString()+"]中間應該要有線但可能因為設定錯誤而線active都為false";
                            GlobalFuncs.SystemMsgAddWords(msg,GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(msg);                            
                            return;
                        }
                        //得到線段的points
                        UILineRenderer[] lines = btn2BtnTra.gameObject.GetComponentsInChildren<UILineRenderer>();   
                            
                        // Points from every UILineRenderer under the line object are gathered in
                        // child order. In reverse mode each point is inserted at the front, which
                        // reverses the whole sequence, so a,b,c becomes c,b,a.
                        MovePointList = new List<Vector3>();
                        Vector2 posFrom=new Vector2();
                        // Both nodes need a "Position" value in the FSM. posFrom is only checked,
                        // while posMy becomes the last path point.
                        if (!GlobalFuncs.CheckFSMNodeHasValueName<Vector2>(GlobalValues.GameValues.NowExploreFSM,hasPassedSourceNodeID,"Position",ref posFrom))
                        {
                            string msg = "EXploreFSM Data["+GlobalValues.GameValues.NowExploreFSM.name+"]的Node ID["+hasPassedSourceNodeID.ToString()+"]不存在Position資料";
                            GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(msg);
                            return;
                        }
                        Vector2 posMy = new Vector2();
                        if (!GlobalFuncs.CheckFSMNodeHasValueName<Vector2>(GlobalValues.GameValues.NowExploreFSM,thisNodeID,"Position",ref posMy))
                        {                         
                            string msg = "EXploreFSM Data["+GlobalValues.GameValues.NowExploreFSM.name+"]的Node ID["+thisNodeID.ToString()+"]不存在Position資料";
                            GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(msg);
                            return;
                        }              
                        //添加
                        for (int i = 0; i < lines.Length; i++)
                        {
                            for (int k = 0; k < lines[i].Points.Length; k++)
                            {
                                
                                if (isReverse)
                                {
                                    MovePointList.Insert(0,lines[i].Points[k]);
                                }
                                else
                                {
                                    MovePointList.Add(lines[i].Points[k]);
                                }
                            }
                        }                        
                        MovePointList.Add(posMy);//最後一個點要加上去，避免unline時的缺失
                        //Switch Map To NodeID的地方
                        Vector2 btnPos = from.transform.parent.GetComponent<RectTransform>().anchoredPosition;
                        GlobalValues.GameValues.ExploreManager.MoveCtrlObjRectTra.anchoredPosition = btnPos;//讓移動的Location放到起始位置
                        RectTransform mapRectTra = GlobalValues.GameValues.ExploreManager.MapGenerationTra.GetComponent<RectTransform>();
                        //計算距離再去br計算座標
                        float cameraToLocation = Vector2.Distance(GlobalValues.GameValues.ExploreManager.scrollRect.transform.position,GlobalValues.GameValues.ExploreManager.MoveCtrlObjRectTra.position)*100;
                        float maxL = Mathf.Sqrt(Mathf.Pow(mapRectTra.sizeDelta.x, 2) + Mathf.Pow(mapRectTra.sizeDelta.y, 2));
                        float time = GlobalValues.EXPLORE_PARAMETER.MAP_CAMERA_MOVE_START_NODE_TIME_BASE*(cameraToLocation/maxL*GlobalValues.EXPLORE_PARAMETER.MAP_CAMERA_MOVE_START_NODE_TIME_DELTA);
                        if (time>GlobalValues.EXPLORE_PARAMETER.MAP_CAMERA_MOVE_START_NODE_TIME_BASE)
                        {
                            time=GlobalValues.EXPLORE_PARAMETER.MAP_CAMERA_MOVE_START_NODE_TIME_BASE;
                        }
                        // The completion callback runs on this component, so the node that was
                        // clicked is the one whose DealNodeEnter runs at the end of the chain.
                        mapRectTra.DOLocalMove(-btnPos, time).OnComplete(MapMoveStartNodeOnComplete);
                        //先執行Map的移動，再執行紅點的淡出，再執行紅點的移動        
                    }
                }
                else if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.LOCK)
                {
                    #region 已解鎖並顯示條件
                    // The text starts with the opening line and adds one numbered entry per
                    // failing condition, giving "\n1. …\n2. …"; conditions already met are left
                    // out and do not use a number.
                    string will_show_msg = GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_Opening");
                    int show_unlock_count = 0;
                    if (AllData!=null&&AllData.UnlockConditionList!=null)
                    {
                        for (int i = 0; i < AllData.UnlockConditionList.Count; i++)
                        {
                            string unlock_msg = "";
                            List<ExploreNodeUnlockConditionUnit> CheckCondition = new List<ExploreNodeUnlockConditionUnit>();
                            CheckCondition.Add(AllData.UnlockConditionList[i]);
                            // Each condition is checked alone, wrapped in a one-item list, so the
                            // text lists exactly the failing ones rather than one combined result.
                            if (!GlobalValues.GameValues.ExploreManager.CheckNodeCondition(CheckCondition, GlobalValues.GameValues.NowExploreFSM, thisNodeID,-1))//單一條件false
                            {
                                show_unlock_count+=1;
                                #region 取得顯示文字
                                // A condition's own ExploreInfoKey text, passed through
                                // MySmartStr, wins over the text built for its kind. A kind not
                                // matched below leaves an empty entry that is still numbered.
                                if (AllData.UnlockConditionList[i].ExploreInfoKey!="")
                                {
                                    unlock_msg = GlobalFuncs.MySmartStr(GlobalFuncs.GetLangText("ExploreInfo", AllData.UnlockConditionList[i].ExploreInfoKey));
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.EQUIP_NOW)
                                {
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].EquipNowStr,"EquipmentInfo");

                                    unlock_msg = string.Format(GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_NowEquip"),and_or_str);
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_EQUIP_NOW)
                                {
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].NoEquipNowStr,"EquipmentInfo");

                                    unlock_msg = string.Format(GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_NotNowEquip"),and_or_str);
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.PLAYER_DATA_INT)
                                {
                                    //取得排序屬性
                                    PropertyInfo result = typeof(PlayerData).GetProperty(AllData.UnlockConditionList[i].PlayerDataIntKind.ToString());
                                    // The property name comes from the PlayerDataIntKind enum
                                    // name, so each enum name must match a PlayerData property. A
                                    // missing property is logged and leaves the entry empty, and
                                    // the cast needs the property to hold an int.
                                    if (result==null)
                                    {
                                        Debug.LogError("GlobalValues.GAME_PARAMETER.PLAYER_DATA_INT_ENUM的["+AllData.UnlockConditionList[i].PlayerDataIntKind.ToString()+"]變數不存在於PlayerData");
                                    }
                                    else
                                    {
                                        int playerValue = (int)result.GetValue(GlobalValues.GameValues.PlayerData);                                        
                                        // GetCompareInfoKey gives a key only when the comparison
                                        // fails, which is expected here because the condition was
                                        // just found false. The text then receives the coloured
                                        // stat name and the required value.
                                        string compareStr = GetCompareInfoKey(playerValue,AllData.UnlockConditionList[i].PlayerDataValue,AllData.UnlockConditionList[i].PlayerDataIntMoreOrLess);

                                        unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", compareStr),"<color="+GlobalValues.EXPLORE_PARAMETER.UNLOCK_STR_CONDITION_NOTICE_COLOR_1+">"+GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_PlayerInt_" + AllData.UnlockConditionList[i].PlayerDataIntKind.ToString())+"</color>","<color="+GlobalValues.EXPLORE_PARAMETER.UNLOCK_STR_CONDITION_NOTICE_COLOR_1+">"+AllData.UnlockConditionList[i].PlayerDataValue.ToString()+"</color>");
                                    }
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.JOB_GOOD_TIME)
                                {
                                    // A job the player does not have counts as zero good times.
                                    var nowJob = GlobalValues.GameValues.PlayerData.HasJobList.Find(x=>x.ID==AllData.UnlockConditionList[i].JobID);
                                    int playerGoodTime = 0;
                                    if (nowJob!=null)
                                    {
                                        playerGoodTime=nowJob.GoodTime;
                                    }

                                    // The text nests two formats: "UnlockStr_JobFinished" wraps
                                    // the coloured job name, and the comparison text places that
                                    // phrase and the coloured required count.
                                    string compareStr = GetCompareInfoKey(playerGoodTime,AllData.UnlockConditionList[i].JobGoodTime,AllData.UnlockConditionList[i].JobMoreOrLess);

                                    
                                    unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", compareStr),string.Format(GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_JobFinished"),"<color="+GlobalValues.EXPLORE_PARAMETER.UNLOCK_STR_CONDITION_NOTICE_COLOR_1+">"+GlobalFuncs.GetLangText("JobInfo",AllData.UnlockConditionList[i].JobID.ToString()+"_name")+"</color>"),"<color="+GlobalValues.EXPLORE_PARAMETER.UNLOCK_STR_CONDITION_NOTICE_COLOR_1+">"+AllData.UnlockConditionList[i].JobGoodTime.ToString()+"</color>");
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_SKILL)
                                {
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].HasSkillValue,"SkillInfo");
                                    unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_HasSkill"),and_or_str);
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_SKILL)
                                {
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].NoSkillValue,"SkillInfo");
                                    unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_NoSkill"),and_or_str);
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_BACKPACK_ITEM)
                                {
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].HasBackPackItemStr,"BackpackItemInfo");
                                    unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_HasBackpackItem"),and_or_str);
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_BACKPACK_ITEM)
                                {
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].NoBackPackItemStr,"BackpackItemInfo");
                                    unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_NoBackpackItem"),and_or_str);
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_EQUIPMENT)
                                {
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].HasEquipmentStr,"EquipmentInfo");
                                    unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_HasEquipment"),and_or_str);
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_EQUIPMENT)
                                {
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].NoEquipmentStr,"EquipmentInfo");
                                    unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_NoEquipment"),and_or_str);
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.HAS_CHIP)
                                {
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].HasChipStr,"ChipInfo");
                                    unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_HasChip"),and_or_str);
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.NO_CHIP)
                                {
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].NoChipStr,"ChipInfo");
                                    unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_NoChip"),and_or_str);
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.WEEK)
                                {
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].WeekStr,"WeekInfo");
                                    // Week and time-of-day texts also show the player's current
                                    // value, from "UnlockStr_Week_<n>" or "UnlockStr_TimeNow_<n>",
                                    // beside the allowed values.
                                    unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_Week"),GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_Week_" + GlobalValues.GameValues.PlayerData.Week.ToString()),and_or_str);                                   
                                }
                                else if (AllData.UnlockConditionList[i].NodeCondition==GlobalValues.EXPLORE_PARAMETER.NODE_CONDITION_ENUM.TIME_NOW)
                                {
                                    int timeNow = GlobalValues.GameValues.PlayerData.TimeNow;
                                    string and_or_str = UnlockTextAndOr(AllData.UnlockConditionList[i].TimeNowStr,"TimeNowInfo");
                                    unlock_msg = string.Format( GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_TimeNow"),GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_TimeNow_" + timeNow.ToString()),and_or_str);
                                }
                                #endregion
                                will_show_msg = will_show_msg + "\n" + show_unlock_count.ToString() + ". " + unlock_msg;
                            }
                                                      
                        }
                    }
                    

                    // DoNothing and ShowMainOnly2 are the two actions handed to MainMessage along
                    // with the text.
                    UnityAction DoNothing = () =>
                    {
                    };
                    UnityAction ShowMainOnly2 = () =>
                    {
                        GlobalValues.GameValues.ExploreManager.ResultMessageObj.SetActive(false);
                    };
                    
                    GlobalFuncs.MainMessage(GlobalValues.GameValues.ExploreManager.ResultMessageObj, will_show_msg, DoNothing, ShowMainOnly2, null);
                    
                    
                    #endregion
                }
            }
            else
            {
                // With Bugs at zero, a node that could be entered only shows the "could not click"
                // message; LOCK and PASSED nodes give no response.
                if (status != GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.LOCK && status != GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED)
                {
                    UnityAction Should1 = () =>
                    {
                    };
                    UnityAction Should2 = () =>
                    {
                        GlobalValues.GameValues.ExploreManager.ResultMessageObj.SetActive(false);
                    };

                    GlobalFuncs.MainMessage(GlobalValues.GameValues.ExploreManager.ResultMessageObj,GlobalFuncs.GetLangText("ResultMessage","Explore_Result_Could_Not_Click_Node"),Should1,Should2,null);
                }
            }
        }
    }
    /// <summary>
    /// 比較方法並回傳key
    /// </summary>
    /// <returns></returns>
    private string GetCompareInfoKey(int nowValue,int compareValue,GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2 PlayerDataIntMoreOrLess)
    {
        // Returns a text key only when nowValue misses the requirement, otherwise "". MORE_AND
        // needs nowValue ≥ compareValue, MORE >, LESS_AND ≤, LESS <, IS equality and NOT
        // inequality. MORE_AND with 3 against 5 fails (3 < 5) and gives
        // "UnlockStr_Compare_MORE_AND", while 5 against 5 gives "". Any other comparison value
        // also gives "".
        string returnStr = "";
        if (PlayerDataIntMoreOrLess == GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.MORE_AND)
        {
            if (nowValue < compareValue)
            {
                returnStr = "UnlockStr_Compare_MORE_AND";
            }
        }
        else if (PlayerDataIntMoreOrLess == GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.LESS_AND)
        {
            if (nowValue > compareValue)
            {
                returnStr = "UnlockStr_Compare_LESS_AND";
            }
        }
        else if (PlayerDataIntMoreOrLess == GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.MORE)
        {
            if (nowValue <= compareValue)
            {
                returnStr = "UnlockStr_Compare_MORE";
            }
        }
        else if (PlayerDataIntMoreOrLess == GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.LESS)
        {
            if (nowValue >= compareValue)
            {
                returnStr = "UnlockStr_Compare_LESS";
            }
        }
        else if (PlayerDataIntMoreOrLess == GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.IS)
        {
            if (nowValue != compareValue)
            {
                returnStr = "UnlockStr_Compare_IS";
            }
        }
        else if (PlayerDataIntMoreOrLess == GlobalValues.GeneralValues.VALUE_COMPARE_ENUM2.NOT)
        {
            if (nowValue == compareValue)
            {
                returnStr = "UnlockStr_Compare_NOT";
            }
        }
        return returnStr;
    }
    /// <summary>
    /// 把字串的and or加上括號
    /// </summary>
    private string UnlockTextAndOr(string AndOrStr,string infoStr)
    {
        // Turns an and/or ID list such as "12&30or31" into display text. It lowercases, splits on
        // '&', splits each part on "or", turns every ID into a coloured bracketed localized name,
        // and joins them with '|' and '&' markers. WeekInfo and TimeNowInfo use the
        // "UnlockStr_Week_" and "UnlockStr_TimeNow_" keys; other tables use "<id>_name".
        AndOrStr = AndOrStr.ToLower();//轉成小寫才正確
        string[] Ands = AndOrStr.Split('&');
        string FinalStr = "";
        for (int i = 0; i < Ands.Length; i++)
        {
            // Regex.Split with IgnoreCase splits on "or" anywhere in the piece, so "30or31" yields
            // "30" and "31".
            string[] Ors = System.Text.RegularExpressions.Regex.Split(Ands[i], "or", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int k = 0; k < Ors.Length; k++)
            {
                string get_str = "";
                if (infoStr=="WeekInfo")
                {
                    get_str = GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_Week_" + Ors[k]);
                }
                else if (infoStr=="TimeNowInfo")
                {
                    get_str = GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_TimeNow_" + Ors[k]);
                }
                else
                {
                    get_str = GlobalFuncs.GetLangText(infoStr, Ors[k] + "_name");
                }
                // '|' goes between alternatives and '&' between groups as single-character
                // markers, so the bracket pass below can find them before they are replaced by
                // words.
                FinalStr += "<color="+GlobalValues.EXPLORE_PARAMETER.UNLOCK_STR_CONDITION_NOTICE_COLOR_1+">"+"[" + get_str + "]"+"</color>";
                if (k != Ors.Length - 1)
                {
                    FinalStr += "|";
                }
            }
            if (i != Ands.Length - 1)
            {
                FinalStr += "&";
            }
        }
        // Wraps each '&' group in brackets when there is at least one '&'. Tracing "X1&X2|X3&X4",
        // with each X a coloured name, the first '&' gives "(X1)&(X2|X3&X4". The second closes the
        // open group and opens another, "(X1)&(X2|X3)&(X4", and the closing ")" after the loop
        // completes it. Without '&', "X1|X2" stays unchanged.
        int haveAdd = 0;//多個&要加上明確的多個)
        bool onceRight = true;//特例，當底下沒有有&時不用執行
        for (int i = 0; i < FinalStr.Length; i++)
        {
            if (FinalStr[i]=='&')
            {
                if (onceRight)
                {
                    onceRight = false;
                    FinalStr = "(" + FinalStr;
                    // Every insertion shifts the text by one, so i is moved forward to stay on the
                    // same '&' or on the inserted '(' and no character is visited twice.
                    i+=1;
                    FinalStr = FinalStr.Insert(i, ")");
                    i+=1;
                }
                if (haveAdd!=0)
                {
                    haveAdd--;//扣掉之前自己的那一個
                    FinalStr = FinalStr.Insert(i, ")");
                    i+=1;
                }   
                if (haveAdd==0)//避免在不該添加也添加上
                {
                    FinalStr = FinalStr.Insert(i+1, "(");
                    i+=1;  
                }                            
                haveAdd+=1;//加自己的那一個
            }
        }
        if (haveAdd != 0)
        {
            FinalStr = FinalStr + ")";
        }

        // The markers are swapped last for the localized "and" and "or" words with spaces, e.g.
        // "(X1) and (X2 or X3)".
        return FinalStr.Replace("&", " " + GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_And") + " ").Replace("|", " " + GlobalFuncs.GetLangText("ExploreInfo", "UnlockStr_Or") + " ");
    }
    /// <summary>
    /// Second step of the move chain: fades the marker's CanvasGroup in, then starts the walk.
    /// </summary>
    private void MapMoveStartNodeOnComplete()
    {
        GlobalValues.GameValues.ExploreManager.MoveCtrlObj.GetComponent<CanvasGroup>().DOFade(1, GlobalValues.EXPLORE_PARAMETER.MOVE_ANIME_FADE_TIME).OnComplete(ShowMoveAnimeOnComplete);
    }
    /// <summary>
    /// Third step: walks the marker along MovePointList and pans the map toward this node over the
    /// same duration, with the marker's ChangeMirror flagged as moving meanwhile.
    /// </summary>
    private void ShowMoveAnimeOnComplete()
    {
        RectTransform mapRectTra = GlobalValues.GameValues.ExploreManager.MapGenerationTra.GetComponent<RectTransform>();
        float cameraToLocation = Vector2.Distance(GlobalValues.GameValues.ExploreManager.scrollRect.transform.position, GlobalValues.GameValues.ExploreManager.MoveCtrlObjRectTra.position) * 100;
        float maxL = Mathf.Sqrt(Mathf.Pow(mapRectTra.sizeDelta.x, 2) + Mathf.Pow(mapRectTra.sizeDelta.y, 2));
        // The move's duration scales with the same distance ratio as the map move but has no cap.
        float moveDuration = GlobalValues.EXPLORE_PARAMETER.MOVE_ANIME_SPEND_TIME * (cameraToLocation / maxL * GlobalValues.EXPLORE_PARAMETER.MAP_CAMERA_MOVE_START_NODE_TIME_DELTA);

        // PathType.Linear walks straight segments between points, ending on posMy, the clicked
        // node's position.
        var myDOLocalPath= GlobalValues.GameValues.ExploreManager.MoveCtrlObjRectTra.DOLocalPath(MovePointList.ToArray(), moveDuration , PathType.Linear, PathMode.Full3D, 10);
        GlobalValues.GameValues.ExploreManager.MoveCtrlObj.GetComponent<ChangeMirror>().IsMoving = true;        

        Vector2 btnPos = transform.parent.GetComponent<RectTransform>().anchoredPosition;
        // The pan ends at this node's negated anchored position, matching how the first pan
        // brought the source node into view.
        GlobalValues.GameValues.ExploreManager.MapGenerationTra.GetComponent<RectTransform>().DOLocalMove( new Vector2(-btnPos.x,-btnPos.y), moveDuration);
        myDOLocalPath.OnComplete(MoveAnimeMoveOnComplete);
    }
    /// <summary>
    /// Fourth step: fades the marker out once it reaches the last point.
    /// </summary>
    private void MoveAnimeMoveOnComplete()
    {
        GlobalValues.GameValues.ExploreManager.MoveCtrlObj.GetComponent<CanvasGroup>().DOFade(0, GlobalValues.EXPLORE_PARAMETER.MOVE_ANIME_FADE_TIME).OnComplete(HideMoveAnimeOnComplete);
    }
    /// <summary>
    /// Final step: applies the node's effects, then clears the marker's moving flag.
    /// </summary>
    private void HideMoveAnimeOnComplete()
    {
        DealNodeEnter();
        GlobalValues.GameValues.ExploreManager.MoveCtrlObj.GetComponent<ChangeMirror>().IsMoving = false;
    }
    /// <summary>
    /// reset now status
    /// </summary>
    public void SetStatus(GlobalValues.EXPLORE_PARAMETER.NODE_STATUS setStatus,bool isInit=false)
    {        
        // isChangeShowToHide is true only when leaving PASSED for another status; it then triggers
        // a rebuild of this node's display, its incoming lines and its outgoing neighbours. With
        // isInit true the PASSED, LOCK and NOTHING branches are skipped and ShowUp is not played.
        bool isChangeShowToHide=false;
        if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED&&status != setStatus)
        {
            isChangeShowToHide=true;
        }
        //先設定相對應的狀態
        status = setStatus;        
        //用來避免active設為false後下一次進來顯示錯誤animation
        whenDisableisInit = isInit;
        // Saved for OnEnable. A SHOW call that redirects to NOTHING ends up saving NOTHING with
        // isInit false, because the inner call writes these fields last.
        whenDisableStatus = status;
        GameObject r = null;
        bool isHide = false;
        bool isDealDefalutLinesCameraToLocation = true;//要修是藍線還是顯示假node後的線 
        
        if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED&&!isInit)
        {
            // BtnInteractable(true) first selects the UNMARK icon, and the MARKED selection right
            // after comes last, so the order of these two calls decides which icon remains.
            BtnInteractable(this.CachedGameObject(), true);            
            AnimeCtrl.Play("HideUp"); 
            isDealDefalutLinesCameraToLocation = true;
            //MarkObj Set
            GlobalFuncs.ActiveOne(DownObj.transform, "EXPLORE_NODE_MARKED");
        }
        else if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.LOCK&&!isInit)
        {            
            AnimeCtrl.Play("HideUp");
            isDealDefalutLinesCameraToLocation = true;
            GlobalFuncs.ActiveOne(DownObj.transform, "EXPLORE_NODE_LOCK");
        }
        else if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.HIDE_LEVEL_1)
        {
            isHide=true;            
            GlobalFuncs.ActiveOne(UpObj.transform, "EXPLORE_NODE_HIDE_LEVEL_1");
        }
        else if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.HIDE_LEVEL_2)
        {
            isHide=true;
            GlobalFuncs.ActiveOne(UpObj.transform, "EXPLORE_NODE_HIDE_LEVEL_2");
        }
        else if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.NOTHING&&!isInit)
        {            
            AnimeCtrl.Play("HideUp");
            isDealDefalutLinesCameraToLocation = true;
            r = GlobalFuncs.ActiveOne(DownObj.transform, "EXPLORE_NODE_NOTHING");
        }
        else if (status == GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.SHOW)
        {
            // The upper icon name comes from the node type, so TRAP gives "EXPLORE_NODE_TRAP". A
            // NOTHING type has no upper icon and is redirected to the NOTHING status, always as a
            // non-init call.
            string childName = "EXPLORE_NODE_"+ChosenNodeData.NodeType.ToString();            
            if (childName != "EXPLORE_NODE_NOTHING")
            {
                isHide = true;
                r = GlobalFuncs.ActiveOne(UpObj.transform, childName);
            }
            else
            {
                SetStatus(GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.NOTHING, false);
            }
        }
        // ShowUp plays only for hide levels and shown types, outside init, and only when the
        // node's mark is NOTHING; nodes with any other mark skip it.
        if (isHide&&!isInit&&ChosenNodeData!=null&&ChosenNodeData.NodeMark==GlobalValues.EXPLORE_PARAMETER.NODE_MARK.NOTHING)
        {
            AnimeCtrl.Play("ShowUp");
        }        

        //設定圖片是不是自己的
        if (r!=null && ChosenNodeData!=null && ChosenNodeData.UniqueSprite!=null && r.GetComponent<Image>()!=null)
        {
            r.GetComponent<Image>().sprite = ChosenNodeData.UniqueSprite;
        }
        
        //執行修復或還原線的位置
        if (isChangeShowToHide)
        {
            // Incoming pass: looks for any source node whose button is PASSED, matching map
            // children whose names contain "NodeID=<id>".
            int outc = GlobalValues.GameValues.NowExploreFSM.allNodes[thisNodeID].inConnections.Count;
            bool haspassed = false;            
            for (int i = 0; i < outc; i++)
            {
                int count = GlobalValues.GameValues.ExploreManager.MapPointGroupTra.childCount;
                Transform realNextNodeTra = null;                
                for (int k = 0; k < count; k++)
                {
                    Transform ithTra = GlobalValues.GameValues.ExploreManager.MapPointGroupTra.GetChild(k);
                    if (ithTra.name.Contains("NodeID=" + GlobalValues.GameValues.NowExploreFSM.allNodes[thisNodeID].inConnections[i].sourceNode.ID.ToString()))
                    {
                        realNextNodeTra = ithTra;
                        break;
                    }
                    else
                    {
                        if (k == count - 1)
                        {
                            string errStr = "\nExploreFSM檔案["+GlobalValues.GameValues.NowExploreFSM.name+"]裡ID["+GlobalValues.GameValues.NowExploreFSM.allNodes[thisNodeID].inConnections[i].sourceNode.ID.ToString()+"]不存在場上";
                            GlobalFuncs.SystemMsgAddWords(errStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);                            
                            Debug.LogError(errStr);
                        }
                    }
                }
                // The button script is taken from the matched map child, and the scan stops at the
                // first passed source.
                BtnExploreNodeUnit script = realNextNodeTra.GetComponentInChildren<BtnExploreNodeUnit>();
                if (script.status==GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED)
                {
                    haspassed = true;
                    break;
                }
            }
            // If no source is passed, this node's display is reset, with the ResetNodeRealDisplay
            // flag taken from IsCheckInConectHasPassedMark, and its incoming lines are set to
            // default.
            if (haspassed)
            {
                if (!isDealDefalutLinesCameraToLocation)
                {
                    GlobalFuncs.ActiveOne(DownObj.transform, "EXPLORE_NODE_UNMARK");
                }
            }
            else
            {   
                if (GlobalValues.GameValues.ExploreManager.IsCheckInConectHasPassedMark(GlobalValues.GameValues.NowExploreFSM, thisNodeID))
                {
                    GlobalValues.GameValues.ExploreManager.ResetNodeRealDisplay(GlobalValues.GameValues.NowExploreFSM, thisNodeID, true, true);
                }
                else
                {
                    GlobalValues.GameValues.ExploreManager.ResetNodeRealDisplay(GlobalValues.GameValues.NowExploreFSM, thisNodeID, false, true);
                }
                GlobalValues.GameValues.ExploreManager.SetInComingLinesDefault(GlobalValues.GameValues.NowExploreFSM, thisNodeID);
            }
            //把自己的線替他條
            {                
                // Outgoing pass: each PASSED target gets a display reset with false. Any other
                // target is reset the same way as this node above and has its incoming lines set
                // to default.
                int inc = GlobalValues.GameValues.NowExploreFSM.allNodes[thisNodeID].outConnections.Count;
                for (int i = 0; i < inc; i++)
                {
                    int count = GlobalValues.GameValues.ExploreManager.MapPointGroupTra.childCount;
                    Transform realNextNodeTra = null;
                    
                    for (int k = 0; k < count; k++)
                    {
                        Transform ithTra = GlobalValues.GameValues.ExploreManager.MapPointGroupTra.GetChild(k);
                        if (ithTra.name.Contains("NodeID=" + GlobalValues.GameValues.NowExploreFSM.allNodes[thisNodeID].outConnections[i].targetNode.ID.ToString()))
                        {
                            realNextNodeTra = ithTra;
                            break;
                        }
                        else
                        {
                            if (k == count - 1)
                            {
                                string errStr = "\nExploreFSM檔案["+GlobalValues.GameValues.NowExploreFSM.name+"]裡ID["+GlobalValues.GameValues.NowExploreFSM.allNodes[thisNodeID].outConnections[i].targetNode.ID.ToString()+"]不存在場上";
                                GlobalFuncs.SystemMsgAddWords(errStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);                                
                                Debug.LogError(errStr);
                            }
                        }
                    }                    
                    BtnExploreNodeUnit script = realNextNodeTra.GetComponentInChildren<BtnExploreNodeUnit>();                                        
                    if (script.status==GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.PASSED)
                    {
                        GlobalValues.GameValues.ExploreManager.ResetNodeRealDisplay(GlobalValues.GameValues.NowExploreFSM, script.thisNodeID, false, true);                        
                    }
                    else
                    {
                        if (GlobalValues.GameValues.ExploreManager.IsCheckInConectHasPassedMark(GlobalValues.GameValues.NowExploreFSM, script.thisNodeID))
                        {
                            GlobalValues.GameValues.ExploreManager.ResetNodeRealDisplay(GlobalValues.GameValues.NowExploreFSM, script.thisNodeID, true, true);
                        }
                        else
                        {
                            GlobalValues.GameValues.ExploreManager.ResetNodeRealDisplay(GlobalValues.GameValues.NowExploreFSM, script.thisNodeID, false, true);
                        }
                        GlobalValues.GameValues.ExploreManager.SetInComingLinesDefault(GlobalValues.GameValues.NowExploreFSM, script.thisNodeID);
                    }                     
                }
            }
        }
    }
    
    /// <summary>
    /// Sets the first Button under btnObj and updates the icons of the node script found on or
    /// below that button. Disabling plays HideUp on this instance's animator, turns every upper
    /// icon off and selects UNKNOWN below.
    /// </summary>
    public void BtnInteractable(GameObject btnObj, bool isInteractable)
    {
        Button btnCom = btnObj.GetComponentInChildren<Button>();
        btnCom.interactable = isInteractable;
        BtnExploreNodeUnit btnExploreNodeUnitScript = btnCom.gameObject.GetComponentInChildren<BtnExploreNodeUnit>();

        if (!isInteractable)
        {
            AnimeCtrl.Play("HideUp");
            for (int i = 0, allCount= (btnExploreNodeUnitScript.UpObj.transform.childCount); i < allCount; i++)
            {
                btnExploreNodeUnitScript.UpObj.transform.GetChild(i).gameObject.SetActive(false);
            }            
            GlobalFuncs.ActiveOne(btnExploreNodeUnitScript.DownObj.transform, "EXPLORE_NODE_UNKNOWN");            
        }
        else
        {            
            //執行回到剛剛的正常狀態
            if (btnExploreNodeUnitScript.status != GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.LOCK)
            {
                if (btnExploreNodeUnitScript.status != GlobalValues.EXPLORE_PARAMETER.NODE_STATUS.NOTHING)
                {
                    GlobalFuncs.ActiveOne(btnExploreNodeUnitScript.DownObj.transform, "EXPLORE_NODE_UNMARK");
                }
                else
                {
                    GlobalFuncs.ActiveOne(btnExploreNodeUnitScript.DownObj.transform, "EXPLORE_NODE_NOTHING");
                }   
            }            
        }
    }
    /// <summary>
    /// whenDisableisInit is replayed too, so a node last set during init is not animated again when
    /// it is re-enabled.
    /// </summary>
    public void OnEnable()
    {
#region 避免active為false避免時候animator會重置回顯示
        SetStatus(whenDisableStatus,whenDisableisInit);
#endregion
    }
}
