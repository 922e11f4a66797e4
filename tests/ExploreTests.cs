// Exploring a map (issue 9): from the booted game's first action slot, the outing's explore button opens map 9001 (src/Content/ExploreFSM/9001.json),
// the player clicks its nodes through BtnExploreNodeUnit and closes the result messages, and the map is left through ExitExplore.
using System;
using System.Linq;
using GlobalValues;
using NodeCanvas.StateMachines;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExploreTests
{
    const int MapID = 9001;

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static BtnExploreNodeUnit Node(int id)
        => GameValues.ExploreManager.MapPointGroupTra.GetComponentsInChildren<BtnExploreNodeUnit>(true).Single(x => x.thisNodeID == id);

    static string Text(string key) => GlobalFuncs.GetLangText("ExploreInfo", key);

    /// <summary>The player clicks a node's button; true when the click was taken (the button could be pressed and node clicks were open).</summary>
    static void ClickNode(int id)
    {
        var btn = Node(id).GetComponent<Button>();
        Assert.True(btn.interactable, "node " + id + " cannot be clicked");
        Assert.True(GameValues.IsCouldClickExploreNodeBtn, "node clicks are blocked");
        btn.onClick.Invoke();
    }

    /// <summary>Waits until the result message box has typed the text, then clicks its continue button and lets it close.</summary>
    static void ReadMessage(string expected)
    {
        var box = GameValues.ExploreManager.ResultMessageObj;
        var text = box.GetComponent<ResultMessageData>().TextResult;
        var btn = box.GetComponentInChildren<Button>(true);
        int frames = TestWorld.RunUntil(() => box.activeInHierarchy && text.text == expected && btn.interactable, 600);
        Assert.True(frames >= 0, "the message [" + expected + "] is not shown (shown: [" + text.text + "])\n" + string.Join("\n", Engine.Errors));
        btn.onClick.Invoke();
        TestWorld.RunUntil(() => false, 15);
    }

    static PlayerHasExploreNodesChosenDataUnit Visits(int nodeID, int index)
        => GameValues.PlayerData.HasExploreIDList.Single(x => x.ID == MapID).NodesList.Single(x => x.NodeID == nodeID).ChosenDataList.Single(x => x.Index == index);

    /// <summary>The walk over map 9001: Cache, Gate, Exit.</summary>
    static void Walk(int moneyBefore)
    {
        var pd = GameValues.PlayerData;
        var explore = GameValues.ExploreManager;
        FSM fsm = GameValues.NowExploreFSM;
        int ap = pd.ExploreAP;
        // one node object per FSM node, in ID order, and one line per connection
        Assert.Equal(4, explore.MapPointGroupTra.childCount);
        Assert.NotNull(explore.MapLineGroupTra.Find("0to1"));
        Assert.NotNull(explore.MapLineGroupTra.Find("2to3"));

        // the start is passed; the Cache can be taken; the Gate's first choice (needs the Cache passed) is refused, so its trap is the choice
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.PASSED, Node(0).status);
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.SHOW, Node(1).status);
        Assert.False(explore.CheckNodeCondition(Node(2).AllData.ActNodeDataList[0].ChosenConditionList, fsm, 2, 0));
        Assert.Equal(1, Node(2).ChosenNodeDataIndex);
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.HIDE_LEVEL_1, Node(2).status);
        // the Exit is locked (its unlock condition needs the Gate's first choice passed) and out of reach
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.LOCK, Node(3).status);
        Assert.False(Node(3).GetComponent<Button>().interactable);

        // the Cache: the marker walks there, one AP is spent, the money is found
        ClickNode(1);
        Assert.Equal(1, Visits(1, 0).EnterTime);
        ReadMessage(string.Format(Text("Explore_9001_Cache"), "50"));
        Assert.Equal(ap - EXPLORE_PARAMETER.AP_NORMAL_DOWN, pd.ExploreAP);
        Assert.Equal(moneyBefore + 50, pd.Money);
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.PASSED, Node(1).status);
        Assert.Equal(1, Visits(1, 0).PassedTime);
        Assert.True(GameValues.IsCouldClickExploreNodeBtn);

        // now the Gate's first choice is allowed and shown
        Assert.True(explore.CheckNodeCondition(Node(2).AllData.ActNodeDataList[0].ChosenConditionList, fsm, 2, 0));
        Assert.Equal(0, Node(2).ChosenNodeDataIndex);
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.SHOW, Node(2).status);

        // the Gate opens: one AP spent, two given back, a spare part found
        ClickNode(2);
        ReadMessage(Text("Explore_9001_GateOpen"));
        ReadMessage(Text("GetResultTitle") + "\n" + GlobalFuncs.GetLangText("BackpackItemInfo", "2001_name") + "\n");
        Assert.Equal(ap - 2 * EXPLORE_PARAMETER.AP_NORMAL_DOWN + 2, pd.ExploreAP);
        Assert.Contains(2001, pd.HasBackpackItemList);
        Assert.Equal(1, Visits(2, 0).EnterTime);
        Assert.Equal(1, Visits(2, 0).PassedTime);

        // the Exit is unlocked and within reach; reaching it finishes the map, and closing the last message leaves through ExitExplore
        Assert.NotEqual(EXPLORE_PARAMETER.NODE_STATUS.LOCK, Node(3).status);
        Assert.True(Node(3).GetComponent<Button>().interactable);
        ClickNode(3);
        ReadMessage(Text("Explore_9001_Exit"));
        Assert.True(GameValues.IsFinishedThisExplore);
        Assert.Equal(ap - 3 * EXPLORE_PARAMETER.AP_NORMAL_DOWN + 2, pd.ExploreAP);
        ReadMessage(Text("ExploreFinish"));

        Assert.False(GameValues.IsExploreMode);
        Assert.Null(GameValues.ThisExploreEndAction);
        var record = pd.HasExploreIDList.Single(x => x.ID == MapID);
        Assert.Equal(1, record.EnterTime);
        Assert.Equal(1, record.FinishTime);
        Assert.Equal(0, record.NotFinishTime);
        Assert.Equal(new[] { 1, 2, 3 }, record.NodesList.Select(x => x.NodeID).OrderBy(x => x));
        Assert.Equal(1, Visits(3, 0).PassedTime);
    }

    /// <summary>A new game up to its first action slot; then the outing to spot 5001 offers map 9001 and its explore button opens it.</summary>
    static void StartFromTheOuting()
    {
        var pd = TestWorld.NewGame();

        // this turn's outing to spot 5001 offers map 9001 (ExploreData row 9001: "1^4^5001")
        AVGManager.CheckAdventureAVG(false, false);
        Assert.Equal(5001, GameValues.AdventureDataArr[0].ID);
        Assert.Equal(MapID, pd.ThisTurnAdventureExploreIDList[0]);

        // the spot's explore button: the before-explore animation ends in StartNewExplore
        var spots = new GameObject("AdventureSpots");
        var spot = Child(spots, "Spot_5001").AddComponent<BtnAdventureUnitCtrl>();
        TestWorld.RunUntil(() => false, 1);
        spot.ExploreOnBtn();
        Assert.True(TestWorld.RunUntil(() => GameValues.IsExploreMode && GameValues.IsCouldClickExploreNodeBtn, 60) >= 0, "the map does not open\n" + string.Join("\n", Engine.Errors));

        Assert.Equal(MapID.ToString(), GameValues.NowExploreFSM.name);
        Assert.Equal(MapID, GameValues.NowExploreID);
        Assert.Equal(Text("Explore_9001_name"), GameValues.ExploreManager.TextName.text);
        Assert.Equal(1, pd.HasExploreIDList.Single(x => x.ID == MapID).EnterTime);
        Assert.True(pd.ExploreAP >= EXPLORE_PARAMETER.AP_INIT_BASIC);
    }

    [Fact]
    public void ExploresTheScrapyardFromTheOuting()
    {
        StartFromTheOuting();
        var pd = GameValues.PlayerData;
        int timeBefore = pd.ActionTimeNow;

        Walk(pd.Money);

        // the outing's end action spent the time of the outing
        Assert.NotEqual(timeBefore, pd.ActionTimeNow);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheTrappedGateKeepsTheExitLockedAndLeavingCountsAsNotFinished()
    {
        StartFromTheOuting();
        var pd = GameValues.PlayerData;
        var explore = GameValues.ExploreManager;
        int ap = pd.ExploreAP, timeBefore = pd.ActionTimeNow;

        // the Gate before the Cache: its refused first choice leaves the trap
        Assert.Equal(1, Node(2).ChosenNodeDataIndex);
        ClickNode(2);
        ReadMessage(Text("Explore_9001_GateShut"));
        Assert.Equal(ap - EXPLORE_PARAMETER.AP_NORMAL_DOWN - 1, pd.ExploreAP);
        Assert.Equal(1, Visits(2, 1).PassedTime);

        // the Exit is within reach but stays locked: its click only lists the unmet condition
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.LOCK, Node(3).status);
        ClickNode(3);
        ReadMessage(Text("UnlockStr_Opening") + "\n1. " + Text("Explore_9001_ExitLocked"));
        Assert.Equal(ap - EXPLORE_PARAMETER.AP_NORMAL_DOWN - 1, pd.ExploreAP);
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.LOCK, Node(3).status);
        Assert.Null(pd.HasExploreIDList.Single(x => x.ID == MapID).NodesList.Find(x => x.NodeID == 3));

        // the explore screen's exit button
        explore.ExitExplore();
        TestWorld.RunUntil(() => false, 15);
        Assert.False(GameValues.IsExploreMode);
        Assert.Null(GameValues.ThisExploreEndAction);
        var record = pd.HasExploreIDList.Single(x => x.ID == MapID);
        Assert.Equal(0, record.FinishTime);
        Assert.Equal(1, record.NotFinishTime);
        Assert.NotEqual(timeBefore, pd.ActionTimeNow);
        Assert.Empty(Engine.Errors);
    }
}
