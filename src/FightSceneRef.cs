/*
 * Sets up a turn-based fight scene: it picks the fight data and background, derives the player's
 * combat stats, fills equipment and chip skill slots, and builds up to three enemies with their
 * per-turn actions. Most state lives in the shared GlobalValues.GameValues object, which
 * FightManager and other scripts read. InitFirstFight or InitNewFight runs the common setup and
 * hands control to FightManager.BeforeStartFSM. Init then rebuilds the action lists, player data
 * and enemies in a fixed order. Each skill, whether from equipment, a chip or an enemy action, is
 * turned into a group of action units by DealSkillDataEffectList, one unit per effect string.
 */
using System.Collections.Generic;
using UnityEngine;
using Doozy.Engine.UI;
using UnityEngine.UI;
using ParadoxNotion;
using System.Linq;

using PixelCrushers;
using System;
using Doozy.Engine.Soundy;
using Spine.Unity;

public class FightSceneRef : MyMonoBehaviour
{
     public UIView                               FightSceneUIView;
     public GameObject                           BlockClick;
     public FightPlayerContainerUnit             playerUnit;
     /// <summary>
     /// GroupEnemyTra's children are the enemy slots. Slot i matches fightData.Enemy{i},
     /// DefaultEnemyPosList[i] and the TargetIndex values chosen in DealSkillDataEffectList.
     /// </summary>
     public Transform                            GroupEnemyTra, ContainerEffectTra, GroupPlayerTra;
     public Button                               BtnStartFight;
     /// <summary>
     /// GroupEquipTra child i is paired with PlayerData.EquipNowList[i]. GroupChipTra child n is
     /// the chip slot that a chip with InsertIndex n occupies.
     /// </summary>
     public Transform                            GroupEquipTra, GroupChipTra, RobotTra;
     public GameObject                           GroupOverloadAnimeObj;
     public Transform                            OverloadAnimeRobotContainerTra;
     public GameObject                           PlayerEffectTurnPrefabObj, EnemyEffectTurnPrefabObj;
     public GameObject GroupTestModeObj;
     public InputField FightIDInputField;
     /// <summary>
     /// Cached once in Awake from GroupEnemyTra.childCount. The targeting rules in
     /// DealSkillDataEffectList use it as the number of enemy slots, whether or not a slot holds a
     /// live enemy.
     /// </summary>
     private int enemyCount;
     public Button BtnEscape;
     
     public GameObject WinAnimeObj,LoseAnimeObj, WinResultMessageObj;
     public Image BGFile;
     public GameObject OverLoadEffectObj;
     public TMPro.TextMeshProUGUI TextTurn, TextEnemyTurn;
     
     public GameObject TurnPlayerAnimeObj ;
     public Animator TurnPlayerAnimeCtrl;
     public GameObject TurnEnemyAnimeObj;
     public Animator TurnEnemyAnimeCtrl;
     public GameObject ConfirmObj;
     public GameObject SkillDescriptionObj;
     
     public UIView SkillDescriptionUIView;
     public TMPro.TextMeshProUGUI Text_SkillDesName, Text_SkillDesContent;
     public GameObject SkillDesColdDownObj;
     public TMPro.TextMeshProUGUI Text_SkillColdDown;
     public GameObject SkillDesAmmoObj;
     public TMPro.TextMeshProUGUI Text_SkillAmmo;
     public GameObject SkillDesOverDriveObj;
     public TMPro.TextMeshProUGUI Text_SkillOverDrive;
     
     public Transform EffectRobotTra;
     
     public GameObject StartChooseObj;
     public GameObject BtnWinObj;
     public Button BtnWin;
     public Button BtnStartEscape;
     

    /// <summary>
    /// The win button is hidden on every activation. In fight-test mode the start-choice panel
    /// stays hidden because the test path starts the state machine itself in InitFirstFight or
    /// InitNewFight.
    /// </summary>
    private void OnEnable()
    {
        BtnWinObj.SetActive(false);
        if (GlobalValues.GameValues.IsFightTest)
        {
            StartChooseObj.gameObject.SetActive(false);
        }
        else
        {
            StartChooseObj.gameObject.SetActive(true);
        }


    }

    /// <summary>
    /// Entry for the first fight of a run. Clearing IsHasInitedPlayerFightData makes
    /// InitFightPlayerData recompute every player stat instead of keeping values from an earlier
    /// fight. Passing true to TestModeCommonInit resets overload and HP in test mode. The skill
    /// cooldown list is also replaced here, which InitNewFight does not do.
    /// </summary>
    public void InitFirstFight()
    {
        GlobalValues.GameValues.FightManager.InitBasicFunc();   
        GlobalValues.GameValues.IsHasInitedPlayerFightData = false;
        GlobalValues.GameValues.IsFight = true;
        
        // An empty ID field is replaced by "1" because TestModeCommonInit runs int.Parse on this
        // text in test mode, and an empty string would throw.
        if (FightIDInputField.text == "")
        {
            FightIDInputField.text = "1";
        }

        TestModeCommonInit(true);
        GlobalValues.GameValues.SkillCoolDownList =new List<ToggleFightSkillUnit>();

        // BeforeStartFSM runs in both modes. StartFSM is only called automatically in test mode;
        // otherwise another caller starts it, for example through the public StartFSM wrapper
        // below.
        GlobalValues.GameValues.FightManager.BeforeStartFSM();
        
        if (GlobalValues.GameValues.IsFightTest)
        {
            GlobalValues.GameValues.FightManager.StartFSM();
        }
    }   
    /// <summary>
    /// Same sequence as InitFirstFight for a fight that follows another one. It leaves
    /// IsHasInitedPlayerFightData and SkillCoolDownList as they are, and passes false so overload
    /// and HP carry over.
    /// </summary>
    public void InitNewFight()
    {
        GlobalValues.GameValues.FightManager.InitBasicFunc();
        GlobalValues.GameValues.IsFight = true;
        
        if (FightIDInputField.text == "")
        {
            FightIDInputField.text = "1";
        }
        TestModeCommonInit(false);

        GlobalValues.GameValues.FightManager.BeforeStartFSM();
        
        if (GlobalValues.GameValues.IsFightTest)
        {
            GlobalValues.GameValues.FightManager.StartFSM();
        }
    }   

    /// <summary>
    /// Thin public wrappers that forward to FightManager, so scene UI events can reach it through
    /// this component.
    /// </summary>
    public void BeforeStartFSM()
    {
        GlobalValues.GameValues.FightManager.BeforeStartFSM();
    }

    public void StartFSM()
    {
        GlobalValues.GameValues.FightManager.StartFSM();
    }   
    public void WinHandle()
    {
        GlobalValues.GameValues.FightManager.WinHandle();
    }

    /// <summary>
    /// Only acts in fight-test mode: it picks the fight from the typed ID and sets the background.
    /// The field must hold an integer string. If no FightData has that ID, fight 1 is used, so
    /// FightDataArr is expected to contain ID 1. For example, typing 99 with no such entry loads
    /// fight 1.
    /// </summary>
    private void TestModeCommonInit(bool isAllNew)
    {
        if (GlobalValues.GameValues.IsFightTest)
        {
            GlobalValues.GameValues.NowFightID = int.Parse(FightIDInputField.text);
            GlobalValues.GameValues.NowFightData =
                Array.Find(GlobalValues.GameValues.FightDataArr, x => x.ID ==GlobalValues.GameValues.NowFightID);
            if (GlobalValues.GameValues.NowFightData == null)
            {
                GlobalValues.GameValues.NowFightID = 1;
                GlobalValues.GameValues.NowFightData =
                    Array.Find(GlobalValues.GameValues.FightDataArr, x => x.ID ==GlobalValues.GameValues.NowFightID);
            }
                    
            // Sprite keys are stored in lower case, so the lookup lowercases BGFile. A missing key
            // is logged and replaced by "black", which must exist in SprResLoadDic for the next
            // line to succeed.
            var bgKey = GlobalValues.GameValues.NowFightData.BGFile.ToLower();   
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(bgKey))
            {
                    
                var msg = "FightData裡ID為["+GlobalValues.GameValues.NowFightData.ID+"]的BGFile不存在於Image Addressable ";
                GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(msg);
                bgKey = "black";
            }
            BGFile.sprite = GlobalValues.GameObjs.SprResLoadDic[bgKey];
            // Only a brand-new run clears overload and refills HP to GlobalFuncs.GetHPMax().
            if (isAllNew)
            {
                playerUnit.Overload = 0;
                GlobalValues.GameValues.PlayerData.NowHP = GlobalFuncs.GetHPMax();
            }
        }
    }
    /// <summary>
    /// Publishes the turn-banner animators and objects into GameValues so other fight scripts can
    /// play them. It also fixes enemyCount before any targeting runs.
    /// </summary>
    void Awake()
    {
        GlobalValues.GameValues.TurnPlayerAnimeCtrl = TurnPlayerAnimeCtrl;
        GlobalValues.GameValues.TurnPlayerAnimeObj = TurnPlayerAnimeObj;

        GlobalValues.GameValues.TurnEnemyAnimeCtrl = TurnEnemyAnimeCtrl;
        GlobalValues.GameValues.TurnEnemyAnimeObj = TurnEnemyAnimeObj;

        enemyCount = GroupEnemyTra.childCount;
    }

    /// <summary>
    /// Order matters. The action lists are emptied first so the previous fight's actions are
    /// dropped. The name-key dictionaries are recreated before CreateEnemy because CreateNewEnemy
    /// adds to them with Dictionary.Add, which throws when a key is added twice.
    /// </summary>
    public void Init(bool isInitPlayerHp =true)
     {
        
        // The settings button is hidden for the duration of the fight.
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].gameObject.SetActive(false);
        GlobalValues.GameValues.NowFightPlayerGroupActionList = new List<FightPlayerGroupActionUnit>();
        GlobalValues.GameValues.NowFightEnemyGroupActionList = new List<FightEnemyGroupActionUnit>();
        
        InitFightPlayerData(isInitPlayerHp); 

         GlobalValues.GameValues.NowFightEnemyNameKeyDict = new Dictionary<TMPro.TextMeshProUGUI, string>();
         GlobalValues.GameValues.NowFightTurnEffectNameKeyDict = new Dictionary<TMPro.TextMeshProUGUI, string>();
         
        CreateEnemy(GlobalValues.GameValues.NowFightData);
    }

     /// <summary>
     /// Replaces the robot portrait with a fresh copy of the Robot prefab. Its images are made
     /// non-raycast targets so the portrait does not catch clicks meant for controls underneath it.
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
    /// Builds the player's fight state. Stats are derived only once per run, guarded by
    /// IsHasInitedPlayerFightData. Equipment skill slots and chip skills are rebuilt on every call,
    /// and chips with no ammo left are removed from the player's data.
    /// </summary>
    public void InitFightPlayerData(bool isInitHp =true)
    {
        GlobalFuncs.SystemMsgAddWords("Fight ID["+GlobalValues.GameValues.NowFightData.ID+"]戰鬥初始資料");

        RenewRobotFace();
        
        // Clamps the container's HP to at least 1 before the stat block reads it.
        if (playerUnit.HP<=0)
        {
            playerUnit.HP = 1;
        }
        // Runs once until InitFirstFight clears the flag again. Later fights in the same run keep
        // the stats already on playerUnit and only refresh equipment and chips.
        if (!GlobalValues.GameValues.IsHasInitedPlayerFightData)
        {
            GlobalValues.GameValues.SkillNewCoolDownList =new List<ToggleFightSkillUnit>();
            GlobalValues.GameValues.IsHasInitedPlayerFightData = true;
            playerUnit.HPMax = GlobalFuncs.GetHPMax();
            
            if (isInitHp&&playerUnit.HP==0)
            {
                if (GlobalValues.GameValues.IsExploreTest||GlobalValues.GameValues.IsFightTest)
                {
                    GlobalValues.GameValues.PlayerData.NowHP = GlobalFuncs.GetHPMax();
                }
            }
            // Current HP always comes from PlayerData.NowHP, so damage carries between fights.
            // HPMax is recomputed from GlobalFuncs.GetHPMax().
            playerUnit.HP = GlobalValues.GameValues.PlayerData.NowHP;
            
            GlobalFuncs.SystemMsgAddWords("初始玩家血量:["+playerUnit.HPMax+"](玩家耐久值:["+GlobalValues.GameValues.PlayerData.Armor+"])");

            playerUnit.Power = GlobalValues.GameValues.PlayerData.Power;
            GlobalFuncs.SystemMsgAddWords("初始玩家戰鬥力:["+playerUnit.Power+"](裝備戰鬥力值:["+GlobalValues.GameValues.PlayerData.Power+"])");
            
            playerUnit.Digit = GlobalValues.GameValues.PlayerData.Digit;
            GlobalFuncs.SystemMsgAddWords("初始玩家數位力:["+playerUnit.Digit+"](裝備數位力值:["+GlobalValues.GameValues.PlayerData.Digit+"])");
            
            
            playerUnit.Tech = GlobalValues.GameValues.PlayerData.Tech;
            GlobalFuncs.SystemMsgAddWords("初始玩家技術力:["+playerUnit.Tech+"](裝備技術力值:["+GlobalValues.GameValues.PlayerData.Tech+"])");
            // Attack is the stat sum times a factor, truncated toward zero by the int cast. For
            // example, Power 10, Digit 20 and Tech 30 with a factor of 1.5 gives (60 × 1.5) = 90.
            // Defence on the next line uses the same sum with its own factor.
            playerUnit.Atk = (int)((playerUnit.Power + playerUnit.Digit+ playerUnit.Tech) * GlobalValues.FIGHT_PARAMETER.Hero_BaseAtkCount);
            GlobalFuncs.SystemMsgAddWords("初始玩家攻擊力:["+playerUnit.Atk+"]" +
                                          "({玩家戰鬥力:["+playerUnit.Power+"]+" +
                                          "玩家數位力:["+playerUnit.Digit+"]+玩家技術力:["+playerUnit.Tech+"]}" +
                                          "*攻擊力轉換參數:["+GlobalValues.FIGHT_PARAMETER.Hero_BaseAtkCount+"])");
            playerUnit.Def = (int)((playerUnit.Power + playerUnit.Digit+ playerUnit.Tech) * GlobalValues.FIGHT_PARAMETER.Hero_BaseDefCount);
            GlobalFuncs.SystemMsgAddWords("初始玩家防禦力:["+playerUnit.Def+"]" +
                                          "({玩家戰鬥力:["+playerUnit.Power+"]+" +
                                          "玩家數位力:["+playerUnit.Digit+"]+玩家技術力:["+playerUnit.Tech+"]}" +
                                          "*防禦力轉換參數:["+GlobalValues.FIGHT_PARAMETER.Hero_BaseDefCount+"])");
            // Each rate is a base value plus one attribute times a bonus factor, truncated: crit
            // uses Power, hit uses Digit, dodge uses Tech. For example, a base of 5 plus Power 12
            // × 0.5 gives 11.
            playerUnit.CriticalRate = (int)(GlobalValues.FIGHT_PARAMETER.Hero_BaseCriticalRate+GlobalValues.GameValues.PlayerData.Power*GlobalValues.FIGHT_PARAMETER.Bouns_PowerToCriticalRate);
            GlobalFuncs.SystemMsgAddWords("初始玩家爆擊率:["+playerUnit.CriticalRate+"]" +
                                          "(基礎爆擊率:["+GlobalValues.FIGHT_PARAMETER.Hero_BaseCriticalRate+"]+" +
                                          "{玩家戰鬥力:["+ GlobalValues.GameValues.PlayerData.Power+"]+" +
                                          "戰鬥爆擊加成參數:["+GlobalValues.FIGHT_PARAMETER.Bouns_PowerToCriticalRate+"]})");
            
            
            playerUnit.HitRate = (int)(GlobalValues.FIGHT_PARAMETER.Hero_BaseHitRate + GlobalValues.GameValues.PlayerData.Digit * GlobalValues.FIGHT_PARAMETER.Bouns_DigitToAccuracy);
            GlobalFuncs.SystemMsgAddWords("初始玩家命中率:["+playerUnit.HitRate+"]" +
                                          "(基礎命中率:["+GlobalValues.FIGHT_PARAMETER.Hero_BaseHitRate+"]+" +
                                          "{玩家數位力:["+ GlobalValues.GameValues.PlayerData.Digit+"]+" +
                                          "數位命中加成參數:["+GlobalValues.FIGHT_PARAMETER.Bouns_DigitToAccuracy+"]})");
            
            playerUnit.DodgeRate  = (int)(GlobalValues.FIGHT_PARAMETER.Hero_BaseDodgeRate + GlobalValues.GameValues.PlayerData.Tech * GlobalValues.FIGHT_PARAMETER.Bouns_TechToDodge );
            GlobalFuncs.SystemMsgAddWords("初始玩家閃躲率:["+playerUnit.DodgeRate+"]" +
                                          "(基礎閃躲率:["+GlobalValues.FIGHT_PARAMETER.Hero_BaseDodgeRate+"]+" +
                                          "{玩家技術力:["+ GlobalValues.GameValues.PlayerData.Tech+"]+" +
                                          "技術閃躲加成參數:["+GlobalValues.FIGHT_PARAMETER.Bouns_TechToDodge+"]})");
            
            
            // Dizzy is cleared only when stats are first derived.
            playerUnit.Dizzy = 0;
        }

        #region Equipment

         // Equipment slot i is filled from EquipNowList[i], so that list must have at least as
         // many entries as GroupEquipTra has children. If the equipment ID is not in
         // EquipmentDataArr, the error is logged and the slot is skipped, keeping whatever name
         // and toggles it showed before.
         var EquipCount = GroupEquipTra.childCount;
         for (var i=0; i<EquipCount; i++)
         {
             var equipmentUnit = GroupEquipTra.GetChild(i).GetComponent<FightEquipmentUnit>();
             var equipData = Array.Find(GlobalValues.GameValues.EquipmentDataArr,
                 x=>x.ID==GlobalValues.GameValues.PlayerData.EquipNowList[i]);
            if (equipData == null)
             {
                 var msg = ("\n玩家裝備資料沒有該ID["+GlobalValues.GameValues.PlayerData.EquipNowList[i]+"]");
                     GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                 Debug.LogError(msg);
                 continue;

             }

             // The equipment name is looked up in the EquipmentInfo text table under "<id>_name"
             // in the language chosen in settings.
             var textTable = GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()];
             var equipmentName = textTable
                 .GetFieldTextForLanguage(equipData.ID+"_name",
                     GlobalFuncs.GetSettingValue<string>(
                         GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
             GlobalFuncs.SetText(equipmentUnit.TextEquipmentNameObj, equipmentName);
             
             // All skill toggles are hidden first, then the first SkillList.Count of them are
             // shown. An item with two skills therefore leaves the remaining toggles hidden.
             // ToggleFightSkillList must be at least as long as any item's SkillList.
             for (int j = 0; j < equipmentUnit.ToggleFightSkillList.Count; j++)
             {
                 equipmentUnit.ToggleFightSkillList[j].gameObject.SetActive(false);
             }
             
             for (var j=0; j< equipData.SkillList.Count; j++)
             {
                 equipmentUnit.ToggleFightSkillList[j].gameObject.SetActive(true);
                 // Skill entries are '^'-separated strings, and only the leading field is parsed
                 // as the skill ID. For example, "1203^x" gives 1203. A non-numeric leading field
                 // makes int.Parse throw.
                 var skillID = int.Parse(equipData.SkillList[j].Split('^')[0]);
                 EquipAndChipNewSkillData(equipmentUnit.ToggleFightSkillList[j], skillID);
            }
        }
        #endregion
        #region Chip
        // Chips with zero or negative ammo are dropped from the player's data before the chip
        // slots are built. i is stepped back after each removal so that, when the removal shortens
        // HasChipList, the entry that moves into slot i is checked on the next pass.
        for (var i=0; i<GlobalValues.GameValues.PlayerData.HasChipList.Count; i++)
        {
            if (GlobalValues.GameValues.PlayerData.HasChipList[i].Ammo <= 0)
            {
                var emptyChipID = GlobalValues.GameValues.PlayerData.HasChipList[i].ID;
                new UpdatePlayerChip().Remove(ref GlobalValues.GameValues.PlayerData,emptyChipID);
                new ItemSetAttr().SetItemAttr(GlobalValues.GameValues.PlayerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.CHIP,
                    emptyChipID, GlobalValues.GeneralValues.ValueSet_ENUM.MINUS);
             
                i--;
            }
        }
        
        // Chip slots are built after the cleanup so that removed chips never get a slot.
        InitChipSkill();
        
        #endregion
    }

    /// <summary>
    /// Rebuilds the chip skill slots from PlayerData.HasChipList. Every slot is hidden first, then
    /// only the slots named by a chip's InsertIndex are shown. A negative InsertIndex means the
    /// chip is owned but not slotted, so it gets no slot.
    /// </summary>
    public void InitChipSkill()
    {
        #region Chip skill
        var ChipCount = GroupChipTra.childCount;
        for (var i=0; i<ChipCount; i++)
        {
            GroupChipTra.GetChild(i).gameObject.SetActive(false);
        }
        for (var i=0; i<GlobalValues.GameValues.PlayerData.HasChipList.Count; i++)
        {

            if (GlobalValues.GameValues.PlayerData.HasChipList[i].InsertIndex >= 0)
            {
                // InsertIndex is used directly as a child index, so it must be below
                // GroupChipTra.childCount.
                var child = GroupChipTra.GetChild(GlobalValues.GameValues.PlayerData.HasChipList[i].InsertIndex);
                child.gameObject.SetActive(true);
                
                var chipUnit = child.GetComponent<ToggleFightSkillUnit>();
                
                var chipData = Array.Find(GlobalValues.GameValues.ChipDataArr,
                    x=>x.ID==GlobalValues.GameValues.PlayerData.HasChipList[i].ID);
                if (chipData == null)
                {
                    var msg = "\nChipData沒有該ID["+GlobalValues.GameValues.PlayerData.HasChipList[i].ID+"]";
                    GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(msg);
                    chipData = new ChipData();
                    chipData.ID = GlobalValues.GameValues.ChipDataArr[0].ID;
                    chipData.SkillID = GlobalValues.GameValues.ChipDataArr[0].SkillID;
                    chipData.Icon = GlobalValues.GameValues.ChipDataArr[0].Icon;
                }

                
                EquipAndChipNewSkillData(chipUnit,chipData.SkillID, GlobalValues.GameValues.PlayerData.HasChipList[i].InsertIndex);
            }
        }
        #endregion
    }
    
    /// <summary>
    /// Loads one skill into a toggle. A ChipInsertIndex of -1 marks an equipment skill; any other
    /// value marks the chip in that slot. The name is set before the SkillData lookup, so an
    /// unknown skill ID still shows its text-table name but returns before any icon, ammo or action
    /// is set.
    /// </summary>
    private void EquipAndChipNewSkillData(ToggleFightSkillUnit skillUnit, int skillID, int ChipInsertIndex=-1)
    {
        var textTable = GlobalValues.GameObjs.TextTableResLoadDic["SkillInfo".ToLower()];
        GlobalFuncs.SetText(skillUnit.TextNameObj, textTable.GetFieldTextForLanguage(skillID+"_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        var skillData = Array.Find(GlobalValues.GameValues.SkillDataArr,
            x=>x.ID==skillID);
        if (skillData == null)
        {
            var msg = "\nSkillData沒有該ID["+skillID+"]";
            GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg);
            
            return;
        }

        skillUnit.ActionUnitData.SkillID =
            skillID;
            
        // For chips, current ammo comes from the player's chip record that occupies this slot,
        // because chip ammo persists between fights. Equipment skills start at the skill's full
        // ammo. If no chip record has this index, the error is logged and the previous Ammo is
        // kept.
        if (ChipInsertIndex != -1)
        {
            var hasHipUnit =
                GlobalValues.GameValues.PlayerData.HasChipList.Find(x =>
                    x.InsertIndex == ChipInsertIndex);
            if (hasHipUnit == null)
            {
                var msg = "玩家資料HasChipList裡沒有裝備晶片的Index["+ChipInsertIndex+"]";
                GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(msg);

            }
            else
            {
                skillUnit.Ammo = hasHipUnit.Ammo;
                skillUnit.ChipInsertIndex = ChipInsertIndex;
            }
            
                                    
        }
        else
        {
            skillUnit.Ammo = skillData.Ammo;
        }

        Sprite skillSprite = null;
        // Icon keys are lowercased to match SprResLoadDic. A missing icon is logged and the
        // toggle's image gets a null sprite.
        if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(skillData.IconFile.ToLower()))
        {
            var msg = ("Addressable沒有該檔案["+skillData.IconFile+"]的圖片或程式忘了全部小寫");
            GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg);

        }
        else
        {
            skillSprite = GlobalValues.GameObjs.SprResLoadDic[skillData.IconFile.ToLower()];
        }
       
        skillUnit.ImageIcon.sprite = skillSprite;
        skillUnit.UnitSkillData = skillData;
        skillUnit.AmmoInit = skillData.Ammo;
        
        
        // Chip skills start with no cooldown. Equipment skills start with the skill's CoolDown
        // value.
        if (ChipInsertIndex != -1)
        {
            skillUnit.CoolDownInit = 0;
        }
        else
        {
            skillUnit.CoolDownInit = skillData.CoolDown;
        }
        

        skillUnit.ActionUnitData.OverLoadGain = skillData.OverloadGain;
        skillUnit.ActionUnitData.ActionList = new List<FightPlayerActionUnit>();

        string tmpEffectStr="EffectList";
        List<string> tmpSkillEffect;
        // During an overload turn, a skill that defines overload effects uses those effects and
        // the "OverLoadEffectList" label instead of its normal list. A skill with an empty
        // overload list keeps its normal effects.
        if (GlobalValues.GameValues.IsFightThisTurnOverLoad && skillData.OverLoadEffectList.Count>0)
        {
            tmpEffectStr = "OverLoadEffectList";
            tmpSkillEffect = skillData.OverLoadEffectList;
        }
        else
        {
            tmpSkillEffect = skillData.EffectList;
        }

        if (skillUnit.GroupCoolDownObj != null)
        {
            skillUnit.GroupCoolDownObj.SetActive(false);
        }
        
        
        // Builds the player action group from the chosen effects with actorIndex 0. The container
        // unit is assigned afterwards so each action can reach playerUnit through its group.
        DealSkillDataEffectList(0, skillData,
            tmpSkillEffect,
            ref skillUnit.ActionUnitData, tmpEffectStr);

        skillUnit.ActionUnitData.CoainterUnit = playerUnit;
    }

    /// <summary>
    /// Turns each effect string of a skill into one action unit in fightGroup.ActionList. The
    /// concrete group type, enemy or player, decides which action class is created. Every call
    /// replaces ActionList, so an earlier call's actions are dropped. An empty list is logged and
    /// leaves the group with no actions.
    /// </summary>
    public void DealSkillDataEffectList<T>(int actorIndex, SkillData skillData, List<string> effectList, ref T fightGroup,
        string EffectStr = "EffectList") where T:FightGroupActionUnitParent
    {
        if (fightGroup.GetType() == typeof(FightEnemyGroupActionUnit))
        {
            (fightGroup as FightEnemyGroupActionUnit).ActionList = new List<FightEnemyActionUnit>();
        }
        
        if (fightGroup.GetType() == typeof(FightPlayerGroupActionUnit))
        {
            (fightGroup as FightPlayerGroupActionUnit).ActionList = new List<FightPlayerActionUnit>();
        }
        
        if (effectList.Count == 0)
        {
            GlobalFuncs.ErrorLog("SkillData ID["+skillData.ID+"] effectList count can't be 0");
        }

        for (var i = 0; i < effectList.Count; i++)
        {
            
            FightActionUnitParent actionUnit =null;
            

            if (fightGroup.GetType() == typeof(FightEnemyGroupActionUnit))
            {
                actionUnit = new  FightEnemyActionUnit();
                
            }
            
            if (fightGroup.GetType() == typeof(FightPlayerGroupActionUnit))
            {
                actionUnit = new  FightPlayerActionUnit();
                
            }

            actionUnit.FightGroupActionUnit = fightGroup;
            // Skills aimed at the player side always target index 0 with TargetKind PLAYER. Only
            // these cases set TargetKind here.
            switch ((GlobalValues.FIGHT_PARAMETER.TARGET_ENUM)skillData.Target)
            {
                case GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.PLAYER_SELF:
                case GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.PLAYER_ALL_PLAYER:
                case GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.ENEMY_PLAYER:
                case GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.ENEMY_ALL_PLAYER:

                    actionUnit.TargetKind = GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.PLAYER;
                    actionUnit.TargetIndex = 0;
                    break;
                default:
                    // ENEMY_SELF targets the acting enemy's own slot. PLAYER_LAST_ENEMY takes the
                    // lowest slot whose enemy has HP above 0. Every other target falls to the last
                    // slot, enemyCount - 1. For example, with slot HPs [0, 50, 30],
                    // PLAYER_LAST_ENEMY gives 1 and the fallback gives 2.
                    if ((GlobalValues.FIGHT_PARAMETER.TARGET_ENUM)skillData.Target ==
                        GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.ENEMY_SELF)
                    {
                        actionUnit.TargetIndex = actorIndex;
                    }
                    else if ((GlobalValues.FIGHT_PARAMETER.TARGET_ENUM)skillData.Target ==
                             GlobalValues.FIGHT_PARAMETER.TARGET_ENUM.PLAYER_LAST_ENEMY)
                    {
                        // If no enemy has HP above 0, the index stays 0.
                        var tmpIndex = 0;
                        for (var j = 0; j < enemyCount; j++)
                        {
                            if (GroupEnemyTra.GetChild(j).GetComponent<FightEnemyContainerUnit>().HP > 0)
                            {
                                tmpIndex = j;
                                break;
                            }
                        }

                        actionUnit.TargetIndex = tmpIndex;
                    }
                    else
                    {
                        actionUnit.TargetIndex = enemyCount-1;
                    }

                    break;
            }


            actionUnit.SkillData = skillData;
            // Each unit keeps its raw effect string. Effects are not parsed here.
            actionUnit.SkillDataEffectStr = effectList[i];
            actionUnit.ActorNowIndex = actorIndex;
            if (fightGroup.GetType() == typeof(FightEnemyGroupActionUnit))
            {
                (fightGroup as FightEnemyGroupActionUnit).ActionList.Add(actionUnit as FightEnemyActionUnit);
            }
            if (fightGroup.GetType() == typeof(FightPlayerGroupActionUnit))
            {
                (fightGroup as FightPlayerGroupActionUnit).ActionList.Add(actionUnit as FightPlayerActionUnit);
            }
        }
    }

    /// <summary>
    /// Enemy IDs come from Enemy0 to Enemy2, and 0 means an empty slot. Every slot is cleared first
    /// and refilled only when its ID is non-zero. For example, IDs (5, 0, 7) fill slots 0 and 2 and
    /// leave slot 1 with HP 0 and its info view hidden.
    /// </summary>
    public void CreateEnemy(FightData fightData)
     {
         var enemyArr = new List<int>();
         enemyArr.Add(fightData.Enemy0);
         enemyArr.Add(fightData.Enemy1);
         enemyArr.Add(fightData.Enemy2);
         
         // The loop walks slots from 2 down to 0.
         for (var i=enemyArr.Count-1; i>=0; i--)
         {

             DestroyEnemy(i);
             if (enemyArr[i] != 0)
             {
                 CreateNewEnemy(i, enemyArr[i]);
             }
         }
     }

     /// <summary>
     /// Fills one enemy slot. It resets the slot's position and scale from FightManager's defaults,
     /// instantiates the enemy's role prefab under MainTra, and copies stats from EnemyData. HP
     /// starts at HPMax.
     /// </summary>
     public void CreateNewEnemy(int enemyIndex, int enemyID)
     {
         var container = GroupEnemyTra.GetChild(enemyIndex);
         container.position = GlobalValues.GameValues.FightManager.DefaultEnemyPosList[enemyIndex];
         container.localScale = GlobalValues.GameValues.FightManager.DefaultEnemyScaleList[enemyIndex];
         var containerUnit = container.GetComponent<FightEnemyContainerUnit>();
         
         var enemyData = Array.Find(GlobalValues.GameValues.EnemyDataArr,
             x=>x.ID==enemyID);
         if (enemyData == null)
         {
             var msg = ("EnemyData沒有該ID["+enemyID+"]的資料");
             GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
             Debug.LogError(msg);

             enemyData = new EnemyData();
             enemyData.ID = enemyID;
             enemyData.Pic = "201";
             
         }

         // Role prefabs are keyed "enemy_<Pic>". A missing key is logged and falls back to
         // "enemy_0".
         var avgKey = "enemy_" + enemyData.Pic;
         if (!GlobalValues.GameObjs.AVGRoleResLoadDic.ContainsKey(avgKey))
         {
             var msg = ("Addressable Role沒有該key值["+avgKey+"]");
             GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                 Debug.LogError(msg);
             avgKey = "enemy_0";
         }

         var avg = GlobalValues.GameObjs.AVGRoleResLoadDic[avgKey];
         
         var newContainer = Instantiate(avg,containerUnit.MainTra);
         
         containerUnit.TurnEffectList.Clear();
         // HPMax is the enemy's HP converted by an int cast, which truncates toward zero.
         var hpMax = (int) enemyData.HP;
         containerUnit.ID = enemyID;
         containerUnit.GroupInformationUIView.Show(false);
         containerUnit.HPMax =hpMax;
        containerUnit.HP = hpMax;
        containerUnit.Atk = enemyData.Atk;
        containerUnit.Def = enemyData.Def;
        containerUnit.HitRate = enemyData.HitRate;
        containerUnit.CriticalRate = enemyData.CriticalRate;
        containerUnit.DodgeRate = enemyData.DodgeRate;
        var nameKeyStr = enemyID.ToString() + "_name";
        // The name key is recorded against the label, and the label is filled through GetLangText
        // from the EnemyInfo table.
        GlobalValues.GameValues.NowFightEnemyNameKeyDict.Add(containerUnit.TextName,nameKeyStr); 
        
            containerUnit.TextName.text = GlobalFuncs.GetLangText("EnemyInfo", nameKeyStr);
        // ToList copies the enemy's action sequence, so InitNewTurnEnemyActionList can replace
        // this list without touching EnemyData. ActSkillChosenIndex restarts at 0.
        containerUnit.ActSkillList = enemyData.ActSkillList.ToList();
        containerUnit.Dizzy = 0;
        containerUnit.ActSkillChosenIndex = 0;

         newContainer.transform.name = avg.name;
    }

    /// <summary>
    /// Builds one enemy's actions for the coming turn. It picks the action at ActSkillChosenIndex
    /// in the enemy's ActSkillList, expands each skill of that action into a group of action units,
    /// shows an icon for each (possibly hidden), and appends the groups to
    /// NowFightEnemyGroupActionList. On turn 1 it also queues the enemy's passive skills.
    /// </summary>
    public void InitNewTurnEnemyActionList(FightEnemyContainerUnit ContainerUnit,int actorIndex,EnemyData enemyData)
    {
        GlobalFuncs.DestroyChildren(ContainerUnit.GroupActionListTra, true);

        int enemyActionID = 0;
       
        
        var index = ContainerUnit.ActSkillChosenIndex;
        // At index 0 the list is reloaded from EnemyData, except the first time, when the flag is
        // still false. That first pass keeps the current ActSkillList, which may be a replacement
        // list, and sets the flag so later visits to index 0 reload the original sequence.
        if (index == 0)
        {         
            if (ContainerUnit.IsIndex0ActionListWouldbeEnemyData)
            {
                ContainerUnit.ActSkillList = enemyData.ActSkillList.ToList();
            }
            else
            {
                ContainerUnit.IsIndex0ActionListWouldbeEnemyData = true;
            }
           
        }
        try
        {
            // Only the leading '^' field is parsed. On failure the error is logged and
            // enemyActionID stays 0, so the lookup below runs with ID 0.
            enemyActionID = int.Parse(ContainerUnit.ActSkillList[index].Split('^')[0]);
        }
        catch (Exception e)
        {

            var msg = (e+"\nEnemyData裡ID["+enemyData.ID+"]ActSkilList["+ContainerUnit.ActSkillList[index]+"]無法轉數字,格式可能打錯了,可能是非數字的字串或用錯符號(注意此筆資料可能是被替換的行動資料)");
               GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
              Debug.LogError(msg);
        }

        
        var enemyAction = Array.Find(GlobalValues.GameValues.EnemyActionDataArr,
           x=>x.ID==enemyActionID);
       // An unknown action ID stops the build for this enemy after the old action icons have
       // already been cleared, so the enemy ends the turn with no queued actions from this call.
       if (enemyAction == null)
       {
           var msg = ("\nEnemyActionData不存在該ID["+enemyActionID+"]的資料");
           GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
           
           Debug.LogError(msg);
           return;
       }
       
        
        for (var j=0; j < enemyAction.SkillList.Count; j++)
         {
             // One group per skill in the action. A skill ID that fails to parse is logged and
             // leaves SkillID at its default value.
             var groupunit = new FightEnemyGroupActionUnit();
             groupunit.CoainterUnit = ContainerUnit;
             try
             {
                 groupunit.SkillID = int.Parse(enemyAction.SkillList[j].Split('^')[0]);
             }
             catch (Exception e)
             {

                 var msg = ("\nEnemyActionData裡ID["+enemyAction.ID+"]SkilList["+enemyAction.SkillList[j]+"]無法轉數字,格式可能打錯了,可能是非數字的字串或用錯符號"+e);
               GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(msg);
             }

             var tmpSkillData = Array.Find(GlobalValues.GameValues.SkillDataArr,
                 x => x.ID == groupunit.SkillID);
             // If the skill is unknown, the error is logged but the group is still appended below,
             // without actions or an icon.
             if (tmpSkillData == null)
             {
                 var msg =("\nEnemyActionData裡ID["+enemyAction.ID+"]的使用的SkillList的["+groupunit.SkillID+"]這個Skill ID不存在於SkillData");
                 GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);  
                 Debug.LogError(msg);
             }
             else
             {
                 
             
             groupunit.UnitID = enemyData.ID;
             // The chance to reveal an action is the enemy's rate plus the player's ActionUnhide
             // bonus, capped at 100.
             var tmpActUnhide = enemyData.ActUnHideRate + GlobalValues.GameValues.PlayerData.ActionUnhide;
             if (tmpActUnhide >= 100)
             {
                 tmpActUnhide = 100;
             }

           

             var tmpActionnListUnit =
                 Instantiate(ContainerUnit.CreatActionListUnitObj, ContainerUnit.GroupActionListTra)
                     .GetComponent<EnemyFightActionListUnit>();
           
                  var tmpIconFileStr = tmpSkillData.IconFile.ToLower();
                 // Range(0, 99) with int arguments returns 0 to 98. An action is hidden only when
                 // none of its effects is a no-hide kind and the roll exceeds the reveal chance.
                 // For example, a chance of 30 + 20 = 50 hides on rolls 51 to 98, which is 48 of
                 // 99 values. A chance of 98 or more never hides.
                 var random = UnityEngine.Random.Range(0, 99);
                 var isNoHideSkill = false;
                 foreach (var effect in tmpSkillData.EffectList)
                 {
                     var skillEffectArr = effect.Split('^');
                     // If an effect's leading field does not parse, the error is logged and the
                     // kind keeps the ADD_UNHIDE_RATE_TURN value it started with, which is then
                     // checked against the no-hide list.
                     var skillEffectKind =GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM.ADD_UNHIDE_RATE_TURN;
                     try
                     {
                         skillEffectKind =(GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM) int.Parse(skillEffectArr[0]);
                     }
                     catch (Exception e)
                     {
                         var msg= ( e+"\nSkillData裡ID["+tmpSkillData.ID+"]skillEffect結果為["+effect+"]的格式打錯了,可能是非數字的字串");
                       GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                         Debug.LogError(msg);

                     }
                     
                     if (GlobalValues.FIGHT_PARAMETER.NO_HIDE_SKILL_EFFECT_KIND_ARR.Contains(skillEffectKind))
                     {
                         isNoHideSkill = true;
                     }
                 }
                 

                 if (!isNoHideSkill && random > tmpActUnhide)
                 {
                     // Hidden actions show the "transparent1x1" sprite, and the list unit is
                     // flagged isHide.
                     tmpIconFileStr = "transparent1X1".ToLower();
                     tmpActionnListUnit.isHide = true;
                 }
                 else
                 {
                     tmpActionnListUnit.isHide = false;
                 }


                 Sprite skillIconSprite = null;
                 if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(tmpIconFileStr)) 
                 {
                     var msg =  ("Addressable沒有該檔案["+tmpIconFileStr+"]的圖片或程式忘了全部小寫");
                     GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                         Debug.LogError(msg);

                 }
                 else
                 {
                     skillIconSprite = GlobalValues.GameObjs.SprResLoadDic[tmpIconFileStr];
                 }
             
                 
                 
                 
                
                 tmpActionnListUnit.FightGroupActionUnit = groupunit;
                 tmpActionnListUnit.IconImage.sprite = skillIconSprite;
                 // The list unit gets its own copy of the SkillData via GlobalFuncs.Clone.
                 tmpActionnListUnit.SkillData = GlobalFuncs.Clone(tmpSkillData);
                 tmpActionnListUnit.TextSKillID.text = tmpSkillData.ID.ToString();

                 groupunit.OverLoadGain = tmpSkillData.OverloadGain;
                 groupunit.ActionList = new List<FightEnemyActionUnit>();
                 // Enemy action units carry actorIndex so that ENEMY_SELF targeting resolves to
                 // this enemy's slot.
                 DealSkillDataEffectList(actorIndex, tmpSkillData,
                     tmpSkillData.EffectList, ref groupunit);
                 groupunit.CoainterUnit = ContainerUnit;
             }

             GlobalValues.GameValues.NowFightEnemyGroupActionList.Add(groupunit);
         }
         
         // Passive skills are queued only on turn 1, into TmpFightEnemyGroupActionList rather than
         // the regular enemy action list. Unparsable or unknown passive IDs are logged and
         // skipped.
         if (GlobalValues.GameValues.NowFightTurn == 1)
         {
             for (var j=0; j < enemyData.PassiveSkillList.Count; j++)
             {
                 var skillID = 0;
                 try
                 {
                     skillID = int.Parse(enemyData.PassiveSkillList[j].Split('^')[0]);
                 }
                 catch (Exception e)
                 {

                     var msg = ( e+"\nEnemy裡ID["+enemyData.ID+"]被動技效果為["+enemyData.PassiveSkillList[j].Split('^')[0]+"]的格式打錯了,可能是非數字的字串或用錯符號");
                     GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                     Debug.LogError(msg);
                 }
                    
                    var passiveSkillData = Array.Find(GlobalValues.GameValues.SkillDataArr,
                        x => x.ID == skillID);
                    if (passiveSkillData == null)
                    {
                        var msg = ("SkillData裡沒有該ID["+skillID+"]");
                        GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);  
                        Debug.LogError(msg);
                    }
                    else
                    {
                        var passiveActionUnit = new FightEnemyGroupActionUnit();
                        
                        DealSkillDataEffectList(actorIndex, passiveSkillData,
                            passiveSkillData.EffectList,  ref passiveActionUnit);
                        passiveActionUnit.CoainterUnit = ContainerUnit;
                        GlobalValues.GameValues.TmpFightEnemyGroupActionList.Add(passiveActionUnit);
                    }
                }
            }
     }

     /// <summary>
     /// Empties an enemy slot. HP is set to 0 so targeting and alive checks treat the slot as
     /// empty, and the info view is hidden without animation. The action icons and everything
     /// instantiated under MainTra are removed.
     /// </summary>
     public void DestroyEnemy(int enemyIndex)
    {
        var ContainerUnit = GroupEnemyTra.GetChild(enemyIndex).GetComponent<FightEnemyContainerUnit>();
        ContainerUnit.HP = 0;
        var mainTra =  ContainerUnit.MainTra;
        ContainerUnit.GroupInformationUIView.Hide(false);
        GlobalFuncs.DestroyChildren(ContainerUnit.GroupActionListTra, true);
        
        // The child count is read once and GetChild(i) is used inside the loop. This works because
        // Unity's Destroy takes effect at the end of the frame, so the children stay in place
        // while the loop runs.
        var childCount = mainTra.childCount;
        for (var i = 0; i < childCount; i++)
        {
            Destroy(mainTra.GetChild(i).gameObject);
        }

    }
}
