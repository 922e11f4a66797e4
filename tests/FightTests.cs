// The fight, reached by play: on the outing's map 9001 the Cache gives the fighter body (11901: the strike, skill 9101, and the
// burn, skill 9103) and opens the way to the Guard (fight 9101); the Shed's story (9103) ends in fight 9102, whose loss is the game
// over. The player puts the body on in the equipment window between two walks and clicks the node; the before-fight animation opens
// the fight; the start panel's button starts the fight's NodeCanvas graph (src/Content/FightFSM/Fight.json on FightHandle.FSMOwner);
// the player picks a skill toggle and presses the act button (FightHandle.PlayerAct); the graph runs the player's queue, then the
// enemies'; the empty enemy queue starts the next turn, whose turn effects decide the fight (WinHandle / LoseHandle -> the win or lose
// animation) or hand the turn back to the player. On the map, its equipment button (BtnExploreEquip) opens the equipment window on
// its chip tab (parts are changed only off the map), where the chip won there goes in a slot.
using System;
using System.Linq;
using GlobalValues;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    const int GuardFight = 9101, AmbushFight = 9102, WinAVG = 9102;   // src/Content/Data/fightdata.json, avgdata.json
    const int Shed = 4, Guard = 5;                                     // the nodes of map 9001
    const int FighterBody = 11901;

    static FightHandle Fight => GameValues.FightManager;
    static FightSceneRef Scene => Fight.FightScene;
    static FightEnemyContainerUnit Enemy(int i) => Scene.GroupEnemyTra.GetChild(i).GetComponent<FightEnemyContainerUnit>();
    static ToggleFightSkillUnit BodySkill(int i) => Scene.GroupEquipTra.GetChild(1).GetComponent<FightEquipmentUnit>().ToggleFightSkillList[i];
    static void Wait(int frames) => TestWorld.RunUntil(() => false, frames, false);

    /// <summary>A new game's map 9001: the Cache gives the fighter body and the exit button leaves; in the next slot the equipment
    /// window puts it on (ItemTests.Equip); then the map is entered again and the Cache taken again (it opens the way to the Guard).</summary>
    static PlayerData WearTheFighterBody()
    {
        var pd = ExploreTests.OpenMap();
        ExploreTests.TakeTheCache();
        TestWorld.Click("BtnExitExplore");
        Assert.True(TestWorld.RunUntil(() => pd.ActionTimeNow == 2 && !GameValues.IsRunningTimeState, 600) >= 0, "the next slot does not wait\n" + TestWorld.Errors);
        ItemTests.Equip(1, FighterBody);
        Assert.True(TestWorld.RunUntil(() => !GameValues.IsRunningTimeState, 600) >= 0, "the slot does not wait\n" + TestWorld.Errors);
        ExploreTests.EnterMap();
        ExploreTests.TakeTheCache();
        return pd;
    }

    /// <summary>The player clicks the node; its story (if any) is read; the before-fight animation opens the fight, with no escape box
    /// shown; unless told not to, the start panel's button starts it; returns when the first turn waits for the player.</summary>
    static void OpenFight(int node, bool begin = true)
    {
        ExploreTests.ClickNode(node);
        int frames = TestWorld.RunUntil(() => GameValues.IsFight && Scene.gameObject.activeInHierarchy && Enemy(2).HP > 0
            && GameValues.NowFightTurn == 1 && PixelCrushers.DialogueSystem.DialogueManager.currentConversationState == null, 300);
        Assert.True(frames >= 0, "the fight does not open\n" + TestWorld.Errors);
        Wait(5);
        Assert.False(Scene.ConfirmObj.activeInHierarchy);
        if (!begin) return;
        TestWorld.Click(Scene.StartChooseObj.transform.Find("BtnBegin").gameObject);
        Assert.False(Scene.StartChooseObj.activeSelf);
        Assert.True(TestWorld.RunUntil(() => Scene.BtnStartFight.interactable, 60, false) >= 0, "the first turn is not handed to the player\n" + TestWorld.Errors);
    }

    /// <summary>One turn: the player picks the skill (or none) and presses act; the graph runs the turn until the next turn has
    /// started and its turn effects are dealt.</summary>
    static void Turn(ToggleFightSkillUnit skill)
    {
        Assert.True(!Scene.BlockClick.activeSelf, "the player cannot act");
        if (skill != null)
        {
            TestWorld.ClickToggle(skill.Toggle.gameObject);   // the player's pick (Toggle -> ToggleFightSkillUnit.OnBtn)
            Assert.Contains(skill.ActionUnitData, GameValues.NowFightPlayerGroupActionList);
        }
        int turn = GameValues.NowFightTurn;
        TestWorld.Click(Scene.BtnStartFight.gameObject);
        int frames = TestWorld.RunUntil(() => !Fight.FSMOwner.graph.isRunning, 300, false);
        Assert.True(frames >= 0, "the graph does not finish the turn\n" + TestWorld.Errors);
        Assert.Equal(turn + 1, GameValues.NowFightTurn);
        Assert.True(GameValues.IsFightFinishedTurnEffect);
    }

    static string Text(string table, string key) => GlobalFuncs.GetLangText(table, key);

    /// <summary>GetDamage's formula for a player's DAMAGE_POWER hit on an enemy, as the game's parameters give it.</summary>
    static int PlayerHit(FightContainerUnitParent actor, FightContainerUnitParent target, int para, bool critical)
    {
        float raw = (actor.Atk + GameValues.PlayerData.Power * FIGHT_PARAMETER.Hero_BaseDamageIncrease) * (para / 100f) - target.Def;
        int damage = (int)(raw * (1 + (critical ? FIGHT_PARAMETER.Hero_BaseCriticalDamage : 0)));
        return Math.Max(damage, 1);
    }

    /// <summary>The explore screen's exit button.</summary>
    static void LeaveTheMap()
    {
        TestWorld.Click("BtnExitExplore");
        TestWorld.RunUntil(() => false, 15);
        Assert.False(GameValues.IsExploreMode);
    }

    /// <summary>The escape button (or the start panel's), then the confirm box's yes: the fight is left at once; then the map is left.</summary>
    static void FleeAndLeaveTheMap(Button escape = null)
    {
        TestWorld.Click((escape ?? Scene.BtnEscape).gameObject);
        TestWorld.Click(Scene.ConfirmObj.GetComponent<MsgBoxGetButton>().BtnArr[0].gameObject);
        Assert.False(GameValues.IsFight);
        LeaveTheMap();
    }

    [Fact]
    public void TheBodysStrikeAndBurnWinTheGuardFightAndItPaysOnce()
    {
        var pd = WearTheFighterBody();
        int money = pd.Money;
        OpenFight(Guard);
        TestWorld.ShowsLabel(GameObjs.UITextObjsDict_ENUM.Fight_Act_Execute);
        Assert.Equal(GuardFight, GameValues.NowFightID);
        Assert.Equal(1, pd.HasFightIDList.Single(x => x.ID == GuardFight).Time);
        var enemy = Enemy(2);
        var player = Scene.playerUnit;
        int hp = player.HP;
        Assert.Equal(10, enemy.HP);
        Assert.Equal((int)((pd.Power + pd.Digit + pd.Tech) * FIGHT_PARAMETER.Hero_BaseAtkCount), player.Atk);

        // the strike: the enemy loses GetDamage's amount (or its critical one); the enemy's bash, below the robot's defence, takes 1
        Turn(BodySkill(0));
        int hit = 10 - enemy.HP;
        Assert.Contains(hit, new[] { PlayerHit(player, enemy, 100, false), PlayerHit(player, enemy, 100, true) });
        Assert.Equal(hp - 1, player.HP);

        // the burn hurts nothing when cast; at the next turn's start the enemy takes GetDamage's amount
        Turn(BodySkill(1));
        int tick = 10 - hit - enemy.HP;
        Assert.Contains(tick, new[] { PlayerHit(player, enemy, 100, false), PlayerHit(player, enemy, 100, true) });

        // the burn's ticks kill the enemy at a turn's start: the turn is not handed back, the win pays once
        for (int turns = 0; enemy.HP > 0 && turns < 3; turns++) Turn(null);
        Assert.True(enemy.HP <= 0);
        Assert.False(Scene.BtnStartFight.interactable);
        ExploreTests.Read(Scene.WinResultMessageObj, Text("resultmessage", "Fight_Result_Money") + 100 + "\n" + Text("resultmessage", "Fight_Result_BackpackItem") + "\n"
            + Text("backpackiteminfo", "2001_name") + ",\n" + Text("resultmessage", "Fight_Result_Chip") + "\n" + Text("chipinfo", "8001_name") + ",");
        Assert.False(Scene.BtnStartFight.interactable);
        Assert.Contains(pd.HasChipList, x => x.ID == 8001);

        // the win's story scene, then back on the map: the Guard passed, the clicks open again
        Assert.True(TestWorld.RunUntil(() => pd.HasAVGList.Contains(WinAVG) && PixelCrushers.DialogueSystem.DialogueManager.currentConversationState == null
            && !GameValues.IsFight && GameValues.IsCouldClickExploreNodeBtn, 300) >= 0, "the fight is not left\n" + TestWorld.Errors);
        Assert.Equal(EXPLORE_PARAMETER.NODE_STATUS.PASSED, ExploreTests.Node(Guard).status);
        var record = pd.HasFightIDList.Single(x => x.ID == GuardFight);
        Assert.Equal((1, 1, 0), (record.Time, record.WinTime, record.LoseTime));
        Assert.Equal(money + 100, pd.Money);

        // the map's equipment button hides the main menu's buttons and opens the equipment window on its chip tab: the chip won goes in
        var window = GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel];
        TestWorld.Click("BtnExploreEquip");
        Wait(5);
        Assert.True(window.activeInHierarchy && GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.ChipPanel].activeInHierarchy);
        Assert.Equal(0, GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Group_Btns_MainMenu].GetComponent<CanvasGroup>().alpha);
        TestWorld.Click(UnityEngine.Object.FindObjectsOfType<BtnChipUnit>().Single(row => row.gameObject.activeInHierarchy).gameObject);
        TestWorld.Click(GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute]);
        Assert.True(TestWorld.RunUntil(() => !window.activeSelf, 30) >= 0, "the equipment window does not close\n" + TestWorld.Errors);
        Assert.Equal(0, pd.HasChipList.Single(x => x.ID == 8001).InsertIndex);
        Assert.True(GameValues.IsExploreMode && GameValues.IsCouldClickExploreNodeBtn);
        LeaveTheMap();
        Assert.Equal(1, GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Group_Btns_MainMenu].GetComponent<CanvasGroup>().alpha);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheShedsStoryLeadsToAFightWhoseLossIsTheGameOver()
    {
        var pd = ExploreTests.OpenMap();
        OpenFight(Shed);
        Assert.Contains(9103, pd.HasAVGList);
        Assert.Equal(AmbushFight, GameValues.NowFightID);
        Assert.False(Scene.BtnEscape.interactable || Scene.BtnStartEscape.interactable);   // this fight cannot be fled

        // the enemy's bash takes all the robot's HP; the next turn's check opens the loss
        Turn(null);
        Assert.Equal(0, Scene.playerUnit.HP);
        Assert.False(Scene.BtnStartFight.interactable);
        ExploreTests.Read(Scene.WinResultMessageObj, Text("resultmessage", "Fight_Result_Lose"));

        // the fight is marked IsGameOver: the game-over story (99999) plays, and it goes back to the title, out of the fight and the map
        TestWorld.BackAtTheTitle("The fight's game over");
        Assert.Contains(GameValues.AVGLogList, line => line.ConverSationTitle.EndsWith("/" + AVG_PARAMETER.FIGHT_GAME_OVER_AVG_ID));
        Assert.Equal(1, pd.HasFightIDList.Single(x => x.ID == AmbushFight).LoseTime);
        Assert.False(GameValues.IsFight || GameValues.IsExploreMode);
        Assert.Empty(pd.HasAVGList);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheStartPanelsEscapeAsksThenLeavesTheFight()
    {
        var pd = ExploreTests.OpenMap();
        ExploreTests.TakeTheCache();
        OpenFight(Guard, begin: false);
        int hp = Scene.playerUnit.HP;
        var box = Scene.ConfirmObj.GetComponent<MsgBoxGetButton>();

        // the start panel's escape asks, and the player says no: the fight goes on
        TestWorld.Click(Scene.BtnStartEscape.gameObject);
        Assert.Equal(Text("uitext", "Text_Ask_Escape"), box.MessageText.text);
        TestWorld.Click(box.BtnArr[1].gameObject);
        Wait(5);
        Assert.False(Scene.ConfirmObj.activeSelf);
        Assert.True(GameValues.IsFight);

        // asked again, and yes: the fight is left at once, neither won nor lost; the map goes on
        FleeAndLeaveTheMap(Scene.BtnStartEscape);
        var record = pd.HasFightIDList.Single(x => x.ID == GuardFight);
        Assert.Equal((1, 0, 0), (record.Time, record.WinTime, record.LoseTime));
        Assert.Equal(hp, pd.NowHP);
        Assert.DoesNotContain(WinAVG, pd.HasAVGList);
        Assert.Equal(1, pd.HasExploreIDList.Single(x => x.ID == 9001).NodesList.Single(x => x.NodeID == Guard).ChosenDataList[0].NotPassedTime);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DamageCriticalAndHitFollowTheGameRules()
    {
        WearTheFighterBody();
        OpenFight(Guard);
        var player = Scene.playerUnit;
        var enemy = Enemy(2);
        var strike = BodySkill(0).ActionUnitData.ActionList[0];
        var power = FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_POWER;
        bool critical = false;

        // the player's strike: a critical adds the hero's critical damage; a critical rate of 0 never crits, 99 always does
        GameValues.FightMainState = FIGHT_PARAMETER.FIGHT_MAIN_STATE_ENUM.PLAYER;
        player.CriticalRate = 0;
        Assert.Equal(-PlayerHit(player, enemy, 100, false), Fight.GetDamage(strike, player, enemy, power, 100, ref critical));
        Assert.False(critical);
        player.CriticalRate = 99;
        Assert.Equal(-PlayerHit(player, enemy, 100, true), Fight.GetDamage(strike, player, enemy, power, 100, ref critical));
        Assert.True(critical);
        // a defence above the attack still takes 1
        player.CriticalRate = 0;
        enemy.Def = 1000;
        Assert.Equal(-1, Fight.GetDamage(strike, player, enemy, power, 100, ref critical));

        // the enemy's hit on the robot: the robot's power adds to its defence; an interrupted enemy action does half
        GameValues.FightMainState = FIGHT_PARAMETER.FIGHT_MAIN_STATE_ENUM.ENEMY;
        enemy.Atk = 100;
        enemy.CriticalRate = 0;
        var bash = new FightEnemyActionUnit { FightGroupActionUnit = new FightEnemyGroupActionUnit(), SkillData = strike.SkillData };
        int full = (int)(100 - (player.Def + GameValues.PlayerData.Power * FIGHT_PARAMETER.Hero_BaseDamageReduce));
        Assert.Equal(-full, Fight.GetDamage(bash, enemy, player, power, 100, ref critical));
        bash.FightGroupActionUnit.InterruptTime = 1;
        Assert.Equal(-(int)((100 - (player.Def + GameValues.PlayerData.Power * FIGHT_PARAMETER.Hero_BaseDamageReduce)) * FIGHT_PARAMETER.Damage_Interupt),
            Fight.GetDamage(bash, enemy, player, power, 100, ref critical));

        // a hit needs a roll of 0..98 under the attacker's hit rate less the target's dodge rate: a difference of 0 never hits, 99 always
        enemy.DodgeRate = player.HitRate;
        Assert.False(Fight.CheckHit(strike, player, enemy, ""));
        enemy.DodgeRate = player.HitRate - 99;
        Assert.True(Fight.CheckHit(strike, player, enemy, ""));
        FleeAndLeaveTheMap();
    }
}
