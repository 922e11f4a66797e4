/*
 * Holds one player's save state: stats, currencies, calendar position, owned items, skills, jobs,
 * shops, quests and story flags. Most numeric properties clamp the value on write, and many then
 * push it to main-panel UI objects through GlobalFuncs. Writing a property can therefore change
 * the screen, and it needs those UI dictionary entries to be registered first. Several setters go
 * through the global GlobalValues.GameValues.PlayerData rather than this instance: NowHP's guard,
 * the Armor rescale, the Bugs debuff and equipment checks, and ExploreAP's overflow into Bugs.
 * Their full effect depends on an instance being registered there. The Week, TimeNow and calendar
 * setters rebuild on-screen date text from the stored numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Linq;//反查字典用
using System.Collections.Generic;//反查字典用
using TMPro;//文字用

/// <summary>
/// 玩家基本存檔資料類別，要增加變數請複製類別後貼上再改名
/// </summary>
public class PlayerData : DataParent
{
    //--------存檔版本紀錄--------
    //1.0:格式初版
    public string Version { set { _Version = value; } get { return _Version; } }
    /// <summary>
    /// Default save-format tag; the public Version property stores any string without checking it.
    /// </summary>
    private string _Version = "1_0";

    //--基本資料--
    private int _NowHP;                 //現在HP
    /// <summary>
    /// Backing fields for the core stats. Only the public setters clamp values and refresh the UI;
    /// field initialisers and direct writes inside the class do neither.
    /// </summary>
    private int _strength;              //力量
    private int _drive;                 //駕駛
    private int _calculation;           //運算
    private int _performance;           //聲表
    private int _Armor;                 //裝甲
    private int _Power;                 //動力
    private int _Digit;                 //演算
    private int _Tech;                  //技術
    private int _ActionUnhide;          //隱密
    /// <summary>
    /// Both owned-item lists start empty rather than null, so callers can add to them straight
    /// after construction.
    /// </summary>
    List<PlayerHasChipUnit> _HasChipList = new List<PlayerHasChipUnit>(); //擁有晶片陣列
    List<PlayerHasEquipItemUnit> _hasEquipItems = new List<PlayerHasEquipItemUnit>();  //擁有裝備
    /// <summary>
    /// Starts at 1 to match the ChipMax setter, which turns zero or negative input into 1. Through
    /// the property the chip limit is therefore never below 1.
    /// </summary>
    private int _ChipMax = 1;          //最大晶片數
    /// <summary>
    /// Stored as given by LeftActionTime, with no clamping, so it can go negative if callers
    /// subtract past zero.
    /// </summary>
    private int _leftActionTime;        //剩餘行動次數
    /// <summary>
    /// Technique-point fields; each matching property caps it at the TechPointMax of the JobData
    /// row whose TechType equals that property's name.
    /// </summary>
    private int _ChurchTP;              //教會技術點
    private int _MineTP;                //礦場技術點
    private int _ExpressTP;             //快速技術點
    private int _HandymanTP;            //萬事屋技術點
    private int _ColosseumTP;           //格鬥技術點
    private int _InformerTP;            //情報屋技術點
    private int _ClubTP;                //遊樂場技術點
    private int _INDFTP;                //決戰技術點
    private int _SentinalTP;            //哨兵技術點
    /// <summary>
    /// Capped at GAME_PARAMETER.PLAYER_MONEY_MAX by the Money setter, the same bound most numeric
    /// properties here reuse.
    /// </summary>
    private int _money;                 //Korin菁
    private int _EarnedMoney;           //本期賺取菁
    private int _bugs;                  //bug數
    private int _InventionTime;         //發明次數
    /// <summary>
    /// Initialised to empty strings rather than null so string handling works before a name or
    /// language is set.
    /// </summary>
    private string _name = "";                //玩家名稱
    private string _lang = "";               //記錄名字對應的語系
    /// <summary>
    /// The calendar fields start at 1 through initialisers, so a fresh object reports turn 1
    /// without running the setters. The month, day, week and remaining-day text on screen is not
    /// written until Turns, Week or ActionTimeNow is assigned.
    /// </summary>
    private int _turns = 1;             //回合數x
    private int _week = 1;              //星期x
    private int _actionTimeNow = 1;     //行動時點，1中午，2傍晚，3晚上
    private int _timeNow = 1;           //時間中午傍晚晚上
    /// <summary>
    /// Unbuffed reference values. Their properties store input as given, with no clamping and no UI
    /// update, unlike the live stats they shadow.
    /// </summary>
    private int _strengthBase;          //基本值紀錄用給BUFF DEBUFF
    private int _driveBase;             //基本值紀錄用給BUFF DEBUFF
    private int _calculationBase;       //基本值紀錄用給BUFF DEBUFF
    private int _performanceBase;       //基本值紀錄用給BUFF DEBUFF
    private int _ArmorBase;             //基本值紀錄用給BUFF DEBUFF
    private int _PowerBase;             //基本值紀錄用給BUFF DEBUFF
    private int _DigitBase;             //基本值紀錄用給BUFF DEBUFF
    private int _TechBase;              //基本值紀錄用給BUFF DEBUFF
    private int _ActionUnhideBase;      //基本值紀錄用給BUFF DEBUFF
    /// <summary>
    /// Buffs and debuffs are kept in two separate lists of the same unit type.
    /// </summary>
    List<PlayerHasBuffAndDeBuffListUnit> _HasBuffList = new List<PlayerHasBuffAndDeBuffListUnit>();     //擁有的BUFF
    List<PlayerHasBuffAndDeBuffListUnit> _HasDebuffList = new List<PlayerHasBuffAndDeBuffListUnit>();   //擁有的DEBUFF
    /// <summary>
    /// Starts at -1; the DebuffGameOverCountdown property stores any value unchanged.
    /// </summary>
    private int _DebuffGameOverCountdown = -1;  //DEBUFF死亡用的計時

    //--基本評價數值--
    private string _date = "2020-05-05";   //日期
    /// <summary>
    /// Capped at PLAYER_MONEY_MAX and floored at 0 by its setter, which also writes the number to
    /// Text_AssessmentDay.
    /// </summary>
    private int _AssessmentDay;         //還剩幾日沒評
    private int _Assessment;            //評價
    private int _Popularity;            //人氣
    private int _IdolSync;              //偶像Sync
    private int _PwrSave;               //PWR節約
    /// <summary>
    /// Admin has no clamping; its property comment says it is compared against
    /// EquipmentData.CondValue to allow a part swap.
    /// </summary>
    private int _Admin;                 //管理權限等級(換裝部件解鎖用)
    private int _publicOpinion;         //輿論
    private int _masterLove;            //博士好感度

    //--物品技能--
    List<int> _equipNow = new List<int>();          //當前裝備
    /// <summary>
    /// Plain integer ID lists, exposed by reference through their properties.
    /// </summary>
    List<int> _hasBackpackItems = new List<int>();  //擁有背包物品
    List<int> _hasSkills = new List<int>();         //擁有戰鬥技能
    List<int> _hasPassiveSkillList = new List<int>();//擁有的被動技能列表

    //--發明相關--
    List<int> _HasIdeaList = new List<int>();       //擁有創意ID列表
    /// <summary>
    /// Starts at 1; the DevelopLV property accepts any integer, including the 0 and 2 stages its
    /// comment describes.
    /// </summary>
    private int _DevelopLV = 1;                     //發展階段 沒存檔時是1設定存檔時是2
    List<int> _HasConceptList = new List<int>();    //擁有概念ID列表
    //--兼職相關--
    List<PlayerHasJobUnit> _HasJobList = new List<PlayerHasJobUnit>();    //已開通的兼職列表
    //--冒險相關--
    List<int> _HasAdventureList = new List<int>();  //擁有的冒險列表
    /// <summary>
    /// Exposed as HasAVGList; the property name and this field name differ, so search for both when
    /// tracing uses.
    /// </summary>
    List<int> _HadAVGIDList = new List<int>();      //還沒結算的AVGID
    /// <summary>
    /// Not linked to Bugs by any code here; it is only a stored counter that other code must reset.
    /// </summary>
    int _DayBugsAdd = 0;                            //記錄部分探索扣除的bugs，到回合結束時給刪掉
    //--商店相關--
    List<PlayerHasShopUnit> _HasShopList = new List<PlayerHasShopUnit>();  //已開通的商店列表
    //--劇本相關--
    Dictionary<int, int> _CountdownAVGTurnDict = new Dictionary<int, int>(); //劇本解鎖倒數轉數的字典
    /// <summary>
    /// Story branch flags keyed by string. A missing key throws on indexer access, so readers
    /// should use TryGetValue or ContainsKey.
    /// </summary>
    Dictionary<string, bool> _SetActiveDict = new Dictionary<string, bool>();//控制分支用的bool字典
    Dictionary<string, string> _DialogueVarDict = new Dictionary<string, string>(); //控制分支用的命名對話字典
    //--任務相關--
    List<int> _HasQuestList = new List<int>();           //已開通的任務列表
    /// <summary>
    /// Used alongside _HasQuestList; each list is independent, so removing a quest from one does
    /// not remove it from the other.
    /// </summary>
    List<int> _HasQuestNewTipList = new List<int>();     //已開通但還沒看過的任務列表
    List<int> _HasSynenixTalkList = new List<int>();        //已觸發專屬對話ID列表
    /// <summary>
    /// Per-turn lists that nothing here clears; clearing them at turn change is up to the caller.
    /// </summary>
    List<int> _ThisTurnAdventureAVGIDList = new List<int>();//當回合的冒險用AVGID列表
    List<int> _ThisTurnAdventureExploreIDList = new List<int>();//當回合的冒險用探索ID列表

    //--其他
    int _ActionTime;                    //紀錄目前行動次數
    /// <summary>
    /// Backing value for IsDigital, whose setter turns two camera filters on or off.
    /// </summary>
    private bool _IsDigital;            //數位電子眩光開關
    List<string> _HasTutorialIDList = new List<string>();//已開通的角色教學id列表
    /// <summary>
    /// Maps an integer role ID to an integer value; it starts empty, so a role has no entry until
    /// one is added.
    /// </summary>
    Dictionary<int, int> _RoleLoveDict = new Dictionary<int, int>(); //角色hp量表字典
    //--存檔資訊
    List<int> _HasUnlockInventionlList = new List<int>(); //已經擁有的「發明類型」ID列表
    //--探索
    int _ExploreAP = 0;                                             //談索的AP
    /// <summary>
    /// Each entry pairs an explore ID with a difficulty, per the field comment; the list starts
    /// empty.
    /// </summary>
    private List<PlayerHasExploreUnit> _HasExploreIDList = new List<PlayerHasExploreUnit>(); //已經擁有與對應角色的探索ID與難度列表
    //--戰鬥
    private List<PlayerHasFightUnit> _HasFightIDList = new List<PlayerHasFightUnit>(); //已經擁有與難度列表
    //隱形多出的幾個偶像企劃初期忘了做卻需要的變數
    public int NowHP { set { if (GlobalValues.GameValues.PlayerData != null) { if (value >= GlobalFuncs.GetHPMax() && GlobalValues.GameValues.IsSaveLoaded)
                        { _NowHP = GlobalFuncs.GetHPMax();} else if (value <= 0){_NowHP = 1;} else { _NowHP = value; } } } get { return _NowHP; } }
    /// <summary>
    /// Collection properties return and replace the live field reference. Mutating a returned list
    /// changes saved state directly, and assigning null would leave later Add calls failing.
    /// </summary>
    public List<PlayerHasChipUnit> HasChipList { set { _HasChipList = value; } get { return _HasChipList; } }//當前晶片
    public List<PlayerHasEquipItemUnit> HasEquipmentList { set { _hasEquipItems = value; } get { return _hasEquipItems; } }//當前裝備
    /// <summary>
    /// Clamped to [0, PLAYER_MONEY_MAX], then sent to Text_Player_Strength through NumberChange on
    /// every write, even an unchanged one. The dictionary indexer throws if that key is not
    /// registered.
    /// </summary>
    public int Strength { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_strength = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} 
            else if (value <= 0){_strength = 0;} else { _strength = value; } GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Strength], _strength); }
        get { return _strength; } }//力量
    /// <summary>
    /// Same clamp and UI push as Strength, aimed at Text_Player_Drive.
    /// </summary>
    public int Drive { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_drive = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} 
            else if (value <= 0){_drive = 0;} else { _drive = value; }GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Drive], _drive); }
        get { return _drive; } }//駕駛
    /// <summary>
    /// Same clamp and UI push, aimed at Text_Player_Calculation.
    /// </summary>
    public int Calculation { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_calculation = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} 
        else if (value <= 0){_calculation = 0;} else { _calculation = value; }GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Calculation], _calculation); }
        get { return _calculation; } }//運算
    /// <summary>
    /// Same clamp and UI push, aimed at Text_Player_Performance.
    /// </summary>
    public int Performance { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_performance = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} 
        else if (value <= 0){_performance = 0;} else { _performance = value; }GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Performance], _performance); }
        get { return _performance; } }//表演
    /// <summary>
    /// First records the current HP ratio using the global PlayerData's NowHP over GetHPMax(). It
    /// then clamps and stores armor, and reassigns NowHP as RoundToInt of a fresh GetHPMax() times
    /// that ratio. With HP 50 of 100 (ratio 0.5) and a new max of 120, HP becomes 60. NowHP's own
    /// setter then caps at the max once a save is loaded and raises 0 or less to 1. With no global
    /// PlayerData the ratio stays 0 and no rescale runs.
    /// </summary>
    public int Armor { set { float hpScore = 0;//原始hp占比
            if (GlobalValues.GameValues.PlayerData != null) { hpScore = ((float)GlobalValues.GameValues.PlayerData.NowHP / (float)GlobalFuncs.GetHPMax()); } 
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX) { _Armor = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX; } else if (value <= 0) { _Armor = 0; } else { _Armor = value; }
            //重新以占比算出當前NowHP
            if (GlobalValues.GameValues.PlayerData != null){GlobalValues.GameValues.PlayerData.NowHP = Mathf.RoundToInt(GlobalFuncs.GetHPMax() * hpScore);} } get { return _Armor; } }//裝甲
        /// <summary>
        /// Power, Digit and Tech clamp to the same [0, PLAYER_MONEY_MAX] range but make no UI call.
        /// </summary>
        public int Power { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_Power = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} 
        else if (value <= 0){_Power = 0;} else { _Power = value; } } get { return _Power; } }//動力
    public int Digit { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX) { _Digit = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX; } 
        else if (value <= 0) { _Digit = 0; } else { _Digit = value; } } get { return _Digit; } }//演算
    public int Tech { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX) { _Tech = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX; } 
        else if (value <= 0) { _Tech = 0; } else { _Tech = value; } } get { return _Tech; } }//技術
    /// <summary>
    /// Uses a fixed range of 0 to 100 rather than PLAYER_MONEY_MAX.
    /// </summary>
    public int ActionUnhide { set { if (value >= 100) { _ActionUnhide = 100; } else if (value <= 0) { _ActionUnhide = 0; } else { _ActionUnhide = value; } } get { return _ActionUnhide; } }//隱密
    public int ChipMax { set { if (value <= 0) { _ChipMax = 1; } else { _ChipMax = value; } } get { return _ChipMax; } }//當前晶片
    /// <summary>
    /// Name and Lang are plain string stores with no validation.
    /// </summary>
    public string Name { set { _name = value; } get { return _name; } }
    public string Lang { set { _lang = value; } get { return _lang; } }
    /// <summary>
    /// Converts the turn count to a month and day. Counting starts at June, or at March when
    /// IsAfterFinish is true, so IsAfterFinish must be set before Turns for the right date.
    /// February is always 28 days.
    /// </summary>
    public int Turns { set { _turns = value; int firstMonth = 6; if (IsAfterFinish) { firstMonth = 3; }
            int tmpMonth = firstMonth; int tmpDay = _turns; int[] arrMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 }; int arrNowItemNum = firstMonth - 1;
            // Subtracts whole month lengths while the remaining day exceeds the current month,
            // wrapping month 12 to 1 and the array index to 0. Turn 45 from June: 45 > 30 leaves
            // 15 in July. From March: 45 > 31 leaves 14 in April. A turn of 0 or below skips the
            // loop and is shown as the day.
            while (tmpDay > arrMonth[arrNowItemNum])
            { tmpDay -= arrMonth[arrNowItemNum]; tmpMonth++; if (tmpMonth > 12) { tmpMonth = 1; } arrNowItemNum++; if (arrNowItemNum >= arrMonth.Length) { arrNowItemNum = 0; } }
            //紀錄回合，使用年和日數字轉換
            GlobalFuncs.SetMyNumber(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Turns_Month], tmpMonth);
            // Month and day go to separate main-panel number objects through SetMyNumber.
            GlobalFuncs.SetMyNumber(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Turns_Day], tmpDay);
            //紀錄換算後的月份和日期
            if (tmpMonth < 10){GlobalValues.GameValues.Month = "0" + tmpMonth.ToString();}else{GlobalValues.GameValues.Month = tmpMonth.ToString();}
            // Both values are zero-padded to two digits for GlobalValues.GameValues, so July 5
            // becomes "07" and "05".
            if (tmpDay < 10) { GlobalValues.GameValues.Day = "0" + tmpDay.ToString(); }else{GlobalValues.GameValues.Day = tmpDay.ToString();}
            //紀錄並處理剩餘天數文字
            int endCount = GlobalValues.GAME_PARAMETER.TURNS_MAX - _turns + 1;
            if (endCount < 0) { endCount = 0; }
            GlobalFuncs.SetMyNumber(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_EndDay], endCount);
        } get { return _turns; } }//回合
    /// <summary>
    /// 內部時間紀錄，數字轉換7
    /// </summary>
    public int Week { set { if (value > 7) { _week = 1; } else { _week = value; } //正常轉換星期
            //處理文字星期
            GlobalFuncs.SetText(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Week], GlobalValues.GameObjs.TextTableResLoadDic[("UIText").ToLower()].GetFieldTextForLanguage(("Week_" + _week.ToString()), GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
            //設定日期色彩
            TextMeshProUGUI tmpRes = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Week].GetComponent<TextMeshProUGUI>();if(_week == 7){tmpRes.color = Color.red;}else{tmpRes.color = Color.white;}
        } get { return _week; } }//星期
    /// <summary>
    /// 現在時點，1早上，2中午，3晚上,有最大限制
    /// </summary>
    public int ActionTimeNow { set {
            // Clamped to between 1 and the length of ACTION_TIME_STATE_ARR; 0 or below becomes 1.
            if(value > GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length){_actionTimeNow = GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length; }else if(value <= 0){_actionTimeNow = 1; }else{_actionTimeNow = value; }
            // The label is read from the UIText table under the key "Text_ActionTimeNow_" followed
            // by the stored number, so each valid number needs a text entry.
            GlobalFuncs.SetText(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.TextActionTimeNow], GlobalFuncs.GetLangText("UIText", "Text_ActionTimeNow_" + _actionTimeNow.ToString())); } 
        get { return _actionTimeNow; } }//時間點
    /// <summary>
    /// 當前時間，1早上，2中午，3晚上
    /// </summary>
    public int TimeNow { set { if (value > GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR.Length) { _timeNow = GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR.Length; } else if (value < 0) { _timeNow = 1; } else { _timeNow = value; }
        } get { return _timeNow; } }
    /// <summary>
    /// Plain store, with no clamping or UI refresh.
    /// </summary>
    public int LeftActionTime { set { _leftActionTime = value; } get { return _leftActionTime; } } //剩餘行動次數
    /// <summary>
    /// Each TP setter starts from a cap of 9999999 and only replaces it when JobDataArr is non-null
    /// and non-empty.
    /// </summary>
    public int ChurchTP { set { int tpMax = 9999999; if (GlobalValues.GameValues.JobDataArr != null && GlobalValues.GameValues.JobDataArr.Length > 0){
                    // A linear search on every write, matching the TechType string exactly, case
                    // included.
                    JobData tmpData = Array.Find(GlobalValues.GameValues.JobDataArr, x => x.TechType == "ChurchTP");
                    // If no row matches, an error is logged and the 9999999 cap is kept, so the
                    // write still succeeds.
                    if(tmpData == null) { Debug.LogError("JobData裡TechType欄位沒有ChurchTP"); } else{ tpMax = tmpData.TechPointMax; } }
                // Clamps to [0, tpMax]; the trailing empty statement has no effect.
                if (value <= 0){_ChurchTP = 0;} else if (value >= tpMax){_ChurchTP = tpMax;} else { _ChurchTP = value; }; } get { return _ChurchTP; } } //教會技術點
    public int MineTP { set { int tpMax = 9999999; if (GlobalValues.GameValues.JobDataArr != null && GlobalValues.GameValues.JobDataArr.Length > 0){
                    JobData tmpData = Array.Find(GlobalValues.GameValues.JobDataArr, x => x.TechType == "MineTP");
                    if(tmpData == null) { Debug.LogError("JobData裡TechType欄位沒有MineTP"); } else{ tpMax = tmpData.TechPointMax; } }
                if (value <= 0){_MineTP = 0;} else if (value >= tpMax){_MineTP = tpMax;} else { _MineTP = value; }; } get { return _MineTP; } } //礦場技術點
    public int ExpressTP { set {  int tpMax = 9999999; if (GlobalValues.GameValues.JobDataArr != null && GlobalValues.GameValues.JobDataArr.Length > 0){
                    JobData tmpData = Array.Find(GlobalValues.GameValues.JobDataArr, x => x.TechType == "ExpressTP");
                    if(tmpData == null) { Debug.LogError("JobData裡TechType欄位沒有ExpressTP"); } else{ tpMax = tmpData.TechPointMax; } }
                if (value <= 0){_ExpressTP = 0;} else if (value >= tpMax){_ExpressTP = tpMax;} else { _ExpressTP = value; }; } get { return _ExpressTP; } } //快遞技術點
    public int HandymanTP { set {  int tpMax = 9999999; if (GlobalValues.GameValues.JobDataArr != null && GlobalValues.GameValues.JobDataArr.Length > 0){
                    JobData tmpData = Array.Find(GlobalValues.GameValues.JobDataArr, x => x.TechType == "HandymanTP");
                    if(tmpData == null) { Debug.LogError("JobData裡TechType欄位沒有HandymanTP"); } else{ tpMax = tmpData.TechPointMax; } }
                if (value <= 0){_HandymanTP = 0;} else if (value >= tpMax){_HandymanTP = tpMax;} else { _HandymanTP = value; } ; } get { return _HandymanTP; } } //萬事屋技術點
    /// <summary>
    /// The TP setters differ only in the TechType string and the backing field. A new TP property
    /// needs a JobData row with the same TechType, or every write logs an error.
    /// </summary>
    public int ColosseumTP { set { int tpMax = 9999999; if (GlobalValues.GameValues.JobDataArr != null && GlobalValues.GameValues.JobDataArr.Length > 0){
                    JobData tmpData = Array.Find(GlobalValues.GameValues.JobDataArr, x => x.TechType == "ColosseumTP");
                    if(tmpData == null) { Debug.LogError("JobData裡TechType欄位沒有ColosseumTP"); } else{ tpMax = tmpData.TechPointMax; } }
                if (value <= 0){_ColosseumTP = 0;} else if (value >= tpMax){_ColosseumTP = tpMax;} else { _ColosseumTP = value; }; } get { return _ColosseumTP; } }//格鬥技術點
    public int InformerTP { set { int tpMax = 9999999; if (GlobalValues.GameValues.JobDataArr != null && GlobalValues.GameValues.JobDataArr.Length > 0){
                    JobData tmpData = Array.Find(GlobalValues.GameValues.JobDataArr, x => x.TechType == "InformerTP");
                    if(tmpData == null) { Debug.LogError("JobData裡TechType欄位沒有InformerTP"); } else{ tpMax = tmpData.TechPointMax; } }
                if (value <= 0){_InformerTP = 0;} else if (value >= tpMax){_InformerTP = tpMax;} else { _InformerTP = value; }; } get { return _InformerTP; } }//情報屋技術點
    public int ClubTP { set { int tpMax = 9999999; if (GlobalValues.GameValues.JobDataArr != null && GlobalValues.GameValues.JobDataArr.Length > 0){
                    JobData tmpData = Array.Find(GlobalValues.GameValues.JobDataArr, x => x.TechType == "ClubTP");
                    if(tmpData == null) { Debug.LogError("JobData裡TechType欄位沒有ClubTP"); } else{ tpMax = tmpData.TechPointMax; } }
                if (value <= 0){_ClubTP = 0;} else if (value >= tpMax){_ClubTP = tpMax;} else { _ClubTP = value; }; } get { return _ClubTP; } }//遊樂場技術點
    public int INDFTP { set { int tpMax = 9999999; if (GlobalValues.GameValues.JobDataArr != null && GlobalValues.GameValues.JobDataArr.Length > 0){
                    JobData tmpData = Array.Find(GlobalValues.GameValues.JobDataArr, x => x.TechType == "INDFTP");
                    if(tmpData == null) { Debug.LogError("JobData裡TechType欄位沒有INDFTP"); } else{ tpMax = tmpData.TechPointMax; } }
                if (value <= 0){_INDFTP = 0;} else if (value >= tpMax){_INDFTP = tpMax;} else { _INDFTP = value; }; } get { return _INDFTP; } }//決戰技術點
    public int SentinalTP { set { int tpMax = 9999999; if (GlobalValues.GameValues.JobDataArr != null && GlobalValues.GameValues.JobDataArr.Length > 0){
                    JobData tmpData = Array.Find(GlobalValues.GameValues.JobDataArr, x => x.TechType == "SentinalTP");
                    if(tmpData == null) { Debug.LogError("JobData裡TechType欄位沒有SentinalTP"); } else{ tpMax = tmpData.TechPointMax; } }
                if (value <= 0){_SentinalTP = 0;} else if (value >= tpMax){_SentinalTP = tpMax;} else { _SentinalTP = value; }; } get { return _SentinalTP; } }//哨兵技術點
    /// <summary>
    /// Clamped to [0, PLAYER_MONEY_MAX] and pushed to Text_Player_Money on each write.
    /// </summary>
    public int Money { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_money = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} else if (value <= 0){_money = 0;} else { _money = value; } 
        GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Money], _money); } get { return _money; } }//菁
    /// <summary>
    /// Same clamp as Money but with no UI call; nothing here resets it between periods.
    /// </summary>
    public int EarnedMoney{set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_EarnedMoney = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} 
        else if (value <= 0){_EarnedMoney = 0;} else { _EarnedMoney = value; }; } get { return _EarnedMoney; } }//這期賺得菁
    /// <summary>
    /// Clamped to 0 to 100. At 0 the adventure menu button is disabled, and between 1 and 99 it is
    /// enabled. A value at or above 100 leaves the button's state unchanged.
    /// </summary>
    public int Bugs { set{ if(value >= 100) { _bugs = 100;} 
                            else if(value <= 0) { _bugs = 0; GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtn].GetComponent<Button>().interactable = false;} 
                            else { _bugs = value;GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtn].GetComponent<Button>().interactable = true;}
            // A new DebuffHandle runs DebuffCheck after every write, once a global PlayerData
            // exists, so debuff state follows each bug change.
            if(GlobalValues.GameValues.PlayerData != null){new DebuffHandle().DebuffCheck();}//檢查debuff
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Bugs], _bugs, false, 0.05f, "Bugs"); //使用中央調度UI同一處理，避免數字設定方式太多種
            // Also writes to the explore manager's bug text. ExploreManager is dereferenced
            // unconditionally, so it must exist before Bugs is set.
            GlobalFuncs.NumberChange(GlobalValues.GameValues.ExploreManager.TextBugs.gameObject, _bugs, false, 0.05f, "Bugs");    //遊玩探索時顯示
            // Reads index 1 of the global PlayerData's EquipNowList, so that list needs at least
            // two entries whenever Bugs is written.
            if (GlobalValues.GameValues.PlayerData != null) {GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1]); } //檢查裝備對應文字
            // Refreshes the robot face only in the mode that is active, explore or fight.
            if (GlobalValues.GameValues.IsExploreMode) { GlobalValues.GameValues.ExploreManager.RenewRobotFace(); }//in-game的介面處理(探索)
            if (GlobalValues.GameValues.IsFight) { GlobalValues.GameValues.FightManager.FightScene.RenewRobotFace(); }
        } get { return _bugs; }} //bug
    /// <summary>
    /// Clamped to [0, PLAYER_MONEY_MAX] with no UI call.
    /// </summary>
    public int InventionTime { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_InventionTime = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} 
        else if (value <= 0){_InventionTime = 0;} else { _InventionTime = value; } } get { return _InventionTime; } }//發明次數
    /// <summary>
    /// Buff and debuff lists are swapped by reference like the other collection properties.
    /// </summary>
    public List<PlayerHasBuffAndDeBuffListUnit> HasBuffList { set { _HasBuffList = value; } get { return _HasBuffList; } } //擁有BUFF列表
    public List<PlayerHasBuffAndDeBuffListUnit> HasDebuffList { set { _HasDebuffList = value; } get { return _HasDebuffList; } } //擁有DEBUFF列表
    public int DebuffGameOverCountdown { set { _DebuffGameOverCountdown = value; } get { return _DebuffGameOverCountdown; } } //DEBUFF死亡用的計時
    /// <summary>
    /// The base properties store input unchecked; keeping them within stat ranges is up to the
    /// caller.
    /// </summary>
    public int StrengthBase { set { _strengthBase = value; } get { return _strengthBase; } } //用於計算BUFF用的力量  
    public int DriveBase { set { _driveBase = value; } get { return _driveBase; } } //用於計算BUFF用的駕駛
    public int CalculationBase { set { _calculationBase = value; } get { return _calculationBase; } } //用於計算BUFF用的運算
    public int PerformanceBase { set { _performanceBase = value; } get { return _performanceBase; } } //用於計算BUFF用的表演
    public int ArmorBase { set { _ArmorBase = value; } get { return _ArmorBase; } } //用於計算BUFF用的裝甲
    public int PowerBase { set { _PowerBase = value; } get { return _PowerBase; } } //用於計算BUFF用的動力
    public int DigitBase { set { _DigitBase = value; } get { return _DigitBase; } } //用於計算BUFF用的演算
    public int TechBase { set { _TechBase = value; } get { return _TechBase; } } //用於計算BUFF用的技術
    public int ActionUnhideBase { set { _ActionUnhideBase = value; } get { return _ActionUnhideBase; } } //用於計算BUFF用的隱密
    /// <summary>
    /// Uses SetMyNumber rather than NumberChange, unlike the other main-panel stats here.
    /// </summary>
    public int AssessmentDay { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_AssessmentDay = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} else if (value <= 0){_AssessmentDay = 0;} 
        else { _AssessmentDay = value; } GlobalFuncs.SetMyNumber(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_AssessmentDay], _AssessmentDay); } get { return _AssessmentDay; } } //評價日數
    /// <summary>
    /// Assessment, Popularity, IdolSync and PwrSave each clamp to [0, PLAYER_MONEY_MAX] and push
    /// their own Text_Player_ field.
    /// </summary>
    public int Assessment { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_Assessment = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} 
        else if (value <= 0){_Assessment = 0;} else { _Assessment = value; }GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Assessment], _Assessment); }
        get { return _Assessment; } }
    public int Popularity { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX) { _Popularity = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX; }else if (value <= 0){_Popularity = 0; } 
        else { _Popularity = value; }GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Popularity], _Popularity); }
        get { return _Popularity; } } //人氣
    public int IdolSync { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_IdolSync = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} else if (value <= 0){_IdolSync = 0;} else { _IdolSync = value; }
        GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_IdolSync], _IdolSync); }
        get { return _IdolSync; } }//偶像Sync
    public int PwrSave { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX) {_PwrSave =GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX; } else if (value <= 0){_PwrSave = 0; } 
        else { _PwrSave = value; }GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_PwrSave], _PwrSave); }
        get { return _PwrSave; } }//Pwr節約
    /// <summary>
    /// Plain string with no format check; nothing here derives it from Turns.
    /// </summary>
    public string Date { set { _date = value; } get { return _date;}} //日期
    /// <summary>
    /// PublicOpinion and MasterLove clamp to [0, PLAYER_MONEY_MAX] without touching the UI.
    /// </summary>
    public int PublicOpinion { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_publicOpinion = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} 
        else if (value <= 0){_publicOpinion = 0;} else { _publicOpinion = value; }; } get { return _publicOpinion; } }//輿論
    public int MasterLove { set { if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX){_masterLove = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;} 
        else if (value <= 0){_masterLove = 0;} else { _masterLove = value; } } get { return _masterLove; } }//博士好感度
    /// <summary>
    /// The Bugs setter reads index 1 of this list, so replacing it with a shorter list breaks Bugs
    /// writes.
    /// </summary>
    public List<int> EquipNowList { set { _equipNow = value; } get { return _equipNow; } }//當前裝備陣列
    public List<int> HasBackpackItemList { set { _hasBackpackItems = value; } get { return _hasBackpackItems; } }//擁有背包道具陣列
    public List<int> HasSkillList { set { _hasSkills = value; } get { return _hasSkills; } }//擁有戰鬥技能陣列
    public List<int> HasPassiveSkillList { set { _hasPassiveSkillList = value; } get { return _hasPassiveSkillList; } }//已開通的被動技能列表
    public List<int> HasIdeaList { set { _HasIdeaList = value; } get { return _HasIdeaList; } }    //已開通的創意列表
    /// <summary>
    /// No clamping; any integer is stored.
    /// </summary>
    public int Admin { set { _Admin = value; } get { return _Admin; } }//管理權限等級,要不小於EquipmentData.CondValue才能換裝該部件
    public int DevelopLV { set { _DevelopLV = value; } get { return _DevelopLV; } }//發展階段,1代表教科書2代表後半能自由形成課程,0代表一半的發明要隨機選(回合數超過一定值時觸發)
    public List<int> HasConceptList { set { _HasConceptList = value; } get { return _HasConceptList; } }//已開通的概念列表
    public List<PlayerHasJobUnit> HasJobList { set { _HasJobList = value; } get { return _HasJobList; } }//已開通的兼職列表
    public List<int> HasAdventureList { set { _HasAdventureList = value; } get { return _HasAdventureList; } }//已經擁有的冒險列表
    /// <summary>
    /// Wraps _HadAVGIDList, whose field comment and this property comment describe its contents
    /// differently.
    /// </summary>
    public List<int> HasAVGList { set { _HadAVGIDList = value; } get { return _HadAVGIDList; } }//已經結算的AVGID列表
    public List<PlayerHasShopUnit> HasShopList { set { _HasShopList = value; } get { return _HasShopList; } }//已開通的商店列表
    /// <summary>
    /// Maps an integer key to an integer turn count; the setter swaps the whole dictionary
    /// reference.
    /// </summary>
    public Dictionary<int, int> CountdownAVGTurnDict { set { _CountdownAVGTurnDict = value; } get { return _CountdownAVGTurnDict; } } 
    public Dictionary<string, bool> SetActiveDict { set { _SetActiveDict = value; } get { return _SetActiveDict; } }
    public Dictionary<string, string> DialogueVarDict { set { _DialogueVarDict = value; } get { return _DialogueVarDict; } }
    public List<int> HasQuestList { set { _HasQuestList = value; } get { return _HasQuestList; } }//已開通的任務列表
    public List<int> HasQuestNewTipList { set { _HasQuestNewTipList = value; } get { return _HasQuestNewTipList; } }//已開通但還沒看過的任務列表
    public List<int> HasSynenixTalkList { set { _HasSynenixTalkList = value; } get { return _HasSynenixTalkList; } }//已觸發專屬對話ID列表
    public List<int> ThisTurnAdventureAVGIDList { set { _ThisTurnAdventureAVGIDList = value; } get { return _ThisTurnAdventureAVGIDList; } }//當回合的冒險用AVGID列表
    public List<int> ThisTurnAdventureExploreIDList { set { _ThisTurnAdventureExploreIDList = value; } get { return _ThisTurnAdventureExploreIDList; } }//當回合的冒險用探索ID列表
    /// <summary>
    /// Toggles two filter components on Camera.main to match the flag. A main camera carrying both
    /// components must exist, because GetComponent results are used without null checks.
    /// </summary>
    public bool IsDigital { set { _IsDigital = value;
            CameraFilterPack_AAA_SuperComputer tmpSuperComputer = Camera.main.GetComponent<CameraFilterPack_AAA_SuperComputer>();
            CameraFilterPack_TV_Chromatical tmpChromatical = Camera.main.GetComponent<CameraFilterPack_TV_Chromatical>();
            tmpSuperComputer.enabled = _IsDigital; tmpChromatical.enabled = _IsDigital; } get { return _IsDigital; } }//數位眩光開關
    public List<string> HasTutorialList { set { _HasTutorialIDList = value; } get { return _HasTutorialIDList; } }//已開通的教學ID列表
    /// <summary>
    /// Maps a role ID to an integer; the comment calls it affection while the field comment calls
    /// it an HP gauge.
    /// </summary>
    public Dictionary<int, int> RoleLoveDict { set { _RoleLoveDict = value; } get { return _RoleLoveDict; } }//角色ID對照專屬好感度
    public List<int> HasUnlockInventionlList { set { _HasUnlockInventionlList = value; } get { return _HasUnlockInventionlList; } }//已開通的發明類型ID列表
    public List<PlayerHasExploreUnit> HasExploreIDList { set { _HasExploreIDList = value; } get { return _HasExploreIDList; } }//已開通的探索ID列表
    public List<PlayerHasFightUnit> HasFightIDList { set { _HasFightIDList = value; } get { return _HasFightIDList; } }//已開通的戰鬥ID列表
    /// <summary>
    /// A plain counter; per the field comment, clearing it at turn end is left to other code.
    /// </summary>
    public int DayBugsAdd { set { _DayBugsAdd = value; } get { return _DayBugsAdd; } }//記錄探索扣除的bugs，到回合結束時給刪掉
    /// <summary>
    /// A negative value is taken as an overspend. It is added to the global PlayerData's Bugs,
    /// lowering them, and AP is set to 0. With 2 AP, setting 2 − 5 = −3 lowers Bugs by 3 and leaves
    /// AP at 0.
    /// </summary>
    public int ExploreAP { set { if (value < 0){ if (GlobalValues.GameValues.PlayerData != null) { GlobalValues.GameValues.PlayerData.Bugs += value; } _ExploreAP = 0;
        }else{_ExploreAP = value;}GlobalFuncs.NumberChange(GlobalValues.GameValues.ExploreManager.TextAP.gameObject, _ExploreAP, false, 0.05f, "ExploreAP"); }get { return _ExploreAP; } }//探索的AP
    /// <summary>
    /// Read by the Turns setter to choose March instead of June as the first month.
    /// </summary>
    private bool _IsAfterFinish = false;    //二週目使用的變數
    public bool IsAfterFinish { set { _IsAfterFinish = value;} get { return _IsAfterFinish; } }
    /// <summary>
    /// 當前資料夾所選擇的排序種類
    /// </summary>
    public string EquipmentSortType { set { if (value == null) { _EquipmentSortType = "Date"; } else { _EquipmentSortType = value; } } get { return _EquipmentSortType; } }
    private string _EquipmentSortType = "Date";
}
