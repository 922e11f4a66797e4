/*
 * Holds the game's shared run-time state as static fields: data tables that other code fills,
 * references to scene UI objects, counters, the last chosen button indexes, and flags for modes
 * such as AVG playback, tutorial, exploration, fighting and dressing. Every member is static, so
 * all code that uses the class reads and writes one shared copy. Most members are plain fields,
 * but a few properties act on other objects when set. LoadingPercent writes the loading label,
 * IsDressing swaps the equipment root and copies equipment lists, IsStayUp swaps the time-state
 * tables, IsCouldClickExploreNodeBtn toggles a screen block and NowFightTurn writes turn labels.
 * Those setters dereference GameObjs, PlayerData, stateController, ExploreManager or FightManager,
 * so these must be assigned first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.Events;
using UnityEngine.Video;
using UnityEngine.UI;
using Doozy.Engine.UI;
using TMPro;
using Spine;
using NodeCanvas.StateMachines;
using System.Linq;
namespace GlobalValues {
    /// <summary>
    /// Static field initializers run in textual order when the class is first used.
    /// DoozyMainGameCtrl is looked up once at that moment, and HasInventionListWithTypeArr gets its
    /// length from EquipmentsClassList.Count, which is three. Each of its slots stays null until
    /// something fills it.
    /// </summary>
    public class GameValues {
        /// <summary>
        /// 平均每秒打幾個字
        /// </summary>
        public static float AVGCharactersPerSecond = 15f;
        /// <summary>
        /// Only isGameStart starts true; every other flag in this group starts false.
        /// </summary>
        public static bool
            isGameStart = true,
            isGameOver = false,
            IsGoodEndAnimating = false,
            IsInitFinish = false,
            IsInGame = false,
            IsSteamInitFinish = false,
            IsAlbumMood = false;
        /// <summary>
        /// Null until assigned; there is no default array here.
        /// </summary>
        public static SteamData[] SteamDataArr;


        /// <summary>
        /// These two are separate from LoadingPercent below; its setter neither reads nor writes
        /// them.
        /// </summary>
        public static float
  LoadingPercent1 = 0,
  LoadingPercent2 = 0;
        private static float
        _LoadingPercent = 0;
        /// <summary>
        /// The value is treated as a fraction. The setter multiplies it by 100 and rounds to one
        /// decimal, away from zero at a midpoint, then shows it with a percent sign. Example: 0.123
        /// becomes 12.3 and the label reads "12.3%"; 0.5 becomes 50 and reads "50%".
        /// </summary>
        public static float LoadingPercent {
            get { return _LoadingPercent; }
            set {
                _LoadingPercent = value;
                // double.ToString follows the current culture, so the decimal separator in the
                // label can be a comma.
                double no1 = System.Math.Round((_LoadingPercent * 100), 1, System.MidpointRounding.AwayFromZero);
                // The backing field is already stored when this runs, so the value survives even
                // if this chain throws. It throws when AllSceneLoadingPanel is unassigned or lacks
                // the LoadingPercent component, or when NumberObj lacks a TextMeshProUGUI.
                GameObjs.AllSceneLoadingPanel.GetComponent<LoadingPercent>().NumberObj.GetComponent<TextMeshProUGUI>().text = no1.ToString() + "%";
            }
        }

        /// <summary>
        /// 右鍵MF遊戲在這
        /// </summary>
        public static bool
            isCouldRightClick = true,
            IsInPlayerStateSetting = false;
        /// <summary>
        /// 計算RightClick幾次了啊!
        /// </summary>
        public static int RightClickCounter = 0;
        /// <summary>
        /// 時間有在流逝!
        /// </summary>
        public static bool IsRunningTimeState = false;
        /// <summary>
        /// 狀態機啊幹伍疊
        /// </summary>
        public static StateController stateController;

        /// <summary>
        /// 玩家存檔資料
        /// </summary>
        public static PlayerData PlayerData;
        /// <summary>
        /// Indexes of the save and load buttons last used; both start at 0.
        /// </summary>
        public static int
            BtnSaveIndex = 0,
            BtnLoadIndex = 0;

        /// <summary>
        /// Fixed at 150 slots, so valid indexes are 0 to 149. Each slot is null until a save file's
        /// JSON is read into it.
        /// </summary>
        public static JSONNode[] SaveFileJSONNodeArr = new JSONNode[150];

        /// <summary>
        /// Parallel to SaveFileJSONNodeArr with the same 150 slots; slots stay null until filled.
        /// </summary>
        public static PlayerData[] AllSaveData = new PlayerData[150];

        /// <summary>
        /// Null until assigned; nothing here creates it.
        /// </summary>
        public static DataManager DataManager;

        /// <summary>
        /// Starts at NOTHING, so code that reads it before any action has been chosen sees no
        /// action.
        /// </summary>
        public static GAME_PARAMETER.PlayerAction_ENUM PlayerActionNow = GAME_PARAMETER.PlayerAction_ENUM.NOTHING;

        /// <summary>
        /// 用來做自動讀音檔背景提示文字的Dictionary
        /// </summary>
        public static Dictionary<string, string> ConversationTileDict = new Dictionary<string, string>();
        /// <summary>
        /// 主遊戲UI用的DogZeeNode
        /// </summary>
        public static Doozy.Engine.Nody.GraphController DoozyMainGameCtrl = Doozy.Engine.Nody.GraphController.Get("MainGameUI");

        /// <summary>
        /// 時間推進的動畫
        /// </summary>
        public static UIView TimeAnimeUiview;
        /// <summary>
        /// Paired with TimeAnimeUiview above; both are null until assigned.
        /// </summary>
        public static Animator TimeAnimeAnime;

        /// <summary>
        /// Text component and view for the tip popup; both are null until assigned.
        /// </summary>
        public static TextMeshProUGUI Tip;
        public static UIView TipUIView;

        /// <summary>
        /// Null until the job table is loaded; PlayerJobIndex points into job data.
        /// </summary>
        public static JobData[] JobDataArr;
        /// <summary>
        /// 玩家現在這時段有打什麼工
        /// </summary>
        public static int PlayerJobIndex = 0;
        /// <summary>
        /// 摸魚還是工作
        /// </summary>
        public static bool IsThisPlayerJobGood = false;
        /// <summary>
        /// Both this and PlayerJobAllGood start true, so both read true before anything clears
        /// them.
        /// </summary>
        public static bool PlayerJobAllBad = true;
        public static bool PlayerJobAllGood = true;

        /// <summary>
        /// 本次打工獲得的錢數
        /// </summary>
        public static int GotJobMoneyNow = 0;
        /// <summary>
        /// 單次function那時間段打工獲得的
        /// </summary>
        public static int
            thisGotMoney = 0,
            AllBadMoney = 0,
          AllGoodBonusMoney = 0;
        /// <summary>
        /// Starts empty; it is paired with GotJobPointNow and the point counters below.
        /// </summary>
        public static string GotJobPointTechType = "";
        /// <summary>
        /// Point counterparts of the money counters above, all starting at 0.
        /// </summary>
        public static int
            GotJobPointNow = 0,
            thisGotPoint = 0,
            AllBadPoint = 0,
            AllGoodBonusPoint = 0;


        /// <summary>
        /// Both arrays are null until assigned, so indexing them earlier throws.
        /// </summary>
        public static string[]
          JobAllGoodStrArr,
          JobAllBadStrArr;










        #region 感knob秀



        /// <summary>
        /// 角色裝備各項資料
        /// </summary>
        public static EquipmentData[] EquipmentDataArr;

        /// <summary>
        /// 玩家身上裝備資料
        /// </summary>
        public static HeadEquipment HeadEquipment = new HeadEquipment();
        /// <summary>
        /// This object and LimbsEquipment are placed into EquipmentsClassList when it is
        /// initialized. The list holds these same references, so reassigning one of these fields
        /// later does not change the list entry.
        /// </summary>
        public static BodyEquipment BodyEquipment = new BodyEquipment();
        /// <summary>
        /// The third entry of EquipmentsClassList, after Head and Body.
        /// </summary>
        public static LimbsEquipment LimbsEquipment = new LimbsEquipment();
        /// <summary>
        /// 放所有EquipmentParent的list
        /// </summary>
        public static List<EquipmentParent> EquipmentsClassList = new List<EquipmentParent> { HeadEquipment, BodyEquipment, LimbsEquipment };
        /// <summary>
        /// 目前有的裝備ID們，依PlayerData.HasInventEquipIDList改分類
        /// </summary>
        public static List<List<int>> HasEquipmentWithTypeList = new List<List<int>>();
        /// <summary>
        /// 裝備介面上，每類型裝備選擇的ID記錄，0 - Head，1 - Body，2 - Limb
        /// </summary>
        public static List<int> EquipmentPanelLastChooseIDList = new List<int>();
        /// <summary>
        /// 裝備介面上，最後選到哪一個類型
        /// </summary>
        public static int EquipmentPanelLastChosenKind = 0;
        /// <summary>
        /// 每次存檔的時候都會給的裝備，0 - Head，1 - Body，2 - Limb
        /// </summary>
        public static List<int> EquipmentNowNewList = new List<int>();

        /// <summary>
        /// 角色裝備炸掉的機率
        /// </summary>
        public static int EquipDownBugs = 0;

        /// <summary>
        /// Starts true and is meant to be cleared after the first visit to the equipment panel.
        /// </summary>
        public static bool isFirstInEquipPanel = true;






        #endregion
        #region 當年想說要做Chip 

        /// <summary>
        /// 給技能說明的List
        /// </summary>
        public static List<string> JobSkillDesList = new List<string>();

        /// <summary>
        /// 最近一次選到晶片純物件
        /// </summary>
        public static int LastChosenChipIndex = 0;
        /// <summary>
        /// 因為Panel是動態生成，每次開啟都會重生一次
        /// 所以這個變數用來判斷擺放格子的Script只用一次
        /// </summary>
        public static bool IsFirstInitUsedChipPanel = true;

        /// <summary>
        /// Starts at 0; nothing in this class sets it.
        /// </summary>
        public static float BeforeEquipmentCheckHPPercent = 0f;
        #endregion 



        #region 發明相關

        /// <summary>
        /// 發明資料表
        /// </summary>
        public static InventionData[] InventionDataArr;
        /// <summary>
        /// 款式2 - 用一個大List把所有list存起來
        /// 玩家現有發明的款式，0 - Head， 1 - Body， 2 - Limb，3 - WholeBody
        /// </summary>
        public static List<List<int>> HasConceptListWithTypeList = new List<List<int>>();
        /// <summary>
        /// 只是布林看有沒有達到兩個上限
        /// </summary>
        public static bool ConceptIsChosenMAx = false;
        /// <summary>
        /// 私設現有的發明的list
        /// 每次500(500顆馬賽克)
        /// </summary>
        public static List<int>[] HasInventionListWithTypeArr = new List<int>[EquipmentsClassList.Count];


        /// <summary>
        /// 發明出來的裝備，會被放置在他相對應的部位
        /// </summary>
        public static PlayerHasEquipItemUnit InventionResultEquipment = new PlayerHasEquipItemUnit();

        /// <summary>
        /// 剩下兩個產品生成出來的數值
        /// </summary>
        public static int InventionResultNeedMoney = 0;
        /// <summary>
        /// 重複元件會被拔掉 - 尚未發生
        /// </summary>
        public static int InventionResultID = 0, InventionResultBaseEquipmentID = 0;

        /// <summary>
        /// 需要的消耗性與非消耗性道具
        /// </summary>
        public static List<int> InventionResultNeedInconsumableList = new List<int>();
        /// <summary>
        /// Paired with InventionResultNeedInconsumableList above; both start empty.
        /// </summary>
        public static List<int> InventionResultNeedConsumableList = new List<int>();

        /// <summary>
        /// Starts at 0 and sits with the other InventionResult values.
        /// </summary>
        public static int InventionResultNeedActionTime = 0;


        /// <summary>
        /// 裝備後兩句文案，畫面拉桿出來的文字，有兩行空間
        /// </summary>
        public static List<string> InventionConceptDesList = new List<string>();


        /// <summary>
        /// 0 - Head/ 1 - Body / 2 - Limb，找ID => NowDisplayInventionList[(int)Type.Head][ConceptIndex]
        /// </summary>
        public static List<List<List<InventionData>>> NowDisplayInventionList = new List<List<List<InventionData>>>();


        #endregion

        /// <summary>
        /// Null until the shop table is loaded; the two lists below are built from entries like
        /// these.
        /// </summary>
        public static ShopData[] ShopDataArr;

        /// <summary>
        /// 商品們，依PlayerData.HasInventItemIDList改分類
        /// </summary>
        public static List<ShopData> ShopBackpackItemList = new List<ShopData>();
        /// <summary>
        /// 晶片們，依PlayerData.HasInventChipIDList改分類
        /// </summary>
        public static List<ShopData> ShopChipList = new List<ShopData>();

        /// <summary>
        /// Holds the shop entry currently being handled; it is null when none is selected.
        /// </summary>
        public static ShopData thisShopData = null;

        /// <summary>
        /// 買東西時會改變文案的訊息
        /// </summary>
        public static string ShopBoughtMessage = "";
        /// <summary>
        /// 最近一次買東西的ID記錄
        /// </summary>
        public static int ShopBtnLastChosenIndex = -1;

        #region 背包道具相關

        /// <summary>
        /// Null until loaded; ThisBapackBackItem below holds one entry of this type.
        /// </summary>
        public static BackpackItemData[] BackpackItemDataArr;
        /// <summary>
        /// 道具介面面板最近一次選的道具ID記錄
        /// </summary>
        public static int BackpackItemBtnLastChosenIndex = -1;

        /// <summary>
        /// 背包道具資料暫存
        /// </summary>
        public static BackpackItemData ThisBapackBackItem;

        /// <summary>
        /// 背包道具面板的分類頁index
        /// 0 - 道具 
        /// 1 - 素材
        /// 2 - 環境物
        /// 3 - 資料
        /// 4 - 晶片
        /// </summary>
        public static int BackpackItemGroupPanelsIndex = 0;


        #endregion

        /// <summary>
        /// Null until loaded; AdventureBtnIndex refers to the adventure list.
        /// </summary>
        public static AdventureData[] AdventureDataArr;
        /// <summary>
        /// 案内最近一次點年點擊的Index
        /// </summary>
        public static int AdventureBtnIndex = 0;

        /// <summary>
        /// Null until loaded; SortedQuestPanelDataList holds the grouped view of quests.
        /// </summary>
        public static QuestData[] QuestDataArr;
        /// <summary>
        /// HasQuestIDList轉成HastTable，依照任務類型(每日推薦/集中作業...)為分類的依據，加入該類型的List中
        /// </summary>
        public static List<Hashtable> SortedQuestPanelDataList = new List<Hashtable>();
        /// <summary>
        /// 最近一次選到任務的純物件
        /// </summary>
        public static int QuestBtnLastChosenIndex = -1;

        /// <summary>
        /// 鈴AVGData(正常)
        /// </summary>
        public static AVGData[] AVGDataArr;
        /// <summary>
        /// 關鈴AVGData(情境)
        /// </summary>
        public static AVGCloseData[] AVGCloseDataArr;
        /// <summary>
        /// 關鈴AVGData(打完工作關鈴)
        /// </summary>
        public static AfterFinishAVGCloseData[] AfterFinishAVGCloseDataArr;






        /// <summary>
        /// 現在執行中的AVGData
        /// 利用AVGNotLoadIn做判斷，不用讀Json
        /// </summary>
        public static AVGData NowExecuteAVGData = null;
        /// <summary>
        /// 讀制飛回設定時才存
        /// </summary>
        public static PixelCrushers.DialogueSystem.DialogueEntry NowDialogueEntry = null;

        /// <summary>
        /// 最後結果id
        /// </summary>
        public static List<int> resultAVGList = new List<int>();


        #region AVG的值
        /// <summary>
        /// 目前是否有打開螢幕
        /// </summary>
        public static bool IsAVGScreenClose = false;
        /// <summary>
        /// 目前資訊面板是否開啟
        /// </summary>
        public static bool IsAVGSetting = false;
        /// <summary>
        /// 目前是否開啟Log面板
        /// </summary>
        public static bool IsAVGLog = false;
        /// <summary>
        /// 在AVG嗎?
        /// </summary>
        public static bool IsInAVG = false;
        /// <summary>
        /// 玩家在輸入username?
        /// </summary>
        public static bool IsInPlayerTypeNameMode = false;
        /// <summary>
        /// 正在看不能CancelOP
        /// </summary>
        public static bool IsInAVGOP = false;

        /// <summary>
        /// 現有的AVG裡面已經沒被觀看過的Data
        /// 給Explore做判斷用
        /// </summary>
        public static List<AVGData> ThisCheckAVGList = new List<AVGData>();

        #endregion






        /// <summary>
        /// Null until the skill table is loaded.
        /// </summary>
        public static SkillData[] SkillDataArr;



        /// <summary>
        /// 04, 06, 07, 09 有30天
        /// 1, 3, 5, 8, 10, 12 有31天
        /// </summary>
        public static string Month = "06", Day = "01";


        #region 快轉的值
        /// <summary>
        /// 需要BtnFastFowardOn || KeyIsDown
        /// </summary>
        public static bool CouldFastForward = true;
        /// <summary>
        /// 快轉開啟中
        /// </summary>
        public static bool BtnFastForwardOn = false;
        /// <summary>
        /// 鍵盤快轉開啟
        /// </summary>
        public static bool KeyCtrlFastForwardOn = false;
        /// <summary>
        /// A屁屁轉
        /// </summary>
        public static bool IsAutoPlay = false;
        /// <summary>
        /// 自動播放中，等待讀音檔完畢的倒數
        /// </summary>
        public static float AutoPlayWaitSound = 0;
        #endregion




        /// <summary>
        /// Starts false; nothing in this class sets it.
        /// </summary>
        public static bool PlayerHasThisAVG = false;

        /// <summary>
        /// 關係劇情需要標示遇到WaitPause會停快轉
        /// </summary>
        public static bool IsAVGCommandStopFastForwardAWhile = false;

        /// <summary>
        /// Starts empty and is shared by everything that appends log lines, so entries persist
        /// until cleared elsewhere.
        /// </summary>
        public static List<AVGLogUnit> AVGLogList = new List<AVGLogUnit>();



        #region 劇情流程相關


        /// <summary>
        /// 劇情AVG測試模式
        /// TestScene的時候才會設成true
        /// </summary>
        public static bool IsConversationTest = false;

        /// <summary>
        /// 跳過OP->在ScQ_OP那邊更改
        /// </summary>
        public static bool IsSkipOP = false;

        /// <summary>
        /// 正在使用快轉功能播放中
        /// </summary>
        public static bool IsFastForward = false;

        /// <summary>
        /// 可變更BGM
        /// </summary>
        public static bool isChangeBGMInDialogue = false;

        /// <summary>
        /// AVG已經播放過聲音的List清單
        /// </summary>
        public static List<string> DialoguePlayedAudioList = new List<string>();
        #endregion 



        #region Condition相關

        /// <summary>
        /// 正在觸發機器人心情狀態(大抵角色語音)
        /// </summary>
        public static bool IsInSynenixTalk = false;
        /// <summary>
        /// 現在的心情
        /// </summary>
        public static RobotAction SynenixAction = new RobotAction();

        /// <summary>
        /// 角色說話檔資料獲取
        /// </summary>
        public static SynenixTalkData[] SynenixTalkDataArr;




        /// <summary>
        /// 享受語音過後做的特殊效果
        /// </summary>
        public static UnityEngine.Events.UnityAction<Transform> AfterCurrentDialogueAction = null;


        #endregion


        #region Tab面板相關

        /// <summary>
        /// Both tab-panel flags start false.
        /// </summary>
        public static bool IsDayFirstTurn = false;
        public static bool IsinJobTabPanel = false;
        #endregion 

        /// <summary>
        /// Null until loaded, while AlbumCGList and NowCGSliderShowData below start as empty
        /// objects rather than null.
        /// </summary>
        public static AlbumMemoryData[] AlbumMemoryDataArr;
        /// <summary>
        /// Starts as an empty list.
        /// </summary>
        public static List<AlbumCGData> AlbumCGList = new List<AlbumCGData>();
        /// <summary>
        /// Starts as a fresh AlbumCGData, so reading it before a CG is chosen gives default values
        /// rather than null.
        /// </summary>
        public static AlbumCGData NowCGSliderShowData = new AlbumCGData();



        /// <summary>
        /// Starts true.
        /// </summary>
        public static bool IsR18 = true;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public static AchievementData AchievementData;





        /// <summary>
        /// Null until loaded; SpineAttachmentDict keys match the FileName of these entries.
        /// </summary>
        public static AVGRoleIDWithFileData[] AVGRoleIDWithFileDataArr;

        /// <summary>
        /// 明文存檔
        /// </summary>
        public static ES3Settings ESSettings = new ES3Settings(ES3.EncryptionType.None);
        /// <summary>
        /// 大老量子加密存檔
        /// </summary>
        public static ES3Settings ESAESSettings = new ES3Settings(ES3.EncryptionType.AES, "SAVE_ENCRYPTION_PASSWORD_PLACEHOLDER");

        /// <summary>
        /// Starts false.
        /// </summary>
        public static bool
          IsCheckFile = false;

        /// <summary>
        /// Three separate size tables keyed by string, one each for AVG talk, Synenix talk and the
        /// tutorial. They start empty, so a lookup on a missing key throws.
        /// </summary>
        public static Dictionary<string, int>
       AVGTalkSizeDict = new Dictionary<string, int>(),
       SynenixTalkSizeDict = new Dictionary<string, int>(),
       TutorialSizeDict = new Dictionary<string, int>();

        /// <summary>
        /// Null until loaded; EquipDownBugs and ChosenDressingBugIndex are the integer values kept
        /// alongside it.
        /// </summary>
        public static EquipBugData[] EquipBugDataArr;


        /// <summary>
        /// 有沒有現正撥放新手教學劇情中
        /// </summary>
        public static bool IsInTutorial = false;
        /// <summary>
        /// A fresh Tutorial instance exists from class initialization, so it is never null unless
        /// reassigned.
        /// </summary>
        public static Tutorial TutorialObj = new Tutorial();

        /// <summary>
        /// Starts true.
        /// </summary>
        public static bool isCouldBtnTutorialClick = true;



        /// <summary>
        /// Starts at 0; nothing in this class changes it.
        /// </summary>
        public static int
          AVGConversationCounter = 0;



        /// <summary>
        /// Test flag that starts false.
        /// </summary>
        public static bool
            IsGoodEndTest = false;


        /// <summary>
        /// 最後一次通關的金錢數量區間
        /// 0 = 進工作前
        /// 1 = 工作完，打下一次工作前
        /// 2 = 最後一次工作

        /// </summary>
        public static int
            LastPassMoneyPart = 0;

        /// <summary>
        /// Starts false.
        /// </summary>
        public static bool IsInherit = false;

        /// <summary>
        /// HadChangedLang starts false and IsInitInventionPanel starts true.
        /// </summary>
        public static bool HadChangedLang = false;
        public static bool IsInitInventionPanel = true;


        /// <summary>
        /// Starts true.
        /// </summary>
        public static bool IsLog = true;


        /// <summary>
        /// 更換裝備模式，也會被A + D觸發
        /// </summary>
        private static bool _IsDressing = false;
        /// <summary>
        /// The setter runs on every assignment, even when the value is unchanged, so setting true
        /// twice repeats the copies. The getter only returns the backing field. The setter only
        /// swaps EquipmentRoot and saves EquipNowList into DressingLastList on leaving. It doesn't
        /// restore HasEquipmentWithTypeList or PlayerData.EquipNowList to what they held before
        /// entering.
        /// </summary>
        public static bool IsDressing {
            set {
                _IsDressing = value;
                // Entering dressing needs PlayerData to be non-null and DressingLastList to hold
                // at least as many entries as EquipmentPanelLastChooseIDList. ToList copies only
                // the outer lists, so the inner lists of DressingWithTypeList are shared with
                // HasEquipmentWithTypeList.
                if(_IsDressing == true) {
                    //每次進去DressingMode把RobotObjsDict[.EquipmentRoot]改成DressingObjsDict[.EquipmentRoot]，離開時再改回去
                    GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRoot] = GameObjs.DressingObjsDict[GameObjs.DressingObjsDict_ENUM.EquipmentRoot];
                    //每次進去換裝模式，裝備購買/生成類別會被重置成當前穿搭
                    HasEquipmentWithTypeList = DressingWithTypeList.ToList();
                    //每次換裝模式穿戴的裝備Index會重置成上次退出的的裝備
                    PlayerData.EquipNowList = DressingLastList.ToList();
                    //而裝備的ID也會重置成那個ID
                    for(int i = 0; i < EquipmentPanelLastChooseIDList.Count; i++) {
                        // Indexes DressingLastList by the panel list's count. If the panel list is
                        // longer than DressingLastList (three entries by default), this throws
                        // ArgumentOutOfRangeException. If the panel list is shorter, the extra
                        // DressingLastList entries are ignored.
                        EquipmentPanelLastChooseIDList[i] = DressingLastList[i];
                    }
                    //每次進去都會關閉設定面板
                    GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
                }
                else {
                    //每次離開DressingMode把RobotObjsDict[.EquipmentRoot]改回原本那個
                    GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRoot] = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRootDefault];
                    //離開的時候，更新換裝模式裡的裝備Index
                    DressingLastList = PlayerData.EquipNowList.ToList();
                }
            }
            // Returns the backing field only; the setter's side effects do not run on reads.
            get {
                return _IsDressing;
            }
        }

        /// <summary>
        /// Starts empty. Entering dressing copies it into HasEquipmentWithTypeList, so that list is
        /// empty too until this is filled.
        /// </summary>
        public static List<List<int>> DressingWithTypeList = new List<List<int>>();
        /// <summary>
        /// Three entries, one per equipment slot in head, body, limb order. This matches the
        /// three-slot lists used by the IsDressing setter.
        /// </summary>
        public static List<int> DressingLastList = new List<int> { 10001,11001,12001};
        /// <summary>
        /// 衣服背景檔案
        /// </summary>
        public static List<string> DressingBGList = new List<string>();
        /// <summary>
        /// Index into DressingBGList; it starts at 0, and the list starts empty.
        /// </summary>
        public static int ChosenDressingBGIndex = 0;

        /// <summary>
        /// 衣服特效檔案
        /// </summary>
        public static List<string> DressingEFList = new List<string>();
        /// <summary>
        /// Index into DressingEFList; it starts at 0, and the list starts empty.
        /// </summary>
        public static int ChosenDressingEFIndex = 0;


        /// <summary>
        /// Starts at 0.
        /// </summary>
        public static int ChosenDressingBugIndex = 0;

        /// <summary>
        /// Starts empty; ChosenDressingFaceIndex below is an index kept alongside it.
        /// </summary>
        public static Dictionary<string, string> DressingFaceDict = new Dictionary<string, string>();

        /// <summary>
        /// Starts at 0.
        /// </summary>
        public static int ChosenDressingFaceIndex = 0;





        /// <summary>
        /// This backing field is public, so writing it directly skips the table swap in IsStayUp.
        /// </summary>
        public static bool _IsStayUp = false;
        /// <summary>
        /// Setting true points eight TimeStateValues tables at their StayUp versions, then calls
        /// ChangeTimeState, and only then stores the flag. Setting false only stores the flag; this
        /// setter does not point the tables back. The assignments copy array references, so each
        /// pair of names then shares one array.
        /// </summary>
        public static bool IsStayUp {
            get {
                return _IsStayUp;
            }
            set {
                if(value == true) {
                    TimeStateValues.CHECK_AVG_TIME_STATE_ARR = TimeStateValues.CHECK_AVG_TIME_STATE_ARR_StayUp;
                    TimeStateValues.ACTION_TIME_STATE_ARR = TimeStateValues.ACTION_TIME_STATE_ARR_StayUp;
                    TimeStateValues.TIME_STATE_CLASS_NAME_ARR = TimeStateValues.TIME_STATE_CLASS_NAME_ARR_StayUp;
                    TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR = TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR_StayUp;
                    TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR = TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR_StayUp;
                    TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR = TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR_StayUp;
                    TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR = TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR_StayUp;
                    TimeStateValues.TIME_SATE_NAME_ARR = TimeStateValues.TIME_SATE_NAME_ARR_StayUp;
                    // Runs before _IsStayUp is updated, so ChangeTimeState still reads the
                    // previous flag value. It needs stateController to be assigned, or it throws.
                    GameValues.stateController.ChangeTimeState();
                }
                _IsStayUp = value;
            }
        }
        /// <summary>
        /// Starts false.
        /// </summary>
        public static bool IsShowMiniRobotState = false;
        /// <summary>
        /// 玩家通宵過幾次了
        /// </summary>
        public static int StayUpOverTime = 0;

        /// <summary>
        /// 判定是否進行過跨日跳轉
        /// </summary>
        public static bool IsUseItemDayBugsAdd = false;

        /// <summary>
        /// 變成跨日情況時，然後跳過，要減少的行動次數
        /// </summary>
        public static int DaySkipLeftAction = 0;

        /// <summary>
        /// 一般睡覺
        /// </summary>
        public static bool IsBtnDaySkipNormal = false;


        /// <summary>
        /// Both tables are null until loaded.
        /// </summary>
        public static ChipData[] ChipDataArr;
        public static ExploreData[] ExploreDataArr;




        /// <summary>
        /// Starts at 0; NowExploreNodeID and LastExploreNodeID track the position within an
        /// exploration.
        /// </summary>
        public static int NowExploreID = 0;
        /// <summary>
        /// 現在探索階段使用的FSM
        /// </summary>
        public static FSM NowExploreFSM;
        /// <summary>
        /// 當下探索的Node
        /// </summary>
        public static int NowExploreNodeID = 0;

        /// <summary>
        /// 利用目前的，直交性地獲得上次探索Node
        /// </summary>
        public static int LastExploreNodeID = -1;
        /// <summary>
        /// Starts null; the IsCouldClickExploreNodeBtn setter dereferences it, so it must be
        /// assigned before that property is set.
        /// </summary>
        public static ExploreHandle ExploreManager = null;
        /// <summary>
        /// 存放著探索隊友的List
        /// </summary>
        public static List<int> NowExploreTeamMemberList = new List<int>();


        /// <summary>
        /// 探索模式測試，會轉成連戰過來
        /// 探索無敵
        /// </summary>
        public static bool IsExploreTest = false;
        /// <summary>
        /// 目前是否在探索模式
        /// </summary>
        public static bool IsExploreMode = false;

        /// <summary>
        /// 預約這個AVG執行後就進入探索
        /// </summary>
        public static bool IsThisAVGEndWillExplore = false;


        /// <summary>
        /// Null until a callback is set.
        /// </summary>
        public static UnityAction<Transform> ThisExploreEndAction = null;

        /// <summary>
        /// 現有的探索裡面已經沒被觀看過的Data
        /// 給Explore做判斷用
        /// </summary>
        public static List<ExploreData> ThisCheckExploreList = new List<ExploreData>();
        /// <summary>
        /// 探索時，傳輸AllPlayerDataExceptAP的時機
        /// </summary>
        public static bool
            IsInitExploreAP = false,
            IsFinishedThisExplore = false;
        /// <summary>
        /// Backing field for IsCouldClickExploreNodeBtn; it starts false, but its screen block
        /// isn't touched until the property is first set.
        /// </summary>
        private static bool
            _IsCouldClickExploreNodeBtn = false;
        /// <summary>
        /// Setting true hides ExploreManager.ScreenBlock and setting false shows it, so the block
        /// is active exactly when node clicks are disallowed. It throws if ExploreManager is null.
        /// </summary>
        public static bool IsCouldClickExploreNodeBtn {
            get { return _IsCouldClickExploreNodeBtn; }
            set {
                _IsCouldClickExploreNodeBtn = value;
                GameValues.ExploreManager.ScreenBlock.SetActive(value == false);
            }
        }

        /// <summary>
        /// 探索結束時會需要的字
        /// </summary>
        public static List<string> ExploreResultStrList = new List<string>();
        /// <summary>
        /// 探索結束要執行的事情List
        /// </summary>
        public static List<UnityEngine.Events.UnityAction> ExploreResultAfterHideActionList = new List<UnityAction>();
        /// <summary>
        /// 現在探索階段，有到行有勤的點才是true
        /// </summary>
        public static bool IsPassedThisExploreNode = false;


        /// <summary>
        /// Starts empty.
        /// </summary>
        public static string NowExploreTitleKey = "";
        /// <summary>
        /// Default BGM file name, used until something assigns another.
        /// </summary>
        public static string NowExploreBGMFile = "BGM_09";





        /// <summary>
        /// Null until a callback is set.
        /// </summary>
        public static UnityEngine.Events.UnityAction<Transform> ThisFightEndAction = null;
        /// <summary>
        /// 預約這個AVG執行完就進戰鬥
        /// </summary>
        public static bool IsThisAVGEndWillFight = false;

        /// <summary>
        /// Null until loaded; NowFightID and NowFightData refer to the current fight.
        /// </summary>
        public static FightData[] FightDataArr;

        /// <summary>
        /// Starts at 0, while NowFightData starts null.
        /// </summary>
        public static int NowFightID = 0;
        public static FightData NowFightData = null;


        /// <summary>
        /// The enemy and enemy-action tables are null until loaded.
        /// </summary>
        public static EnemyData[] EnemyDataArr;
        public static EnemyActionData[] EnemyActionDataArr;
        /// <summary>
        /// Starts null; the NowFightTurn setter dereferences it, so it must be set before the turn
        /// is assigned.
        /// </summary>
        public static FightHandle FightManager = null;

        /// <summary>
        /// 測試 - 無敵
        /// </summary>
        public static bool IsFightTest = false;

        /// <summary>
        /// Starts false.
        /// </summary>
        public static bool IsFight = false;


        #region 戰鬥輪到動作的物件相關
        /// <summary>
        /// Fields for the acting and targeted units follow; each Transform and Animator is null
        /// until assigned.
        /// </summary>
        public static Transform ActorNowTra;
        public static Animator ActorNowAnime;
        /// <summary>
        /// Starts at 2, as do the other index fields in this group.
        /// </summary>
        public static int ActorNowIndex = 2;
        public static string ActorNowAnimeStateName = "";
        /// <summary>
        /// Targeted-unit counterparts of the actor fields above.
        /// </summary>
        public static Transform TargetNowTra;
        public static Animator TargetNowAnime;
        public static int TargetNowIndex = 2;
        public static string TargetNowAnimeStateName = "";
        public static string TargetNowEffectFile = "";
        /// <summary>
        /// Start, target position and scale used when an enemy changes position.
        /// </summary>
        public static Transform EnemyChangeStartTra;
        public static Animator EnemyChageStartAnime;
        public static int EnemyChangeStartIndex = 2;
        public static Vector3 EnemyChangeTargetPos;
        public static Vector3 EnemyChangeTargetScale;
        public static int EnemyChangeTargetIndex = 2;
        #endregion


        /// <summary>
        /// 打贏這場戰鬥
        /// </summary>
        public static bool IsThisFightWin = false;


        /// <summary>
        /// 這個敵魔有做了換位置的動作
        /// </summary>
        public static bool IsFightChangePos = false;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        public static int NowEnemyGraoupActionInterruptTime = 0;

        /// <summary>
        /// Fight mode flags below all start false.
        /// </summary>
        public static bool IsFightPlayerChosenMode = false;

        public static bool IsFightFinishedTurnEffect = false;

        public static bool IsActivePassiveSkill = false;
        /// <summary>
        /// 敵人這回合處於暈眩狀態
        /// </summary>
        public static bool IsThisEnemyDizzy = false;
        /// <summary>
        /// 下個動作不用等下次 - 玩家買下個技能
        /// </summary>
        public static bool IsNextActionUnitNotWait = false;

        /// <summary>
        /// 現正輪到的，玩家上場順序
        /// </summary>
        public static GameObject TurnPlayerAnimeObj;
        /// <summary>
        /// Paired with TurnPlayerAnimeObj; it is null until assigned.
        /// </summary>
        public static Animator TurnPlayerAnimeCtrl;
        /// <summary>
        /// 現正輪到的，敵人上場順序
        /// 
        /// </summary>
        public static GameObject TurnEnemyAnimeObj;
        /// <summary>
        /// Paired with TurnEnemyAnimeObj; it is null until assigned.
        /// </summary>
        public static Animator TurnEnemyAnimeCtrl;




        /// <summary>
        /// 存著這次玩家要行動什麼
        /// </summary>
        public static List<FightPlayerGroupActionUnit> NowFightPlayerGroupActionList = new List<FightPlayerGroupActionUnit>();

        /// <summary>
        /// Backing field for NowFightPlayerGroupActionIndex; it only changes through the clamping
        /// setter.
        /// </summary>
        private static int
            /// <summary>
            /// 玩家現在操作的回合
            /// </summary>
            _NowFightPlayerGroupActionIndex = 0;
        /// <summary>
        /// The setter clamps negatives to 0 but has no upper bound. For example, stepping back from
        /// 0 with -1 stores 0, while 5 is kept even if NowFightPlayerGroupActionList holds only
        /// three units.
        /// </summary>
        public static int NowFightPlayerGroupActionIndex {
            set {
                if(value < 0) {
                    _NowFightPlayerGroupActionIndex = 0;
                }
                else {
                    _NowFightPlayerGroupActionIndex = value;
                }
            }
            get {
                return _NowFightPlayerGroupActionIndex;
            }
        }


        /// <summary>
        /// 存著要在這個玩家這回合執行的動作
        /// </summary>
        public static List<FightEnemyGroupActionUnit> NowFightEnemyGroupActionList = new List<FightEnemyGroupActionUnit>();
        /// <summary>
        /// Starts empty alongside NowFightEnemyGroupActionList.
        /// </summary>
        public static List<FightEnemyGroupActionUnit> TmpFightEnemyGroupActionList = new List<FightEnemyGroupActionUnit>();



        /// <summary>
        /// 敵人現在執行的動作回合
        /// 候補入場，死掉才會+1
        /// </summary>
        public static int NowFightEnemyGroupActionIndex = 0;

        /// <summary>
        /// 戰鬥進度
        /// </summary>
        public static FIGHT_PARAMETER.FIGHT_MAIN_STATE_ENUM FightMainState = FIGHT_PARAMETER.FIGHT_MAIN_STATE_ENUM.PLAYER;

        /// <summary>
        /// 這次動畫播放時會被加入enemyDead的列表【index】

        /// </summary>
        public static List<int> EnemyDeadIndexList = new List<int>();

        /// <summary>
        /// 表示這回合要蓋過去
        /// /// </summary>
        public static bool IsFightThisTurnOverLoad = false;


        /// <summary>
        /// Backing field for NowFightTurn; it starts at 0 without touching any label.
        /// </summary>
        private static int _NowFightTurn = 0;
        /// <summary>
        /// Each set writes the turn number to both turn labels. For example, setting 3 shows "3" on
        /// each label that exists. FightManager and its FightScene must be non-null or the setter
        /// throws; the stored value is kept because it is assigned first.
        /// </summary>
        public static int NowFightTurn {
            get {
                return _NowFightTurn;
            }
            set {
                _NowFightTurn = value;
                // Each label is skipped on its own when missing. Unity's overloaded != also treats
                // a destroyed component as null.
                if(FightManager.FightScene.TextTurn != null) {
                    FightManager.FightScene.TextTurn.text = _NowFightTurn.ToString();
                }
                if(FightManager.FightScene.TextEnemyTurn != null) {
                    FightManager.FightScene.TextEnemyTurn.text = _NowFightTurn.ToString();
                }
            }
        }
        /// <summary>
        /// 在這次TurnStart的時候添加冷卻的技能(冷卻完就歸零)，在UpdateSkillCoolDownCtrl時放入
        /// </summary>
        public static List<ToggleFightSkillUnit> SkillNewCoolDownList = new List<ToggleFightSkillUnit>();
        /// <summary>
        /// The standing cooldown list; SkillNewCoolDownList above holds skills added at turn start.
        /// </summary>
        public static List<ToggleFightSkillUnit> SkillCoolDownList = new List<ToggleFightSkillUnit>();



        /// <summary>
        /// Both flags start false.
        /// </summary>
        public static bool
            IsHasInitedPlayerFightData = false;

        public static bool
            IsSkillAllMiss = false;
        /// <summary>
        /// 記錄畫面上的名字轉回TextKey用
        /// </summary>
        public static Dictionary<TextMeshProUGUI, string> NowFightTurnEffectNameKeyDict = new Dictionary<TextMeshProUGUI, string>();
        /// <summary>
        /// Same screen-text to key mapping as above, kept for enemy names.
        /// </summary>
        public static Dictionary<TextMeshProUGUI, string> NowFightEnemyNameKeyDict = new Dictionary<TextMeshProUGUI, string>();


        /// <summary>
        /// 每日解鎖任務
        /// </summary>
        public static List<int> DayQuestIDUnlockList = new List<int>();
        /// <summary>
        /// 每日解鎖發明
        /// </summary>
        public static List<int> DayInventIDUnlockList = new List<int>();
        /// <summary>
        /// 每日解鎖打工
        /// </summary>
        public static List<int> DayJobIDUnlockList = new List<int>();
        /// <summary>
        /// 每日解鎖商店
        /// </summary>
        public static List<int> DayShopIDUnlockList = new List<int>();
        /// <summary>
        /// 每日解鎖案內
        /// </summary>
        public static List<int> DayAdventureIDUnlockList = new List<int>();



        /// <summary>
        /// Starts false.
        /// </summary>
        public static bool IsSaveLoaded = false;


        /// <summary>
        /// Null until loaded.
        /// </summary>
        public static BuffData[] BuffDataArr;


        /// <summary>
        /// Null until loaded; IsSetIsAfterFinish below is a flag kept alongside this table.
        /// </summary>
        public static AfterFinishData[] AfterFinishDataArr;


        /// <summary>
        /// 打下班班之情境演出
        /// </summary>
        public static bool IsSetIsAfterFinish = false;


        /// <summary>
        /// 說穿上裝備時有什麼罕事情發生
        /// </summary>
        public static string ItemSetAttrMessage = "";



        /// <summary>
        /// 記錄是在哪一頁離開Save/LoadPanel
        /// 0 - 說說
        /// 1 - 第一頁
        /// 2 - ...
        /// </summary>
        public static int LastTimeSavePanelPage = 0;


        /// <summary>
        /// 影片撥放器
        /// </summary>
        public static VideoPlayer VideoPlayer;
        /// <summary>
        /// Paired with VideoPlayer above; both are null until assigned.
        /// </summary>
        public static UIView VideoPlayerUIView;






        /// <summary>
        /// Null until loaded.
        /// </summary>
        public static AVGNotLoadInStartData[] AVGNotLoadInStartDataArr;
        /// <summary>
        /// 控制Spine用的各項資訊 - dictName是對應AVGRoleIDWithFileData的FileName
        /// </summary>
        public static Dictionary<string,Dictionary<string, Spine.Attachment>> SpineAttachmentDict = new Dictionary<string, Dictionary<string, Attachment>>();
        /// <summary>
        /// Nested by file name and then by slot name. This dictionary and the one below start
        /// empty, so direct indexing of a missing key throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, Dictionary<string, float>> AVGBeforeNewSkinSlotAlphaDict = new Dictionary<string, Dictionary<string, float>>();
        /// <summary>
        /// Same outer and inner keys as the alpha dictionary above, holding attachments instead of
        /// alpha values.
        /// </summary>
        public static Dictionary<string, Dictionary<string, Attachment>> AVGBeforeNewSkinSlotAttachmentDict = new Dictionary<string, Dictionary<string, Attachment>>();



        /// <summary>
        /// 影片撥放專用的
        /// </summary>
        public static bool IsAlbumSpine = false;
        /// <summary>
        /// Starts empty.
        /// </summary>
        public static List<string> AllAlbumSpineList = new List<string>();










        /// <summary>
        /// 戰鬥科技用追加API
        /// </summary>
        public static bool NowAddAVGNotShowError = false;


    }
}
