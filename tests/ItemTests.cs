// The item jobs from a new game's first morning, through the panels' own buttons: equip (J6), invent (J5), chips (J7), the shop (J8),
// the backpack (J9) and the quests (J18). A panel opens as its menu button opens it (its object is activated, so it builds its rows
// in OnEnable); the player presses a row's button, then the execute button.
using System;
using System.Linq;
using GlobalValues;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using EqKey = GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM;

public class ItemTests
{
    static PlayerData Pd => GameValues.PlayerData;

    /// <summary>A new game up to its first action slot, the opening and the tutorial read.</summary>
    static void NewGame()
    {
        TestWorld.NewGame();
        // the game's statics outlive a world: a fight or a map left running by an earlier test would turn the panels to their fight form
        Assert.False(GameValues.IsFight || GameValues.IsExploreMode, "a fight or an exploration of an earlier test is still running");
    }

    /// <summary>The menu button opens the windows: their objects are activated; a few frames let the rows start.</summary>
    static void Open(params GameObject[] windows)
    {
        foreach (var w in windows) w.SetActive(true);
        Wait(3);
    }

    static void Wait(int frames) => TestWorld.RunUntil(() => false, frames);

    /// <summary>The player presses a shown, enabled button.</summary>
    static void Press(GameObject go)
    {
        Assert.True(go.activeInHierarchy, go.name + " is not shown");
        Assert.True(go.GetComponent<Button>().interactable, go.name + " cannot be pressed");
        go.GetComponent<BtnCtrlParent>().OnBtn();
    }

    static string Shown(GameObject row, string part) => row.transform.Find(part).GetComponent<TMPro.TextMeshProUGUI>().text;

    /// <summary>The shown rows of a list panel.</summary>
    static GameObject[] Rows(CreateListParent list)
        => Enumerable.Range(0, list.list_group_obj.transform.childCount).Select(i => list.list_group_obj.transform.GetChild(i).gameObject).Where(g => g.activeSelf).ToArray();

    static GameObject Row(CreateListParent list, string part, string text) => Rows(list).Single(r => Shown(r, part) == text);

    static string Text(string table, string key) => GlobalFuncs.GetLangText(table, key);

    static GameObject Eq(EqKey key) => GameObjs.EquipmentPanelObjsDict[key];

    static EquipmentData Part(int id) => GameValues.EquipmentDataArr.Single(e => e.ID == id);

    static void AssertNoErrors() => Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));

    [Fact]
    public void EquipsAHeadFromTheEquipmentPanel()
    {
        NewGame();
        // a head the player owns (as an AVG's result gives it)
        new UpdatePlayerEquipment().Add(ref GameValues.PlayerData, 10801);
        var oldHead = Part(Pd.EquipNowList[0]);
        var newHead = Part(10801);
        int strength = Pd.Strength, drive = Pd.Drive, armor = Pd.Armor, bugs = Pd.Bugs;

        Assert.True(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnEquipOpen].GetComponent<Button>().interactable);
        Open(Eq(EqKey.EquipmentPanel), Eq(EqKey.EquipmentListPanel));
        Press(Eq(EqKey.Group_Btns_Type).transform.GetChild(0).gameObject);
        var heads = Eq(EqKey.EquipmentListPanel).transform.GetChild(0).GetComponent<EquipmentPanel>();
        Assert.Equal(new[] { 10801, oldHead.ID }, heads.IDList);
        // the worn head's row is marked and cannot be chosen again
        var wornRow = Row(heads, "textMesh_name", Text("EquipmentInfo", oldHead.ID + "_name"));
        Assert.True(wornRow.transform.Find("Image_NewChipSpot").gameObject.activeSelf);
        Assert.False(wornRow.GetComponent<Button>().interactable);

        Press(Row(heads, "textMesh_name", Text("EquipmentInfo", "10801_name")));
        Assert.Equal(10801, GameValues.EquipmentPanelLastChooseIDList[0]);
        Press(Eq(EqKey.EquipmentBtnExecute));
        Wait(5);

        Assert.Equal(10801, Pd.EquipNowList[0]);
        Assert.Equal(strength - oldHead.Strength + newHead.Strength, Pd.Strength);
        Assert.Equal(drive - oldHead.Drive + newHead.Drive, Pd.Drive);
        Assert.Equal(armor - oldHead.Armor + newHead.Armor, Pd.Armor);
        // a change of parts shakes the robot: stability drops by a roll in EQUIPED_DOWN_BUGS_RANGE
        Assert.InRange(bugs - Pd.Bugs, EQUIPMENT_PARAMETER.EQUIPED_DOWN_BUGS_RANGE.Item1, EQUIPMENT_PARAMETER.EQUIPED_DOWN_BUGS_RANGE.Item2);
        Assert.Equal(bugs - Pd.Bugs, GameValues.EquipDownBugs);
        // the window closed back to the main panel
        Assert.False(Eq(EqKey.EquipmentPanel).activeSelf);
        AssertNoErrors();
    }

    [Fact]
    public void InstallsAChipInASlotAndTakesItOut()
    {
        NewGame();
        new UpdatePlayerChip().Add(ref GameValues.PlayerData, 8002); // as a fight's reward gives it
        int bugs = Pd.Bugs;

        Open(Eq(EqKey.EquipmentPanel), Eq(EqKey.EquipmentListPanel));
        Press(Eq(EqKey.Group_Btns_Type).transform.GetChild(3).gameObject); // the chip tab
        Wait(3);
        var chips = Eq(EqKey.ChipPanel).GetComponent<ChipPanel>();
        Assert.True(chips.gameObject.activeInHierarchy);
        var row = Row(chips, "textMesh_name", Text("ChipInfo", "8002_name"));
        var slot = Eq(EqKey.Group_UsedChip).transform.GetChild(0).GetComponent<BtnUsedChipUnit>();

        Press(row);
        Assert.Equal(0, slot.PlayerDataChipIndex);
        Assert.Equal(Text("ChipInfo", "8002_name"), slot.NameText.text);
        Press(Eq(EqKey.EquipmentBtnExecute));
        Wait(5);
        Assert.Equal(0, Pd.HasChipList.Single(c => c.ID == 8002).InsertIndex);
        Assert.Contains(9301, Pd.HasSkillList);
        Assert.Equal(bugs, Pd.Bugs); // no part changed: no stability lost

        // the window closed on the change; opened again, the slot gives the chip back
        Assert.False(Eq(EqKey.EquipmentPanel).activeSelf);
        Open(Eq(EqKey.EquipmentPanel)); // on the chip tab, as it was left
        Assert.True(chips.gameObject.activeInHierarchy);
        Assert.Equal(0, slot.PlayerDataChipIndex);
        Press(slot.gameObject);
        Assert.Equal(-1, slot.PlayerDataChipIndex);
        Press(Eq(EqKey.EquipmentBtnExecute));
        Wait(5);
        Assert.Equal(-1, Pd.HasChipList.Single(c => c.ID == 8002).InsertIndex);
        Assert.DoesNotContain(9301, Pd.HasSkillList);
        AssertNoErrors();
    }

    static GameObject Shop(GameObjs.ShopPanelObjsDict_ENUM key) => GameObjs.ShopPanelObjsDict[key];

    [Fact]
    public void BuysAnItemInTheShop()
    {
        NewGame();
        int money = Pd.Money;
        Open(Shop(GameObjs.ShopPanelObjsDict_ENUM.ShopPanel), Shop(GameObjs.ShopPanelObjsDict_ENUM.ShopBackpackItemListPanel));
        var list = Shop(GameObjs.ShopPanelObjsDict_ENUM.ShopBackpackItemListPanel).GetComponent<ShopBuyListPanel>();
        var row = Rows(list)[0];
        Assert.Equal(Text("BackpackItemInfo", "2001_name"), Shown(row, "TextMesh_ItemName"));
        Assert.Equal("5", Shown(row, "TextmeshNotChangeFont_inventory"));

        Press(row);
        Assert.Equal(4001, GameValues.thisShopData.ID);
        Press(Shop(GameObjs.ShopPanelObjsDict_ENUM.ShoBackpackItemBtnExecute));
        Wait(5);

        Assert.Equal(money - 50, Pd.Money);
        Assert.Equal(4, Pd.HasShopList.Single(s => s.ID == 4001).Inventory);
        Assert.Contains(2001, Pd.HasBackpackItemList);
        // the list is drawn again with the stock left
        Assert.Equal("4", Shown(Rows(list)[0], "TextmeshNotChangeFont_inventory"));
        AssertNoErrors();
    }

    static GameObject Bag(GameObjs.BackpackPanelObjsDict_ENUM key) => GameObjs.BackpackPanelObjsDict[key];

    [Fact]
    public void UsesAnItemFromTheBackpack()
    {
        NewGame();
        new UpdatePlayerBackpackItem().Add(ref GameValues.PlayerData, 2002); // as the shop sells it
        int strength = Pd.Strength, strengthBase = Pd.StrengthBase;

        Open(Bag(GameObjs.BackpackPanelObjsDict_ENUM.BackpackPanel), Bag(GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel));
        var items = Bag(GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel).transform.GetChild(0).GetComponent<BackpackPanel>();
        Press(Row(items, "textMesh_name", Text("BackpackItemInfo", "2002_name")));
        Assert.Equal(2002, GameValues.ThisBapackBackItem.ID);
        Press(items.DesBtnObj);
        Wait(5);

        Assert.DoesNotContain(2002, Pd.HasBackpackItemList);
        Assert.Equal(strength + 2, Pd.Strength);
        Assert.Equal(strengthBase + 2, Pd.StrengthBase);
        var buff = Pd.HasBuffList.Single(b => b.ID == 1);
        Assert.Equal(GameValues.BuffDataArr.Single(b => b.ID == 1).Day, buff.LeftDay);
        Assert.Empty(Rows(items));
        AssertNoErrors();
    }

    static GameObject Inv(GameObjs.InventionPanelObjsDict_ENUM key) => GameObjs.InventionPanelObjsDict[key];

    /// <summary>The player (re)opens the invention window on the limbs' tree, opens the first series and presses the invention in it.</summary>
    static void PickLimbsInvention()
    {
        Inv(GameObjs.InventionPanelObjsDict_ENUM.InventionPanel).SetActive(false);
        Inv(GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel).SetActive(false);
        Open(Inv(GameObjs.InventionPanelObjsDict_ENUM.InventionPanel), Inv(GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel));
        var list = Inv(GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel).transform;
        for (int i = 0; i < 3; i++) list.GetChild(i).gameObject.SetActive(i == 2);
        Wait(3);
        var container = list.GetChild(2).GetComponentInChildren<TreeViewMySample>().Container;
        var series = container.GetChild(0).GetComponent<TreeViewMySampleComponent>();
        series.ToggleNode(); // the player opens the series row
        Wait(3);
        var invention = container.GetChild(1).GetComponent<TreeViewMySampleComponent>();
        Assert.Equal(Text("EquipmentInfo", "12102_name"), Shown(invention.MyChildObj, "TextMesh_ChildName"));
        Press(invention.MyChildObj);
    }

    [Fact]
    public void InventsLimbsFromTheWornLimbsAndAnItem()
    {
        NewGame();
        new UpdatePlayerBackpackItem().Add(ref GameValues.PlayerData, 2001); // bought earlier
        int money = Pd.Money, assessment = Pd.Assessment, inventions = Pd.InventionTime;

        PickLimbsInvention();
        Assert.Equal(3002, GameValues.InventionResultID);
        Press(Inv(GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute));

        // the new part is made at once: money and the item spent, the worn base replaced by it
        Assert.Contains(Pd.HasEquipmentList, e => e.ID == 12102);
        Assert.DoesNotContain(Pd.HasEquipmentList, e => e.ID == 12101);
        Assert.Equal(12102, Pd.EquipNowList[2]);
        Assert.Equal(money - 120, Pd.Money);
        Assert.DoesNotContain(2001, Pd.HasBackpackItemList);
        // then the time passes and the action is scored
        int frames = TestWorld.RunUntil(() => Pd.InventionTime == inventions + 1, 600);
        Assert.True(frames >= 0, "the invention does not finish\n" + string.Join("\n", Engine.Errors));
        Assert.Equal(assessment + EQUIPMENT_PARAMETER.INVENTION_FINISH_ASSESSMENT[Part(12102).Quality], Pd.Assessment);
        AssertNoErrors();
    }

    [Fact]
    public void AnInventionWaitsForItsItemAndTheMoney()
    {
        NewGame();
        var execute = Inv(GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute);

        // the base part is worn but the item is missing: the execute button stays off
        PickLimbsInvention();
        Assert.False(execute.GetComponent<Button>().interactable);
        Assert.Equal(Text("UIText", "InventBtnNoConcept"), execute.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);

        // the item is there but the money is not
        new UpdatePlayerBackpackItem().Add(ref GameValues.PlayerData, 2001);
        Pd.Money = 100;
        PickLimbsInvention();
        Assert.False(execute.GetComponent<Button>().interactable);
        Assert.Equal(Text("UIText", "InventBtnNoMoney"), execute.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);

        // both: it can be made
        Pd.Money = 120;
        PickLimbsInvention();
        Assert.True(execute.GetComponent<Button>().interactable);
        AssertNoErrors();
    }

    [Fact]
    public void AQuestAdvancesWhenItsStoryIsSeenAndTheTipClearsOnClose()
    {
        NewGame();
        Assert.Equal(6002, Pd.HasQuestList[1]);
        Pd.HasQuestNewTipList[1] = 0;

        // the story 19301 ends (AVGManager adds it as a conversation ends)
        new UpdatePlayerAVG().Add(ref GameValues.PlayerData, 19301);
        Assert.Equal(6004, Pd.HasQuestList[1]);
        Assert.Equal(1, Pd.HasQuestNewTipList[1]);
        Assert.True(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].activeSelf);

        var window = GameObjs.QuestPanelObjsDict[GameObjs.QuestPanelObjsDict_ENUM.QuestPanel];
        Open(window);
        var rows = Rows(window.GetComponent<QuestPanel>());
        Assert.Contains(rows, r => Shown(r, "Textmesh_title").StartsWith(Text("QuestInfo", "6004_title")) && Shown(r, "Textmesh_title").Contains(QUEST_PARAMETER.MESS_NEW));

        Press(window.transform.Find("BtnCloseQuestPanel").gameObject);
        Assert.All(Pd.HasQuestNewTipList, t => Assert.Equal(0, t));
        Assert.False(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].activeSelf);
        AssertNoErrors();
    }

    [Fact]
    public void TheShopListsRowsWhoseStoriesWereSeen()
    {
        NewGame(); // seen: 10001, 10002
        Open(Shop(GameObjs.ShopPanelObjsDict_ENUM.ShopPanel), Shop(GameObjs.ShopPanelObjsDict_ENUM.ShopBackpackItemListPanel));
        var list = Shop(GameObjs.ShopPanelObjsDict_ENUM.ShopBackpackItemListPanel).GetComponent<ShopBuyListPanel>();
        // 4001 no condition, 4004 "(19399 or 10002) and 10001"; not 4003 "19301" nor 4005 "10001 and 19399"
        Assert.Equal(new[] { 4001, 4004 }, GameValues.ShopBackpackItemList.Select(s => s.ID));
        Assert.Equal(2, Rows(list).Length);

        // seeing 19301 opens 4003 and lights the shop's tip
        new UpdatePlayerAVG().Add(ref GameValues.PlayerData, 19301);
        Assert.True(Pd.SetActiveDict["Btn_Shop_Tip"]);
        list.updateNewData();
        Assert.Equal(new[] { 4001, 4003, 4004 }, GameValues.ShopBackpackItemList.Select(s => s.ID));

        // too little money: the buy button stays off
        Pd.Money = 10;
        Press(Rows(list)[1]);
        Assert.False(Shop(GameObjs.ShopPanelObjsDict_ENUM.ShoBackpackItemBtnExecute).GetComponent<Button>().interactable);
        AssertNoErrors();
    }
}
