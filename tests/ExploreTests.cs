// Outings and exploring a map: from a new game's first action slot, the main menu's outing button opens the outing window,
// one spot per place; the pointer over a spot shows its outer buttons, its click plays the place's outing event, its explore button opens
// map 9001 (src/Content/ExploreFSM/9001.json). The player clicks the map's nodes through BtnExploreNodeUnit and closes the result
// messages, and leaves by reaching the exit or by the explore screen's exit button (ExitExplore).
using System;
using System.Linq;
using GlobalValues;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ExploreTests
{
    const int MapID = 9001;
    const int Cache = 1, Gate = 2, Exit = 3, Guard = 5;

    internal static BtnExploreNodeUnit Node(int id)
        => GameValues.ExploreManager.MapPointGroupTra.GetComponentsInChildren<BtnExploreNodeUnit>(true).Single(x => x.thisNodeID == id);

    internal static string Text(string key) => GlobalFuncs.GetLangText("ExploreInfo", key);

    static GameObject Outing(GameObjs.AdventurePanelObjsDict_ENUM key) => GameObjs.AdventurePanelObjsDict[key];

    internal static BtnAdventureUnitCtrl Spot(int i) => Outing(GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel).GetComponent<AdventurePanel>().custom_create_units[i].GetComponent<BtnAdventureUnitCtrl>();

    /// <summary>The pointer moves onto the spot.</summary>
    static void Hover(BtnAdventureUnitCtrl spot)
    {
        TestWorld.PointerEnter(spot.gameObject);
        TestWorld.RunUntil(() => false, 2);
    }

    /// <summary>A new game up to its first action slot, with no fight or map of an earlier test left running (the game's statics outlive a
    /// world: they would turn the panels to their fight form).</summary>
    internal static PlayerData NewGame()
    {
        var pd = TestWorld.NewGame();
        Assert.False(GameValues.IsFight || GameValues.IsExploreMode, "a fight or an exploration of an earlier test is still running");
        return pd;
    }

    /// <summary>The main menu's outing button opens the outing window.</summary>
    internal static void OpenOuting()
    {
        TestWorld.Click(Outing(GameObjs.AdventurePanelObjsDict_ENUM.MenuBtn));
        TestWorld.RunUntil(() => false, 3);
    }

    /// <summary>A new game's map 9001, entered from the outing window.</summary>
    internal static PlayerData OpenMap()
    {
        var pd = NewGame();
        EnterMap();
        return pd;
    }

    /// <summary>The outing window, the pointer over the first spot, its explore button: map 9001 opens through the before-explore animation.</summary>
    internal static void EnterMap()
    {
        OpenOuting();
        Hover(Spot(0));
        TestWorld.Click(Spot(0).BtnExploreObj);
        Assert.True(TestWorld.RunUntil(() => GameValues.IsExploreMode && GameValues.IsCouldClickExploreNodeBtn, 60) >= 0, "the map does not open\n" + TestWorld.Errors);
        Assert.Equal(MapID, GameValues.NowExploreID);
    }

    /// <summary>The player clicks a node's button, which must be shown and enabled, with node clicks open.</summary>
    internal static void ClickNode(int id)
    {
        Assert.True(GameValues.IsCouldClickExploreNodeBtn, "node clicks are blocked");
        TestWorld.Click(Node(id).gameObject);
    }

    /// <summary>Waits until the message box has typed the text, lets its continue button take clicks, clicks it and lets it close.</summary>
    internal static void Read(GameObject box, string expected)
    {
        var text = box.GetComponent<ResultMessageData>().TextResult;
        int frames = TestWorld.RunUntil(() => box.activeInHierarchy && text.text == expected, 600);
        Assert.True(frames >= 0, "the message [" + expected + "] is not shown (shown: [" + text.text + "])\n" + TestWorld.Errors);
        TestWorld.RunUntil(() => false, 5);
        TestWorld.Click(box.GetComponentInChildren<Button>(true).gameObject);
        TestWorld.RunUntil(() => false, 15);
    }

    /// <summary>The explore screen's result message.</summary>
    static void ReadMessage(string expected) => Read(GameValues.ExploreManager.ResultMessageObj, expected);

    /// <summary>The Cache: the marker walks there, one AP is spent, the money and the fighter body are found.</summary>
    internal static void TakeTheCache()
    {
        ClickNode(Cache);
        ReadMessage(string.Format(Text("Explore_9001_Cache"), "50"));
        ReadMessage(Text("GetResultTitle") + "\n" + GlobalFuncs.GetLangText("EquipmentInfo", "11901_name") + "\n");
    }

    static PlayerHasExploreNodesChosenDataUnit Visits(int nodeID, int index)
        => GameValues.PlayerData.HasExploreIDList.Single(x => x.ID == MapID).NodesList.Single(x => x.NodeID == nodeID).ChosenDataList.Single(x => x.Index == index);

    /// <summary>The outing window offers both places; the pointer over a spot names the place, and only the town has a map this
    /// turn. The town's spot plays its story event (AVGData 13001: "1^4^5001"), which gives its results (money 995^200, item 2^2001) and
    /// takes the outing's slot; a unique event played is not offered again: the town's repeatable one (13004: type 7) is, then and the
    /// next week.</summary>
    [Fact]
    public void TheOutingWindowOffersTwoPlacesAndASpotPlaysItsEventInItsSlot()
    {
        var pd = NewGame();
        OpenOuting();
        int money = pd.Money;
        Assert.DoesNotContain(2001, pd.HasBackpackItemList);
        var location = Outing(GameObjs.AdventurePanelObjsDict_ENUM.Location).GetComponentInChildren<TMPro.TextMeshProUGUI>();
        Assert.True(Spot(0).gameObject.activeInHierarchy && Spot(1).gameObject.activeInHierarchy);
        Assert.Equal(15001, pd.ThisTurnAdventureAVGIDList[1]);
        Hover(Spot(1));
        Assert.Equal(GlobalFuncs.GetLangText("AdventureInfo", "5002_name"), location.text);
        Assert.False(Spot(1).BtnExploreObj.activeInHierarchy);
        Hover(Spot(0));
        Assert.Equal(GlobalFuncs.GetLangText("AdventureInfo", "5001_name"), location.text);
        Assert.True(Spot(0).BtnExploreObj.activeInHierarchy);
        TestWorld.Shows("AdventureInfo", "TextBtnAVG", Spot(0).TextBtnAVG);
        TestWorld.Shows("AdventureInfo", "TextBtnExplore", Spot(0).TextBtnExplore);

        DayLoopTests.GoOut(pd);
        Assert.Empty(Engine.Errors);
        Assert.Equal(money + 200, pd.Money);
        Assert.Contains(2001, pd.HasBackpackItemList);
        // one slot spent: slot 3 waits
        Assert.Equal((0, 3, 2, 1), (pd.LeftActionTime, pd.TimeNow, pd.ActionTimeNow, pd.Turns));
        Assert.Null(PixelCrushers.DialogueSystem.DialogueManager.currentConversationState);
        Assert.Equal(13004, pd.ThisTurnAdventureAVGIDList[0]);

        // a week of rest later the town (open on week day 1) still offers its repeatable event, which plays and pays
        for (int day = 0; day < 7; day++)
        {
            TestWorld.Rest();
            Assert.True(TestWorld.ReadUntil(TestWorld.FirstActionSlotWaits), "the next morning's first slot does not wait\n" + TestWorld.Errors);
        }
        Assert.Equal((8, 1), (pd.Turns, pd.Week));
        money = pd.Money;
        DayLoopTests.GoOut(pd, 0, 13004);
        Assert.Equal(money + 30, pd.Money);
        Assert.Equal(13004, pd.ThisTurnAdventureAVGIDList[0]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ExploresTheScrapyardFromTheOutingSpot()
    {
        var pd = OpenMap();
        var explore = GameValues.ExploreManager;
        int ap = pd.ExploreAP, money = pd.Money, timeBefore = pd.ActionTimeNow;
        Assert.Equal(Text("Explore_9001_name"), explore.TextName.text);
        TestWorld.ShowsLabel(GameObjs.UITextObjsDict_ENUM.Explore_Exit);
        Assert.Equal(1, pd.HasExploreIDList.Single(x => x.ID == MapID).EnterTime);
        // one node object per FSM node, one line per connection
        Assert.Equal(6, explore.MapPointGroupTra.childCount);
        Assert.NotNull(explore.MapLineGroupTra.Find("1to5"));
        Assert.NotNull(explore.MapLineGroupTra.Find("2to3"));

        // the start is passed; the Guard is out of reach (its only way in, the Cache, is not passed); the Exit is locked;
        // the Gate's first choice (needs the Cache passed) is refused, so its trap is the choice
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.PASSED, Node(0).status);
        Assert.False(Node(Guard).GetComponent<Button>().interactable);
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.LOCK, Node(Exit).status);
        Assert.Equal(1, Node(Gate).ChosenNodeDataIndex);
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.HIDE_LEVEL_1, Node(Gate).status);

        // the Cache: one AP, the money and the fighter body; now the Guard is within reach and the Gate's first choice is shown
        TakeTheCache();
        Assert.Equal(ap - EXPLORE_PARAMETER.AP_NORMAL_DOWN, pd.ExploreAP);
        Assert.Equal(money + 50, pd.Money);
        Assert.Contains(pd.HasEquipmentList, e => e.ID == 11901);
        Assert.Equal((1, 1), (Visits(Cache, 0).EnterTime, Visits(Cache, 0).PassedTime));
        Assert.True(Node(Guard).GetComponent<Button>().interactable);
        Assert.Equal(0, Node(Gate).ChosenNodeDataIndex);
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.SHOW, Node(Gate).status);

        // the Gate opens: one AP spent, two given back, a spare part found
        ClickNode(Gate);
        ReadMessage(Text("Explore_9001_GateOpen"));
        ReadMessage(Text("GetResultTitle") + "\n" + GlobalFuncs.GetLangText("BackpackItemInfo", "2001_name") + "\n");
        Assert.Equal(ap - 2 * EXPLORE_PARAMETER.AP_NORMAL_DOWN + 2, pd.ExploreAP);
        Assert.Contains(2001, pd.HasBackpackItemList);

        // the Exit is unlocked; reaching it finishes the map, and closing the last message leaves through ExitExplore
        Assert.NotEqual(EXPLORE_PARAMETER.NODE_STATUS.LOCK, Node(Exit).status);
        ClickNode(Exit);
        ReadMessage(Text("Explore_9001_Exit"));
        Assert.True(GameValues.IsFinishedThisExplore);
        ReadMessage(Text("ExploreFinish"));
        Assert.False(GameValues.IsExploreMode);
        Assert.Null(GameValues.ThisExploreEndAction);
        var record = pd.HasExploreIDList.Single(x => x.ID == MapID);
        Assert.Equal((1, 1, 0), (record.EnterTime, record.FinishTime, record.NotFinishTime));
        Assert.Equal(new[] { Cache, Gate, Exit }, record.NodesList.Select(x => x.NodeID).OrderBy(x => x));
        // the outing's end action spent the time of the outing
        Assert.NotEqual(timeBefore, pd.ActionTimeNow);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheTrappedGateKeepsTheExitLockedAndTheExitButtonLeavesUnfinished()
    {
        var pd = OpenMap();
        int ap = pd.ExploreAP, timeBefore = pd.ActionTimeNow;

        // the Gate before the Cache: its refused first choice leaves the trap
        ClickNode(Gate);
        ReadMessage(Text("Explore_9001_GateShut"));
        Assert.Equal(ap - EXPLORE_PARAMETER.AP_NORMAL_DOWN - 1, pd.ExploreAP);
        Assert.Equal(1, Visits(Gate, 1).PassedTime);

        // the Exit is within reach but stays locked: its click only lists the unmet condition
        ClickNode(Exit);
        ReadMessage(Text("UnlockStr_Opening") + "\n1. " + Text("Explore_9001_ExitLocked"));
        Assert.Equal(ap - EXPLORE_PARAMETER.AP_NORMAL_DOWN - 1, pd.ExploreAP);
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.LOCK, Node(Exit).status);
        Assert.Null(pd.HasExploreIDList.Single(x => x.ID == MapID).NodesList.Find(x => x.NodeID == Exit));

        // the explore screen's exit button
        TestWorld.Click("BtnExitExplore");
        TestWorld.RunUntil(() => false, 15);
        Assert.False(GameValues.IsExploreMode);
        Assert.Null(GameValues.ThisExploreEndAction);
        var record = pd.HasExploreIDList.Single(x => x.ID == MapID);
        Assert.Equal((0, 1), (record.FinishTime, record.NotFinishTime));
        Assert.NotEqual(timeBefore, pd.ActionTimeNow);
        Assert.Empty(Engine.Errors);
    }
}
