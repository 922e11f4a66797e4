// The fight (J12): from a new game, a story scene whose result 8 opens a fight through the before-fight animation; the player begins
// on the start panel (FightSceneRef.StartFSM), picks a skill toggle and presses the act button (FightHandle.PlayerAct); the fight's
// NodeCanvas graph (src/Content/FightFSM/Fight.json on FightHandle.FSMOwner) runs the rest on the engine's frames: the player's
// queue, then the enemies' queue; the empty enemy queue starts the next turn, whose turn effects decide the fight (WinHandle /
// LoseHandle -> the win or lose animation) or hand the turn back to the player (the act button on, the block off).
using System;
using System.Linq;
using GlobalValues;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    const int WeakFight = 9101, StrongFight = 9102;          // src/Content/Data/fightdata.json
    const int WeakFightAVG = 9101, WinAVG = 9102, StrongFightAVG = 9103;
    const int FighterBody = 19101;                           // the body with the strike (skill 9101) and the burn (skill 9103)

    static FightHandle Fight => GameValues.FightManager;
    static FightSceneRef Scene => Fight.FightScene;
    static FightEnemyContainerUnit Enemy(int i) => Scene.GroupEnemyTra.GetChild(i).GetComponent<FightEnemyContainerUnit>();
    static ToggleFightSkillUnit BodySkill(int i) => Scene.GroupEquipTra.GetChild(1).GetComponent<FightEquipmentUnit>().ToggleFightSkillList[i];
    static string Errors => string.Join("\n", Engine.Errors);

    /// <summary>A new game run to its first action slot, the robot wearing the fighter body.</summary>
    static void NewGame()
    {
        TestWorld.NewGame();
        GameValues.PlayerData.EquipNowList[1] = FighterBody;
    }

    /// <summary>The story scene is read; its result 8 opens the fight through the before-fight animation; the player begins on the
    /// start panel; returns when the fight waits for the player.</summary>
    static void OpenFight(int avgID, Action<Transform> ended)
    {
        Fight.avgManager.CheckAVGIDAndExexute(avgID, tra => ended(tra));
        int frames = TestWorld.RunUntil(() => GameValues.IsFight && Scene.gameObject.activeInHierarchy && Enemy(2).HP > 0
            && GameValues.NowFightTurn == 1 && PixelCrushers.DialogueSystem.DialogueManager.currentConversationState == null, 300);
        Assert.True(frames >= 0, "the fight does not open\n" + Errors);
        TestWorld.RunUntil(() => false, 5);
        Scene.StartFSM();                         // the start panel's fight button
        frames = TestWorld.RunUntil(() => Scene.BtnStartFight.interactable, 60, false);
        Assert.True(frames >= 0, "the first turn is not handed to the player\n" + Errors);
    }

    /// <summary>One turn: the player picks the skill (or none) and presses act; the graph runs the turn until the next turn has
    /// started and its turn effects are dealt.</summary>
    static void Turn(ToggleFightSkillUnit skill)
    {
        Assert.True(Scene.BtnStartFight.interactable && !Scene.BlockClick.activeSelf, "the player cannot act");
        if (skill != null)
        {
            Assert.True(skill.Toggle.interactable, "the skill cannot be picked");
            skill.Toggle.isOn = true;             // the player's pick (Toggle -> ToggleFightSkillUnit.OnBtn)
            Assert.Contains(skill.ActionUnitData, GameValues.NowFightPlayerGroupActionList);
        }
        int turn = GameValues.NowFightTurn;
        Scene.BtnStartFight.onClick.Invoke();     // the act button (FightHandle.PlayerAct)
        int frames = TestWorld.RunUntil(() => !Fight.FSMOwner.isRunning, 300, false);
        Assert.True(frames >= 0, "the graph does not finish the turn\n" + Errors);
        Assert.Equal(turn + 1, GameValues.NowFightTurn);
        Assert.True(GameValues.IsFightFinishedTurnEffect);
    }

    /// <summary>Waits for the result message with the text, lets its continue button take clicks, then clicks it.</summary>
    static void ReadResult(string expected)
    {
        var box = Scene.WinResultMessageObj;
        var text = box.GetComponent<ResultMessageData>().TextResult;
        var btn = box.GetComponentInChildren<Button>(true);
        int frames = TestWorld.RunUntil(() => box.activeInHierarchy && text.text == expected, 300, false);
        Assert.True(frames >= 0, "the result [" + expected + "] is not shown (shown: [" + text.text + "])\n" + Errors);
        TestWorld.RunUntil(() => false, 5, false);
        Assert.True(btn.interactable);
        btn.onClick.Invoke();
    }

    /// <summary>Leaves a fight that a rule test left open, as the game's own exit does, so the next test starts outside a fight.</summary>
    static void LeaveFight()
    {
        Fight.LeaveFunction();
        TestWorld.RunUntil(() => !GameValues.IsFight, 30, false);
        Assert.False(GameValues.IsFight);
    }

    static string Text(string table, string key) => GameObjs.TextTableResLoadDic[table].GetFieldTextForLanguage(key, GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));

    /// <summary>GetDamage's formula for a player's DAMAGE_POWER hit on an enemy, as the game's parameters give it.</summary>
    static int PlayerHit(FightContainerUnitParent actor, FightContainerUnitParent target, int para, bool critical)
    {
        float raw = (actor.Atk + GameValues.PlayerData.Power * FIGHT_PARAMETER.Hero_BaseDamageIncrease) * (para / 100f) - target.Def;
        int damage = (int)(raw * (1 + (critical ? FIGHT_PARAMETER.Hero_BaseCriticalDamage : 0)));
        return Math.Max(damage, 1);
    }

    [Fact]
    public void PlayerStrikesUntilTheEnemyIsDeadAndWins()
    {
        NewGame();
        var pd = GameValues.PlayerData;
        int money = pd.Money;
        Transform ended = null;
        OpenFight(WeakFightAVG, tra => ended = tra);
        Assert.Equal(WeakFight, GameValues.NowFightID);
        Assert.Equal(1, pd.HasFightIDList.Single(x => x.ID == WeakFight).Time);
        var enemy = Enemy(2);
        var player = Scene.playerUnit;
        Assert.Equal(10, enemy.HP);
        Assert.Equal(pd.NowHP, player.HP);
        Assert.Equal((int)((pd.Power + pd.Digit + pd.Tech) * FIGHT_PARAMETER.Hero_BaseAtkCount), player.Atk);
        int hpMax = player.HP;

        // the first strike: the enemy loses GetDamage's amount, shown as a hurt or a critical number
        Turn(BodySkill(0));
        Assert.Empty(Engine.Errors);
        int hit = 10 - enemy.HP;
        string hurt = enemy.TextNumberHurtObj.GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
        string critical = enemy.TextNumberCriticalHurtObj.GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
        Assert.True(hit == PlayerHit(player, enemy, 100, false) && hurt == (-hit).ToString()
            || hit == PlayerHit(player, enemy, 100, true) && critical == (-hit).ToString(), "the strike took " + hit + " HP, shown [" + hurt + "] [" + critical + "]");
        // the enemy's bash: its attack is below the robot's defence, so the least damage, 1
        Assert.Equal(hpMax - 1, player.HP);
        Assert.Equal(2, GameValues.NowFightTurn);

        // strikes until the enemy is dead; the next turn's check opens the win
        int turns = 1;
        while (enemy.HP > 0 && turns < 10) { Turn(BodySkill(0)); turns++; }
        Assert.Equal(0, enemy.HP);
        Assert.False(Scene.BtnStartFight.interactable);          // decided: the turn is not handed back
        ReadResult(Text("resultmessage", "Fight_Result_Money") + 100 + "\n" + Text("resultmessage", "Fight_Result_BackpackItem") + "\n"
            + Text("backpackiteminfo", "2001_name") + ",\n" + Text("resultmessage", "Fight_Result_Chip") + "\n" + Text("chipinfo", "8001_name") + ",");
        var record = pd.HasFightIDList.Single(x => x.ID == WeakFight);
        Assert.Equal(1, record.WinTime);
        Assert.Equal(money + 100, pd.Money);
        Assert.Contains(2001, pd.HasBackpackItemList);
        Assert.Contains(pd.HasChipList, x => x.ID == 8001);

        // the win's story scene, then the fight is left: the HP kept, the story scene that opened the fight goes on
        int frames = TestWorld.RunUntil(() => ended != null, 300);
        Assert.True(frames >= 0, "the fight is not left\n" + Errors);
        Assert.Contains(WinAVG, pd.HasAVGList);
        Assert.Equal(hpMax - (turns - 1), pd.NowHP);   // bashed once a turn, but not in the turn the enemy died
        Assert.False(GameValues.IsFight);
        Assert.Null(GameValues.ThisFightEndAction);
        TestWorld.RunUntil(() => false, 20);
        Assert.False(Scene.gameObject.activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }
    [Fact]
    public void StrongEnemyBeatsTheRobotAndTheFightIsLost()
    {
        NewGame();
        var pd = GameValues.PlayerData;
        int money = pd.Money;
        Transform ended = null;
        OpenFight(StrongFightAVG, tra => ended = tra);
        Assert.Equal(StrongFight, GameValues.NowFightID);
        Assert.False(Scene.BtnEscape.interactable);              // this fight cannot be fled

        // the strike, then the enemy's bash takes all the robot's HP; the next turn's check opens the loss
        Turn(BodySkill(0));
        Assert.Equal(0, Scene.playerUnit.HP);
        Assert.False(Scene.BtnStartFight.interactable);          // decided: the turn is not handed back
        Assert.True(Enemy(2).HP > 0);
        ReadResult(Text("resultmessage", "Fight_Result_Lose"));

        // no lose story scene and no game over: the fight is left
        int frames = TestWorld.RunUntil(() => ended != null, 300);
        Assert.True(frames >= 0, "the fight is not left\n" + Errors);
        var record = pd.HasFightIDList.Single(x => x.ID == StrongFight);
        Assert.Equal((1, 0, 1), (record.Time, record.WinTime, record.LoseTime));
        Assert.Equal(money, pd.Money);
        Assert.Equal(1, pd.NowHP);                               // the robot's HP, 0, kept as PlayerData's least, 1
        Assert.False(GameValues.IsFight);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EscapeAsksThenLeavesTheFight()
    {
        NewGame();
        var pd = GameValues.PlayerData;
        Transform ended = null;
        OpenFight(WeakFightAVG, tra => ended = tra);
        int hp = Scene.playerUnit.HP;
        Assert.True(Scene.BtnEscape.interactable);
        var box = Scene.ConfirmObj.GetComponent<MsgBoxGetButton>();

        // asked, and the player says no: the fight goes on
        Fight.Escape();
        Assert.True(Scene.ConfirmObj.activeSelf);
        Assert.Equal(Text("uitext", "Text_Ask_Escape"), box.MessageText.text);
        box.BtnArr[1].onClick.Invoke();
        TestWorld.RunUntil(() => false, 5, false);
        Assert.False(Scene.ConfirmObj.activeSelf);
        Assert.True(GameValues.IsFight);
        Assert.Null(ended);

        // asked again (the box, closed by the no, opens again), and yes: the fight is left at once, neither won nor lost
        Fight.Escape();
        Assert.Equal(Text("uitext", "Text_Ask_Escape"), box.MessageText.text);
        box.BtnArr[0].onClick.Invoke();
        Assert.NotNull(ended);
        Assert.False(GameValues.IsFight);
        var record = pd.HasFightIDList.Single(x => x.ID == WeakFight);
        Assert.Equal((1, 0, 0), (record.Time, record.WinTime, record.LoseTime));
        Assert.Equal(hp, pd.NowHP);
        Assert.DoesNotContain(WinAVG, pd.HasAVGList);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DamageCriticalAndHitFollowTheGameRules()
    {
        NewGame();
        OpenFight(WeakFightAVG, tra => { });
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
        // the skill's percentage scales the attack side; a defence above the attack still takes 1
        player.CriticalRate = 0;
        Assert.Equal(-PlayerHit(player, enemy, 250, false), Fight.GetDamage(strike, player, enemy, power, 250, ref critical));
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
        LeaveFight();
    }

    [Fact]
    public void BurnHurtsAtEachNewTurnUntilItsTurnsRunOut()
    {
        NewGame();
        OpenFight(WeakFightAVG, tra => { });
        var player = Scene.playerUnit;
        var enemy = Enemy(2);
        player.CriticalRate = 0;

        // the burn hurts nothing when cast; at each of the next two turns' start the enemy takes GetDamage's amount, then it is gone
        int tick = PlayerHit(player, enemy, 100, false);
        Turn(BodySkill(1));
        var burn = Assert.Single(enemy.TurnEffectList);
        Assert.Equal(1, burn.Turn);
        Assert.Equal(10 - tick, enemy.HP);
        Assert.Equal((-tick).ToString(), enemy.TextNumberHurtObj.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Turn(null);
        Assert.Empty(enemy.TurnEffectList);
        Assert.Equal(10 - 2 * tick, enemy.HP);
        Turn(null);
        Assert.Equal(10 - 2 * tick, enemy.HP);
        Assert.Empty(Engine.Errors);
        LeaveFight();
    }
}
