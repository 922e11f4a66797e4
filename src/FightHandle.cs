/*
 * Runs a turn-based fight. It works through public step methods that read and write shared state
 * in GlobalValues.GameValues, while FightScene holds the scene references. BeforeStartFSM and
 * InitNewTurn set up each turn: they apply pending turn effects, check the turn limit, and rebuild
 * the enemy, passive and skill actions and the cooldowns. HandleNowPlayerAction and
 * HandleNowEnemyAction pick each actor, and the matching *TargetAction method hands every target
 * to DealSingleTarget. DealSingleTarget resolves one skill effect: the hit roll, damage or heal
 * through GetDamage, GetHeal and DealHP, turn-based buffs, and interrupting queued enemy actions.
 * It leaves the target Animator, state name and effect file in the shared fields. Enemy deaths
 * pass through CheckEnemyDead, EnemyDeadAnimePlay, DeadHandleToSetChangeIndex and DestroyDeadList,
 * while OpenAFight, LeaveFunction and InitBasicFunc open and tear down a fight.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Doozy.Engine.UI;
using TMPro;
using Spine.Unity;
using NodeCanvas.StateMachines;
using NodeCanvas.Framework;
using ParadoxNotion;
using UnityEngine.UI;
using UnityEngine.Localization.SmartFormat;
using DG.Tweening;

/// <summary>
/// Other code and this class's own delegates reach it through GlobalValues.GameValues.FightManager,
/// which Awake sets to this instance. Its methods keep little state of their own. The fight moves
/// forward through the order in which its public step methods are called and the GlobalValues
/// fields they leave behind for each other.
/// </summary>
public class FightHandle : MyMonoBehaviour
{
    /// <summary>
    /// Resting world position of each enemy slot, in the child order of GroupEnemyTra.
    /// InitNewTurnAfterCheckTurnLoseCondition, InitBasicFunc and DeadHandleToSetChangeIndex read
    /// its Count as the number of enemy slots, so it has to match the child count of GroupEnemyTra.
    /// ChangeEnemyIndex and DeadHandleToSetChangeIndex put enemies back onto these positions.
    /// </summary>
    public List<Vector3> DefaultEnemyPosList = new List<Vector3>();
    /// <summary>
    /// Resting localScale of each enemy slot, index for index with DefaultEnemyPosList. Awake fills
    /// both lists together, and they are read together whenever an enemy is placed into another
    /// slot.
    /// </summary>
    public List<Vector3> DefaultEnemyScaleList = new List<Vector3>();
    public GameObject BtnShowFightSceneObj;
    /// <summary>
    /// NodeCanvas owner of the fight state machine. Awake and InitNewTurn stop it; PlayerAct,
    /// StartFSM and HandleNowEnemyAction start it. HandleNowEnemyAction also stops it when a
    /// passive-skill round runs out of enemy actions.
    /// </summary>
    public FSMOwner FSMOwner;
    public Blackboard Blackboard;
    /// <summary>
    /// Scene references for the fight: the enemy, player, equipment and chip groups, the effect
    /// parents, overlays, buttons and result panels. Almost every method here reaches the UI
    /// through it.
    /// </summary>
    public FightSceneRef FightScene;
    public AVGManager avgManager = new AVGManager();

    private void Awake()
    {
        // Set before anything else, because SetActBtnActive at the end of Awake goes through this
        // global rather than through this instance.
        GlobalValues.GameValues.FightManager = CachedGameObject().GetComponent<FightHandle>();
        // Keeps the state machine idle until a fight is opened and a turn is started.
        FSMOwner.StopBehaviour();

        // Slot positions are read from the scene only when the Inspector left the list empty. A
        // position list filled in the Inspector is used as it is, and the scale list is then not
        // filled here either.
        if (DefaultEnemyPosList.Count == 0)
        {
            DefaultEnemyPosList = new List<Vector3>();
            DefaultEnemyScaleList = new List<Vector3>();
            for (int i = 0, count = FightScene.GroupEnemyTra.childCount; i < count; i++)
            {
                RectTransform tra = FightScene.GroupEnemyTra.GetChild(i).GetComponent<RectTransform>();
                // The world position is stored. FSMChangeEnemyPosition and ChangeEnemyIndex write
                // it back to transform.position, so both sides work in world space.
                DefaultEnemyPosList.Add(tra.transform.position);
                DefaultEnemyScaleList.Add(tra.localScale);
            }
        }
        // The start-fight button begins as not interactable; HandleNowEnemyAction enables it when
        // a passive round ends.
        SetActBtnActive(false);
    }

    private void Start()
    {
    }

    /// <summary>
    /// Applies addValue to one container's HP and shows the number. Damage from GetDamage arrives
    /// negative and heals from GetHeal arrive positive. The container is child targetIndex of
    /// GroupEnemyTra or GroupPlayerTra, chosen by kind. A target already at 0 HP or below gets
    /// nothing: no change, no number and no animation. Only the player plays the Hurt, Heal, Low_HP
    /// and Normal_HP animation groups.
    /// </summary>
    public void DealHP(GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM kind, int targetIndex, int addValue, bool isCritical=false)
    {
        GameObject textPrefabObj;
        FightContainerUnitParent containerUnit = null;
        FightPlayerContainerUnit playerUnit = null;
        if (kind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
        {
            // Enemy targets are found by sibling position, so targetIndex must be a current slot
            // index.
            FightEnemyContainerUnit enemyContainerUnit = FightScene.GroupEnemyTra.GetChild(targetIndex).GetComponent<FightEnemyContainerUnit>();
            containerUnit = enemyContainerUnit;
        }
        else if (kind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.PLAYER)
        {
            // playerUnit stays null for enemy targets, and the later animation steps test for
            // that.
            playerUnit = FightScene.GroupPlayerTra.GetChild(targetIndex).GetComponent<FightPlayerContainerUnit>();
            containerUnit = playerUnit;
        }
        
        if (containerUnit.HP > 0)
        {
            // A value of 0 counts as damage: it uses the hurt text and the player's Hurt group.
            // isCritical only changes which text template is cloned, not the value.
            if (addValue <= 0)
            {
                if (isCritical)
                {
                    textPrefabObj = containerUnit.TextNumberCriticalHurtObj;
                }
                else
                {
                    textPrefabObj = containerUnit.TextNumberHurtObj;
                }
                if (playerUnit != null && playerUnit.AnimeGroupDict.ContainsKey("Hurt")) GlobalFuncs.DealAnimeGroupDict(playerUnit.AnimeGroupDict["Hurt"]);
            }
            else
            {
                textPrefabObj = containerUnit.TextNumberHealObj;
                if (playerUnit != null && playerUnit.AnimeGroupDict.ContainsKey("Heal")) GlobalFuncs.DealAnimeGroupDict(playerUnit.AnimeGroupDict["Heal"]);
            }

            bool isLowHP = false;
            bool isNormalHP = false;
            // Threshold in HP points. Example: HPMax 200 with a LOW_HP_PERCENT of 0.25 gives 50.
            float lowHP = containerUnit.HPMax * GlobalValues.FIGHT_PARAMETER.LOW_HP_PERCENT;
            // The test uses the HP the unit will have after the change, before it is written. The
            // two conditions are exact complements, so exactly one flag ends true. Continuing the
            // example, HP 80 with addValue -40 gives 40 ≤ 50 and isLowHP. A heal of +30 from 40
            // gives 70 and isNormalHP.
            if (containerUnit.HP + addValue <= lowHP)
            {
                isNormalHP = false;
                isLowHP = true;
            }
            if (containerUnit.HP + addValue > lowHP)
            {
                isNormalHP = true;
                isLowHP = false;
            }

            containerUnit.HP += addValue;

            // The label shows the signed value: damage prints with a minus sign, such as -75, and
            // heals print without one.
            textPrefabObj.GetComponentInChildren<TextMeshProUGUI>().text = addValue.ToString();
            // The template's DisableDestroyEvent is switched off before cloning and switched on
            // only on the clone. The clone therefore carries it enabled, while the template under
            // the same parent keeps it off.
            textPrefabObj.GetComponentInChildren<DisableDestroyEvent>().enabled = false;
            GameObject textObj = Instantiate(textPrefabObj, textPrefabObj.transform.parent);
            textObj.SetActive(true);
            // Each clone plays its Play state from the start on layer 0, so several numbers can be
            // on screen at once.
            textObj.GetComponentInChildren<Animator>().Play("Play", 0);
            textObj.GetComponentInChildren<DisableDestroyEvent>().enabled = true;

            // Both delegates dereference playerUnit. They are only used inside the playerUnit !=
            // null test below, so enemy targets never run them.
            UnityEngine.Events.UnityAction LowHPAction = delegate
            {
                if (playerUnit.AnimeGroupDict.ContainsKey("Low_HP"))
                {
                    GlobalFuncs.DealAnimeGroupDict(playerUnit.AnimeGroupDict["Low_HP"]);
                }
            };

            UnityEngine.Events.UnityAction NormalHPAction = delegate
            {
                if (playerUnit.AnimeGroupDict.ContainsKey("Normal_HP"))
                {
                    GlobalFuncs.DealAnimeGroupDict(playerUnit.AnimeGroupDict["Normal_HP"]);
                }
            };

            // Only the player switches mood animation. The chosen delegate is handed to
            // GlobalFuncs.RunMyCoroutine on the target's GameObject together with
            // HP_CHECK_ANIME_DELAY, instead of being run here.
            if (playerUnit != null)
            {
                if (isLowHP)
                {
                    GlobalFuncs.RunMyCoroutine(containerUnit.gameObject, LowHPAction, GlobalValues.FIGHT_PARAMETER.HP_CHECK_ANIME_DELAY);
                }
                else if (isNormalHP)
                {
                    GlobalFuncs.RunMyCoroutine(containerUnit.gameObject, NormalHPAction, GlobalValues.FIGHT_PARAMETER.HP_CHECK_ANIME_DELAY);
                }
            }
        }
    }


    /// <summary>
    /// Rolls a critical, picks the stat bonus that fits the skill's attribute and returns the
    /// damage as a negative number, ready for DealHP, with a size of at least 1. isCritical tells
    /// the caller whether the roll succeeded. para is the skill's percentage multiplier: para_A or
    /// para_B from the effect string. Every step is also written to the system message log.
    /// </summary>
    public int GetDamage(FightActionUnitParent actionUnit, FightContainerUnitParent actorContainerUnit, FightContainerUnitParent targetContainerUnit, GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM actorSkillEffectKind, int para, ref bool isCritical)
    {
        int damage = 0;
        GlobalFuncs.SystemMsgAddWords("進行爆擊判斷,目前攻擊方爆擊率(包含debuff與buff)為:"+actorContainerUnit.CriticalRate.ToString());
        // With ints, Random.Range excludes the upper bound, so the roll is 0 to 98. A critical
        // happens when the roll is below CriticalRate. A rate of 30 crits on rolls 0 to 29; a rate
        // of 99 or more crits on every roll.
        int critical = UnityEngine.Random.Range(0, 99);
        isCritical = false;
        string criticalStr = "暴擊失敗";
        float criticalPlus = 0;
        if (critical < actorContainerUnit.CriticalRate)
        {
            isCritical = true;
            criticalStr = "暴擊成功";
            // The critical bonus follows the current phase, not the attacker's type: the hero
            // bonus in the player phase, the enemy bonus in the enemy phase.
            if (GlobalValues.GameValues.FightMainState == GlobalValues.FIGHT_PARAMETER.FIGHT_MAIN_STATE_ENUM.PLAYER)
            {
                criticalPlus = GlobalValues.FIGHT_PARAMETER.Hero_BaseCriticalDamage;
            }
            else
            {
                criticalPlus = GlobalValues.FIGHT_PARAMETER.Enemy_BaseCriticalDamage;
            }
        }
        GlobalFuncs.SystemMsgAddWords("目前爆擊骰子為"+critical.ToString() +"("+ criticalStr+")");

        float interruptPara = 1;
        // Only attacks made in the enemy phase are scaled by Damage_Interupt, and only when the
        // acting group has been interrupted at least once. Player-phase attacks keep a factor of
        // 1.
        if(GlobalValues.GameValues.FightMainState == GlobalValues.FIGHT_PARAMETER.FIGHT_MAIN_STATE_ENUM.ENEMY&&actionUnit.FightGroupActionUnit.InterruptTime >= 1)
        {
            interruptPara = GlobalValues.FIGHT_PARAMETER.Damage_Interupt;
        }

        int actorAddAtk = 0;
        int targetAddDef = 0;
        string actorAddAtkStr = "怪獸攻擊時無屬性";
        string targetAddDefStr = "怪獸受擊時無屬性";
        // Exact type test. When the target is an enemy, the player's stat for the skill's
        // attribute is added on the attack side. Otherwise the target is the player and the same
        // stat goes on the defence side. PlayerData stats therefore help in both directions, and
        // enemies get no stat bonus. The TURN forms use the same stat as their direct forms.
        if (targetContainerUnit.GetType() == typeof(FightEnemyContainerUnit))
        {
            if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_POWER || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_POWER)
            {
                actorAddAtk = GlobalValues.GameValues.PlayerData.Power;
                actorAddAtkStr = "戰鬥";
            }
            else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_DIGIT || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_DIGIT)
            {
                actorAddAtk = GlobalValues.GameValues.PlayerData.Digit;
                actorAddAtkStr = "數位";
            }
            else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TECH || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_TECH)
            {
                actorAddAtk = GlobalValues.GameValues.PlayerData.Tech;
                actorAddAtkStr = "技術";
            }
            else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_ALL || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_ALL)
            {
                // ALL and NONE share one bonus: a third of the three stats, rounded down. Example:
                // Power 10, Digit 20 and Tech 30 give 60 × 0.33 = 19.8, which floors to 19.
                actorAddAtk = Mathf.FloorToInt((GlobalValues.GameValues.PlayerData.Power + GlobalValues.GameValues.PlayerData.Digit + GlobalValues.GameValues.PlayerData.Tech) * 0.33f);
                actorAddAtkStr = "萬能屬性";
            }
            else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_NONE || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_NONE)
            {
                actorAddAtk = Mathf.FloorToInt((GlobalValues.GameValues.PlayerData.Power + GlobalValues.GameValues.PlayerData.Digit + GlobalValues.GameValues.PlayerData.Tech) * 0.33f);
                actorAddAtkStr = "無屬性";
            }
        }
        else
        {
            if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_POWER || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_POWER)
            {
                targetAddDef = GlobalValues.GameValues.PlayerData.Power;
                targetAddDefStr = "戰鬥";
            }
            else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_DIGIT || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_DIGIT)
            {
                targetAddDef = GlobalValues.GameValues.PlayerData.Digit;
                targetAddDefStr = "數位";
            }
            else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TECH || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_TECH)
            {
                targetAddDef = GlobalValues.GameValues.PlayerData.Tech;
                targetAddDefStr = "技術";
            }
            else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_ALL || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_ALL)
            {
                targetAddDef = Mathf.FloorToInt((GlobalValues.GameValues.PlayerData.Power + GlobalValues.GameValues.PlayerData.Digit + GlobalValues.GameValues.PlayerData.Tech) * 0.33f);
                targetAddDefStr = "萬能屬性";
            }
            else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_NONE || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_NONE)
            {
                targetAddDef = Mathf.FloorToInt((GlobalValues.GameValues.PlayerData.Power + GlobalValues.GameValues.PlayerData.Digit + GlobalValues.GameValues.PlayerData.Tech) * 0.33f);
                targetAddDefStr = "無屬性";
            }
        }

        // para is a percentage, so 150 becomes 1.5.
        float skillPara = para / 100.0f;
        // Damage = ((Atk + stat bonus × increase coefficient) × skill multiplier − (Def + stat
        // bonus × reduce coefficient)) × (1 + critical bonus + attacker damage up − attacker
        // damage down + target damage taken up − target damage taken down) × interrupt factor,
        // truncated toward zero. The four buff fields are whole percentages divided by 100.
        // Example, taking both coefficients as 1 with no critical and no buffs: Atk 50, bonus 20,
        // para 150 and Def 30 give 70 × 1.5 − 30 = 75.
        damage = (int)(((actorContainerUnit.Atk + 
            (actorAddAtk * GlobalValues.FIGHT_PARAMETER.Hero_BaseDamageIncrease)) * skillPara - 
            (targetContainerUnit.Def + (targetAddDef * GlobalValues.FIGHT_PARAMETER.Hero_BaseDamageReduce)))
            * (1+criticalPlus+ actorContainerUnit.AtkDamageIncrease/100.0f - actorContainerUnit.AtkDamageReduce/100.0f
            + targetContainerUnit.DefDamageIncrease / 100.0f - targetContainerUnit.DefDamageReduce / 100.0f)*interruptPara);

        GlobalFuncs.SystemMsgAddWords("目前傷害為:\""+ damage.ToString()+"\"[負數會判定為1(攻擊方攻擊力:\""
            + actorContainerUnit.Atk.ToString()+"\"+基礎屬性數值增傷<"+ actorAddAtkStr
            +">:\"" + actorAddAtk.ToString() + "\"*基礎數值增傷係數:\"" + GlobalValues.FIGHT_PARAMETER.Hero_BaseDamageIncrease.ToString()
            + "\")*技能系數:\"" + skillPara.ToString()+"\"-(目標物防禦力:\"" + targetContainerUnit.Def.ToString()+"\"+基礎屬性數值減傷<"+ targetAddDefStr
            +">:\""+ targetAddDef.ToString()+"\"*基礎數值減傷係數:\""
            + GlobalValues.FIGHT_PARAMETER.Hero_BaseDamageReduce.ToString() + "\")]*(1+攻擊方爆擊傷害系數:\"" + criticalPlus.ToString()
            + "\"+攻擊方造成傷害Buff:\"" + (actorContainerUnit.AtkDamageIncrease / 100.0f).ToString()
            + "\"-攻擊方減少造成傷害Debuff:\"" + (actorContainerUnit.AtkDamageReduce / 100.0f).ToString()
            + "\"+目標物受到增加傷害Debuff:\"" + (targetContainerUnit.DefDamageIncrease / 100.0f).ToString()
            + "\"-目標物受到減少傷害Buff:\"" + (targetContainerUnit.DefDamageReduce / 100.0f).ToString()
            + "\")*干擾系數:\"" + interruptPara.ToString() + "\"");

        // A result of 0 or below, when defence outweighs attack, is raised to 1, so a landed hit
        // takes at least 1 HP through DealHP.
        if (damage <= 0)
        {
            damage = 1;
        }

      
        // Negated so the caller can pass the result straight to DealHP as addValue.
        return -damage;
    }

    /// <summary>
    /// The heal is the flat para_A. It is multiplied by Heal_Interupt and truncated when the
    /// action's group has been interrupted at least once, whichever phase is running. Example: 100
    /// with a factor of 0.5 gives 50.
    /// </summary>
    public int GetHeal(int para_A,FightActionUnitParent actionUnit)
    {
        int healValue = para_A;
        if (actionUnit.FightGroupActionUnit.InterruptTime >= 1)
        {
            GlobalFuncs.SystemMsgAddWords("技能受到干擾!將下降" + GlobalValues.FIGHT_PARAMETER.Heal_Interupt.ToString() + ",原來該增加:\"" + healValue.ToString() + "\"");
            healValue = (int)((float)healValue * GlobalValues.FIGHT_PARAMETER.Heal_Interupt);
        }
        GlobalFuncs.SystemMsgAddWords("治療生命值為:\"" + healValue.ToString()+"\"");
        return healValue;
    }

    /// <summary>
    /// Resolves one action unit against one target. It parses the effect string and resolves the
    /// actor and target containers for the current phase. It may interrupt a queued enemy action,
    /// then applies the effect directly, as a turn effect, or as a delegate run later in this call.
    /// What the turn flow should show is left in the GlobalValues TargetNow* fields. Area skills
    /// call this once per living target, with IsCreateEffect true only for the first call.
    /// </summary>
    private void DealSingleTarget(GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM targetKind, FightActionUnitParent actionUnit, int targetIndex, bool IsCreateEffect = true)
    {
        FightContainerUnitParent actorContainerUnit;
        FightContainerUnitParent targetContainerUnit;

        Animator targetAnime = null;
        string actorStr="";

        bool isListenMiss = false;
        // isHit starts true, so effect kinds that never roll for a hit count as hits in the effect
        // and animation steps at the end.
        bool isHit = true;

        GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM actorSkillEffectKind = GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_POWER;
        int para_A = 0;
        int para_B = 0;
        GlobalValues.FIGHT_PARAMETER.SKILL_KIND_ENUM skillHurtKind = GlobalValues.FIGHT_PARAMETER.SKILL_KIND_ENUM.HURT;
        string TargetEffectFile = "";

        // SkillDataEffectStr holds '^'-separated fields: effect kind, para_A, para_B, skill kind
        // and the target effect file. The first four are integers.
        string[] Arr = actionUnit.SkillDataEffectStr.Split('^');
        // A parse error is logged and the remaining fields keep their defaults. With only three
        // fields, kind, para_A and para_B are read, skillHurtKind stays HURT, TargetEffectFile
        // stays empty and TargetNowEffectFile is not updated.
        try
        {
            actorSkillEffectKind = (GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM)int.Parse(Arr[0]);
            para_A = int.Parse(Arr[1]);
            para_B = int.Parse(Arr[2]);
            skillHurtKind = (GlobalValues.FIGHT_PARAMETER.SKILL_KIND_ENUM)int.Parse(Arr[3]);
            TargetEffectFile = Arr[4];
            // Written before the phase branches so that the effect branches below can clear it
            // again.
            GlobalValues.GameValues.TargetNowEffectFile = TargetEffectFile;
        }
        catch (System.Exception exception)
        {
            string str = exception.ToString() + "\nSkillData裡ID[" + actionUnit.SkillData.ID.ToString()+ "]skillEffect結果為["+ actionUnit.SkillDataEffectStr + "]的格式打錯了,可能是非數字的字串";
            GlobalFuncs.SystemMsgAddWords(str,GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(str);
        }

        if (GlobalValues.GameValues.FightMainState == GlobalValues.FIGHT_PARAMETER.FIGHT_MAIN_STATE_ENUM.PLAYER)// 我方技能變化時使用
        {
            actorStr = "玩家";
            // In the player phase the actor is the player's container, whatever child the action
            // names.
            actorContainerUnit = FightScene.playerUnit as FightContainerUnitParent;

            if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
            {
                Transform enemyTra = FightScene.GroupEnemyTra.GetChild(targetIndex);
                FightEnemyContainerUnit enemyContainerUnit = enemyTra.GetComponent<FightEnemyContainerUnit>();
                targetAnime = enemyContainerUnit.MainTra.GetComponentInChildren<Animator>();
                targetContainerUnit = enemyContainerUnit as FightContainerUnitParent;
                // Only the main target writes the shared TargetNow* fields. Other targets of an
                // area skill leave them alone, so the main target's animation is the one left for
                // the step.
                if (targetIndex == GlobalValues.GameValues.TargetNowIndex)
                {
                    GlobalValues.GameValues.TargetNowTra = enemyTra;
                    GlobalValues.GameValues.TargetNowAnime = targetAnime;
                    // The state name comes from the current action of the front player group, not
                    // from actionUnit, although the two match when HandleNowPlayerTargetAction is
                    // the caller.
                    GlobalValues.GameValues.TargetNowAnimeStateName = GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex].SkillData.TargetAnimeState;
                }
            }
            else
            {
                // A non-enemy target in the player phase resolves to the player's container
                // whatever targetIndex says, while TargetNowTra is still chosen by TargetNowIndex.
                actorContainerUnit = FightScene.playerUnit;
                targetContainerUnit = FightScene.playerUnit;
                GlobalValues.GameValues.TargetNowTra = FightScene.GroupPlayerTra.GetChild(GlobalValues.GameValues.TargetNowIndex);
                GlobalValues.GameValues.TargetNowAnime = targetContainerUnit.MainTra.GetComponentInChildren<Animator>();
                GlobalValues.GameValues.TargetNowAnimeStateName = GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex].SkillData.TargetAnimeState;
                targetAnime = GlobalValues.GameValues.TargetNowAnime;
            }
        }
        else // 敵方技能變化時使用
        {
            actorStr = "敵人";
            // The enemy actor is read from ActorNowTra, which HandleNowEnemyAction sets for the
            // current enemy group.
            actorContainerUnit = GlobalValues.GameValues.ActorNowTra.GetComponent<FightEnemyContainerUnit>();

            if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
            {
                Transform enemyTra = FightScene.GroupEnemyTra.GetChild(targetIndex);
                FightEnemyContainerUnit enemyContainerUnit = enemyTra.GetComponent<FightEnemyContainerUnit>();
                targetContainerUnit = enemyContainerUnit;
                if (targetIndex == GlobalValues.GameValues.TargetNowIndex)
                {
                    GlobalValues.GameValues.TargetNowTra = enemyTra;
                    GlobalValues.GameValues.TargetNowAnime = enemyContainerUnit.MainTra.GetComponentInChildren<Animator>();
                    GlobalValues.GameValues.TargetNowAnimeStateName = GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex].SkillData.TargetAnimeState;
                }
                // For an enemy target that is not the main one, this is whatever an earlier step
                // left in TargetNowAnime, not this enemy's own Animator. The direct-hit block near
                // the end runs only when it is not null.
                targetAnime = GlobalValues.GameValues.TargetNowAnime;
            }
            else
            {
                // An enemy hitting the player always resolves to FightScene.playerUnit; the
                // Animator is searched under that container's MainTra.
                actorContainerUnit = GlobalValues.GameValues.ActorNowTra.GetComponent<FightEnemyContainerUnit>();
                targetContainerUnit = FightScene.playerUnit;
                GlobalValues.GameValues.TargetNowTra = FightScene.GroupPlayerTra.GetChild(GlobalValues.GameValues.TargetNowIndex);
                GlobalValues.GameValues.TargetNowAnime = targetContainerUnit.MainTra.GetComponentInChildren<Animator>();
                GlobalValues.GameValues.TargetNowAnimeStateName = GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex].SkillData.TargetAnimeState;
                targetAnime = GlobalValues.GameValues.TargetNowAnime;
            }
        }

        // Interrupt check. Only effect kinds listed in ATTR_INTERRUPT_DICT that are aimed at an
        // enemy can interrupt one of that enemy's queued action cards. The hit roll made here is
        // stored through isListenMiss and isHit, so the damage code later in this call does not
        // roll again.
        if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY&& GlobalValues.FIGHT_PARAMETER.ATTR_INTERRUPT_DICT.ContainsKey(actorSkillEffectKind))
        {
            FightEnemyContainerUnit tmpTargetUnit = (FightEnemyContainerUnit)targetContainerUnit;
            if (!isListenMiss)
            {
                isListenMiss = true;
                isHit = CheckHit(actionUnit, actorContainerUnit, targetContainerUnit, actorStr);
            }
            if (isHit)
            {
                List<EnemyFightActionListUnit> actionListUnitList = new List<EnemyFightActionListUnit>();
                // A card is a candidate when its TargetAttr is listed for this effect kind, its
                // group has been interrupted fewer than INTERUPT_NOT_EXECUTE_TIME times, and its
                // group has not already been replaced (IsCahnge).
                for (int i = 0; i < tmpTargetUnit.GroupActionListTra.childCount; i++)
                {
                    EnemyFightActionListUnit enemyUnit = tmpTargetUnit.GroupActionListTra.GetChild(i).GetComponent<EnemyFightActionListUnit>();
                    // An undefined TargetAttr is only logged; the card is still tested against the
                    // dictionary below.
                    if (!System.Enum.IsDefined(typeof(GlobalValues.FIGHT_PARAMETER.FIGHT_ATTR), (GlobalValues.FIGHT_PARAMETER.FIGHT_ATTR)enemyUnit.SkillData.TargetAttr))
                    {
                        string strErroe = "SkillData裡ID[" + enemyUnit.SkillData.ID.ToString() + "]AttrTarget屬性icon為[" + enemyUnit.SkillData.TargetAttr + "]的格式打錯了,他不符合1,2,3,4,5這幾種戰鬥用屬性";
                        GlobalFuncs.SystemMsgAddWords(strErroe, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(strErroe);
                    }
                    if (GlobalValues.FIGHT_PARAMETER.ATTR_INTERRUPT_DICT.ContainsKey(actorSkillEffectKind) && GlobalValues.FIGHT_PARAMETER.ATTR_INTERRUPT_DICT[actorSkillEffectKind].Contains((GlobalValues.FIGHT_PARAMETER.FIGHT_ATTR)enemyUnit.SkillData.TargetAttr)
                    && enemyUnit.FightGroupActionUnit.InterruptTime < GlobalValues.FIGHT_PARAMETER.INTERUPT_NOT_EXECUTE_TIME&&!enemyUnit.FightGroupActionUnit.IsCahnge)
                    {
                        actionListUnitList.Add(enemyUnit);
                    }
                }
                if (actionListUnitList.Count > 0)
                {
                    // One candidate is picked uniformly. The int overload excludes Count, so every
                    // index from 0 to Count − 1 can come up.
                    EnemyFightActionListUnit pickUnit = actionListUnitList[UnityEngine.Random.Range(0,actionListUnitList.Count)];
                    // The action's SkillData is replaced by the result of GlobalFuncs.Clone before
                    // TargetAnimeState is set to InterruptHurt. The shared state name follows only
                    // when this is the main target.
                    actionUnit.SkillData = GlobalFuncs.Clone(actionUnit.SkillData);
                    actionUnit.SkillData.TargetAnimeState = "InterruptHurt";
                    if(targetIndex== GlobalValues.GameValues.TargetNowIndex) GlobalValues.GameValues.TargetNowAnimeStateName = "InterruptHurt";
                    if (GlobalValues.GameValues.FightMainState == GlobalValues.FIGHT_PARAMETER.FIGHT_MAIN_STATE_ENUM.PLAYER)
                    {
                        // Overload bonus for an interrupt, player phase only. Example:
                        // OverLoadGain 10 with a multiple of 1.5 gives Round(15) = 15. On the main
                        // target, 10 is taken off, leaving 5, and other targets of an area skill
                        // give the full 15. Outside an overload turn, HandleNowPlayerTargetAction
                        // adds the group's OverLoadGain on its first action, which brings the main
                        // target back to 15.
                        int addOverload = (int)System.Math.Round((double)(GlobalValues.GameValues.NowFightPlayerGroupActionList[0].OverLoadGain* GlobalValues.FIGHT_PARAMETER.INTTERRUPT_ADD_OVERLOAD_MULTIPLE));
                        int realOverload = addOverload;
                        if (targetIndex == GlobalValues.GameValues.TargetNowIndex)
                        {
                            realOverload = addOverload- GlobalValues.GameValues.NowFightPlayerGroupActionList[0].OverLoadGain;
                        }
                        FightScene.playerUnit.Overload += realOverload;
                        GlobalFuncs.SystemMsgAddWords("康招的OverDrive加成[" + addOverload.ToString() + "](該招OverLoading:"+ GlobalValues.GameValues.NowFightPlayerGroupActionList[0].OverLoadGain.ToString() + "X倍數:" + GlobalValues.FIGHT_PARAMETER.INTTERRUPT_ADD_OVERLOAD_MULTIPLE.ToString() +")");
                    }
                    // Stays ADD_UNHIDE_RATE_TURN when the picked group has no actions. Otherwise
                    // it ends as the first CHANGE_THIS_ACTION or CHANGE_NEXT_ENEMYACTIONS kind
                    // found, or as the last kind parsed when neither appears.
                    GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM dealSkillEffect = GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.ADD_UNHIDE_RATE_TURN;
                    int newPara_A = 0;
                    int interruptTimeNumber = 0;
                    for (int i=0;i< pickUnit.FightGroupActionUnit.ActionList.Count;i++)
                    {
                        // Each action of the picked group is read as kind^para_A^interrupt count.
                        // A parse error is logged, and the values from the previous action carry
                        // on.
                        string[] pickArr = pickUnit.FightGroupActionUnit.ActionList[i].SkillDataEffectStr.Split('^');
                        try
                        {
                            dealSkillEffect = (GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM)int.Parse(pickArr[0]);
                            newPara_A = int.Parse(pickArr[1]);
                            interruptTimeNumber = int.Parse(pickArr[2]);
                        }
                        catch (System.Exception exception)
                        {
                            string str = exception.ToString() + "\nSkillData裡ID[" + pickUnit.FightGroupActionUnit.ActionList[i].SkillData.ID.ToString() + "]skillEffect結果為[" + pickUnit.FightGroupActionUnit.ActionList[i].SkillDataEffectStr + "]的格式打錯了,可能是非數字的字串";
                            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(str);
                        }
                        if (dealSkillEffect == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.CHANGE_THIS_ACTION || dealSkillEffect == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.CHANGE_NEXT_ENEMYACTIONS)
                        {
                            break;
                        }
                    }
                    // A change needs the group's InterruptTime to have reached interruptTimeNumber
                    // − 1. Example: with 2, one earlier interrupt is needed. The first interrupt
                    // only raises InterruptTime through the last branch below, and the second one
                    // changes the action.
                    if (dealSkillEffect==GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.CHANGE_THIS_ACTION&& pickUnit.FightGroupActionUnit.InterruptTime >= interruptTimeNumber-1)//打斷後改招且打斷次數沒用
                    {
                        EnemyFightActionListUnit enemyUnit = pickUnit;

                        // A new group unit takes the old one's place in
                        // NowFightEnemyGroupActionList (matched by reference) and on the card. It
                        // keeps the old container and UnitID, and IsCahnge keeps it out of later
                        // candidate lists.
                        FightEnemyGroupActionUnit newActionUnit = new FightEnemyGroupActionUnit();

                        FightContainerUnitParent enemyUnitPickContainer = enemyUnit.FightGroupActionUnit.CoainterUnit;
                        int enemyUnitPickContainerUnitID = enemyUnit.FightGroupActionUnit.UnitID;
                        for (int i=0;i< GlobalValues.GameValues.NowFightEnemyGroupActionList.Count;i++)
                        {
                            if (GlobalValues.GameValues.NowFightEnemyGroupActionList[i] == enemyUnit.FightGroupActionUnit)
                            {
                                GlobalValues.GameValues.NowFightEnemyGroupActionList[i] = newActionUnit;
                            }
                        }
                        enemyUnit.FightGroupActionUnit = newActionUnit;
                        newActionUnit.IsCahnge = true;
                        newActionUnit.CoainterUnit = enemyUnitPickContainer;
                        newActionUnit.UnitID = enemyUnitPickContainerUnitID;
                        
                        // The replacement skill is the SkillData whose ID is newPara_A. When that
                        // ID is missing, only an error is logged, and the new group gets none of
                        // the fields set in the else branch.
                        SkillData data = GlobalValues.GameValues.SkillDataArr.Find(x => x.ID == newPara_A);
                        if (data == null)
                        {
                            Debug.LogError("SkillData ID為[" + enemyUnit.SkillData.ID+"]裡在使用志明網頁["+((int)dealSkillEffect).ToString()+"]技能裡指定新的SkillData沒有該ID["+newPara_A+"]的資料");
                        }
                        else
                        {
                            // The found data is passed through GlobalFuncs.Clone before its fields
                            // are copied into the new group.
                            data = GlobalFuncs.Clone(data);
                            newActionUnit.SkillID = data.ID;
                            newActionUnit.OverLoadGain = data.OverloadGain;//overflow 招式的話書上的OverLoad會負責空一招,該招招數不會增加OverLoad值
                            newActionUnit.ActionList = new List<FightEnemyActionUnit>();
                            // Builds the new group's actions from the skill's EffectList into
                            // newActionUnit, which is passed by ref.
                            FightScene.DealSkillDataEffectList<FightEnemyGroupActionUnit>(targetIndex, data, data.EffectList, ref newActionUnit);

                            // Icon keys are looked up in lower case. A missing sprite is logged
                            // and the card keeps its old icon, but the Change animation still
                            // plays.
                            string iconLoad = data.IconFile.ToLower();
                            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(iconLoad))
                            {
                                string strNew = "SkillData ID為[" + newPara_A + "]的iconFile圖檔不存在Addressable";
                                GlobalFuncs.SystemMsgAddWords(strNew, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                Debug.LogError(strNew);
                            }
                            else
                            {
                                enemyUnit.IconImage.sprite = GlobalValues.GameObjs.SprResLoadDic[iconLoad];
                            }
                            enemyUnit.AnimeCtrl.Play("Change");
                        }
                    }
                    else if (dealSkillEffect == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.CHANGE_NEXT_ENEMYACTIONS && pickUnit.FightGroupActionUnit.InterruptTime >= interruptTimeNumber - 1)//打斷後改招且打斷次數沒用
                    {
                        // Rewrites the enemy's next ActSkillList entry instead of the current
                        // action. The slot after ActSkillChosenIndex wraps to 0 past the end, for
                        // example Count 3 and index 2 give 0. Wrapping also clears
                        // IsIndex0ActionListWouldbeEnemyData.
                        FightEnemyContainerUnit enemyUnitPickContainer = pickUnit.FightGroupActionUnit.CoainterUnit as FightEnemyContainerUnit;
                        int index = enemyUnitPickContainer.ActSkillChosenIndex + 1;
                        if (index >= enemyUnitPickContainer.ActSkillList.Count)
                        {
                            index = 0;
                            enemyUnitPickContainer.IsIndex0ActionListWouldbeEnemyData = false;
                        }

                        EnemyActionData data = GlobalValues.GameValues.EnemyActionDataArr.Find(x => x.ID == newPara_A);
                        if (data == null)
                        {
                            string strErroe = ("EnemyActopnData沒有該ID["+ newPara_A + "]");
                            GlobalFuncs.SystemMsgAddWords(strErroe, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(strErroe);
                        }
                        else
                        {
                            // Stored as '<id>^newActSkill'. Nothing is written when the
                            // EnemyActionData ID is missing, but InterruptTime below still goes
                            // up.
                            enemyUnitPickContainer.ActSkillList[index] = newPara_A + "^newActSkill";
                        }
                        pickUnit.FightGroupActionUnit.InterruptTime += 1;
                        pickUnit.AnimeCtrl.Play("Interrupt");
                        pickUnit.AnimeCtrl.Play("InterruptTime_" + pickUnit.FightGroupActionUnit.InterruptTime);
                    }
                    else
                    {
                        // A plain interrupt: the count rises by one and the card plays Interrupt,
                        // then the state named for the new count, such as InterruptTime_2.
                        pickUnit.FightGroupActionUnit.InterruptTime += 1;
                        pickUnit.AnimeCtrl.Play("Interrupt");
                        pickUnit.AnimeCtrl.Play("InterruptTime_" + pickUnit.FightGroupActionUnit.InterruptTime);
                    }
                }
            }
        }

        // Effect kinds that set isDealEffectAfterAnime store their work in Action. It is invoked
        // later in this same call, only when the skill has not fully missed and the target still
        // has HP.
        bool isDealEffectAfterAnime = false;
        UnityEngine.Events.UnityAction Action = delegate
        {

        };
        
        // The TURN damage kinds deal nothing now. The target and actor animation fields and the
        // effect file are cleared, so no hit animation or effect is left for this step. A
        // TURN_DAMAGE entry is added to the target's turn effects unless IsSkillAllMiss is set.
        if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_POWER)
        {
            //skill effect前置扣除會在當下回合影響
            targetAnime = null;
            GlobalValues.GameValues.TargetNowAnime = null;
            GlobalValues.GameValues.TargetNowEffectFile = "";
            TargetEffectFile = "";
            GlobalValues.GameValues.TargetNowAnimeStateName = "";
            GlobalValues.GameValues.ActorNowAnime = null;
            GlobalValues.GameValues.ActorNowAnimeStateName = "";
            if (!GlobalValues.GameValues.IsSkillAllMiss)
            {
                // para_A is stored as the per-turn value and para_B as the number of turns.
                // DealUnitTurnEffect applies TURN_INT entries on later turns.
                DealTurnEffectCommonFunc("TURN_DAMAGE", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.TURN_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            }
            TargetEffectFile = "";
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_DIGIT)
        {
            //skill effect前置扣除會在當下回合影響
            targetAnime = null;
            GlobalValues.GameValues.TargetNowAnime = null;
            GlobalValues.GameValues.TargetNowEffectFile = "";
            GlobalValues.GameValues.TargetNowAnimeStateName = "";
            GlobalValues.GameValues.ActorNowAnime = null;
            GlobalValues.GameValues.ActorNowAnimeStateName = "";
            if (!GlobalValues.GameValues.IsSkillAllMiss)
            {
                DealTurnEffectCommonFunc("TURN_DAMAGE", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.TURN_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            }
            TargetEffectFile = "";
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_TECH)
        {
            //skill effect前置扣除會在當下回合影響
            targetAnime = null;
            GlobalValues.GameValues.TargetNowAnime = null;
            GlobalValues.GameValues.TargetNowEffectFile = "";
            TargetEffectFile = "";
            GlobalValues.GameValues.TargetNowAnimeStateName = "";
            GlobalValues.GameValues.ActorNowAnime = null;
            GlobalValues.GameValues.ActorNowAnimeStateName = "";
            if (!GlobalValues.GameValues.IsSkillAllMiss)
            {
                DealTurnEffectCommonFunc("TURN_DAMAGE", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.TURN_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            }
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_ALL)
        {
            //skill effect前置扣除會在當下回合影響
            targetAnime = null;
            GlobalValues.GameValues.TargetNowAnime = null;
            GlobalValues.GameValues.TargetNowEffectFile = "";
            GlobalValues.GameValues.TargetNowAnimeStateName = "";
            GlobalValues.GameValues.ActorNowAnime = null;
            GlobalValues.GameValues.ActorNowAnimeStateName = "";
            if (!GlobalValues.GameValues.IsSkillAllMiss)
            {
                DealTurnEffectCommonFunc("TURN_DAMAGE", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.TURN_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            }
            TargetEffectFile = "";
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_NONE)
        {
            //skill effect前置扣除會在當下回合影響
            targetAnime = null;
            GlobalValues.GameValues.TargetNowAnime = null;
            GlobalValues.GameValues.TargetNowEffectFile = "";
            GlobalValues.GameValues.TargetNowAnimeStateName = "";
            GlobalValues.GameValues.ActorNowAnime = null;
            GlobalValues.GameValues.ActorNowAnimeStateName = "";
            if (!GlobalValues.GameValues.IsSkillAllMiss)
            {
                DealTurnEffectCommonFunc("TURN_DAMAGE", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.TURN_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            }
            TargetEffectFile = "";
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.HEAL)
        {
            string targetStr = "玩家";
            if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
            {
                targetStr = ((FightEnemyContainerUnit)targetContainerUnit).TextName.text;
            }
            if (!GlobalValues.GameValues.IsSkillAllMiss)
            {
                GlobalFuncs.SystemMsgAddWords("目前是[" + actorStr + "]ID[" + actionUnit.FightGroupActionUnit.UnitID.ToString() + "](玩家ID為0)對[" + targetStr + "]進行治療[skill id:" + actionUnit.SkillData.ID.ToString() + "]");
                DealHP(targetKind, targetIndex, GetHeal(para_A, actionUnit), false);
            }
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.HEAL_TURN)
        {
            //skill effect前置扣除會在當下回合影響
            targetAnime = null;
            GlobalValues.GameValues.TargetNowAnime = null;
            GlobalValues.GameValues.TargetNowEffectFile = "";
            GlobalValues.GameValues.TargetNowAnimeStateName = "";
            GlobalValues.GameValues.ActorNowAnime = null;
            GlobalValues.GameValues.ActorNowAnimeStateName = "";
            DealTurnEffectCommonFunc("TURN_HEAL", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.TURN_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            TargetEffectFile = "";
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.HPMAX_UP)
        {
            // The command string names a container class and field for the turn effect to change:
            // 'FightPlayerContainerUnit^HPMax' or the Enemy form. para_A is the amount and para_B
            // the number of turns.
            Action = delegate 
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                DealTurnEffectCommonFunc("Fight"+ tmpStr+"ContainerUnit^HPMax", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.HPMAX_DOWN)
        {
            Action = delegate 
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                // HPMAX_DOWN reuses the same command with para_A negated; CRITICAL_DOWN, HIT_DOWN
                // and DODGGE_DOWN below do the same with their fields.
                DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^HPMax", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, -para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.OVERLOAD_UP)
        {
            // Raises the player's overload whatever the target is, and logs the new total.
            Action = delegate
            {
                GlobalFuncs.SystemMsgAddWords("目前技能有增加超載值:");
                FightScene.playerUnit.Overload += para_A;
                GlobalFuncs.SystemMsgAddWords("目前超載值為:["+ FightScene.playerUnit.Overload .ToString() + "](增加:[" + para_A.ToString() + "]");
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.OVERLOAD_TURN_UP)
        {
            //skill effect前置扣除會在當下回合影響
            targetAnime = null;
            GlobalValues.GameValues.TargetNowAnime = null;
            GlobalValues.GameValues.TargetNowEffectFile = "";
            GlobalValues.GameValues.TargetNowAnimeStateName = "";
            GlobalValues.GameValues.ActorNowAnime = null;
            GlobalValues.GameValues.ActorNowAnimeStateName = "";
            // TURN_OVERLOAD is stored like the other TURN_INT kinds, with no IsSkillAllMiss test.
            DealTurnEffectCommonFunc("TURN_OVERLOAD", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.TURN_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            TargetEffectFile = "";
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.ADD_UNHIDE_RATE_TURN)
        {
            Action = delegate
            {
                // This kind changes PlayerData^ActionUnhide rather than a container field.
                DealTurnEffectCommonFunc("PlayerData^ActionUnhide", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.NO_USE_HEAD)
        {
            Action = delegate
            {
                // The disable effects store 1 as the value and para_A as the number of turns. The
                // buff kinds instead use para_A as the value and para_B as the turns.
                DealTurnEffectCommonFunc("FightPlayerContainerUnit^DizzyHead", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, 1, para_A);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.NO_USE_BODY)
        {
            Action = delegate
            {
                DealTurnEffectCommonFunc("FightPlayerContainerUnit^DizzyBody", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, 1, para_A);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.NO_USE_LIMBS)
        {
            Action = delegate
            {
                DealTurnEffectCommonFunc("FightPlayerContainerUnit^DizzyLimbs", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, 1, para_A);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.NO_USE_CHIP)
        {
            Action = delegate
            {
                DealTurnEffectCommonFunc("FightPlayerContainerUnit^DizzyChip", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, 1, para_A);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.ATK_DAMAGE_INCREASE_UP)
        {
            Action = delegate
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                // The four damage-modifier kinds write the percentage fields that GetDamage
                // divides by 100.
                DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^AtkDamageIncrease", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DEF_DAMAGE_REDUCE_UP)
        {
            Action = delegate
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^DefDamageReduce", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.ATK_DAMAGE_REDUCE_UP)
        {
            Action = delegate
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^AtkDamageReduce", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DEF_DAMAGE_INCREASE_UP)
        {
            Action = delegate
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^DefDamageIncrease", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.CRITICAL_UP)
        {
            Action = delegate
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                // CriticalRate is the threshold that the critical roll in GetDamage is compared
                // against.
                DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^CriticalRate", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.CRITICAL_DOWN)
        {
            Action = delegate
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^CriticalRate", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, -para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.HIT_UP)
        {
            Action = delegate
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                // HitRate and DodgeRate, changed by the four kinds here and below, are the two
                // sides of the difference in CheckHit.
                DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^HitRate", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.HIT_DOWN)
        {
            Action = delegate
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^HitRate", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, -para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DODGGE_UP)
        {
            Action = delegate
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^DodgeRate", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DODGGE_DOWN)
        {
            Action = delegate
            {
                string tmpStr = "Player";
                if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                {
                    tmpStr = "Enemy";
                }
                DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^DodgeRate", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, -para_A, para_B);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DIZZY)
        {
            Action = delegate
            {
                // Dizzy rolls 0 to 98 against para_A as a percentage, so 40 succeeds on rolls 0 to
                // 39. Success adds a Dizzy turn effect with value 1 for para_B turns; failure
                // shows the miss text.
                GlobalFuncs.SystemMsgAddWords("ID為[" + actorContainerUnit.ID.ToString() + "\"(ID為0是玩家)]對ID為[" + targetContainerUnit.ID.ToString() + "]使用暈眩.成功機率為[" + para_A.ToString() + "%]");
                int randomBounds = UnityEngine.Random.Range(0, 99);
                string randomStr = "(暈眩失敗)";
                if (randomBounds < para_A)
                {
                    randomStr = "(暈眩成功)";
                    string tmpStr = "Player";
                    if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                    {
                        tmpStr = "Enemy";
                    }
                    DealTurnEffectCommonFunc("Fight" + tmpStr + "ContainerUnit^Dizzy", GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.VAR_INT, targetKind, actionUnit, targetIndex, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, TargetEffectFile, 1, para_B);
                }
                else
                {
                    MissAnime(targetContainerUnit);
                }
                GlobalFuncs.SystemMsgAddWords("暈眩骰子為:[" + randomBounds.ToString() + "]" + randomStr);
            };
            isDealEffectAfterAnime = true;
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.CHANGE_NEXT_ENEMYACTIONS)
        {
            // When an action with a change kind runs on its own, only the target visuals are
            // cleared. These kinds take effect through the interrupt block above, when another
            // skill interrupts the card that carries them.
            targetAnime = null;
            GlobalValues.GameValues.TargetNowAnime = null;
            GlobalValues.GameValues.TargetNowAnimeStateName = "";
            GlobalValues.GameValues.TargetNowEffectFile = "";
            TargetEffectFile = "";
        }
        else if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.CHANGE_THIS_ACTION)
        {
            targetAnime = null;
            GlobalValues.GameValues.TargetNowAnime = null;
            GlobalValues.GameValues.TargetNowAnimeStateName = "";
            GlobalValues.GameValues.TargetNowEffectFile = "";
            TargetEffectFile = "";
        }

        // Runs the stored Action now. If the skill has fully missed or the target is at 0 HP or
        // below, the target visuals are cleared instead.
        if (isDealEffectAfterAnime)
        {
            if (!GlobalValues.GameValues.IsSkillAllMiss&&targetContainerUnit.HP>0) Action.Invoke();
            else
            {
                targetAnime = null;
                GlobalValues.GameValues.TargetNowAnime = null;
                GlobalValues.GameValues.TargetNowAnimeStateName = "";
                GlobalValues.GameValues.TargetNowEffectFile = "";
                TargetEffectFile = "";
            }
        }
          
        //skill effect最後結算
        int maxNow = GlobalValues.GameValues.NowFightEnemyGroupActionIndex;
        if (actorContainerUnit.GetType() == typeof(FightPlayerActionUnit))
        {
            maxNow = GlobalValues.GameValues.NowFightPlayerGroupActionIndex;
        }
        // Only the first action of a group keeps a target Animator. At a group action index above
        // 0 the animation fields are cleared, which also skips the direct damage and effect steps
        // below. The index read is the enemy one unless the actor type test above selects the
        // player one.
        if (maxNow > 0)
        {
            targetAnime = null;
            GlobalValues.GameValues.TargetNowAnime = null;
            GlobalValues.GameValues.TargetNowAnimeStateName = "";
        }
       
        // Direct effects need a target Animator. TURN kinds, change kinds, deferred effects that
        // missed, and later actions in a group have already cleared it.
        if (targetAnime != null)
        {
            if (skillHurtKind == GlobalValues.FIGHT_PARAMETER.SKILL_KIND_ENUM.HURT)
            {
                // Only the five direct damage kinds roll for a hit here, and they reuse the
                // interrupt block's roll if one was made.
                if (actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_POWER|| actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_DIGIT
                    || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TECH || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_ALL
                    || actorSkillEffectKind == GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_NONE)
                {
                    if (!isListenMiss)
                    {
                        isListenMiss = true;
                        isHit = CheckHit(actionUnit, actorContainerUnit, targetContainerUnit, actorStr);
                    }
                    if (isHit)
                    {
                        // IsSkillAllMiss is overwritten by each roll, so after an area loop it
                        // reflects the last target rolled. Later actions of the same group test
                        // it.
                        GlobalValues.GameValues.IsSkillAllMiss = false;
                        bool isDmgCritical = false;
                        // The first hit uses para_A as the multiplier. DealHP gets the critical
                        // flag so it can pick the critical text.
                        int add_HP_Value = GetDamage(actionUnit, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, para_A, ref isDmgCritical);
                        DealHP(targetKind, targetIndex, add_HP_Value, isDmgCritical);
                        // A non-zero para_B means a second hit, with para_B as the multiplier and
                        // its own critical roll. It is built as a delegate for
                        // GlobalFuncs.RunMyCoroutine.
                        if (para_B != 0 && actorSkillEffectKind != GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_POWER
                            && actorSkillEffectKind != GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_DIGIT && actorSkillEffectKind != GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_TECH
                            && actorSkillEffectKind != GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_ALL && actorSkillEffectKind != GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.DAMAGE_TURN_NONE)//下回合算法
                        {
                            UnityEngine.Events.UnityAction secondHurtAction = delegate
                            {
                                GlobalFuncs.SystemMsgAddWords("技能連擊:");
                                bool isDmgCritical = false;
                                int add_HP_Value = GetDamage(actionUnit, actorContainerUnit, targetContainerUnit, actorSkillEffectKind, para_B, ref isDmgCritical);
                                DealHP(targetKind, targetIndex, add_HP_Value, isDmgCritical);
                            };
                            // Scheduled on the target's GameObject with SECOND_HURT_DELAY. The
                            // delegate calls GetDamage again at run time, so it uses the buff
                            // values current then.
                            GlobalFuncs.RunMyCoroutine(targetContainerUnit.gameObject, secondHurtAction, GlobalValues.FIGHT_PARAMETER.SECOND_HURT_DELAY);
                        }
                    }
                    else
                    {
                        GlobalValues.GameValues.IsSkillAllMiss = true;
                        MissAnime(targetContainerUnit);
                    }
                }
            }
            // After a miss the shared state name is cleared, so no hit animation is left for the
            // target.
            if (!isHit)
            {
                GlobalValues.GameValues.TargetNowAnimeStateName = "";
            }

            // Effects spawn only on a hit, and only when IsCreateEffect allows it. All-enemy
            // skills place one effect on the shared container (index −1), all-player skills also
            // use −1, and other skills spawn on the target's slot.
            if (TargetEffectFile != "")
            {
                if (isHit)
                {   
                    GlobalValues.FIGHT_PARAMETER.TARGET_ENUM skillTarget = (GlobalValues.FIGHT_PARAMETER.TARGET_ENUM)actionUnit.SkillData.Target;
                    if (skillTarget == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.PLAYER_ALL_ENEMIES || skillTarget == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.ENEMY_ALL_ENEMIES)
                    {
                        if (IsCreateEffect && TargetEffectFile != "") CreateEffect(GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY, -1, TargetEffectFile);
                    }
                    else
                    {
                        int effectFightIndex = targetIndex;
                        if (skillTarget == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.PLAYER_ALL_PLAYER || skillTarget == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.ENEMY_ALL_PLAYER)
                        {
                            effectFightIndex = -1;
                        }
                        if (IsCreateEffect && TargetEffectFile != "") CreateEffect(targetKind, effectFightIndex, TargetEffectFile);
                    }
                }
            }

            // The main target's animation is left in TargetNowAnimeStateName. Other targets play
            // theirs here on targetAnime, but only on a hit and when the skill names a state.
            if ((targetIndex != GlobalValues.GameValues.TargetNowIndex && actionUnit.SkillData.TargetAnimeState != "")&&isHit)
            {
                targetAnime.Play(actionUnit.SkillData.TargetAnimeState);
            }
        }

        // Set when neither a target animation state nor an effect file remains.
        // HandleNowPlayerAction and HandleNowEnemyAction clear it again at the start of each step.
        if (GlobalValues.GameValues.TargetNowAnimeStateName == "" && TargetEffectFile == "")
        {
            GlobalValues.GameValues.IsNextActionUnitNotWait = true;
        }

    }

    /// <summary>
    /// Shows the floating miss text over a container. It clones TextMissObj with the same
    /// DisableDestroyEvent switch that DealHP uses on its number templates.
    /// </summary>
    public void MissAnime(FightContainerUnitParent targetContainerUnit)
    {
        targetContainerUnit.TextMissObj.GetComponentInChildren<DisableDestroyEvent>().enabled = false;
        GameObject textObj = Instantiate(targetContainerUnit.TextMissObj, targetContainerUnit.TextMissObj.transform.parent);
        textObj.SetActive(true);
        textObj.GetComponentInChildren<Animator>().Play("Play", 0);
        textObj.GetComponentInChildren<DisableDestroyEvent>().enabled = true;
    }

    /// <summary>
    /// Creates a turn-effect object under the target's TurnEffectListTra and appends it to the
    /// target's TurnEffectList, where DealUnitTurnEffect later applies and counts it down.
    /// commandStr is 'Class^Field' for VAR_INT or a TURN_* name for TURN_INT. para_A is the value
    /// and para_B the number of turns.
    /// </summary>
    private void DealTurnEffectCommonFunc(string commandStr, GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND commandKind, GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM targetKind, FightActionUnitParent actionUnit, int targetIndex, FightContainerUnitParent actorContainerUnit, FightContainerUnitParent targetContainerUnit,
        GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM actorSkillEffectKind, string TargetEffectFile, int para_A, int para_B)
    {
        FightContainerTurnEffectUnitParent turnEffectUnit;
        string actorStr = "";
        string targetStr = "";

        // Exact type test on the action unit; it only affects the log text.
        if (actionUnit.GetType() == typeof(FightPlayerActionUnit))
        {
            actorStr = "我方";
        }
        else
        {
            actorStr = "敵人";
        }

        // Enemy and player targets use different prefabs and component types, and both are held
        // through the shared FightContainerTurnEffectUnitParent base.
        if (targetKind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
        {
            turnEffectUnit = Instantiate(FightScene.EnemyEffectTurnPrefabObj, targetContainerUnit.TurnEffectListTra).GetComponent<FightEnemyContainerTurnEffectUnit>();
            targetStr = "敵人";
        }
        else
        {
            turnEffectUnit = Instantiate(FightScene.PlayerEffectTurnPrefabObj, targetContainerUnit.TurnEffectListTra).GetComponent<FightPlayerContainerTurnEffectUnit>();
            targetStr = "我方";
        }
        
        // The target kind, command, actor and target containers, and effect kind are copied onto
        // the unit so it can act on later turns without this call's locals.
        turnEffectUnit.TargetKind = targetKind;
        turnEffectUnit.CommandStr = commandStr;
        turnEffectUnit.CommandKind = commandKind;
        turnEffectUnit.ActorContainerUnit = actorContainerUnit;
        turnEffectUnit.TargetContainerUnit = targetContainerUnit;
        // The entry gets a fresh action unit that holds only the caster's interrupt count at this
        // moment, copied as an int, so later changes to the caster's group do not reach it.
        turnEffectUnit.actionUnit = new FightActionUnitParent();
        turnEffectUnit.actionUnit.FightGroupActionUnit = new FightGroupActionUnitParent();
        turnEffectUnit.actionUnit.FightGroupActionUnit.InterruptTime = actionUnit.FightGroupActionUnit.InterruptTime;
        turnEffectUnit.actorSkillEffectKind = actorSkillEffectKind;
        if (turnEffectUnit.TextName != null)
        {
            // The label is looked up in the TurnEffectInfo table under '<effect number>_name' in
            // the current language. The label and key are also recorded in
            // NowFightTurnEffectNameKeyDict.
            string effectKey = ((int)actorSkillEffectKind).ToString() + "_name";
            GlobalFuncs.SetText(turnEffectUnit.TextName.gameObject, GlobalValues.GameObjs.TextTableResLoadDic["TurnEffectInfo".ToLower()].GetFieldTextForLanguage(effectKey, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
            GlobalValues.GameValues.NowFightTurnEffectNameKeyDict.Add(turnEffectUnit.TextName,effectKey);
        }
        // The target animation name, effect file and slot index are kept with the entry alongside
        // its value and turn count.
        turnEffectUnit.TargetAnimeStr = actionUnit.SkillData.TargetAnimeState;
        turnEffectUnit.TargetEffectFile = TargetEffectFile;
        turnEffectUnit.TargetIndex = targetIndex;
        turnEffectUnit.ValueInt = para_A;
        turnEffectUnit.Turn = para_B;
        // The icon key is 'turneffect_<effect number>' in lower case. A missing sprite is only
        // logged.
        string effectLoadIconFile = (("TurnEffect_" + ((int)actorSkillEffectKind).ToString())).ToLower();
        if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(effectLoadIconFile))
        {
            GlobalFuncs.ErrorLog("Addressable Image has no this file["+ effectLoadIconFile + "]");
        }
        else if (turnEffectUnit.IconImage != null)
        {
            turnEffectUnit.IconImage.sprite = GlobalValues.GameObjs.SprResLoadDic[effectLoadIconFile];
        }
        // A Turn of 0 or less is logged, and the method returns before the entry joins
        // TurnEffectList.
        if (turnEffectUnit.Turn <= 0)
        {
            string strTurn = "技能ID為[" + actionUnit.SkillData.ID.ToString() + "]使用的技能效果[" + System.Enum.GetName(typeof(GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM), actorSkillEffectKind) + "(志明網頁的技能效果數字為" + ((int)actorSkillEffectKind).ToString() + ")]使用回合不得填此數字:" + para_B.ToString();
            GlobalFuncs.SystemMsgAddWords(strTurn,GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(strTurn);
            return;
        }
        GlobalFuncs.SystemMsgAddWords(actorStr + "容器index[" + turnEffectUnit.ActorContainerUnit.transform.GetSiblingIndex().ToString() + "](我方為0)對"
            + targetStr + "的容器index[" + targetIndex.ToString() + "]使用了回合效果技能[" + actionUnit.SkillData.ID.ToString()
            + "]造成效果[" +
            System.Enum.GetName(typeof(GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM), actorSkillEffectKind) +
            "(志明網頁的技能效果數字為" + ((int)actorSkillEffectKind).ToString() +
            ")]" + para_B.ToString() +
            "回合(回合扣除會在輪到玩家一開始扣除，因此敵人要使用的話UP型至少要填1,Down型至少要填2比較有效果)");
        targetContainerUnit.TurnEffectList.Add(turnEffectUnit);
    }

    /// <summary>
    /// Makes one hit roll and logs it. The hit chance, in percent, is the actor's HitRate minus the
    /// target's DodgeRate, both already including buffs.
    /// </summary>
    public bool CheckHit(FightActionUnitParent actionUnit, FightContainerUnitParent actorContainerUnit, FightContainerUnitParent targetContainerUnit, string actorStr)
    {
        bool isHit=false;

        string targetStr = "玩家";
        if (targetContainerUnit.GetType() == typeof(FightEnemyContainerUnit))
        {
            // Exact type test, only used to pick the name shown in the log.
            targetStr = ((FightEnemyContainerUnit)targetContainerUnit).TextName.text;
        }
        GlobalFuncs.SystemMsgAddWords("目前是[" + actorStr + "回合]ID[" + actionUnit.FightGroupActionUnit.UnitID.ToString() + "]對[" + targetStr + "]進行使用Skill ID為[" + actionUnit.SkillData.ID.ToString() + "]的攻擊");
        int pointValue = actorContainerUnit.HitRate - targetContainerUnit.DodgeRate;
        GlobalFuncs.SystemMsgAddWords("判斷命中率為[" + pointValue.ToString() + "](行動者命中率{已包含buff與debuff計算}[" + actorContainerUnit.HitRate.ToString() + "]-目標者的閃躲率{已包含buff與debuff計算}[" + targetContainerUnit.DodgeRate.ToString() + "])");

        // The roll is 0 to 98, and a hit needs a roll below HitRate − DodgeRate. Example: 90 − 20
        // = 70 hits on rolls 0 to 69. A difference of 0 or less never hits; 99 or more always
        // hits.
        int randomBounds = UnityEngine.Random.Range(0, 99);
        if (randomBounds < pointValue)
        {
            isHit = true;
            GlobalFuncs.SystemMsgAddWords("是否命中的骰子擲出為[" + randomBounds.ToString() + "](命中)");
        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("是否命中的骰子擲出為[" + randomBounds.ToString() + "](Miss)");
        }

        return isHit;
    }

    /// <summary>
    /// Checks an Animator and a state name taken from skill data. A missing Animator is only
    /// logged. A state the Animator does not have is logged and both refs are cleared, so the
    /// caller's fields end up null and empty.
    /// </summary>
    public void CheckAnimeError(FightActionUnitParent actionUnit, ref Animator anime, ref string animeState)
    {
        if (animeState != "" && anime == null)
        {
            string str = "ID[" + actionUnit.FightGroupActionUnit.UnitID.ToString() + "]在使用技能資料ID為[" + actionUnit.FightGroupActionUnit.SkillID.ToString() + "]讀取的Animator Component為Null";
            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(str);
        }
        if (animeState!="" && anime != null && !GlobalFuncs.CheckHadAnimeState(anime, animeState))
        {
            string name = actionUnit.FightGroupActionUnit.UnitID.ToString();
            // A UnitID of 0 marks the player in these messages, so the player's container name is
            // shown instead.
            if (actionUnit.FightGroupActionUnit.UnitID == 0)
            {
                name = "玩家[" + actionUnit.FightGroupActionUnit.CoainterUnit.name+"]";
            }
            string str = "ID[" + name + "]在使用技能資料ID為[" + actionUnit.FightGroupActionUnit.SkillID.ToString() + "]本身或對象並沒有此動畫狀態[" + animeState + "],此時呼叫該動畫的Animator transform[" + anime.transform.name + "]";
            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(str);
            anime = null;
            animeState = "";
        }
    }

    /// <summary>
    /// Prepares the actor side of the current player action. It reads the front group of
    /// NowFightPlayerGroupActionList at NowFightPlayerGroupActionIndex and sets ActorNowIndex,
    /// ActorNowTra and TargetNowIndex. An empty queue, a group without an ActionList, or an index
    /// past its end hands the turn to the enemy through EnemyTurn; the last two also log an error.
    /// </summary>
    public void HandleNowPlayerAction()
    {
        // Cleared at the start of every step; DealSingleTarget sets it again when nothing is left
        // to wait for.
        GlobalValues.GameValues.IsNextActionUnitNotWait = false;

        if (GlobalValues.GameValues.NowFightPlayerGroupActionList.Count != 0)
        {
            if (GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList == null)
            {
                GlobalFuncs.ErrorLog("GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList不該是Null(SkillID:"+ GlobalValues.GameValues.NowFightPlayerGroupActionList[0].SkillID.ToString()+")");
                EnemyTurn();
                return;
            }
            if (GlobalValues.GameValues.NowFightPlayerGroupActionIndex >= GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList.Count)
            {
                GlobalFuncs.ErrorLog("GlobalValues.GameValues.NowFightPlayerGroupActionIndex[" + GlobalValues.GameValues.NowFightPlayerGroupActionIndex.ToString()+ "]不該超過GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList長度["+ GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList.Count.ToString()+ "](SkillID:" + GlobalValues.GameValues.NowFightPlayerGroupActionList[0].SkillID.ToString() + ")");
                EnemyTurn();
                return;
            }

            // ActorNowIndex comes from the action unit and indexes GroupPlayerTra.
            GlobalValues.GameValues.ActorNowIndex = GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex].ActorNowIndex;
            GlobalValues.GameValues.ActorNowTra = FightScene.GroupPlayerTra.GetChild(GlobalValues.GameValues.ActorNowIndex);
            // A multi-action skill animates the actor once: later actions in the group clear the
            // actor Animator and state.
            if (GlobalValues.GameValues.NowFightPlayerGroupActionIndex == 0)
            {
                GlobalValues.GameValues.ActorNowAnime = GlobalValues.GameValues.ActorNowTra.GetComponent<FightPlayerContainerUnit>().MainTra.GetComponentInChildren<Animator>();
                GlobalValues.GameValues.ActorNowAnimeStateName = GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex].SkillData.ActorAnimeState;
            }
            else
            {
                GlobalValues.GameValues.ActorNowAnime = null;
                GlobalValues.GameValues.ActorNowAnimeStateName = "";
            }
            // HandleNowPlayerTargetAction reads this index, and its PLAYER_LAST_ENEMY branch
            // overwrites it.
            GlobalValues.GameValues.TargetNowIndex = GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex].TargetIndex;

            // Checked only when an Animator was found. A state missing from that Animator clears
            // both fields.
            if (GlobalValues.GameValues.ActorNowAnime != null)
            {
                CheckAnimeError(GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex], ref GlobalValues.GameValues.ActorNowAnime, ref GlobalValues.GameValues.ActorNowAnimeStateName);
            }
        }
        else
        {
            EnemyTurn();
        }
    }

    /// <summary>
    /// Resolves the current player action against its targets, chosen by the skill's Target value,
    /// then adds overload and advances the action index. Nothing happens when the queue is empty.
    /// An enemy-side Target value is only logged, and the index still advances.
    /// </summary>
    public void HandleNowPlayerTargetAction()
    {
        GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM kind = GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY;

        if (GlobalValues.GameValues.NowFightPlayerGroupActionList.Count != 0)
        {
            GlobalValues.FIGHT_PARAMETER.TARGET_ENUM targetEnum = (GlobalValues.FIGHT_PARAMETER.TARGET_ENUM)GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex].SkillData.Target;
            if (targetEnum== GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.PLAYER_FIRST_ENEMY)
            {
                kind = GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY;

                DealSingleTarget(kind, GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex], GlobalValues.GameValues.TargetNowIndex);
            }
            else if (targetEnum == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.PLAYER_LAST_ENEMY)
            {
                kind = GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY;
                // Scans from slot 0 and takes the first enemy with HP above 0; if none is alive,
                // it stays 0. The choice is written to TargetNowIndex and back into the action
                // unit.
                int tmpIndex = 0;
                for (int i = 0, count = FightScene.GroupEnemyTra.childCount; i < count; i++)
                {
                    FightEnemyContainerUnit tmpUnit = FightScene.GroupEnemyTra.GetChild(i).GetComponent<FightEnemyContainerUnit>();
                    if (tmpUnit.HP > 0)
                    {
                        tmpIndex = i;
                        break;
                    }
                }
                GlobalValues.GameValues.TargetNowIndex = tmpIndex;
                GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex].TargetIndex = tmpIndex;

                DealSingleTarget(kind, GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex], GlobalValues.GameValues.TargetNowIndex);
            }
            else if (targetEnum == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.PLAYER_ALL_ENEMIES)
            {
                kind = GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY;
                // Every living enemy is hit in slot order. Only the first call may create the
                // effect, so an all-enemy effect spawns once.
                bool isCreateEffect = true;
                for (int i = 0, count = FightScene.GroupEnemyTra.childCount; i < count; i++)
                {
                    FightEnemyContainerUnit unit = FightScene.GroupEnemyTra.GetChild(i).GetComponent<FightEnemyContainerUnit>();
                    if (unit.HP > 0)
                    {
                        DealSingleTarget(kind, GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex], i, isCreateEffect);
                        if (isCreateEffect) isCreateEffect = false;
                    }
                }
            }
            else if (targetEnum == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.PLAYER_SELF|| targetEnum == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.PLAYER_ALL_PLAYER)
            {
                // Self and all-player skills both make one call at TargetNowIndex, since
                // DealSingleTarget resolves any non-enemy target to FightScene.playerUnit.
                kind = GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.PLAYER;

                DealSingleTarget(kind, GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex], GlobalValues.GameValues.TargetNowIndex);
            }
            else
            {
                Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex].FightGroupActionUnit.SkillID.ToString()+ "]的Target填錯資料了,在我方回合出現敵人技能,填了["+ targetEnum.ToString() + "]");
            }

            // The target Animator left by DealSingleTarget is checked against its state name; a
            // missing state clears both.
            if (GlobalValues.GameValues.TargetNowAnime != null)
            {
                CheckAnimeError(GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightPlayerGroupActionIndex], ref GlobalValues.GameValues.TargetNowAnime, ref GlobalValues.GameValues.TargetNowAnimeStateName);
            }

            // The group's OverLoadGain is added once, on its first action, and not at all during
            // an overload turn.
            if (!GlobalValues.GameValues.IsFightThisTurnOverLoad && GlobalValues.GameValues.NowFightPlayerGroupActionIndex == 0)
            {
                int addValue = GlobalValues.GameValues.NowFightPlayerGroupActionList[0].OverLoadGain;
                FightScene.playerUnit.Overload += addValue;
            }

            // Advances to the next action of the front group.
            GlobalValues.GameValues.NowFightPlayerGroupActionIndex += 1;
            // A finished group that came from a skill toggle spends one Ammo, switches its toggle
            // off and resets the index. The group itself is not removed here.
            if (GlobalValues.GameValues.NowFightPlayerGroupActionIndex >= GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList.Count&&GlobalValues.GameValues.NowFightPlayerGroupActionList[0].OriginSkillUnit!=null)
            {
                GlobalValues.GameValues.NowFightPlayerGroupActionList[0].OriginSkillUnit.Ammo -= 1;
                GlobalValues.GameValues.NowFightPlayerGroupActionList[0].OriginSkillUnit.Toggle.isOn = false;

                GlobalValues.GameValues.NowFightPlayerGroupActionIndex = 0;
                GlobalValues.GameValues.IsSkillAllMiss = false;
            }
            // The index can only still be past the end when the test above did not reset it: a
            // group with no OriginSkillUnit, or an empty ActionList. Such a group is removed from
            // the queue.
            if (GlobalValues.GameValues.NowFightPlayerGroupActionList.Count != 0 && GlobalValues.GameValues.NowFightPlayerGroupActionIndex >= GlobalValues.GameValues.NowFightPlayerGroupActionList[0].ActionList.Count)
            {
                GlobalValues.GameValues.NowFightPlayerGroupActionIndex = 0;
                GlobalValues.GameValues.IsSkillAllMiss = false;
                if (GlobalValues.GameValues.NowFightPlayerGroupActionList[0].OriginSkillUnit == null)
                {
                    GlobalValues.GameValues.NowFightPlayerGroupActionList.RemoveAt(0);
                }
            }
        }
    }

    /// <summary>
    /// Counts dead enemies (HP 0 or below), sets IsThisFightWin when every slot is dead, and
    /// rebuilds EnemyDeadIndexList in ascending slot order. Returns true when at least one dead
    /// enemy still has children under MainTra.
    /// </summary>
    public bool CheckEnemyDead()
    {
        bool haveAnimationUnitDead = false;

        int totalEnemyCount = FightScene.GroupEnemyTra.childCount;
        int deadEnemyCount = 0;
        GlobalValues.GameValues.EnemyDeadIndexList = new List<int>();
        for (int i = 0; i < totalEnemyCount; i++)
        {
            FightEnemyContainerUnit enemyUnit = FightScene.GroupEnemyTra.GetChild(i).GetComponent<FightEnemyContainerUnit>();
            if (enemyUnit.HP <= 0)
            {
                deadEnemyCount += 1;
                // Dead enemies with nothing under MainTra still count toward the win, but are not
                // listed for death handling.
                if (enemyUnit.MainTra.childCount != 0)
                {
                    haveAnimationUnitDead = true;
                    GlobalValues.GameValues.EnemyDeadIndexList.Add(i);
                }
            }
        }

        if (deadEnemyCount == totalEnemyCount)
        {
            GlobalValues.GameValues.IsThisFightWin = true;
        }

        return haveAnimationUnitDead;
    }

    /// <summary>
    /// For each listed dead enemy, removes its queued group actions from
    /// NowFightEnemyGroupActionList, and during a passive round from TmpFightEnemyGroupActionList
    /// too, then plays Die. The last listed enemy does not play here. Its Animator and the Die
    /// state go into the target slot in the player phase or the actor slot in the enemy phase, so
    /// its death plays through the shared fields.
    /// </summary>
    public void EnemyDeadAnimePlay(GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM thisTurn)
    {
        for (int i = 0; i < GlobalValues.GameValues.EnemyDeadIndexList.Count; i++)
        {
            FightEnemyContainerUnit enemyUnit = FightScene.GroupEnemyTra.GetChild(GlobalValues.GameValues.EnemyDeadIndexList[i]).GetComponent<FightEnemyContainerUnit>();

            //delete Enemy NowAction unit
            List<FightEnemyGroupActionUnit> deleteActionUnit = new List<FightEnemyGroupActionUnit>();
            // Matches are gathered first and removed afterwards, so the list is not changed while
            // it is being indexed.
            for (int j = 0; j < GlobalValues.GameValues.NowFightEnemyGroupActionList.Count; j++)
            {
                if (GlobalValues.GameValues.NowFightEnemyGroupActionList[j].CoainterUnit == enemyUnit)
                {
                    deleteActionUnit.Add(GlobalValues.GameValues.NowFightEnemyGroupActionList[j]);
                }
            }
            for(int j = 0; j < deleteActionUnit.Count; j++)
            {
                GlobalValues.GameValues.NowFightEnemyGroupActionList.Remove(deleteActionUnit[j]);
            }

            // During a passive round the normal enemy actions wait in the Tmp list, so they are
            // cleaned as well.
            if (GlobalValues.GameValues.IsActivePassiveSkill)
            {
                deleteActionUnit = new List<FightEnemyGroupActionUnit>();
                for (int j = 0; j < GlobalValues.GameValues.TmpFightEnemyGroupActionList.Count; j++)
                {
                    if (GlobalValues.GameValues.TmpFightEnemyGroupActionList[j].CoainterUnit == enemyUnit)
                    {
                        deleteActionUnit.Add(GlobalValues.GameValues.TmpFightEnemyGroupActionList[j]);
                    }
                }
                for (int j = 0; j < deleteActionUnit.Count; j++)
                {
                    GlobalValues.GameValues.TmpFightEnemyGroupActionList.Remove(deleteActionUnit[j]);
                }
            }

            Animator enemyAnime = enemyUnit.MainTra.GetComponentInChildren<Animator>();
            if (enemyAnime != null)
            {
                // Slot indices in the list are unique, so this equality is true only for the last
                // entry.
                if (GlobalValues.GameValues.EnemyDeadIndexList[i] == GlobalValues.GameValues.EnemyDeadIndexList[GlobalValues.GameValues.EnemyDeadIndexList.Count - 1])
                {
                    if (thisTurn == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.PLAYER)
                    {
                        GlobalValues.GameValues.TargetNowAnime = enemyAnime;
                        GlobalValues.GameValues.TargetNowAnimeStateName = "Die";
                    }
                    else
                    {
                        GlobalValues.GameValues.ActorNowAnime = enemyAnime;
                        GlobalValues.GameValues.ActorNowAnimeStateName = "Die";
                    }
                }
                else
                {
                    // Non-last dead enemies start their Die state directly; an enemy with no
                    // Animator under MainTra plays nothing.
                    enemyAnime.Play("Die");
                }
            }
        }
    }

    /// <summary>
    /// Destroys every slot index still in EnemyDeadIndexList through FightScene.DestroyEnemy.
    /// </summary>
    public void DestroyDeadList()
    {
        for (int i = 0; i < GlobalValues.GameValues.EnemyDeadIndexList.Count; i++)
        {
            DestroyEnemy(GlobalValues.GameValues.EnemyDeadIndexList[i]);
        }
    }

    public void DestroyEnemy(int enemyIndex)
    {
        FightScene.DestroyEnemy(enemyIndex);
    }

    /// <summary>
    /// Handles a death in the final enemy slot. When the highest dead index is the last slot, it
    /// searches backwards for a living enemy to move there and records the move in the EnemyChange*
    /// fields. It then points queued enemy actions at the new index and pops that index from
    /// EnemyDeadIndexList. Otherwise it only clears IsFightChangePos. The list must not be empty.
    /// </summary>
    public void DeadHandleToSetChangeIndex()
    {
        if (GlobalValues.GameValues.EnemyDeadIndexList[GlobalValues.GameValues.EnemyDeadIndexList.Count-1] == DefaultEnemyPosList.Count-1)
        {
            GlobalValues.GameValues.IsFightChangePos = true;
            GlobalValues.GameValues.EnemyChangeTargetIndex = GlobalValues.GameValues.EnemyDeadIndexList[GlobalValues.GameValues.EnemyDeadIndexList.Count - 1];
            GlobalValues.GameValues.EnemyChangeTargetPos = DefaultEnemyPosList[GlobalValues.GameValues.EnemyChangeTargetIndex];
            GlobalValues.GameValues.EnemyChangeTargetScale = DefaultEnemyScaleList[GlobalValues.GameValues.EnemyChangeTargetIndex];
            // Searches from the slot just before the empty one down to 0 and stops at the first
            // living enemy that has an Animator. A living enemy without one is recorded, but the
            // search goes on, so the fields end at the last living enemy examined. With none alive
            // they keep their earlier values. Example: slot 2 dead and slot 1 alive with an
            // Animator gives start 1 and target 2.
            for (int i = GlobalValues.GameValues.EnemyChangeTargetIndex-1;i>=0;i--)
            {
                Transform tra = FightScene.GroupEnemyTra.GetChild(i);
                FightEnemyContainerUnit unit=tra.GetComponent<FightEnemyContainerUnit>();
                if (unit.HP > 0)
                {
                    GlobalValues.GameValues.EnemyChangeStartTra = tra;
                    GlobalValues.GameValues.EnemyChangeStartIndex = i;
                    GlobalValues.GameValues.EnemyChageStartAnime = unit.MainTra.GetComponentInChildren<Animator>();
                    if (GlobalValues.GameValues.EnemyChageStartAnime != null)
                    {
                        break;
                    }
                }
            }

            // Queued enemy actions that act from, or aim at, the moving enemy are pointed at its
            // new slot. Only ENEMY-kind targets are rewritten, because player targets index
            // GroupPlayerTra.
            for(int i = 0; i < GlobalValues.GameValues.NowFightEnemyGroupActionList.Count; i++)
            {
                for (int j = 0; j < GlobalValues.GameValues.NowFightEnemyGroupActionList[i].ActionList.Count; j++)
                {
                    if (GlobalValues.GameValues.NowFightEnemyGroupActionList[i].ActionList[j].ActorNowIndex == GlobalValues.GameValues.EnemyChangeStartIndex)
                    {
                        GlobalValues.GameValues.NowFightEnemyGroupActionList[i].ActionList[j].ActorNowIndex = GlobalValues.GameValues.EnemyChangeTargetIndex;
                    }
                    if (GlobalValues.GameValues.NowFightEnemyGroupActionList[i].ActionList[j].TargetIndex == GlobalValues.GameValues.EnemyChangeStartIndex&& GlobalValues.GameValues.NowFightEnemyGroupActionList[i].ActionList[j].TargetKind== GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
                    {
                        GlobalValues.GameValues.NowFightEnemyGroupActionList[i].ActionList[j].TargetIndex = GlobalValues.GameValues.EnemyChangeTargetIndex;
                    }
                }
            }

            // The moved slot is no longer treated as dead, so DestroyDeadList will not destroy the
            // object that now fills it.
            GlobalValues.GameValues.EnemyDeadIndexList.RemoveAt(GlobalValues.GameValues.EnemyDeadIndexList.Count - 1);
        }
        else
        {
            // IsFightChangePos tells later steps whether a move is pending.
            GlobalValues.GameValues.IsFightChangePos = false;
        }
    }

    /// <summary>
    /// Puts the moving enemy on the empty slot's stored position and scale, using the fields that
    /// DeadHandleToSetChangeIndex set.
    /// </summary>
    public void FSMChangeEnemyPosition()
    {
        GlobalValues.GameValues.EnemyChangeStartTra.position = GlobalValues.GameValues.EnemyChangeTargetPos;
        GlobalValues.GameValues.EnemyChangeStartTra.localScale = GlobalValues.GameValues.EnemyChangeTargetScale;
    }

    /// <summary>
    /// Swaps two enemy slots: names, sorting layers and sibling order are exchanged, and the target
    /// transform moves to the start slot's stored position and scale. The start transform's
    /// position is not written here. Out-of-range indices are logged, but the method carries on.
    /// </summary>
    public void ChangeEnemyIndex(int startIndex, int targetIndex)
    {
        if(startIndex<0|| startIndex >= FightScene.GroupEnemyTra.childCount)
        {
            Debug.LogError("use change Wrong startIndex:" + startIndex);
        }
        if (targetIndex < 0 || targetIndex >= FightScene.GroupEnemyTra.childCount)
        {
            Debug.LogError("use change Wrong targetIndex:" + targetIndex);
        }

        Transform startTra = FightScene.GroupEnemyTra.GetChild(startIndex);
        Transform targetTra = FightScene.GroupEnemyTra.GetChild(targetIndex);

        // Names and layers follow the slot, so after the swap each object carries the number of
        // the slot it now holds.
        startTra.name = "Enemy_" + targetIndex.ToString();
        targetTra.name = "Enemy_" + startIndex.ToString();

        targetTra.position = DefaultEnemyPosList[startIndex];
        targetTra.localScale = DefaultEnemyScaleList[startIndex];

        FightEnemyContainerUnit startUnit = startTra.GetComponent<FightEnemyContainerUnit>();
        // Each slot draws on its own sorting layers, 'Fight_Enemy_<slot>' with _Back and _Front
        // forms. Swapping the layers keeps the draw order tied to the slot rather than to the
        // object.
        startUnit.BackTra.GetComponent<Canvas>().sortingLayerName = "Fight_Enemy_" + targetIndex.ToString() + "_Back";
        startUnit.MainTra.GetComponent<Canvas>().sortingLayerName = "Fight_Enemy_" + targetIndex.ToString();
        startUnit.FrontTra.GetComponent<Canvas>().sortingLayerName = "Fight_Enemy_" + targetIndex.ToString() + "_Front";

        FightEnemyContainerUnit endUnit = targetTra.GetComponent<FightEnemyContainerUnit>();
        endUnit.BackTra.GetComponent<Canvas>().sortingLayerName = "Fight_Enemy_" + startIndex.ToString() + "_Back";
        endUnit.MainTra.GetComponent<Canvas>().sortingLayerName = "Fight_Enemy_" + startIndex.ToString();
        endUnit.FrontTra.GetComponent<Canvas>().sortingLayerName = "Fight_Enemy_" + startIndex.ToString() + "_Front";

        // Sibling order changes last, so GetChild(i) afterwards returns the object now in slot i.
        // With slots 0 and 2 around C, the order A, C, B becomes C, B, A and then B, C, A.
        startTra.SetSiblingIndex(targetIndex);
        targetTra.SetSiblingIndex(startIndex);
    }

    /// <summary>
    /// Instantiates the effect prefab registered under keyName, in lower case, in AnimeResLoadDic
    /// and assigns sorting layers to every Canvas, SortingGroup and particle renderer inside it. An
    /// enemy slot uses its EffectTra and the 'Fight_Enemy_&lt;slot&gt;' layers. Index −1 or a
    /// player target uses 'Fight_Container', under ContainerEffectTra, or under EffectRobotTra for
    /// a player slot.
    /// </summary>
    public void CreateEffect(GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM kind,int containerIndex, string keyName)
    {
        Transform parentTra = FightScene.ContainerEffectTra;
        string layerStr = "Fight_Enemy_";
        string indexStr = containerIndex.ToString();
        if (kind== GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY)
        {
            if (containerIndex == -1)
            {
                // An index of −1 leaves indexStr empty, so the layers become
                // 'Fight_Container_Back' and 'Fight_Container_Front'.
                layerStr = "Fight_Container";
                indexStr = "";
                parentTra = FightScene.ContainerEffectTra;
            }
            else
            {
                FightEnemyContainerUnit enemyUnit = FightScene.GroupEnemyTra.GetChild(containerIndex).GetComponent<FightEnemyContainerUnit>();
                layerStr = "Fight_Enemy_";
                parentTra = enemyUnit.EffectTra;
            }
        }
        else if(kind == GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.PLAYER)
        {
            layerStr = "Fight_Container";
            indexStr = "";
            // Player effects land on the robot's effect parent unless the index is −1, which uses
            // the shared container.
            parentTra = FightScene.EffectRobotTra;
            if (containerIndex == -1)
            {
                parentTra = FightScene.ContainerEffectTra;
            }
        }

        // A missing key is logged and nothing is created.
        string effectFile = keyName.ToLower();
        if (!GlobalValues.GameObjs.AnimeResLoadDic.ContainsKey(effectFile))
        {
            string strA = "呼叫了Addressable Anime裡沒有的Key值[" + effectFile + "]";
            GlobalFuncs.SystemMsgAddWords(strA, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(strA);
            return;
        }
        GameObject prefabObj = GlobalValues.GameObjs.AnimeResLoadDic[effectFile];

        GameObject effectObj = Instantiate(prefabObj, parentTra);
        // The instance is renamed after the prefab, dropping Unity's clone suffix.
        effectObj.transform.name = prefabObj.name;
        // GetComponentsInChildren includes the root's own Transform, so components on the prefab
        // root are adjusted too.
        Transform[] childArr = effectObj.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childArr.Length; i++)
        {
            Canvas childCanvas = childArr[i].GetComponent<Canvas>();
            UnityEngine.Rendering.SortingGroup childSortingGroup = childArr[i].GetComponent<UnityEngine.Rendering.SortingGroup>();
            ParticleSystemRenderer childParticleSystemRenderer = childArr[i].GetComponent<ParticleSystemRenderer>();

            JustForTagFightEffectBack forTagFightEffectBack = childArr[i].GetComponent<JustForTagFightEffectBack>();
            JustForTagFightEffectFront forTagFightEffectFront = childArr[i].GetComponent<JustForTagFightEffectFront>();

            // A JustForTagFightEffectBack marker puts the part on the _Back layer with the
            // marker's order. Anything else goes on _Front and keeps its own order unless a Front
            // marker supplies one. Example: enemy slot 2 with a Back marker gives
            // 'Fight_Enemy_2_Back'.
            if (childSortingGroup!=null)
            {
                if (forTagFightEffectBack!=null )
                {
                    childSortingGroup.sortingLayerName = layerStr+indexStr+"_Back";
                    childSortingGroup.sortingOrder = forTagFightEffectBack.SortingOrderNumber;
                }
                else
                {
                    childSortingGroup.sortingLayerName = layerStr + indexStr + "_Front";
                    if (forTagFightEffectFront!=null)
                    {
                        childSortingGroup.sortingOrder = forTagFightEffectFront.SortingOrderNumber;
                    }
                }
            }
            if (childCanvas!=null)
            {
                // overrideSorting lets a nested Canvas use its own layer and order instead of its
                // parent's.
                childCanvas.overrideSorting = true;
                if (forTagFightEffectBack!=null)
                {
                    childCanvas.sortingLayerName = layerStr+indexStr+"_Back";
                    childCanvas.sortingOrder = forTagFightEffectBack.SortingOrderNumber;
                }
                else
                {
                    childCanvas.sortingLayerName = layerStr+indexStr+"_Front";
                    if (forTagFightEffectFront!=null)
                    {
                        childCanvas.sortingOrder = forTagFightEffectFront.SortingOrderNumber;
                    }
                }
            }
            if (childParticleSystemRenderer != null)
            {
                if (forTagFightEffectBack != null)
                {
                    // Particle objects are moved to the UI layer in both cases before their
                    // sorting layer is set.
                    childParticleSystemRenderer.gameObject.layer = LayerMask.NameToLayer("UI");
                    childParticleSystemRenderer.sortingLayerName = layerStr + indexStr + "_Back";
                    childParticleSystemRenderer.sortingOrder = forTagFightEffectBack.SortingOrderNumber;
                }
                else
                {
                    childParticleSystemRenderer.gameObject.layer = LayerMask.NameToLayer("UI");
                    childParticleSystemRenderer.sortingLayerName = layerStr + indexStr + "_Front";
                    if (forTagFightEffectFront!=null)
                    {
                        childParticleSystemRenderer.sortingOrder = forTagFightEffectFront.SortingOrderNumber;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only sets the phase to ENEMY. The enemy queue itself is read by HandleNowEnemyAction.
    /// </summary>
    public void EnemyTurn()
    {
        GlobalValues.GameValues.FightMainState = GlobalValues.FIGHT_PARAMETER.FIGHT_MAIN_STATE_ENUM.ENEMY;
    }

    /// <summary>
    /// Prepares the actor side of the current enemy action, or ends the enemy phase when the queue
    /// is empty.
    /// </summary>
    public void HandleNowEnemyAction()
    {
        GlobalValues.GameValues.IsNextActionUnitNotWait = false;

        if (GlobalValues.GameValues.NowFightEnemyGroupActionList.Count != 0)
        {
            // Copies the front group's interrupt count into the shared field for this step.
            GlobalValues.GameValues.NowEnemyGraoupActionInterruptTime = GlobalValues.GameValues.NowFightEnemyGroupActionList[0].InterruptTime;
            // The actor slot comes from the container's current sibling index, so it follows
            // enemies moved by ChangeEnemyIndex.
            GlobalValues.GameValues.ActorNowIndex = GlobalValues.GameValues.NowFightEnemyGroupActionList[0].CoainterUnit.transform.GetSiblingIndex();
            GlobalValues.GameValues.ActorNowTra = FightScene.GroupEnemyTra.GetChild(GlobalValues.GameValues.ActorNowIndex);
            FightEnemyContainerUnit enemyUnit = GlobalValues.GameValues.ActorNowTra.GetComponent<FightEnemyContainerUnit>();
            // A dizzy or dead actor skips its action. IsThisEnemyDizzy is set, the actor animation
            // cleared, and the method returns before TargetNowIndex or the card highlight change.
            if ((enemyUnit.Dizzy > 0 && enemyUnit.HP>0)|| enemyUnit.HP <= 0)
            {
                GlobalValues.GameValues.IsThisEnemyDizzy = true;
                GlobalValues.GameValues.ActorNowAnime = null;
                GlobalValues.GameValues.ActorNowAnimeStateName = "";
                return;
            }
            else
            {
                GlobalValues.GameValues.IsThisEnemyDizzy = false;
                // As on the player side, only a group's first action animates the actor.
                if (GlobalValues.GameValues.NowFightEnemyGroupActionIndex == 0)
                {
                    GlobalValues.GameValues.ActorNowAnime = enemyUnit.MainTra.GetComponentInChildren<Animator>();
                    GlobalValues.GameValues.ActorNowAnimeStateName = GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex].SkillData.ActorAnimeState;
                }
                else
                {
                    GlobalValues.GameValues.ActorNowAnime = null;
                    GlobalValues.GameValues.ActorNowAnimeStateName = "";
                }
            }
            

            // The target index comes from the action unit; HandleNowEnemyTargetAction reads it for
            // the player and self branches.
            GlobalValues.GameValues.TargetNowIndex = GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex].TargetIndex;

            if (GlobalValues.GameValues.ActorNowAnime != null)
            {
                CheckAnimeError(GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex], ref GlobalValues.GameValues.ActorNowAnime, ref GlobalValues.GameValues.ActorNowAnimeStateName);
            }

            // Highlights the card of the group now acting and unhighlights the enemy's other
            // cards.
            int enemyActionGroupListCount = enemyUnit.GroupActionListTra.childCount;
            for (int i = 0; i < enemyActionGroupListCount; i++)
            {
                EnemyFightActionListUnit groupActionUnit = enemyUnit.GroupActionListTra.GetChild(i).GetComponent<EnemyFightActionListUnit>();
                if (groupActionUnit.FightGroupActionUnit == GlobalValues.GameValues.NowFightEnemyGroupActionList[0])
                {
                    groupActionUnit.ChosenFrameObj.SetActive(true);
                }
                else
                {
                    groupActionUnit.ChosenFrameObj.SetActive(false);
                }
            }
        }
        else
        {
            // An empty queue during a passive round ends that round. The saved normal enemy
            // actions go back into NowFightEnemyGroupActionList, the start button and clicks are
            // enabled, and the FSM stops so the player can choose.
            if (GlobalValues.GameValues.IsActivePassiveSkill)
            {
                GlobalValues.GameValues.IsActivePassiveSkill = false;
                SetActBtnActive(true);
                SetBlockActive(false);
                // ToList builds a new list, so the Now and Tmp fields do not share one List
                // object.
                GlobalValues.GameValues.NowFightEnemyGroupActionList = GlobalValues.GameValues.TmpFightEnemyGroupActionList.ToList();
                FSMOwner.StopBehaviour();
                return;
            }
            // After a normal enemy phase, an overload turn ends: its flag is cleared and the
            // player's overload resets to 0.
            if (GlobalValues.GameValues.IsFightThisTurnOverLoad)
            {
                GlobalValues.GameValues.IsFightThisTurnOverLoad = false;
                FightScene.playerUnit.Overload = 0;
            }

            // Starts the next turn: BeforeStartFSM runs InitNewTurn, then the FSM starts again.
            GlobalValues.GameValues.IsFightPlayerChosenMode = true;
            GlobalValues.GameValues.IsFightFinishedTurnEffect = false;
            BeforeStartFSM();
            FSMOwner.StartBehaviour();
        }
    }

    /// <summary>
    /// Applies and counts down one container's turn effects, pausing between entries. Nothing runs
    /// on turn 1. Entries whose target is dead yield with no wait and are left as they are.
    /// </summary>
    IEnumerator DealUnitTurnEffect(FightContainerTurnEffectList<FightContainerTurnEffectUnitParent> TurnEffectList)
    {
        if (GlobalValues.GameValues.NowFightTurn > 1)
        {
            for (int i = 0; i < TurnEffectList.Count; i++)
            {
                float waitTime = 0;
                if (TurnEffectList[i].TargetContainerUnit.HP > 0)//所有死亡者的效果都應取消
                {
                    //先應用
                    if (TurnEffectList[i].CommandKind == GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.TURN_INT)
                    {
                        // TURN_INT entries act each turn through DealEffect with PLUS, followed by
                        // a wait. VAR_INT entries are not applied here, only counted down.
                        TurnEffectList.DealEffect(TurnEffectList[i], GlobalValues.GeneralValues.ValueSet_ENUM.PLUS, true);
                        waitTime = GlobalValues.FIGHT_PARAMETER.WAIT_TURN_EFFECT_DEAL_TIME;
                    }

                    //回合扣除
                    int previousTurnValue = TurnEffectList[i].Turn - 1;

                    // Turn drops by one unless it equals TURN_EFFECT_NOT_COUNT_DOWN_NUMBER. When
                    // Turn was 1 or less before this step, i steps back by one so the same index
                    // is read again on the next pass. Example: Turn 3 becomes 2 and the loop moves
                    // on; Turn 1 becomes 0 and index i is read again.
                    if (TurnEffectList[i].Turn != GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_NOT_COUNT_DOWN_NUMBER)
                    {
                        TurnEffectList[i].Turn--;
                    }
                    if (previousTurnValue <= 0)
                    {
                        i = i - 1;
                    }
                    // Stops once the list is empty.
                    if (TurnEffectList.Count <= 0)
                    {
                        break;
                    }
                }
                yield return new WaitForSeconds(waitTime);//靠WaitTime讓等其他動畫power值播完在扣除
            }
        }
    }

    /// <summary>
    /// Runs the turn effects of every enemy slot one after another, each waiting for the one
    /// before, then settles the fight. All enemies dead is a win, player HP of 0 or below is a
    /// loss, and otherwise the player's own effects run before a final loss check.
    /// IsFightFinishedTurnEffect is set on every path.
    /// </summary>
    IEnumerator DealTurnEffect()
    {
        for (int i = 0; i < FightScene.GroupEnemyTra.childCount; i++)
        {
            FightEnemyContainerUnit enemyUnit = FightScene.GroupEnemyTra.GetChild(i).GetComponent<FightEnemyContainerUnit>();
            // yield on the started Coroutine waits for that enemy's effects to finish before the
            // next slot starts.
            Coroutine dea = StartCoroutine(DealUnitTurnEffect(enemyUnit.TurnEffectList));
            yield return dea;
        }

        int totalEnemyCount = FightScene.GroupEnemyTra.childCount;
        int deadEnemyCount = 0;
        for (int i = 0; i < totalEnemyCount; i++)
        {
            FightEnemyContainerUnit enemyUnit = FightScene.GroupEnemyTra.GetChild(i).GetComponent<FightEnemyContainerUnit>();
            if (enemyUnit.HP <= 0)
            {
                deadEnemyCount += 1;
            }
        }

        if (deadEnemyCount == totalEnemyCount)//戰鬥勝利
        {
            GlobalValues.GameValues.IsFightFinishedTurnEffect = true;
            WinHandle();
        }
        else if (FightScene.playerUnit.HP <= 0)//戰鬥失敗
        {
            GlobalValues.GameValues.IsFightFinishedTurnEffect = true;
            LoseHandle();
        }
        else
        {
            // The player's effects run only when the fight is still undecided after the enemies'
            // effects.
            Coroutine dea = StartCoroutine(DealUnitTurnEffect(FightScene.playerUnit.TurnEffectList));
            yield return dea;
            GlobalValues.GameValues.IsFightFinishedTurnEffect = true;

            if (FightScene.playerUnit.HP <= 0)//戰鬥失敗
            {
                LoseHandle();
            }
        }
    }

    public void SetBlockActive(bool active)
    {
        FightScene.BlockClick.SetActive(active);
    }

    /// <summary>
    /// Starts a turn. It stops the FSM, blocks clicks, counts the turn (1 on the first), starts the
    /// turn-effect coroutine and checks the turn limit before building the turn's actions.
    /// StartCoroutine returns at the coroutine's first yield, so the rest of this method can run
    /// while turn effects are still playing.
    /// </summary>
    public void InitNewTurn(bool isInitFirst=false)
    {
        FSMOwner.StopBehaviour();
        SetBlockActive(true);
        if (!isInitFirst)
        {
            GlobalValues.GameValues.NowFightTurn += 1;
        }
        else
        {
            GlobalValues.GameValues.NowFightTurn = 1;
        }

        StartCoroutine(DealTurnEffect());

        // When the first lose condition is 2, the second entry is a turn limit, and reaching it
        // loses the fight at the start of that turn. Example: a limit of 5 loses when NowFightTurn
        // reaches 5. A missing limit is logged and the fight is left.
        if (GlobalValues.GameValues.NowFightData.LoseConditionList[0]==2)
        {
            int loseVariableValue = 0;
            if (GlobalValues.GameValues.NowFightData.LoseConditionList.Count<2)
            {
                string strA = "FightData裡ID為[" + GlobalValues.GameValues.NowFightData.ID.ToString() + "]的失敗條件設定成回合條件的回合數沒設";
                GlobalFuncs.SystemMsgAddWords(strA, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(strA);
                LeaveFunction();
            }
            else 
            {
                loseVariableValue = GlobalValues.GameValues.NowFightData.LoseConditionList[1];
                if (GlobalValues.GameValues.NowFightTurn>= loseVariableValue)
                {
                    LoseHandle();
                }
                else
                {
                    InitNewTurnAfterCheckTurnLoseCondition(isInitFirst);
                }
            }
        }
        else
        {
            InitNewTurnAfterCheckTurnLoseCondition(isInitFirst);
        }
    }

    /// <summary>
    /// Rebuilds the turn's queues. It creates fresh player and enemy lists, sets each living
    /// enemy's next action, adds first-turn passive skills from equipment, sets overload state and
    /// rebuilds every skill toggle's action data, then ticks cooldowns.
    /// </summary>
    private void InitNewTurnAfterCheckTurnLoseCondition(bool isInitFirst)
    {
        GlobalValues.GameValues.NowFightEnemyGroupActionList = new List<FightEnemyGroupActionUnit>();
        GlobalValues.GameValues.NowFightPlayerGroupActionList = new List<FightPlayerGroupActionUnit>();
        GlobalValues.GameValues.TmpFightEnemyGroupActionList = new List<FightEnemyGroupActionUnit>();
        
        // Enemy slots are walked from last to first. An ID with no EnemyData is logged and
        // skipped. ID 0 passes the test with null data, and the HP test below then decides whether
        // the slot is used.
        for (int i = DefaultEnemyPosList.Count - 1; i >= 0; i--)
        {
            FightEnemyContainerUnit unit = FightScene.GroupEnemyTra.GetChild(i).GetComponent<FightEnemyContainerUnit>();
            EnemyData data = GlobalValues.GameValues.EnemyDataArr.Find(x => x.ID == unit.ID);
            if (data==null&&unit.ID!=0)
            {
                string strErroe = "在重設敵人行動的ActSkillList index值發現EnemyData找不到該ID[" + unit.ID + "]資料";
                GlobalFuncs.SystemMsgAddWords(strErroe, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(strErroe);
            }
            else
            {
                if (unit.HP > 0)
                {
                    // Each living enemy's action index advances in a cycle. Past the end it wraps
                    // to 0 on any turn; otherwise it moves on, except on turn 1. Example with
                    // three entries starting at 0: turn 1 keeps 0, and turns 2, 3 and 4 give 1, 2
                    // and 0.
                    if (unit.ActSkillChosenIndex + 1 >= data.ActSkillList.Count)
                    {
                        unit.ActSkillChosenIndex = 0;
                    }
                    else
                    {
                        if (GlobalValues.GameValues.NowFightTurn != 1)//剛start時不該加
                            unit.ActSkillChosenIndex += 1;
                    }
                    // FightScene builds the enemy's actions for this turn from its slot and data.
                    FightScene.InitNewTurnEnemyActionList(unit, i, data);
                }
            }
        }
        // On the first turn, anything the enemy setup left in TmpFightEnemyGroupActionList starts
        // a passive round.
        if (GlobalValues.GameValues.NowFightTurn == 1&&GlobalValues.GameValues.TmpFightEnemyGroupActionList.Count!=0)
        {
            GlobalValues.GameValues.IsActivePassiveSkill = true;
        }

        int groupSkillChildCount = FightScene.GroupEquipTra.childCount;
        for (int i = 0; i < groupSkillChildCount; i++)
        {
            FightEquipmentUnit unit = FightScene.GroupEquipTra.GetChild(i).GetComponent<FightEquipmentUnit>();
            EquipmentData data = GlobalValues.GameValues.EquipmentDataArr.Find(x => x.ID == GlobalValues.GameValues.PlayerData.EquipNowList[i]);
            if (data == null)
            {
                string strErroe = "\n玩家裝備資料沒有該ID[" + GlobalValues.GameValues.PlayerData.EquipNowList[i] + "]";
                GlobalFuncs.SystemMsgAddWords(strErroe, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(strErroe);
            }
            else
            {
                // Equipment passive skills are queued only on the first turn. Each
                // PassiveSkillList entry starts with a SkillData ID before its first '^'. Skills
                // with no effects add nothing, and queued passives give no overload.
                if (isInitFirst)
                {
                    for (int skillIndex = 0; skillIndex < data.PassiveSkillList.Count; skillIndex++)
                    {
                        string[] Arr = data.PassiveSkillList[skillIndex].Split('^');
                        string skillIDStr = Arr[0];
                        int skillID = 0;
                        if (!int.TryParse(skillIDStr, out skillID))
                        {
                            Debug.LogError("Equipment Data 的ID[" + data.ID.ToString() + "]PassiveSkillList的Skill ID[" + skillIDStr + "]可能不是數字");
                        }
                        else
                        {
                            SkillData tmpSkillData = GlobalValues.GameValues.SkillDataArr.Find(x => x.ID == skillID);
                            if (tmpSkillData == null)
                            {
                                Debug.LogError("Equipment Data 的ID[" + data.ID.ToString() + "]PassiveSkillList的Skill ID[" + skillID + "]不存在於SkillData");
                            }
                            else
                            {
                                if (tmpSkillData.EffectList.Count != 0)
                                {
                                    FightPlayerGroupActionUnit playerPassiveActionUnit = new FightPlayerGroupActionUnit();
                                    // Built for container 0 with the skill's normal EffectList;
                                    // overload forms are not used for passives.
                                    FightScene.DealSkillDataEffectList<FightPlayerGroupActionUnit>(0, tmpSkillData, tmpSkillData.EffectList, ref playerPassiveActionUnit);
                                    playerPassiveActionUnit.OverLoadGain = 0;
                                    GlobalValues.GameValues.NowFightPlayerGroupActionList.Add(playerPassiveActionUnit);
                                    GlobalValues.GameValues.IsActivePassiveSkill = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        // Overload of 100 or more makes this an overload turn. The robot animation is spawned
        // fresh after its container is cleared, and the overload effect is shown.
        // HandleNowEnemyAction resets overload to 0 when the enemy phase ends.
        if (FightScene.playerUnit.Overload >= 100)
        {
            GlobalValues.GameValues.IsFightThisTurnOverLoad = true;
            GlobalFuncs.DestroyChildren(FightScene.OverloadAnimeRobotContainerTra);
            Instantiate(GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot], FightScene.OverloadAnimeRobotContainerTra);
            FightScene.GroupOverloadAnimeObj.SetActive(true);
            FightScene.GroupOverloadAnimeObj.GetComponentInChildren<Animator>().Play("OverDriveAnimeNormal");
            FightScene.OverLoadEffectObj.SetActive(true);
        }
        else
        {
            // Below 100, the flag is cleared and the effect hidden.
            GlobalValues.GameValues.IsFightThisTurnOverLoad = false;
            FightScene.OverLoadEffectObj.SetActive(false);
        }

        groupSkillChildCount = FightScene.GroupEquipTra.childCount;
        for (int i = 0; i < groupSkillChildCount; i++)
        {
            FightEquipmentUnit unit = FightScene.GroupEquipTra.GetChild(i).GetComponent<FightEquipmentUnit>();

            EquipmentData data = GlobalValues.GameValues.EquipmentDataArr.Find(x => x.ID == GlobalValues.GameValues.PlayerData.EquipNowList[i]);
            if (data == null)
            {
                string strErroe = "\n玩家裝備資料沒有該ID[" + GlobalValues.GameValues.PlayerData.EquipNowList[i] + "]";
                GlobalFuncs.SystemMsgAddWords(strErroe, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(strErroe);
            }
            else
            {
                for (int skillIndex = 0; skillIndex < data.SkillList.Count; skillIndex++)
                {
                    // Each visible skill toggle with skill data rebuilds its ActionUnitData: from
                    // OverLoadEffectList during an overload turn when that list has entries, from
                    // EffectList otherwise.
                    if (unit.ToggleFightSkillList[skillIndex].gameObject.activeInHierarchy && unit.ToggleFightSkillList[skillIndex].UnitSkillData != null)
                    {
                        string str = "OverLoadEffectList";
                        if (GlobalValues.GameValues.IsFightThisTurnOverLoad && unit.ToggleFightSkillList[skillIndex].UnitSkillData.OverLoadEffectList.Count != 0)//Overload
                        {
                            FightScene.DealSkillDataEffectList<FightPlayerGroupActionUnit>(0, unit.ToggleFightSkillList[skillIndex].UnitSkillData, unit.ToggleFightSkillList[skillIndex].UnitSkillData.OverLoadEffectList, ref unit.ToggleFightSkillList[skillIndex].ActionUnitData, str);
                        }
                        else
                        {
                            FightScene.DealSkillDataEffectList<FightPlayerGroupActionUnit>(0, unit.ToggleFightSkillList[skillIndex].UnitSkillData, unit.ToggleFightSkillList[skillIndex].UnitSkillData.EffectList, ref unit.ToggleFightSkillList[skillIndex].ActionUnitData);
                        }
                    }

                    int skillID = int.Parse(data.SkillList[skillIndex].Split('^')[0]);
                }
            }
        }

        // During a passive round the lists swap. The passive enemy actions move into
        // NowFightEnemyGroupActionList to run first, and the normal actions wait in Tmp until
        // HandleNowEnemyAction puts them back.
        if (GlobalValues.GameValues.IsActivePassiveSkill)
        {
            List<FightEnemyGroupActionUnit> tmp = GlobalValues.GameValues.NowFightEnemyGroupActionList.ToList();
            GlobalValues.GameValues.NowFightEnemyGroupActionList = GlobalValues.GameValues.TmpFightEnemyGroupActionList.ToList();
            GlobalValues.GameValues.TmpFightEnemyGroupActionList = tmp.ToList();
        }

        groupSkillChildCount = FightScene.GroupChipTra.childCount;
        for (int i = 0; i < groupSkillChildCount; i++)
        {
            Transform tra = FightScene.GroupChipTra.GetChild(i);
            // Chip toggles follow the same overload rule as equipment skills, but only active chip
            // objects are rebuilt.
            if (tra.gameObject.activeInHierarchy)
            {
                ToggleFightSkillUnit unit = tra.GetComponent<ToggleFightSkillUnit>();

                string str = "OverLoadEffectList";
                if (GlobalValues.GameValues.IsFightThisTurnOverLoad && unit.UnitSkillData.OverLoadEffectList.Count != 0)
                {
                    FightScene.DealSkillDataEffectList<FightPlayerGroupActionUnit>(0, unit.UnitSkillData, unit.UnitSkillData.OverLoadEffectList, ref unit.ActionUnitData, str);
                }
                else
                {
                    FightScene.DealSkillDataEffectList<FightPlayerGroupActionUnit>(0, unit.UnitSkillData, unit.UnitSkillData.EffectList, ref unit.ActionUnitData);
                }
            }
        }

        // Cooldowns tick once at the end of the turn setup.
        DealCoolDownOneTurn();
    }

    /// <summary>
    /// Moves skills that just went on cooldown into SkillCoolDownList at their initial value and
    /// shows the cooldown cover on skills whose Toggle is not interactable. It counts down the
    /// others and drops skills that have Ammo left from the list. Turn 1 is not counted down unless
    /// isDealInFirstTurn is true, which WinHandle passes.
    /// </summary>
    public void DealCoolDownOneTurn(bool isDealInFirstTurn=false)
    {
        if (GlobalValues.GameValues.SkillNewCoolDownList.Count != 0)
        {
            for (int i = 0; i < GlobalValues.GameValues.SkillNewCoolDownList.Count; i++)
            {
                GlobalValues.GameValues.SkillCoolDownList.Add(GlobalValues.GameValues.SkillNewCoolDownList[i]);
                // A newly added skill starts at CoolDownInit and is not decremented in this call.
                // Example: CoolDownInit 3 stays 3 now and reads 2 after the next call.
                GlobalValues.GameValues.SkillNewCoolDownList[i].NowCoolDown = GlobalValues.GameValues.SkillNewCoolDownList[i].CoolDownInit;
            }
        }

        List<ToggleFightSkillUnit> skillUnitList = new List<ToggleFightSkillUnit>();
        for (int i = 0; i < GlobalValues.GameValues.SkillCoolDownList.Count; i++)
        {
            // The cover is shown based on the Toggle's interactable state, whether or not the
            // count goes down this time.
            if (!GlobalValues.GameValues.SkillCoolDownList[i].gameObject.GetComponent<Toggle>().interactable)
            {
                GlobalValues.GameValues.SkillCoolDownList[i].GroupCoolDownObj.SetActive(true);
            }
            if (!GlobalValues.GameValues.SkillNewCoolDownList.Contains(GlobalValues.GameValues.SkillCoolDownList[i]))//剛獲得的招不該扣
            {
                bool isDeal = true;
                if (!isDealInFirstTurn&&GlobalValues.GameValues.NowFightTurn == 1)//該回合不扣
                {
                    isDeal = false;
                }
                if (isDeal)
                {
                    GlobalValues.GameValues.SkillCoolDownList[i].NowCoolDown--;
                }
            }
            // Skills with Ammo above 0 leave the cooldown list. They are removed after the loop so
            // the indices stay valid while iterating.
            if (GlobalValues.GameValues.SkillCoolDownList[i].Ammo > 0)
            {
                skillUnitList.Add(GlobalValues.GameValues.SkillCoolDownList[i]);
            }
        }
        // New cooldowns are taken in once. The list is replaced after the Contains checks above
        // have used it.
        GlobalValues.GameValues.SkillNewCoolDownList = new List<ToggleFightSkillUnit>();

        for (int i = 0; i < skillUnitList.Count; i++)
        {
            GlobalValues.GameValues.SkillCoolDownList.Remove(skillUnitList[i]);
        }
    }

    /// <summary>
    /// Resolves the current enemy action against its targets, chosen by the skill's Target value.
    /// It does not advance the action index; HandleEnemyGroupActionLastDeal does that.
    /// </summary>
    public void HandleNowEnemyTargetAction()
    {
        GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM kind = GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY;
        GlobalValues.FIGHT_PARAMETER.TARGET_ENUM targetEnum = (GlobalValues.FIGHT_PARAMETER.TARGET_ENUM)GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex].SkillData.Target;
        if (targetEnum == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.ENEMY_PLAYER || targetEnum == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.ENEMY_ALL_PLAYER)
        {
            kind = GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.PLAYER;

            DealSingleTarget(kind, GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex], GlobalValues.GameValues.TargetNowIndex);
        }
        else if (targetEnum == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.ENEMY_NEAR_ENEMY)
        {
            kind = GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY;
            int enemyCount = FightScene.GroupEnemyTra.childCount;
            
            bool isFront = false;
            // Near-enemy targeting looks upward from the next slot, wrapping past the end to 0.
            // When the actor holds the last slot, the search runs downward instead, wrapping below
            // 0 to the last slot. Example with three slots and the actor in 2: it tries 1, then 0,
            // then 2.
            int tmpIndex = GlobalValues.GameValues.ActorNowIndex + 1;

            if (tmpIndex >= enemyCount)
            {
                tmpIndex = GlobalValues.GameValues.ActorNowIndex - 1;//自己在最後一個 找前面活著的
                isFront = true;
            }
            while (true)
            {
                // Stops at the first living enemy. If the actor is the only living one, the walk
                // reaches its own slot and targets it.
                if (FightScene.GroupEnemyTra.GetChild(tmpIndex).GetComponent<FightEnemyContainerUnit>().HP > 0) break;

                if (isFront)
                {
                    tmpIndex -= 1;
                    if (tmpIndex < 0)
                    {
                        tmpIndex = enemyCount - 1;
                    }
                }
                else
                {
                    tmpIndex += 1;
                    if (tmpIndex >= enemyCount)
                    {
                        tmpIndex = 0;
                    }
                }

                // The loop also ends when every enemy is dead, leaving tmpIndex on the last slot
                // tried.
                int tmpCount=0;
                for(int i = 0; i < enemyCount; i++)
                {
                    if (FightScene.GroupEnemyTra.GetChild(i).GetComponent<FightEnemyContainerUnit>().HP<=0)
                    {
                        tmpCount += 1;
                    }
                }
                if(tmpCount == enemyCount)
                {
                    break;
                }
            }

            // The chosen slot becomes the main target, so DealSingleTarget writes the shared
            // target fields for it.
            GlobalValues.GameValues.TargetNowIndex = tmpIndex;
            DealSingleTarget(kind, GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex], tmpIndex);
        }
        else if (targetEnum == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.ENEMY_ALL_ENEMIES)
        {
            // kind stays ENEMY. Each living enemy is hit, and only the first call creates the
            // effect.
            bool isCreateEffect = true;
            for (int i = 0, count = FightScene.GroupEnemyTra.childCount; i < count; i++)
            {
                FightEnemyContainerUnit unit = FightScene.GroupEnemyTra.GetChild(i).GetComponent<FightEnemyContainerUnit>();
                if (unit.HP > 0)
                {
                    DealSingleTarget(kind, GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex], i, isCreateEffect);
                    if (isCreateEffect) isCreateEffect = false;
                }
            }
        }
        else if (targetEnum == GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.ENEMY_SELF)
        {
            // ENEMY_SELF uses TargetNowIndex as HandleNowEnemyAction read it from the action.
            DealSingleTarget(kind, GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex], GlobalValues.GameValues.TargetNowIndex);
        }
        else
        {
            Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex].FightGroupActionUnit.SkillID.ToString() + "]的Target填錯資料了,在敵方回合出現我方技能,填了[" + targetEnum.ToString() + "]");
        }

        if (GlobalValues.GameValues.TargetNowAnime != null)
        {
            CheckAnimeError(GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList[GlobalValues.GameValues.NowFightEnemyGroupActionIndex], ref GlobalValues.GameValues.TargetNowAnime, ref GlobalValues.GameValues.TargetNowAnimeStateName);
        }
    }

    /// <summary>
    /// Moves to the next action of the front enemy group. When all its actions are done, the group
    /// is dropped and the index and IsSkillAllMiss are reset for the next group.
    /// </summary>
    public void HandleEnemyGroupActionLastDeal()
    {
        GlobalValues.GameValues.NowFightEnemyGroupActionIndex += 1;
        if (GlobalValues.GameValues.NowFightEnemyGroupActionList.Count != 0 && GlobalValues.GameValues.NowFightEnemyGroupActionIndex >= GlobalValues.GameValues.NowFightEnemyGroupActionList[0].ActionList.Count)
        {
            GlobalValues.GameValues.NowFightEnemyGroupActionList.RemoveAt(0);
            GlobalValues.GameValues.NowFightEnemyGroupActionIndex = 0;
            GlobalValues.GameValues.IsSkillAllMiss = false;
        }
    }

    /// <summary>
    /// Reads HP from the first child of the player group.
    /// </summary>
    public int GetPlayerHP()
    {
        return FightScene.GroupPlayerTra.GetChild(0).GetComponent<FightPlayerContainerUnit>().HP;
    }

    public void WinHandle()
    {
        // Passing true lets cooldowns tick even when the fight is won on turn 1.
        DealCoolDownOneTurn(true);
        GlobalFuncs.OpenBefeorePanel(FightScene.WinAnimeObj, "Normal");
    }

    public void LoseHandle()
    {
        GlobalFuncs.OpenBefeorePanel(FightScene.LoseAnimeObj, "Normal");
    }

    /// <summary>
    /// Sets up a turn before the FSM runs. It enables right-click and choosing mode, blocks clicks
    /// and calls InitNewTurn. On the first turn (NowFightTurn 0 or below) it first initialises the
    /// scene and, for a turn-limited fight, shows the limit in a message.
    /// </summary>
    public void BeforeStartFSM()
    {
        GlobalValues.GameValues.isCouldRightClick = true;
        GlobalValues.GameValues.IsFightPlayerChosenMode = true;

        SetBlockActive(true);

        if (GlobalValues.GameValues.NowFightTurn <= 0)
        {
            FightScene.Init(true);
            // true makes InitNewTurn set the counter to 1 and queue equipment passives.
            InitNewTurn(true);

            UnityEngine.Events.UnityAction secondAction = delegate
            {
                GlobalValues.GameValues.FightManager.FightScene.WinResultMessageObj.SetActive(false);
            };
            UnityEngine.Events.UnityAction mainAction = delegate
            {

            };
            string strAdd = "";
            // The message shows the limit minus one: a limit of 5 displays 4, the number of full
            // turns before InitNewTurn's loss at turn 5.
            if (GlobalValues.GameValues.NowFightData.LoseConditionList[0] == 2)
            {
                strAdd += Smart.Format(GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()].GetFieldTextForLanguage("Fight_Result_Lose_Turn", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), GlobalValues.GameValues.NowFightData.LoseConditionList[1]-1)+"\n";
                GlobalFuncs.MainMessage(GlobalValues.GameValues.FightManager.FightScene.WinResultMessageObj, strAdd, mainAction, secondAction);
            }
        }
        else
        {
            InitNewTurn();
        }
    }

    public void StartFSM()
    {
        FSMOwner.StartBehaviour();
    }

    public void SetActBtnActive(bool active)
    {
        // Goes through the global FightManager rather than this instance's own FightScene.
        GlobalValues.GameValues.FightManager.FightScene.BtnStartFight.interactable = active;
    }

    /// <summary>
    /// Arr[i] sets the skill toggles of equipment slot i, and Arr[3] sets every chip toggle, so Arr
    /// needs index 3 and an entry for each equipment slot. Turning skills on still leaves skills
    /// with no Ammo off.
    /// </summary>
    public void SetAllPlayerSkillActive(bool[] Arr)
    {
        int groupSkillChildCount = FightScene.GroupEquipTra.childCount;
        for (int i = 0; i < groupSkillChildCount; i++)
        {
            FightEquipmentUnit unit = FightScene.GroupEquipTra.GetChild(i).GetComponent<FightEquipmentUnit>();

            EquipmentData data = GlobalValues.GameValues.EquipmentDataArr.Find(x => x.ID == GlobalValues.GameValues.PlayerData.EquipNowList[i]);
            if (data == null)
            {
                string strErroe = "\n玩家裝備資料沒有該ID[" + GlobalValues.GameValues.PlayerData.EquipNowList[i] + "]";
                GlobalFuncs.SystemMsgAddWords(strErroe, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(strErroe);
            }
            
            // Missing equipment data is logged and replaced with a new EquipmentData, so the loop
            // below reads that object's SkillList.
            if (data == null) data = new EquipmentData();
            for (int skillIndex = 0; skillIndex < data.SkillList.Count; skillIndex++)
            {
                if (unit.ToggleFightSkillList[skillIndex].gameObject.activeInHierarchy)
                {
                    if (Arr[i] && unit.ToggleFightSkillList[skillIndex].Ammo <= 0)
                    {
                        unit.ToggleFightSkillList[skillIndex].SetToggleInteractable(false);
                    }
                    else
                    {
                        unit.ToggleFightSkillList[skillIndex].SetToggleInteractable(Arr[i]);
                    }
                }
            }
        }

        groupSkillChildCount = FightScene.GroupChipTra.childCount;
        for (int i = 0; i < groupSkillChildCount; i++)
        {
            Transform tra= FightScene.GroupChipTra.GetChild(i);
            if (tra.gameObject.activeInHierarchy)
            {
                tra.GetComponent<Toggle>().interactable = Arr[3];
            }
        }
    }

    /// <summary>
    /// Commits the player's choices: switches to the player phase, disables the start button,
    /// blocks clicks, leaves choosing mode and starts the FSM.
    /// </summary>
    public void PlayerAct()
    {
        GlobalValues.GameValues.FightMainState = GlobalValues.FIGHT_PARAMETER.FIGHT_MAIN_STATE_ENUM.PLAYER;
        SetActBtnActive(false);
        SetBlockActive(true);
        GlobalValues.GameValues.IsFightPlayerChosenMode = false;
        FSMOwner.StartBehaviour();
    }

    /// <summary>
    /// Shows the escape confirmation. Old listeners are removed before new ones are added, so
    /// repeated calls do not stack handlers. Confirming hides the box and leaves the fight through
    /// LeaveFunction; cancelling only hides it.
    /// </summary>
    public void Escape()
    {
        GameObject MsgBox = FightScene.ConfirmObj;
        MsgBoxGetButton msgBoxGetButton = MsgBox.GetComponent<MsgBoxGetButton>();
        Button btnA = msgBoxGetButton.BtnArr[0];
        Button btnB = msgBoxGetButton.BtnArr[1];


        MsgBox.SetActive(true);
        GlobalFuncs.SetText(msgBoxGetButton.MessageText.gameObject, string.Format(GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("Text_Ask_Escape", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))));
        UIView msgUIView = MsgBox.GetComponentInChildren<UIView>();
        msgUIView.Show();
        btnA.onClick.RemoveAllListeners();
        btnB.onClick.RemoveAllListeners();
        // The box deactivates only after its hide animation finishes.
        msgUIView.HideBehavior.OnFinished.Action = (obj) =>
        {
            MsgBox.SetActive(false);
        };
        UnityEngine.Events.UnityAction ActionA = delegate
        {
            msgUIView.Hide();
            LeaveFunction();
            if (GlobalValues.GameValues.IsExploreMode)
            {
                // In explore mode the robot face is refreshed after leaving.
                GlobalValues.GameValues.ExploreManager.RenewRobotFace();
            }
        };
        btnA.onClick.AddListener(ActionA);
        UnityEngine.Events.UnityAction ActionB = delegate
        {
            msgUIView.Hide();
        };
        btnB.onClick.AddListener(ActionB);
    }

    /// <summary>
    /// Returns from the fight screen to the game. It restores panels and time scale, resets fight
    /// state through InitBasicFunc and saves the player's current HP to PlayerData.NowHP. Outside
    /// test mode it hides the fight scene, then switches the music.
    /// </summary>
    public void EndFightLastStep()
    {
        if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE)
        {
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].SetActive(true);
        }
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Btns_MainMenu].GetComponent<CanvasGroup>().alpha = 1;
        Time.timeScale = 1;

        InitBasicFunc();
        // InitBasicFunc does not set the player container's HP, so the value saved here is the HP
        // at the end of the fight.
        GlobalValues.GameValues.PlayerData.NowHP = FightScene.playerUnit.HP;

        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;

        if (!GlobalValues.GameValues.IsFightTest)
        {
            if (FightScene.gameObject.activeInHierarchy)
            {
                // The scene object is deactivated only after its hide animation finishes.
                FightScene.FightSceneUIView.HideBehavior.OnFinished.Action = (obj) =>
                {
                    FightScene.gameObject.SetActive(false);
                };
                FightScene.FightSceneUIView.Hide();
            }
        }

        if (!GlobalValues.GameValues.IsExploreMode)
        {
            GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_INGAME, false, 0.5f, 0.5f);
        }
        else
        {
            // In explore mode, node availability and the robot face are refreshed. Node buttons
            // become clickable again unless the exploration has finished.
            GlobalValues.GameValues.ExploreManager.CheckAllCouldChosenNode();
            GlobalValues.GameValues.ExploreManager.RenewRobotFace();
            if (!GlobalValues.GameValues.IsFinishedThisExplore)
            {
                GlobalValues.GameValues.IsCouldClickExploreNodeBtn = true;
            }
            GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowExploreBGMFile, false, 0.5f, 0.5f);
        }
    }

    /// <summary>
    /// Leaves a fight: runs EndFightLastStep, then the one-shot ThisFightEndAction with this
    /// transform. The action is cleared after use so it cannot fire for a later fight. Outside
    /// explore mode the save and load buttons come back.
    /// </summary>
    public void LeaveFunction()
    {
        EndFightLastStep();

        if (GlobalValues.GameValues.ThisFightEndAction != null)
        {
            GlobalValues.GameValues.ThisFightEndAction.Invoke(CachedTransform());
            GlobalValues.GameValues.ThisFightEndAction = null;
        }

        if (!GlobalValues.GameValues.IsExploreMode)
        {
            GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad].SetActive(true);
            GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave].SetActive(true);
        }
    }

    /// <summary>
    /// Resets the shared fight state to its between-fight values. That covers flags, turn 0,
    /// indices 0, an empty player queue, hidden win and lose screens, the player phase, and the
    /// Normal_HP and Overdrive_Normal groups. Skill toggles are unchecked, and overload is cleared
    /// only if this was an overload turn. Every enemy slot is zeroed in HP, ID and Dizzy.
    /// </summary>
    public void InitBasicFunc()
    {
        GlobalValues.GameValues.IsThisFightWin = false;
        GlobalValues.GameValues.IsFight = false;
        GlobalValues.GameValues.IsSkillAllMiss = false;
        GlobalValues.GameValues.IsNextActionUnitNotWait = false;

        GlobalValues.GameValues.NowFightTurn = 0;
        GlobalValues.GameValues.NowFightEnemyGroupActionIndex = 0;
        GlobalValues.GameValues.NowFightPlayerGroupActionIndex = 0;

        GlobalValues.GameValues.IsFightPlayerChosenMode = false;

        GlobalValues.GameValues.NowFightPlayerGroupActionList = new List<FightPlayerGroupActionUnit>();

        GlobalValues.GameValues.FightManager.FightScene.WinAnimeObj.SetActive(false);
        GlobalValues.GameValues.FightManager.FightScene.LoseAnimeObj.SetActive(false);

        GlobalValues.GameValues.FightMainState = GlobalValues.FIGHT_PARAMETER.FIGHT_MAIN_STATE_ENUM.PLAYER;
        FightScene.WinResultMessageObj.SetActive(false);

        if (FightScene.playerUnit.gameObject.activeInHierarchy&& FightScene.playerUnit.AnimeGroupDict.ContainsKey("Normal_HP")) GlobalFuncs.DealAnimeGroupDict(FightScene.playerUnit.AnimeGroupDict["Normal_HP"]);
        if (FightScene.playerUnit.gameObject.activeInHierarchy && FightScene.playerUnit.AnimeGroupDict.ContainsKey("Overdrive_Normal")) GlobalFuncs.DealAnimeGroupDict(FightScene.playerUnit.AnimeGroupDict["Overdrive_Normal"]);

        SetActBtnActive(false);
        SetBlockActive(false);

        GlobalValues.GameValues.IsFightFinishedTurnEffect = false;
        // The player's turn effects are cleared; enemy turn-effect lists are not touched here.
        if (FightScene.playerUnit.TurnEffectList!=null) FightScene.playerUnit.TurnEffectList.Clear();

        if (GlobalValues.GameValues.IsFightTest)
        {
            FightScene.GroupTestModeObj.SetActive(true);
        }
        else
        {
            FightScene.GroupTestModeObj.SetActive(false);
        }

        int groupSkillChildCount = FightScene.GroupEquipTra.childCount;
        for (int i = 0; i < groupSkillChildCount; i++)
        {
            FightEquipmentUnit unit = FightScene.GroupEquipTra.GetChild(i).GetComponent<FightEquipmentUnit>();
            EquipmentData data = GlobalValues.GameValues.EquipmentDataArr.Find(x => x.ID == GlobalValues.GameValues.PlayerData.EquipNowList[i]);
            if (data == null)
            {
                string strErroe = "\n玩家裝備資料沒有該ID[" + GlobalValues.GameValues.PlayerData.EquipNowList[i] + "]";
                GlobalFuncs.SystemMsgAddWords(strErroe, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(strErroe);
                data = new EquipmentData();
            }
            for (int skillIndex = 0; skillIndex < data.SkillList.Count; skillIndex++)
            {
                if (unit.ToggleFightSkillList[skillIndex].gameObject.activeInHierarchy)
                {
                    if (unit.ToggleFightSkillList[skillIndex].Toggle.isOn)//Player確定行動後呼叫Leave時防呆
                    {
                        unit.ToggleFightSkillList[skillIndex].Toggle.isOn = false;
                    }
                }
            }
        }

        groupSkillChildCount = FightScene.GroupChipTra.childCount;
        for (int i = 0; i < groupSkillChildCount; i++)
        {
            Transform tra = FightScene.GroupChipTra.GetChild(i);
            if (tra.gameObject.activeInHierarchy)
            {
                ToggleFightSkillUnit unit = tra.GetComponent<ToggleFightSkillUnit>();

                if (unit.Toggle.isOn)//Player確定行動後呼叫Leave時防呆
                {
                    unit.Toggle.isOn = false;
                }
            }
        }

        if (GlobalValues.GameValues.IsFightThisTurnOverLoad)
        {
            FightScene.playerUnit.Overload = 0;
            GlobalValues.GameValues.IsFightThisTurnOverLoad = false;
        }

        // Open information panels are hidden with Hide(true) before their slot is zeroed. A zeroed
        // slot later counts as empty and dead.
        for (int i = 0; i < DefaultEnemyPosList.Count; i++)
        {
            FightEnemyContainerUnit unit = FightScene.GroupEnemyTra.GetChild(i).GetComponent<FightEnemyContainerUnit>();
            if (unit.GroupInformationUIView.gameObject.activeInHierarchy)
            {
                unit.GroupInformationUIView.Hide(true);
            }
            unit.HP = 0;
            unit.ID = 0;
            unit.Dizzy = 0;
        }
        FightScene.playerUnit.Dizzy = 0;
    }

    /// <summary>
    /// Leaves the fight and also forgets the player's fight data: cooldowns are cleared,
    /// IsHasInitedPlayerFightData becomes false, and overload and HP drop to 0. The next OpenAFight
    /// then goes through InitFirstFight.
    /// </summary>
    public void LeaveGameFunciton()
    {
        LeaveFunction();

        GlobalValues.GameValues.SkillCoolDownList = new List<ToggleFightSkillUnit>();
        GlobalValues.GameValues.IsHasInitedPlayerFightData = false;
        FightScene.playerUnit.Overload = 0;
        FightScene.playerUnit.HP = 0;
    }

    /// <summary>
    /// Reinitialises the player's fight data only when IsHasInitedPlayerFightData is set, and
    /// clears the flag before doing so.
    /// </summary>
    public void FightSceneInitPlayerData(bool isInitHp=true)
    {
        if (GlobalValues.GameValues.IsHasInitedPlayerFightData)
        {
            GlobalValues.GameValues.IsHasInitedPlayerFightData = false;
            FightScene.InitFightPlayerData(isInitHp);
        }
    }
    /// <summary>
    /// Opens fight FightID. It looks up the FightData, sets the background, music and escape
    /// buttons, counts the attempt, shows the fight scene while hiding the before-fight panel, and
    /// schedules the scene setup. An unknown ID is logged, closes the before-fight panel and leaves
    /// the fight.
    /// </summary>
    public void OpenAFight(int FightID)
    {
        if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE)
        {
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].SetActive(false);
        }

        GlobalValues.GameValues.NowFightID = FightID;
        Time.timeScale = 1;//強制取消暫停

        FightData fightData = GlobalValues.GameValues.FightDataArr.Find(x => x.ID == GlobalValues.GameValues.NowFightID);
        if (fightData == null)
        {
            string strErroe = "FightData沒有該ID["+ GlobalValues.GameValues.NowFightID + "]的資料";
            GlobalFuncs.SystemMsgAddWords(strErroe, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(strErroe);
            GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeFightPanel].SetActive(false);
            LeaveFunction();
            return;
        }
        GlobalValues.GameValues.NowFightData = fightData;
        
        string BGLoadIconFile = GlobalValues.GameValues.NowFightData.BGFile.ToLower();
        if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(BGLoadIconFile))
        {
            string strA = "FightData裡ID為[" + GlobalValues.GameValues.NowFightData.ID.ToString() + "]的BGFile不存在於Image Addressable " ;

            GlobalFuncs.SystemMsgAddWords(strA, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(strA);
            // A missing background falls back to the 'black' sprite key.
            BGLoadIconFile = "black";
        }
        FightScene.BGFile.sprite = GlobalValues.GameObjs.SprResLoadDic[BGLoadIconFile];

        // An empty BGMFile keeps whatever music is already playing.
        if (GlobalValues.GameValues.NowFightData.BGMFile != "")
        { 
            GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowFightData.BGMFile, false, 0.5f, 0.5f);
        }

        // Both escape buttons follow the fight's IsCouldEscape setting.
        FightScene.BtnEscape.interactable = GlobalValues.GameValues.NowFightData.IsCouldEscape;
        FightScene.BtnStartEscape.interactable= GlobalValues.GameValues.NowFightData.IsCouldEscape;

        // The attempt is counted before the fight starts, so a fight left early still counts.
        AddFightTime(FightID, 1);

        FightScene.gameObject.SetActive(true);
        FightScene.FightSceneUIView.ShowBehavior.OnFinished.Action = (tra) => 
        {
            // The first-fight tutorial runs after the show animation, only for FIRST_FIGHT_ID and
            // only if that tutorial is not yet in HasTutorialList.
            if (FightID == GlobalValues.AVG_PARAMETER.FIRST_FIGHT_ID&&!GlobalValues.GameValues.PlayerData.HasTutorialList.Contains(GlobalValues.AVG_PARAMETER.TUTORIAL_AVG_FIRST_FIGHT.ToString()))
            {
                GlobalValues.GameValues.TutorialObj.Execute(GlobalValues.AVG_PARAMETER.TUTORIAL_AVG_FIRST_FIGHT.ToString(), true);
            }
        };
        var tmpBeforeUIView =GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeFightPanel].GetComponentInChildren<UIView>();
        tmpBeforeUIView.HideBehavior.OnFinished.Action = (obj) =>
        {
            GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeFightPanel].SetActive(false);
        };
        tmpBeforeUIView.Hide();
        FightScene.FightSceneUIView.Show();

        // Outside test modes, saving and loading are locked for the fight. The fight is then set
        // up with InitNewFight when player fight data already exists, or with InitFirstFight
        // otherwise.
        UnityEngine.Events.UnityAction LoadAction = delegate 
        {
            if (!GlobalValues.GameValues.IsExploreTest && !GlobalValues.GameValues.IsFightTest)
            {
                GlobalValues.GameObjs.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadPanel].SetActive(false);
                GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel].SetActive(false);

                GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave].SetActive(false);
                GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad].SetActive(false);

                GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.SettingPanel].SetActive(true);
                GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSetting].GetComponent<Button>().interactable = false;
                GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad].GetComponent<Button>().interactable = true;
                GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave].GetComponent<Button>().interactable = true;
            }
            

            if (GlobalValues.GameValues.IsHasInitedPlayerFightData)//代表從戰鬥回來且不是剛讀檔
            {
                FightScene.InitNewFight();
            }
            else
            {
                FightScene.InitFirstFight();//FirstTime Init Character's HP,Overload
            }
        };
        // Handed to GlobalFuncs.RunMyCoroutine with 0.01 seconds on this object instead of running
        // inline.
        GlobalFuncs.RunMyCoroutine(CachedGameObject(), LoadAction, 0.01f);
    }

    /// <summary>
    /// Adds addValue to the fight's attempt count. With no record for FightID, it appends a new one
    /// and calls itself once, and the second call finds that record.
    /// </summary>
    public void AddFightTime(int FightID, int addValue)
    {
        PlayerHasFightUnit playerHasFightUnit = GlobalValues.GameValues.PlayerData.HasFightIDList.Find(x => x.ID == FightID);
        if (playerHasFightUnit != null)
        {
            playerHasFightUnit.Time += addValue;
        }
        else
        {
            playerHasFightUnit = new PlayerHasFightUnit();
            playerHasFightUnit.ID = FightID;
            GlobalValues.GameValues.PlayerData.HasFightIDList.Add(playerHasFightUnit);
            AddFightTime(FightID,addValue);
        }
    }

    /// <summary>
    /// Same find-or-create pattern as AddFightTime, applied to WinTime.
    /// </summary>
    public void AddFightWin(int FightID, int addValue)
    {
        PlayerHasFightUnit playerHasFightUnit = GlobalValues.GameValues.PlayerData.HasFightIDList.Find(x => x.ID == FightID);
        if (playerHasFightUnit != null)
        {
            playerHasFightUnit.WinTime += addValue;
        }
        else
        {
            playerHasFightUnit = new PlayerHasFightUnit();
            playerHasFightUnit.ID = FightID;
            GlobalValues.GameValues.PlayerData.HasFightIDList.Add(playerHasFightUnit);
            AddFightWin(FightID, addValue);
        }
    }
    /// <summary>
    /// Same find-or-create pattern as AddFightTime, applied to LoseTime.
    /// </summary>
    public void AddFightLose(int FightID, int addValue)
    {
        PlayerHasFightUnit playerHasFightUnit = GlobalValues.GameValues.PlayerData.HasFightIDList.Find(x => x.ID == FightID);
        if (playerHasFightUnit != null)
        {
            playerHasFightUnit.LoseTime += addValue;
        }
        else
        {
            playerHasFightUnit = new PlayerHasFightUnit();
            playerHasFightUnit.ID = FightID;
            GlobalValues.GameValues.PlayerData.HasFightIDList.Add(playerHasFightUnit);
            AddFightLose(FightID, addValue);
        }
    }
}
