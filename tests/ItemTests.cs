// The item jobs from a new game's first morning, through the windows' own buttons: invent, equip, the shop and chips,
// the backpack and the quests. What a job takes comes by play: a part from the outing's story event, a chip or an item from the
// shop. A window opens from its main menu button; the player presses a row's button, then the execute button, and reads the result.
using System.Linq;
using GlobalValues;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using EqKey = GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM;
using InvKey = GlobalValues.GameObjs.InventionPanelObjsDict_ENUM;
using ShopKey = GlobalValues.GameObjs.ShopPanelObjsDict_ENUM;
using BagKey = GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM;

public class ItemTests
{
    static PlayerData Pd => GameValues.PlayerData;


    /// <summary>The player opens a window by its main menu button; a few frames let its rows start.</summary>
    static void Open(GameObject menuButton, GameObject window)
    {
        Click(menuButton);
        Wait(3);
        Assert.True(window.activeInHierarchy, window.name + " does not open");
    }

    static void Wait(int frames) => TestWorld.RunUntil(() => false, frames);

    static void Click(GameObject go) => TestWorld.Click(go);

    /// <summary>The player closes a window by its close button.</summary>
    static void Close<T>(GameObject window) where T : BtnCtrlParent
    {
        Click(window.GetComponentsInChildren<T>().Single(b => b.transform.parent == window.transform).gameObject);
        Assert.True(TestWorld.RunUntil(() => !window.activeSelf, 30) >= 0, window.name + " does not close");
    }

    static GameObject Box => GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.ResultMessage];

    /// <summary>The result message is shown (after any story the action led to, clicked through) and typed out; the player clicks on (the
    /// click takes once the text is whole). Returns the text; typed, when given, gets each text shown on the way.</summary>
    static string ReadResult(System.Collections.Generic.List<string> typed = null)
    {
        var text = Box.GetComponent<ResultMessageData>().TextResult;
        var btn = Box.GetComponentInChildren<Button>(true);
        Assert.True(TestWorld.RunUntil(() => Box.activeInHierarchy, 300) >= 0, "no result message is shown\n" + TestWorld.Errors);
        string shown = null;
        Assert.True(TestWorld.RunUntil(() =>
        {
            if (!Box.activeInHierarchy) return true;
            if (text.text != "" && text.text != shown) typed?.Add(text.text);
            shown = text.text;
            if (btn.interactable) TestWorld.Click(btn.gameObject);
            return false;
        }, 300, false) >= 0, "the result message does not close");
        return shown;
    }

    /// <summary>An action slot waits for the player: no time state, story or result message is running.</summary>
    internal static bool SlotWaits() => GameValues.stateController.TimeStateNow.stateName.StartsWith("TimeState_State") && !GameValues.IsRunningTimeState
        && PixelCrushers.DialogueSystem.DialogueManager.currentConversationState == null && !Box.activeInHierarchy;

    static string Shown(GameObject row, string part) => row.transform.Find(part).GetComponent<TMPro.TextMeshProUGUI>().text;

    /// <summary>The shown rows of a list panel.</summary>
    static GameObject[] Rows(CreateListParent list)
        => Enumerable.Range(0, list.list_group_obj.transform.childCount).Select(i => list.list_group_obj.transform.GetChild(i).gameObject).Where(g => g.activeSelf).ToArray();

    static GameObject Row(CreateListParent list, string part, string text) => Rows(list).Single(r => Shown(r, part) == text);

    /// <summary>A text of the game's text tables (a missing one reads blank).</summary>
    static string Text(string table, string key)
    {
        string text = GlobalFuncs.GetLangText(table, key);
        Assert.True(text != "", table + " has no text " + key);
        return text;
    }

    static void OpenEquipment() => Open(Eq(EqKey.MenuBtn), Eq(EqKey.EquipmentPanel));
    static void OpenInvention() => Open(Inv(InvKey.MenuBtn), Inv(InvKey.InventionPanel));
    static void OpenShop() => Open(Shop(ShopKey.MenuBtn), Shop(ShopKey.ShopPanel));

    static GameObject Eq(EqKey key) => GameObjs.EquipmentPanelObjsDict[key];
    static GameObject Inv(InvKey key) => GameObjs.InventionPanelObjsDict[key];
    static GameObject Shop(ShopKey key) => GameObjs.ShopPanelObjsDict[key];
    static GameObject Bag(BagKey key) => GameObjs.BackpackPanelObjsDict[key];

    static EquipmentData Part(int id) => GameValues.EquipmentDataArr.Single(e => e.ID == id);

    static void AssertNoErrors() => Assert.True(Engine.Errors.Count == 0, TestWorld.Errors);

    /// <summary>In the equipment window the player picks the part on its slot's tab and puts it on; the window closes and tells how
    /// much stability the change cost.</summary>
    internal static void Equip(int slot, int id)
    {
        OpenEquipment();
        TestWorld.ShowsLabel(GameObjs.UITextObjsDict_ENUM.Equipment_Title_Attr);
        Click(Eq(EqKey.Group_Btns_Type).transform.GetChild(slot).gameObject);
        var parts = Eq(EqKey.EquipmentListPanel).transform.GetChild(slot).GetComponent<EquipmentPanel>();
        // the worn part's row is marked and cannot be chosen again
        var worn = Row(parts, "textMesh_name", Text("EquipmentInfo", Pd.EquipNowList[slot] + "_name"));
        Assert.True(worn.transform.Find("Image_NewChipSpot").gameObject.activeSelf);
        Assert.False(worn.GetComponent<Button>().interactable);
        Click(Row(parts, "textMesh_name", Text("EquipmentInfo", id + "_name")));
        int bugs = Pd.Bugs;
        Click(Eq(EqKey.EquipmentBtnExecute));
        // a change of parts shakes the robot: stability drops by a roll in EQUIPED_DOWN_BUGS_RANGE
        Assert.Equal(Text("ResultMessage", "EquipmentFinished") + GameValues.EquipDownBugs, ReadResult());
        Assert.InRange(bugs - Pd.Bugs, EQUIPMENT_PARAMETER.EQUIPED_DOWN_BUGS_RANGE.Item1, EQUIPMENT_PARAMETER.EQUIPED_DOWN_BUGS_RANGE.Item2);
        Assert.Equal(bugs - Pd.Bugs, GameValues.EquipDownBugs);
        Assert.False(Eq(EqKey.EquipmentPanel).activeSelf);
    }

    [Fact]
    public void EquipsTheHeadAndTheBodyFoundOnAnOuting()
    {
        DayLoopTests.GoOut(ExploreTests.NewGame());
        Assert.Contains(Pd.HasEquipmentList, e => e.ID == 10102);
        Assert.Contains(Pd.HasEquipmentList, e => e.ID == 11102);

        foreach (var (slot, id) in new[] { (0, 10102), (1, 11102) })
        {
            var old = Part(Pd.EquipNowList[slot]);
            var part = Part(id);
            int strength = Pd.Strength, drive = Pd.Drive, performance = Pd.Performance, armor = Pd.Armor;
            Equip(slot, id);
            Assert.Equal(id, Pd.EquipNowList[slot]);
            Assert.Equal(strength - old.Strength + part.Strength, Pd.Strength);
            Assert.Equal(drive - old.Drive + part.Drive, Pd.Drive);
            Assert.Equal(performance - old.Performance + part.Performance, Pd.Performance);
            Assert.Equal(armor - old.Armor + part.Armor, Pd.Armor);
        }
        // the body's skill went with the old body
        Assert.DoesNotContain(1, Pd.HasSkillList);
        AssertNoErrors();
    }

    /// <summary>In the shop's list the player picks a row and buys it.</summary>
    static void Buy(ShopBuyListPanel list, GameObject buy, string name)
    {
        Click(Row(list, "TextMesh_ItemName", name));
        Click(buy);
    }

    [Fact]
    public void BuysTwoChipsThenPutsOneInTheSlotAndSwapsItForTheOther()
    {
        ExploreTests.NewGame();
        int money = Pd.Money;
        var window = Shop(ShopKey.ShopPanel);
        OpenShop();
        Click(window.transform.Find("Tab_CHIP").gameObject);
        Wait(2);
        TestWorld.ShowsLabel(GameObjs.UITextObjsDict_ENUM.Shop_Label_Chip);
        var chips = Shop(ShopKey.ShopChipListPanel).GetComponent<ShopBuyListPanel>();
        var buy = Shop(ShopKey.ShopChipBtnExecute);
        Assert.Equal(new[] { 4002, 4006 }, GameValues.ShopChipList.Select(s => s.ID));
        Buy(chips, buy, Text("ChipInfo", "8001_name"));
        Assert.Equal(Text("ResultMessage", "ShopFinished"), ReadResult());
        Buy(chips, buy, Text("ChipInfo", "8002_name"));
        Assert.Equal(Text("ResultMessage", "ShopFinished"), ReadResult());
        Assert.Equal(money - 200 - 700, Pd.Money);
        Assert.Equal(new[] { 8001, 8002 }, Pd.HasChipList.Select(c => c.ID));
        // the list is drawn again with the stock left; the second Kick Chip costs more than is left
        var kick = Row(chips, "TextMesh_ItemName", Text("ChipInfo", "8002_name"));
        Assert.Equal("1", Shown(kick, "TextmeshNotChangeFont_inventory"));
        Click(kick);
        Assert.False(buy.GetComponent<Button>().interactable);
        Close<BtnCloseShop>(window);

        // the chip tab of the equipment window: the Punch Chip goes in the slot
        OpenEquipment();
        Click(Eq(EqKey.Group_Btns_Type).transform.GetChild(3).gameObject);
        Wait(3);
        var list = Eq(EqKey.ChipPanel).GetComponent<ChipPanel>();
        var slot = Eq(EqKey.Group_UsedChip).transform.GetChild(0).GetComponent<BtnUsedChipUnit>();
        Click(Row(list, "textMesh_name", Text("ChipInfo", "8001_name")));
        Assert.Equal(Text("ChipInfo", "8001_name"), slot.NameText.text);
        int bugs = Pd.Bugs;
        Click(Eq(EqKey.EquipmentBtnExecute));
        // no part changed: no stability lost
        Assert.Equal(Text("ResultMessage", "EquipmentFinished2"), ReadResult());
        Assert.Equal(bugs, Pd.Bugs);
        Assert.Equal(new[] { 0, -1 }, Pd.HasChipList.Select(c => c.InsertIndex));

        // opened again on the chip tab: the slot gives the Punch Chip back and takes the Kick Chip
        OpenEquipment();
        Assert.True(list.gameObject.activeInHierarchy);
        Click(slot.gameObject);
        Assert.Equal(-1, slot.PlayerDataChipIndex);
        Click(Row(list, "textMesh_name", Text("ChipInfo", "8002_name")));
        Click(Eq(EqKey.EquipmentBtnExecute));
        Assert.Equal(Text("ResultMessage", "EquipmentFinished2"), ReadResult());
        Assert.Equal(new[] { -1, 0 }, Pd.HasChipList.Select(c => c.InsertIndex));
        Assert.Contains(9301, Pd.HasSkillList);
        AssertNoErrors();
    }

    [Fact]
    public void UsesTwoItemsBoughtInTheShopUntilNoneIsLeft()
    {
        ExploreTests.NewGame();
        var window = Shop(ShopKey.ShopPanel);
        OpenShop();
        var items = Shop(ShopKey.ShopBackpackItemListPanel).GetComponent<ShopBuyListPanel>();
        Buy(items, Shop(ShopKey.ShoBackpackItemBtnExecute), Text("BackpackItemInfo", "2002_name"));
        ReadResult();
        Buy(items, Shop(ShopKey.ShoBackpackItemBtnExecute), Text("BackpackItemInfo", "2001_name"));
        ReadResult();
        Close<BtnCloseShop>(window);
        Assert.Equal(new[] { 2002, 2001 }, Pd.HasBackpackItemList);

        Open(Bag(BagKey.MenuBtn), Bag(BagKey.BackpackPanel));
        var bag = Bag(BagKey.BackpackListPanel).transform.GetChild(0).GetComponent<BackpackPanel>();
        var use = bag.DesBtnObj;
        var description = Bag(BagKey.DescriptionPanel).GetComponent<Doozy.Engine.UI.UIView>();
        // the Oil Can: strength up and a buff; its row's click shows the description with its text and the use button with its label
        int strength = Pd.Strength, strengthBase = Pd.StrengthBase;
        Click(Row(bag, "textMesh_name", Text("BackpackItemInfo", "2002_name")));
        Assert.False(description.IsHidden);
        TestWorld.Shows("BackpackItemInfo", "2002_description", description.transform.Find("TextMesh_Description").GetComponent<TMPro.TextMeshProUGUI>());
        TestWorld.Shows("UIText", "BackpackItem_Des_Btn_Text_Normal_Use", use.GetComponentInChildren<TMPro.TextMeshProUGUI>());
        Click(use);
        Assert.Equal(string.Format(Text("ResultMessage", "BackPackItem_Result_Up"), Text("ResultMessage", "Text_Strength"), 2, strength + 2)
            + string.Format(Text("ResultMessage", "BackPackItem_Result_GetBuff") + "\n", Text("ResultMessage", "Buff_Title_1")), ReadResult());
        Assert.Equal(strength + 2, Pd.Strength);
        Assert.Equal(strengthBase + 2, Pd.StrengthBase);
        Assert.Equal(GameValues.BuffDataArr.Single(b => b.ID == 1).Day, Pd.HasBuffList.Single(b => b.ID == 1).LeftDay);
        // used up: its row is gone and the description is hidden
        Assert.DoesNotContain(2002, Pd.HasBackpackItemList);
        Assert.True(description.IsHidden);

        // the Cleaner: stability up (it is full: it stays at its top)
        Click(Row(bag, "textMesh_name", Text("BackpackItemInfo", "2001_name")));
        Click(use);
        Assert.Equal(string.Format(Text("ResultMessage", "BackPackItem_Result_Up"), Text("ResultMessage", "Text_Bugs"), 10, Pd.Bugs), ReadResult());
        Assert.Empty(Rows(bag));
        Assert.True(description.IsHidden);
        Assert.Equal(strength + 2, Pd.Strength);
        AssertNoErrors();
    }

    /// <summary>In the invention window the player switches to the slot's tab, opens the first series and presses the invention in it.</summary>
    static void PickInvention(int slot, int id)
    {
        OpenInvention();
        // the window opens on the tab it was left on
        var tab = Inv(InvKey.InventionBtnTypeList).transform.GetChild(slot).GetComponent<Button>();
        if (tab.interactable) Click(tab.gameObject);
        Wait(3);
        Assert.True(Inv(InvKey.InventionListPanel).transform.GetChild(slot).gameObject.activeInHierarchy);
        var container = Inv(InvKey.InventionListPanel).transform.GetChild(slot).GetComponentInChildren<TreeViewMySample>().Container;
        Click(container.GetChild(0).GetComponent<TreeViewMySampleComponent>().MyParentObj);
        Wait(3);
        var invention = container.GetChild(1).GetComponent<TreeViewMySampleComponent>().MyChildObj;
        Assert.Equal(Text("EquipmentInfo", id + "_name"), Shown(invention, "TextMesh_ChildName"));
        Click(invention);
    }

    /// <summary>The player makes the picked invention: money and items are spent, the new part replaces its worn base, the time passes and
    /// the result tells what was made. Returns the texts the result showed while it was typed.</summary>
    static System.Collections.Generic.List<string> Invent(int id)
    {
        int money = Pd.Money, inventions = Pd.InventionTime, assessment = Pd.Assessment;
        var data = GameValues.InventionDataArr.Single(i => i.GotID == id);
        Click(Inv(InvKey.InventionBtnExecute));
        Assert.Equal(money - data.NeedMoney, Pd.Money);
        Assert.DoesNotContain(Pd.HasEquipmentList, e => e.ID == data.BaseEquipment);
        Assert.Equal(id, Pd.EquipNowList[(int)GlobalFuncs.CheckEquipmentType(id)]);
        var typed = new System.Collections.Generic.List<string>();
        Assert.Equal(Text("ResultMessage", "InventionFinished") + "\n<color=#c770ff>" + Text("EquipmentInfo", id + "_name") + "</color>", ReadResult(typed));
        Assert.Equal(inventions + 1, Pd.InventionTime);
        Assert.Equal(assessment + EQUIPMENT_PARAMETER.INVENTION_FINISH_ASSESSMENT[Part(id).Quality], Pd.Assessment);
        Assert.False(Inv(InvKey.InventionPanel).activeSelf);
        Assert.True(TestWorld.RunUntil(SlotWaits, 300) >= 0, "no slot waits after the invention\n" + TestWorld.Errors);
        return typed;
    }

    [Fact]
    public void InventsLimbsOnceTheirItemIsBought()
    {
        ExploreTests.NewGame();
        var execute = Inv(InvKey.InventionBtnExecute);

        // the limbs want a Cleaner: the execute button stays off
        PickInvention(2, 12102);
        TestWorld.ShowsLabel(GameObjs.UITextObjsDict_ENUM.Invention_Type_Limbs);
        Assert.False(execute.GetComponent<Button>().interactable);
        Assert.Equal(Text("UIText", "InventBtnNoConcept"), execute.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Close<BtnCloseInvention>(Inv(InvKey.InventionPanel));

        var shop = Shop(ShopKey.ShopPanel);
        OpenShop();
        Buy(Shop(ShopKey.ShopBackpackItemListPanel).GetComponent<ShopBuyListPanel>(), Shop(ShopKey.ShoBackpackItemBtnExecute), Text("BackpackItemInfo", "2001_name"));
        ReadResult();
        Close<BtnCloseShop>(shop);

        PickInvention(2, 12102);
        Invent(12102);
        Assert.DoesNotContain(2001, Pd.HasBackpackItemList);
        AssertNoErrors();
    }

    /// <summary>The quest window opens by its main menu button; its close button clears the new-quest tips. Returns the titles it listed.</summary>
    static string[] ReadQuests()
    {
        var window = GameObjs.QuestPanelObjsDict[GameObjs.QuestPanelObjsDict_ENUM.QuestPanel];
        TestWorld.Click("BtnQuest");
        Wait(3);
        TestWorld.ShowsLabel(GameObjs.UITextObjsDict_ENUM.Panel_Schedule_Title);
        var titles = Rows(window.GetComponent<QuestPanel>()).Select(r => Shown(r, "Textmesh_title")).ToArray();
        Click(window.transform.Find("BtnCloseQuestPanel").gameObject);
        Assert.All(Pd.HasQuestNewTipList, t => Assert.Equal(0, t));
        Assert.False(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].activeSelf);
        return titles;
    }

    /// <summary>The quests and the shop's conditions: the story 19301 plays after the head's invention (AVGData: after invention 3001). Seen, it
    /// moves quest line 2 on, with the new-quest tip lit until the quest window is closed, and opens shop row 4003 ("2^19301").</summary>
    [Fact]
    public void AStorySeenMovesItsQuestOnAndOpensItsShopRow()
    {
        ExploreTests.NewGame(); // seen: 10001, 10002
        // the second opening story completes row 4004's two parts: the shop's tip is lit
        Assert.True(Pd.SetActiveDict["Btn_Shop_Tip"]);
        ReadQuests();
        Assert.Equal(6002, Pd.HasQuestList[1]);
        var list = Shop(ShopKey.ShopBackpackItemListPanel).GetComponent<ShopBuyListPanel>();
        OpenShop();
        // 4001 no condition, 4004 "(19399 or 10002) and 10001"; not 4003 "19301" nor 4005 "10001 and 19399"
        Assert.Equal(new[] { 4001, 4004 }, GameValues.ShopBackpackItemList.Select(s => s.ID));
        Assert.Equal(2, Rows(list).Length);
        Close<BtnCloseShop>(Shop(ShopKey.ShopPanel));
        Assert.False(Pd.SetActiveDict["Btn_Shop_Tip"]);

        PickInvention(0, 10102);
        // a message over 40 characters long is typed 8 visible characters at a time, its colour tag kept whole and closed
        Assert.Equal(new[] { "The inve", "The invention is", "The invention is done.\n<color=#c770ff>S</color>",
            "The invention is done.\n<color=#c770ff>Sturdy He</color>", "The invention is done.\n<color=#c770ff>Sturdy Head</color>" }, Invent(10102));
        Assert.Contains(19301, Pd.HasAVGList);
        Assert.Equal(6004, Pd.HasQuestList[1]);
        Assert.Equal(1, Pd.HasQuestNewTipList[1]);
        Assert.True(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].activeSelf);
        Assert.Contains(ReadQuests(), t => t.StartsWith(Text("QuestInfo", "6004_title")) && t.Contains(QUEST_PARAMETER.MESS_NEW));

        Assert.True(Pd.SetActiveDict["Btn_Shop_Tip"]);
        OpenShop();
        Assert.Equal(new[] { 4001, 4003, 4004 }, GameValues.ShopBackpackItemList.Select(s => s.ID));
        Assert.Equal(3, Rows(list).Length);
        AssertNoErrors();
    }
}
