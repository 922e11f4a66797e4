/*
 * Keeps static references to scene objects, UI text objects, sprites, fonts and loaded assets in
 * one place, so any script can reach them through GameObjs. Most groups are an enum that names the
 * keys plus a concrete SerializableDictionaryBase subclass keyed by that enum, with one static
 * field holding an instance. Unity's serializer cannot store a generic Dictionary, so these
 * concrete [Serializable] types are what the inspector can edit before an instance is assigned to
 * the static field. A few of these fields, and all the string-keyed asset tables, are created by
 * their initializers; every other field is null until something assigns it. There are no methods,
 * so the only rule on order is to assign a field before reading it.
 */
using System.Collections.Generic;
using UnityEngine;
using NodeCanvas.StateMachines;
using PixelCrushers;
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;
namespace GlobalValues
{
    /// <summary>
    /// Every member is static, so there is one shared copy read as GameObjs.Name. Nested types are
    /// named as GameObjs.TypeName. Static fields outlive scene loads, so a reference set in one
    /// scene is still here in the next.
    /// </summary>
    public class GameObjs
    {
        /// <summary>
        /// A plain scene reference that starts null. If its object is destroyed while still held
        /// here, Unity's overloaded == makes the field compare equal to null even though the C#
        /// reference remains.
        /// </summary>
        public static GameObject LogoLoadPanelObj;                             
        public static GameObject AllSceneLoadingPanel;                     
        public static GameObject SceneLoaderObj;                           
        /// <summary>
        /// A Pixel Crushers text table held on its own. Assigning it does not put it into
        /// TextTableResLoadDic, and the reverse is also true.
        /// </summary>
        public static TextTable UITextTable;                               
                                                                           
        public static GameObject LogoObj;                  
        public static GameObject StartMenuObj;             
        public static GameObject StartMenuLoadPanelObj;    
        public static GameObject StartMenuLoadConfirmPanelObj; 

        /// <summary>
        /// Adds no members of its own. It exists as a non-generic, serializable type so Unity can
        /// store the enum-to-GameObject map.
        /// </summary>
        [System.Serializable]
        public class StartMenuUITextObjsDictClass : SerializableDictionaryBase<StartMenuUITextObjsDict_ENUM, GameObject> {     }
        /// <summary>
        /// Unity stores enum values as their integers, and that holds for the keys of every
        /// enum-keyed dictionary here. Adding a member in the middle shifts the values after it, so
        /// saved entries then point to whichever member now has the old number. New members
        /// therefore go at the end. Many names here also appear in UITextObjsDict_ENUM, but each
        /// enum has its own numbering: Text_Btn_Reset is 4 here and 43 there. Casting an integer
        /// from one enum to the other picks a different key.
        /// </summary>
        public enum StartMenuUITextObjsDict_ENUM
        {
            // Setting
            Setting_SliderText_TalkFrame_Alpha_1,
            Setting_SliderText_TalkFrame_Alpha_2,
            Setting_SliderText_TalkSpeed_1,
            Setting_SliderText_TalkSpeed_2,
            Text_Btn_Reset,
            Textmesh_LG,
            Textmesh_screen,
            Textmesh_dialogue,
            Textmesh_showSpeed,
            Textmesh_resolution,
            Textmesh_volume,
            Textmesh_BGM,
            Textmesh_sound,
            Textmesh_example,
            Textmesh_backtostart,
            Textmesh_end,
            Textmesh_set,
            Textmesh_save,
            Textmesh_load,
            Textmesh_setting_title,
            // StartMenu        
            Text_Btn_GameStart,
            Text_Btn_GameStartLoad,
            Text_Btn_Memory,
            Text_Btn_Members,
            Text_Btn_GameStartExit,
            Text_Btn_GameStartSetting,
            Textmesh_confirm_ending_Game,
            Textmesh_ReturnStartMenu_Yes,
            Textmesh_ReturnStartMenu_No,
            StartMenu_Load_Title,
            StartMenu_Load_Return,
            Textmesh_Load_Yes,
            Textmesh_Load_No,
            Text_Btn_GameStart2,
            PassOnceStartMenuMessage,
            // Setting Add
            Setting_SliderText_AutoWaitSpeed_1,
            Setting_SliderText_AutoWaitSpeed_2,
            Textmesh_dialogue_AutoWaitSpeed,
            Text_Btn_Dressing,
            Setting_SliderText_Volume,
            Setting_SliderText_BGM,
            Setting_SliderText_Sound,
            Text_Btn_AfterFinish,
            /// <summary>
            /// The _HL members do not follow the order of the plain buttons. Text_Btn_GameStart is
            /// 20 and its _HL is 43, while Text_Btn_Members is 23 and its _HL is 51. No fixed
            /// offset turns a button key into its _HL key, so each one must be named.
            /// </summary>
            Text_Btn_GameStart_HL,
            Text_Btn_GameStart2_HL,
            Text_Btn_GameStartLoad_HL,
            Text_Btn_Memory_HL,
            Text_Btn_GameStartSetting_HL,
            Text_Btn_GameStartExit_HL,
            Text_Btn_AfterFinish_HL,
            Text_Btn_Dressing_HL,
            Text_Btn_Members_HL,
            Text_Btn_AfterFinish_Tip,
            Text_Btn_AfterFinish_Dissable,
            Textmesh_Voice,
            Setting_SliderText_Voice,
            Text_DressingRoom_Close,
        }
        /// <summary>
        /// Null until something assigns it. Nothing here creates an instance.
        /// </summary>
        public static StartMenuUITextObjsDictClass StartMenuUITextObjsDict;






        [System.Serializable]
        public class AlbumObjsDictClass : SerializableDictionaryBase<AlbumObjsDict_ENUM, GameObject> {     }
        /// <summary>
        /// Values run from 0 for PanelAlbum to 4 for PanelSpine.
        /// </summary>
        public enum AlbumObjsDict_ENUM
        {
            PanelAlbum,
            PanelMemory,
            PanelCG,
            Panel_SliderShow_CG,
            PanelSpine,
        }
        public static AlbumObjsDictClass AlbumObjsDict;





        /// <summary>
        /// Four independent scene references, all null until assigned.
        /// </summary>
        public static GameObject GodModeObj;
        public static GameObject SystemMsgScrollViewObj;
        public static GameObject PlayerDataScrollViewObj;
        public static GameObject PlayerActionMenuBtnUnlockManagerObj;
               

        [System.Serializable]
        public class TimeAnimeDictClass : SerializableDictionaryBase<TimeAnimeDict_ENUM, GameObject> {     }
        /// <summary>
        /// Effect1 to Effect3 have the consecutive values 2 to 4, so
        /// (TimeAnimeDict_ENUM)((int)Effect1 + 1) is Effect2. AudioObj (0) and SoundObj (5) are not
        /// next to each other.
        /// </summary>
        public enum TimeAnimeDict_ENUM
        {
            AudioObj,
            Synenix,
            Effect1,
            Effect2,
            Effect3,
            SoundObj,
        }
        public static TimeAnimeDictClass TimeAnimeDict;






        /// <summary>
        /// Unlike most maps here, this one holds Sprite assets rather than GameObjects.
        /// </summary>
        [System.Serializable]
        public class ImageResourceDictClass : SerializableDictionaryBase<ImageResourceDict_ENUM, Sprite>{ }
        /// <summary>
        /// Values run from 0 to 6, so Week1 is 0. Turning a 1-based week count into a key needs one
        /// subtracted: week 3 gives (ImageResourceDict_ENUM)(3 - 1), which is Week3. A count of 8
        /// or more gives an integer with no named member.
        /// </summary>
        public enum ImageResourceDict_ENUM
        {
            Week1,
            Week2,
            Week3,
            Week4,
            Week5,
            Week6,
            Week7
        }
        public static ImageResourceDictClass ImageResourceDict;


        /// <summary>
        /// Holds Addressables handles whose result is a list of resource locations, next to the
        /// untyped handles in LoadTaskList. Both lists are created empty and shared by every
        /// caller. A handle kept here can still be waited on or released later. Nothing here
        /// removes entries, so a stale handle stays until someone clears it.
        /// </summary>
        public static List<AsyncOperationHandle<IList<IResourceLocation>>> LoadTasHandleList = new List<AsyncOperationHandle<IList<IResourceLocation>>>();
        public static List<AsyncOperationHandle> LoadTaskList = new List<AsyncOperationHandle>();
        /// <summary>
        /// This and the other string-keyed tables below use Dictionary's default ordinal,
        /// case-sensitive comparer, so "Role" and "role" are different keys. Reading a missing key
        /// with the indexer throws KeyNotFoundException, while TryGetValue returns false. Add
        /// throws on a duplicate key, but assigning through the indexer replaces the old value.
        /// </summary>
        public static Dictionary<string, GameObject> AVGRoleResLoadDic = new Dictionary<string, GameObject>();
        /// <summary>
        /// A separate GameObject table from AVGRoleResLoadDic. The same key may sit in both without
        /// conflict.
        /// </summary>
        public static Dictionary<string, GameObject> AVGRolePosDict = new Dictionary<string, GameObject>();
        public static Dictionary<string, GameObject> AnimeResLoadDic = new Dictionary<string, GameObject>();
        /// <summary>
        /// String-keyed and separate from the enum-keyed ImageResourceDict. A sprite stored in one
        /// is not visible through the other.
        /// </summary>
        public static Dictionary<string, Sprite> SprResLoadDic = new Dictionary<string, Sprite>();
        public static Dictionary<string, GameObject> PrefabResLoadDic = new Dictionary<string, GameObject>();
        /// <summary>
        /// Holds several Pixel Crushers text tables by name, apart from the single UITextTable.
        /// </summary>
        public static Dictionary<string, TextTable> TextTableResLoadDic = new Dictionary<string, TextTable>();
        /// <summary>
        /// A TextAsset can be read as .text or as .bytes, so one table serves both text and binary
        /// data.
        /// </summary>
        public static Dictionary<string, TextAsset> DataResLoadDic = new Dictionary<string, TextAsset>();
        public static Dictionary<string, Material> MaterialResLoadDic = new Dictionary<string, Material>();
        public static Dictionary<string, GameObject> EquipmentResLoadDic = new Dictionary<string, GameObject>();
        /// <summary>
        /// Clips stored here are kept referenced by this static table for as long as their entries
        /// remain.
        /// </summary>
        public static Dictionary<string, AudioClip> AudioResLoadDic = new Dictionary<string, AudioClip>();
        /// <summary>
        /// Colours by name (GAME_PARAMETER.MY_COLOR_NAME); a colour is not an asset, so the table
        /// is filled here rather than by the loader.
        /// </summary>
        public static Dictionary<string, Color> MyColorResLoadDic = new Dictionary<string, Color>()
        {
            { GAME_PARAMETER.MY_COLOR_NAME[(int)GAME_PARAMETER.MY_COLOR.NOTHING], new Color(1f, 1f, 1f, 1f) },
            { GAME_PARAMETER.MY_COLOR_NAME[(int)GAME_PARAMETER.MY_COLOR.DARK],    new Color(0.5f, 0.5f, 0.5f, 1f) },
        };
        /// <summary>
        /// Holds NodeCanvas FSM assets by name, in the same way as the other string-keyed tables.
        /// </summary>
        public static Dictionary<string, FSM> ExploreFSMResLoadDic = new Dictionary<string, FSM>();
        /// <summary>
        /// Set to null explicitly. Code that plays BGM through it must find it assigned first.
        /// </summary>
        public static Doozy.Engine.Soundy.SoundyController AudioBGMCtrl = null;





        /// <summary>
        /// Same pattern as StartMenuUITextObjsDictClass, but keyed by the larger in-game text enum.
        /// </summary>
        [System.Serializable]
        public class UITextObjsDictClass : SerializableDictionaryBase<UITextObjsDict_ENUM, GameObject> {     }
        /// <summary>
        /// The bracketed section comments only group the names. Numbering runs straight from 0
        /// across all sections, so a member added in an early section renumbers every later one.
        /// Invention_Type_* has three members (Head, Body, Limbs), while Equipment_Type_* and
        /// Fight_EquipmentSkill_* each have a fourth, Chip.
        /// </summary>
        public enum UITextObjsDict_ENUM
        {
            // [ GameObjs.MainPanel ]
            AssessmentDay1,
            AssessmentDay2,
            BugsTitle,
            BtnJob,
            BtnEquip,
            BtnBackpack,
            BtnSchedule,
            BtnAdventure,
            BtnInvent,
            // [ GameObjs.InventionPanel ]
            InventCost,
            InventBtnExecute,
            InventEquipmentName,
            InventConceptNeed,
            // [ GameObjs.EquipmentPanel ]
            Equipment_Title_Attr,
            Equipment_Title_Skill,
            Equipment_Title_Strength,
            Equipment_Title_Drive,
            Equipment_Title_Calculation,
            Equipment_Title_Performance,
            Equipment_Btn_Back,
            Equipment_Btn_Equip,
            // [ GameObjs.JobPanel ]
            Job_Name,
            Job_Advice,
            Job_Help_Skill,
            Job_Money,
            Job_Rate,
            Job_Btn_Execute,
            Job_Title,
            Job_SubTitle,
            Job_Tip,
            // [ GameObjs.ShopPanel ]
            Shop_Btn_Buy,
            // [ GameObjs.BackpackPanel ]
            BackpackItem_Title,
            BackpackItem_Label_Concept,
            BackpackItem_Label_Item,
            ShopDescriptionTitle,
            BasckpackItemDescriptionTitle,
            // [ GameObjs.Holiday ]
            BtnHolidayLock,
            Text_InputTitle,
            Placeholder_InputLimit,
            // Setting
            Setting_SliderText_TalkFrame_Alpha_1,
            Setting_SliderText_TalkFrame_Alpha_2,
            Setting_SliderText_TalkSpeed_1,
            Setting_SliderText_TalkSpeed_2,
            Text_Btn_Reset,
            Textmesh_LG,
            Textmesh_screen,
            Textmesh_dialogue,
            Textmesh_showSpeed,
            Textmesh_resolution,
            Textmesh_volume,
            Textmesh_BGM,
            Textmesh_sound,
            Textmesh_example,
            Textmesh_backtostart,
            Textmesh_end,
            Textmesh_set,
            Textmesh_save,
            Textmesh_load,
            Textmesh_setting_title,
            AlbumBtnTextMemory,
            AlbumBtnTextCG,
            AlbumBtnTexBackStartMenu,
            AVG_Btn_OK_In_TextInput,
            Textmesh_Load_Yes,
            Textmesh_Load_No,
            Textmesh_confirm_ending_Game,
            Textmesh_ReturnStartMenu_Yes,
            Textmesh_ReturnStartMenu_No,
            Job_Bonus_Add_Multiple,
            TextTitle_AVG_Value_Pressure,
            TextTitle_AVG_Value_Synchronize,
            TextTitle_AVG_Value_Popularity,
            TextTitle_AVG_Value_JudgePoint,
            Panel_Schedule_Title,
            Text_InventionPanel_NoData,
            Text_Album_Title,
            QuestDescriptionTitle,
            Text_Assessment_Title,
            Text_Turn_Title,
            Text_Branch_Title,
            Text_Attr_Title,
            Text_ResultBonus_Title,
            Text_ResultAll_Title,
            Text_Click_Here,
            EndDay1,
            EndDay2,
            ReturnStartMenu,
            Textmesh_EndGame_Yes,
            Textmesh_EndGame_No,
            Textmesh_PassOnceStartMenuMessage_Yes,
            Textmesh_PassOnceStartMenuMessage_No,
            // Setting Add
            Setting_SliderText_AutoWaitSpeed_1,
            Setting_SliderText_AutoWaitSpeed_2,
            Textmesh_dialogue_AutoWaitSpeed,
            Btn_Job_HighLight, 
            Btn_Job_SubTitle,
            Btn_Job_SubTitle_HighLight,
            Btn_Invent_HighLight,
            Btn_Invent_SubTitle,
            Btn_Ivent_SubTitle_HighLight,
            Btn_Adventure_HighLight,
            Btn_Adventure_SubTitle,
            Btn_Adventure_SubTitle_HighLight,
            Btn_Skip,
            Btn_Skip_Pressed,
            Text_CompanyTabsGallyBio,
            Text_CompanyTabsKurogane,
            Text_CompanyTabsBluelliant,
            Job_Bonus_PointAdd_Multiple,
            Invention_Type_Head,
            Invention_Type_Body,
            Invention_Type_Limbs,
            Invention_Btn_NowEquipmentShow,
            Invention_Btn_NowEquipmentHide,
            Setting_SliderText_Volume,
            Setting_SliderText_BGM,
            Setting_SliderText_Sound,
            Fight_EquipmentSkill_Head,
            Fight_EquipmentSkill_Body,
            Fight_EquipmentSkill_Limbs,
            Fight_EquipmentSkill_Chip,
            Fight_Act_Execute,
            Fight_Act_Action,
            Fight_Escape,
            Fight_Setting,
            Fight_Skill_Description_ColdDown,
            Fight_Skill_Description_Ammo,
            Equipment_Type_Head,
            Equipment_Type_Body,
            Equipment_Type_Limbs,
            Equipment_Type_Chip,
            Equipment_Chip_Description,
            Equipment_Chip_Slot,
            Explore_AP,
            /// <summary>
            /// Two members on one line. Explore_Exit is the value after Explore_Bugs, just as if
            /// each had its own line.
            /// </summary>
            Explore_Bugs, Explore_Exit,
            Text_Quest_Btn_Close,
            Text_DaySkip_Normal,
            Text_DaySkip_Item,
            Shop_Btn_BackPackItem,
            Shop_Label_BackpackItem,
            Shop_Label_Chip,
            Fight_Skill_Description_OverDrive_Add,
            AlbumBtnTextSpine,
            Textmesh_Voice,
            Setting_SliderText_Voice,
            TextStartFight,
            TextStartChip,
            TextStartEscape,
            Textmesh_BeforeFight,
            Text_Ask_Escape_Yes,
            Text_Ask_Escape_No,
        }
        /// <summary>
        /// Null until assigned. It is a different map from StartMenuUITextObjsDict even where key
        /// names match.
        /// </summary>
        public static UITextObjsDictClass UITextObjsDict;





        [System.Serializable]
        public class MainPanelObjsDictClass : SerializableDictionaryBase<MainPanelObjsDict_ENUM, GameObject> {     }
        /// <summary>
        /// ActionTime1 to ActionTime4 have the values 16 to 19, but ActionTime5 is 40.
        /// (MainPanelObjsDict_ENUM)((int)ActionTime1 + 4) is therefore Group_Debuff (20), not
        /// ActionTime5, so the fifth slot has to be named directly.
        /// </summary>
        public enum MainPanelObjsDict_ENUM
        {
            BtnSetting,
            BtnSettingAVG,
            Text_System_Message,
            Text_Bugs,
            Group_Images_Debuff,
            Group_Images_ActionTimeNow,
            Text_Week,
            Text_Turns_Month,
            Text_Turns_Day,
            Text_Player_Money,
            Text_Player_Strength,
            Text_Player_Drive,
            Text_Player_Calculation,
            Text_Player_Performance,
            Group_AssessmentDay,
            Text_AssessmentDay,
            ActionTime1,
            ActionTime2,
            ActionTime3,
            ActionTime4,
            Group_Debuff,
            Group_BG_Main,
            Group_BG_Main_FX,
            Panel_Loading,
            VideoPlayer,
            OPBlock,
            Panel_Confirm_Ending_Game,
            NewQuestTip,
            Text_Player_Assessment,
            Text_Player_Popularity,
            Text_Player_IdolSync,
            Text_Player_PwrSave,
            Panel_MainMenu,
            Panel_Confirm_Save_And_Load,
            StartMenuPanelLoadGroup,
            Group_EndDay,
            Text_EndDay,
            StartMenuBtnStart1,
            StartMenuBtnStart2,
            StartAnimeObj,
            ActionTime5,
            Panel_MiniRobotAnime,
            Group_Buff,
            Group_Btns_MainMenu,
            BtnHoverBlock,
            VideoBlock,
            TextActionTimeNow
        }
        public static MainPanelObjsDictClass MainPanelObjsDict;





        [System.Serializable]
        public class RobotObjsDictClass : SerializableDictionaryBase<RobotObjsDict_ENUM, GameObject> {     }
        /// <summary>
        /// Each Robot/EquipmentRoot entry has a matching *Default member, so a map can hold a
        /// working object and its default variant side by side.
        /// </summary>
        public enum RobotObjsDict_ENUM
        {
            Robot,
            EquipmentRoot,
            SynenixTalkDialogueUI,
            SynenixTalkTextMesh,
            RobotDefault,
            EquipmentRootDefault,
            JobTalkDialogueUI,
            JobTalkTextMesh,
        }
       
        public static RobotObjsDictClass RobotObjsDict;






        [System.Serializable]
        public class SettingPanelObjsDictClass : SerializableDictionaryBase<SettingPanelObjsDict_ENUM, GameObject> {     }
        public enum SettingPanelObjsDict_ENUM
        {
            SettingPanel,
            BtnSetting,
            BtnSave,
            BtnLoad,
            GroupPanelSetting
        }
        public static SettingPanelObjsDictClass SettingPanelObjsDict;
        /// <summary>
        /// Explicitly null until a canvas is assigned.
        /// </summary>
        public static Canvas MainCanvas = null;


        [System.Serializable]
        public class SavePanelObjsDictClass : SerializableDictionaryBase<SavePanelObjsDict_ENUM, GameObject> {     }
        public enum SavePanelObjsDict_ENUM
        {
            SavePanel,
            SaveInfo,
            SaveBtnExecute
        }
        public static SavePanelObjsDictClass SavePanelObjsDict;
               





        [System.Serializable]
        public class MsgBoxObjsDictClass : SerializableDictionaryBase<MsgBoxObjsDict_ENUM, GameObject> {     }
        public enum MsgBoxObjsDict_ENUM
        {
            SettingYesOrNo,
            FullScreenYesOrNo,
        }
        /// <summary>
        /// Created with an empty instance, unlike most maps here. It is never null at start, and
        /// entries can be added without creating it first.
        /// </summary>
        public static MsgBoxObjsDictClass MsgBoxObjsDict = new MsgBoxObjsDictClass();






        [System.Serializable]
        public class LoadPanelObjsDictClass : SerializableDictionaryBase<LoadPanelObjsDict_ENUM, GameObject> {     }
        public enum LoadPanelObjsDict_ENUM
        {
            LoadPanel,
            LoadInfo,
            LoadBtnExecute,
            LoadAnimation
        }
        /// <summary>
        /// Also created empty at start, so reads before setup give an empty map, not a null
        /// reference.
        /// </summary>
        public static LoadPanelObjsDictClass LoadPanelObjsDict = new LoadPanelObjsDictClass();






        [System.Serializable]
        public class SetActivePanelObjsDictClass : SerializableDictionaryBase<SetActivePanelObjsDict_ENUM, GameObject> {     }
        public enum SetActivePanelObjsDict_ENUM
        {
            BtnJobOpen,
            BtnInventOpen,
            BtnEquipOpen,
            BtnAdventureOpen,
            AVGValue_Weapon,
            AVGValue_Idol_Popularity,
            AVGValue_Idol_Synchronize,
            Btn_Invent_Tip, 
            Btn_Shop_Tip,
            Btn_Job_Tip
        }
        /// <summary>
        /// Null until assigned. Nothing here creates an instance.
        /// </summary>
        public static SetActivePanelObjsDictClass SetActivePanelObjsDict;

        [System.Serializable]
        public class AchievementSetActivePanelObjsDictClass : SerializableDictionaryBase<AchievementSetActivePanelObjsDict_ENUM, GameObject> { }
        public enum AchievementSetActivePanelObjsDict_ENUM
        {
            Active_Btn_Members,
            Btn_AfterFinish,
            Active_Btn_StaffRoll,
            Active_Btn_AD_Link
        }
        /// <summary>
        /// Kept as a separate map from SetActivePanelObjsDict, so the same GameObject may appear
        /// under a key in each.
        /// </summary>
        public static AchievementSetActivePanelObjsDictClass AchievementSetActivePanelObjsDict;






        [System.Serializable]
        public class JobPanelObjsDictClass : SerializableDictionaryBase<JobPanelObjsDict_ENUM, GameObject> {     }
        /// <summary>
        /// Number_TechTypeNow, Number_TechTypeMax and Number_TechTypeAdd have the consecutive
        /// values 22 to 24. Slider_TechTypeNow and Slider_TechTypeAdd follow at 25 and 26.
        /// </summary>
        public enum JobPanelObjsDict_ENUM
        {
            MenuBtn,
            JobInfo,
            JobBtnExecute,
            JobPanel,
            Job_Des_Title,
            Job_Des_NeedStrength,
            Job_Des_NeedDrive,
            Job_Des_NeedCalculation,
            Job_Des_NeedPerformance,
            Job_Description,
            Job_GiveMoney,
            Job_Rate,
            Group_AdviceUp, 
            MenuBtnHoloday,
            Job_Icon,
            JobSkillPanel,
            HelpSkillBonusMultiple,
            TitleUIViewObj,
            DescriptionUIViewObj,
            CompanyTabPanel,
            Text_PointSkillBonusMultiple,
            Text_TechType,
            Number_TechTypeNow, 
            Number_TechTypeMax,
            Number_TechTypeAdd, 
            Slider_TechTypeNow,
            Slider_TechTypeAdd,
            Job_Type,//工作类型
            Job_HelpSkillDes_Option_HelpSkill_Des//辅助技能说明
        }
        public static JobPanelObjsDictClass JobPanelObjsDict;

        //主选单按钮的Tag名称(ToString()与GameObject.tag比较)
        public enum MAINMENU_TAG_ENUM
        {
            /// <summary>
            /// ToString() of this member is the text compared with GameObject.tag. Renaming the
            /// member changes that text, so the tag in Unity must be renamed to match.
            /// </summary>
            MainMenuBtnEquip,//装备按钮
        }





        [System.Serializable]
        public class EquipmentPanelObjsDictClass : SerializableDictionaryBase<EquipmentPanelObjsDict_ENUM, GameObject> {     }
        /// <summary>
        /// The Text_Player_* stat keys are split into two runs. Strength to Performance are 10 to
        /// 13, while Armor, Power, Digit and Tech are 21 to 24. The Text_Player_*_Real keys, by
        /// contrast, form one run from 29 to 36 in the order Strength, Drive, Calculation,
        /// Performance, Armor, Power, Digit, Tech. An offset from Text_Player_Strength_Real reaches
        /// all eight real-value keys, but no offset from Text_Player_Strength reaches the plain
        /// ones.
        /// </summary>
        public enum EquipmentPanelObjsDict_ENUM
        {
            MenuBtn,
            EquipmentInfo,
            EquipmentRobotBody,
            EquipmentBtnExecute,
            EquipmentPanel,
            EquipmentListPanel,
            MoveSlider_Strength,
            MoveSlider_Drive,
            MoveSlider_Calculation,
            MoveSlider_Performance,
            Text_Player_Strength,
            Text_Player_Drive,
            Text_Player_Calculation,
            Text_Player_Performance,
            Text_Eq_Strength,
            Text_Eq_Drive,
            Text_Eq_Calculation,
            Text_Eq_Performance,
            Group_EquipmentSkill,
            Group_UsedChip,
            ChipPanel,
            Text_Player_Armor,
            Text_Player_Power,
            Text_Player_Digit,
            Text_Player_Tech,
            Text_Eq_Armor,
            Text_Eq_Power,
            Text_Eq_Digit,
            Text_Eq_Tech,
            Text_Player_Strength_Real,
            Text_Player_Drive_Real,
            Text_Player_Calculation_Real,
            Text_Player_Performance_Real,
            Text_Player_Armor_Real,
            Text_Player_Power_Real,
            Text_Player_Digit_Real,
            Text_Player_Tech_Real,
            Text_ChipDescription,
            Text_ChipTitle,
            Group_Btns_Type
        }
        public static EquipmentPanelObjsDictClass EquipmentPanelObjsDict;





        [System.Serializable]
        public class InventionPanelObjsDictClass : SerializableDictionaryBase<InventionPanelObjsDict_ENUM, GameObject> {     }
        /// <summary>
        /// The *_Now keys form one run from 20 to 27 in the order Strength, Drive, Calculation,
        /// Performance, Armor, Power, Digit, Tech. Their plain counterparts are split between 7 to
        /// 10 and 16 to 19, with other keys in between.
        /// </summary>
        public enum InventionPanelObjsDict_ENUM
        {
            MenuBtn,
            InventionInfo,
            InventionBtnExecute,
            InventionPanel,
            InventionListPanel,
            PageNoData,
            Text_EquipmentName,
            Text_Strength,
            Text_Drive,
            Text_Calculation,
            Text_Performance,
            Text_NeedMoney,
            Group_EquipmentSkill,
            Group_InventionConcept,
            InventionBtnTypeList,
            tmpInfoData,
            Text_Armor,
            Text_Power,
            Text_Digit,
            Text_Tech,
            Text_Strength_Now,
            Text_Drive_Now,
            Text_Calculation_Now,
            Text_Performance_Now,
            Text_Armor_Now,
            Text_Power_Now,
            Text_Digit_Now,
            Text_Tech_Now,
            Text_EquipmentName_Now
        }
        public static InventionPanelObjsDictClass InventionPanelObjsDict;






        [System.Serializable]
        public class AdventurePanelObjsDictClass : SerializableDictionaryBase<AdventurePanelObjsDict_ENUM, GameObject> {     }
        public enum AdventurePanelObjsDict_ENUM
        {
            MenuBtn,
            AdventurePanel,
            Location,
            Time,
            BG,
            MenuBtnTip
        }
        public static AdventurePanelObjsDictClass AdventurePanelObjsDict;






        [System.Serializable]
        public class ShopPanelObjsDictClass : SerializableDictionaryBase<ShopPanelObjsDict_ENUM, GameObject> {     }
        /// <summary>
        /// Chip and backpack-item entries each have their own execute button and list panel keys.
        /// </summary>
        public enum ShopPanelObjsDict_ENUM
        {
            MenuBtn,
            ShopPanel,
            ShopInfo,
            ShopChipBtnExecute,
            ShopChipListPanel,
            ShopDescriptionPanel,
            ShoBackpackItemBtnExecute,
            ShopBackpackItemListPanel
        }
        public static ShopPanelObjsDictClass ShopPanelObjsDict;






        [System.Serializable]
        public class BackpackPanelObjsDictClass : SerializableDictionaryBase<BackpackPanelObjsDict_ENUM, GameObject> {     }
        /// <summary>
        /// MenuBtn is 0 here as in the other panel enums. The equal value does not make these keys
        /// interchangeable with the other enums' keys.
        /// </summary>
        public enum BackpackPanelObjsDict_ENUM
        {
            MenuBtn,
            BackpackPanel,
            BackpackInfo,
            BackpackListPanel,
            DescriptionPanel
        }
        public static BackpackPanelObjsDictClass BackpackPanelObjsDict;






        [System.Serializable]
        public class QuestPanelObjsDictClass : SerializableDictionaryBase<QuestPanelObjsDict_ENUM, GameObject> {     }
        public enum QuestPanelObjsDict_ENUM
        {
            QuestPanel,
            DescriptionPanel,
            DescriptionContent,
        }
        public static QuestPanelObjsDictClass QuestPanelObjsDict;






        [System.Serializable]
        public class AnimePanelObjsDictClass : SerializableDictionaryBase<AnimePanelObjsDict_ENUM, GameObject> {     }
        /// <summary>
        /// ChangeTurnMonth and ChangeTurnDay sit next to ChangeTurnPanel. The three Before*Panel
        /// entries are separate objects, one per key.
        /// </summary>
        public enum AnimePanelObjsDict_ENUM
        {
            TimeActionPanel,
            TimeActionAnimeText,
            ChangeTurnPanel,
            ChangeTurnMonth,
            ChangeTurnDay,
            BeforeAVGPanel,
            BeforeExplorePanel,
            BeforeFightPanel, 
            ChangeTurnStayUpObj
        }
        public static AnimePanelObjsDictClass AnimePanelObjsDict;






        [System.Serializable]
        public class AVGPanelObjsDictClass : SerializableDictionaryBase<AVGPanelObjsDict_ENUM, GameObject> {     }
        public enum AVGPanelObjsDict_ENUM
        {
            BtnClose,
            BtnLog,
            ToggleFastForward,
            ToggleAuto,
            BtnContinue,
            StandStandardDialogueUI,
            MenuAndTalkFrame,  
            BtnBtnAlbumModeClose,
            Talk_Frame,
            ActScene,
            Text_Name,
            Text_Talk,
            Panel_Dialogue,
            Text_Response,
            Panel_Log,
            Anime_Click,
            Group_Response,
            Group_Btns_MembersLink,
            Btn_screenshot,
            Btn_FromScreenToShowAVGTalk,
            InPutNameText,
            H_Slider, 
            GroupTalk, 
            AlbumSpinePageNumber, 
            AlbumBtnClose,
        }
        /// <summary>
        /// A single reference kept apart from AVGPanelObjsDict. Assigning one does not fill the
        /// other.
        /// </summary>
        public static GameObject DialogueSystemObj;
        public static AVGPanelObjsDictClass AVGPanelObjsDict;

        [System.Serializable]
        public class MainTextObjsDictClass : SerializableDictionaryBase<MainTextObjsDict_ENUM, GameObject> {    }
        public enum MainTextObjsDict_ENUM
        {
            RobotMessage,
            ResultMessage,
            Tip,
            MouseTip
        }
        /// <summary>
        /// Null until assigned, like most maps here.
        /// </summary>
        public static MainTextObjsDictClass MainTextObjsDict;






        /// <summary>
        /// A single scene reference, null until assigned.
        /// </summary>
        public static GameObject MsgCheckOKObj;



        [System.Serializable]
        public class InGameSettingObjsDictClass: SerializableDictionaryBase<InGameSettingObjsDict_ENUM, GameObject> { }
        /// <summary>
        /// Only Volume, BGM and Sound have a Btn_Try_* key. The Dialogue and Speed sliders have
        /// none.
        /// </summary>
        public enum InGameSettingObjsDict_ENUM
        {
            Slider_Dialogue,
            Slider_Speed,
            Slider_Volume,
            Slider_BGM,
            Slider_Sound,
            Btn_Try_Volume,
            Btn_Try_BGM,
            Btn_Try_Sound,
            BtnSave,
        }
        public static InGameSettingObjsDictClass InGameSettingObjsDict;



        /// <summary>
        /// Keyed by string instead of an enum, so a lookup must match a saved key exactly,
        /// including case.
        /// </summary>
        [System.Serializable]
        public class FontDictClass : SerializableDictionaryBase<string, TMPro.TMP_FontAsset> { }
        public static FontDictClass FontDict;

        /// <summary>
        /// Same string-keyed pattern, mapping a name to a Material for font rendering.
        /// </summary>
        [System.Serializable]
        public class FontMaterialDictClass : SerializableDictionaryBase<string, Material> { }


        /// <summary>
        /// Maps a name to an integer size, held in FontSizeDict.
        /// </summary>
        [System.Serializable]
        public class FontSizeDictClass : SerializableDictionaryBase<string, int> { }
        public static FontSizeDictClass FontSizeDict;

        /// <summary>
        /// Maps a name to a float spacing value.
        /// </summary>
        [System.Serializable]
        public class FontCharSpacingDictClass : SerializableDictionaryBase<string, float> { }




        [System.Serializable]
        public class TutorialObjsDictClass : SerializableDictionaryBase<TutorialObjsDict_ENUM, GameObject> { }
        public enum TutorialObjsDict_ENUM
        {
            DialogueUI,
            TalkTextMesh,
            ActScene,
            TalkFrame,
            TalkGroup,
            BtnContinue,
            Panel_Tutorial,
            Tutorial_Block
        }
        public static TutorialObjsDictClass TutorialObjsDict;

        /// <summary>
        /// Keyed by the GameObject itself, so two objects with the same name are separate entries.
        /// A destroyed key stays in the map until it is removed.
        /// </summary>
        [System.Serializable]
        public class ActiveSettingObjsDictClass : SerializableDictionaryBase<GameObject, bool> { }
        public static ActiveSettingObjsDictClass ActiveSettingObjsDict;



        [System.Serializable]
        public class DressingObjsDictClass : SerializableDictionaryBase<DressingObjsDict_ENUM, GameObject> { }
        /// <summary>
        /// Synenix and EquipmentRoot reuse names from TimeAnimeDict_ENUM and RobotObjsDict_ENUM,
        /// but each is a distinct key with its own value.
        /// </summary>
        public enum DressingObjsDict_ENUM
        {
            Panel_BG,
            Panel_EF,
            Dressing_BG,
            Synenix,
            EquipmentRoot,
            DressingPanel,
            Panel_Bug,
            Panel_Face
        }
        public static DressingObjsDictClass DressingObjsDict;


        

        /// <summary>
        /// One group of main-panel parent objects and close buttons. Both arrays are null unless
        /// serialized or assigned.
        /// </summary>
        [System.Serializable]
        public class ReturnMainPanelValuesClass
        {
            public GameObject[] MainPanelObjsArr;       // Btn 的父層，會一起啟用
            public GameObject[] CloseBtnObjsArr;        // 各個面板的關閉按鈕,會設定 oncilck
        }

        /// <summary>
        /// Wraps one ReturnMainPanelValuesClass, so each array element of ReturnMainPanelValueArr
        /// carries its own pair of arrays.
        /// </summary>
        [System.Serializable]
        public class ReturnMainPanelClass
        {
            public ReturnMainPanelValuesClass ReturnMainPanelValues;
        }
        /// <summary>
        /// Null until assigned. Each element is a separate group, and any element or its inner
        /// field may itself be null.
        /// </summary>
        public static ReturnMainPanelClass[] ReturnMainPanelValueArr;



        [System.Serializable]
        public class DayResultObjsDictClass : SerializableDictionaryBase<DayResultObjsDict_ENUM, GameObject> { }
        public enum DayResultObjsDict_ENUM
        {
            GroupPanel,
            Btn_DayResultNext,
        }
        /// <summary>
        /// Created empty at start, like MsgBoxObjsDict.
        /// </summary>
        public static DayResultObjsDictClass DayResultObjsDict = new DayResultObjsDictClass();






        // 探索
        [System.Serializable]
        public class ExploreObjsDictClass : SerializableDictionaryBase<ExploreObjsDict_ENUM, GameObject> { }
        public enum ExploreObjsDict_ENUM
        {
            AllObjsGroup1
        }
        /// <summary>
        /// AllObjsGroup1 is the only key, with value 0.
        /// </summary>
        public static ExploreObjsDictClass ExploreObjsDict;

        [System.Serializable]
        public class FightObjsDictClass : SerializableDictionaryBase<FightObjsDict_ENUM, GameObject> { }
        /// <summary>
        /// Has the same single member name as ExploreObjsDict_ENUM, but belongs to a different
        /// type, so the keys are not interchangeable.
        /// </summary>
        public enum FightObjsDict_ENUM
        {
            AllObjsGroup1
        }
        public static FightObjsDictClass FightObjsDict;






        [System.Serializable]
        public class CameraEffectObjsDictClass : SerializableDictionaryBase<CameraEffectObjsDict_ENUM, GameObject> { }
        public enum CameraEffectObjsDict_ENUM
        {
            SCPE_Camera,
            SCPE_Volume,
        }
        /// <summary>
        /// Created empty at start. The SCPE_Camera and SCPE_Volume entries exist only after they
        /// are added.
        /// </summary>
        public static CameraEffectObjsDictClass CameraEffectObjsDict = new CameraEffectObjsDictClass();
      
    }
}
