/*
 * Game-wide constants outside battle: enums that number player data, actions and equipment slots,
 * limits on turns, money and save files, end-of-game grading tables, inherited rewards, bug-count
 * steps and text-speed thresholds. All fields are public static and most can be changed, so
 * runtime code shares a single copy of each value. Several enums describe the same stats with
 * different numbering, so their values can't be swapped between them.
 */
using System.Collections.Generic;

namespace GlobalValues
{
    public class GAME_PARAMETER
    {
        /// <summary>
        /// Values run from 0 to 16 with no gaps: four stats, then Money, Turns and Bugs, then nine
        /// TP reputations at 7–15, and Assessment last.
        /// </summary>
        public enum PLAYER_DATA_INT_ENUM
        {
            Strength    = 0,//实际力量
            Drive       = 1,//实际驱动
            Calculation = 2,//实际演算
            Performance = 3,//实际性能
            Money       = 4,//金钱
            Turns       = 5,//回合数
            Bugs        = 6,//bug数量
            ChurchTP    = 7,//正庄威信
            MineTP      = 8,//睾石威信
            ExpressTP   = 9,//特急威信
            HandymanTP  = 10,//便利威信
            ColosseumTP = 11,//热狗威信
            InformerTP  = 12,//小报威信
            ClubTP      = 13,//异夜威信
            INDFTP      = 14,//双重诶系威信
            SentinalTP  = 15,//看门犬威信

            /// <summary>
            /// Lower is better: 0 is grade A and 4 is E, so a new game starts at 0.
            /// </summary>
            Assessment  = 16,//评价分(0:A,1:B,2:C,3:D,4:E) 初期A
        }
        //初期的能力保存数据(基础值) - 点击继续后加载
        public enum PLAYER_DATA_INT_FOR_SET_ENUM
        {
            /// <summary>
            /// This layout differs from PLAYER_DATA_INT_ENUM. Money is 4 in both, but Bugs is 5
            /// here and 6 there, and Assessment is 6 here and 16 there, so values must not be cast
            /// across.
            /// </summary>
            StrengthBase    = 0,//力量基础
            DriveBase       = 1,//驱动基础
            CalculationBase = 2,//演算基础
            PerformanceBase = 3,//性能基础
            Money           = 4,//金币
            Bugs            = 5,//bug数
            Assessment      = 6,//评价分
            NowHP           = 7,//现在的HP
        }

        //能力基础类型
        public enum ATTR_BASE_ENUM
        {
            /// <summary>
            /// Offset by one: StrengthBase is 1 here but 0 in PLAYER_DATA_INT_FOR_SET_ENUM. The
            /// default value 0 names no member, and an index taken from the other enum needs +1.
            /// </summary>
            StrengthBase    = 0 + 1,//力量基础
            DriveBase       = 1 + 1,//驱动基础
            CalculationBase = 2 + 1,//演算基础
            PerformanceBase = 3 + 1,//性能基础
            ArmorBase       = 4 + 1,//装甲基础
            PowerBase       = 5 + 1,//力量基础
            DigitBase       = 6 + 1,//数码基础
            TechBase        = 7 + 1,//技术基础
            ActionUnhideBase = 8 + 1,//行动不隐藏能力值
        }

        //道具数据类型
        public enum ItemDataType_ENUM
        {
            EQUIPMENT_DATAS  = 0,//装备数据
            BACKPACKITEM     = 1,//道具
            CHIP	         = 2,//芯片
        }

        //玩家选择行动类型
        public enum PlayerAction_ENUM
        {
            NOTHING	   = 0,//什么都不做
            JOB        = 1,//打工
            INVENTION  = 2,//发明
            EQUIPEMNT  = 3,//装备变更
            ADVENTURE  = 4,//历险

            SHOP       = 5,//买东西
            RELAX      = 6,//鞍片
            /// <summary>
            /// RELAX_ITEM (7) is listed with the action kinds even though its note marks an item
            /// index, so a range over actions 0–6 leaves it out.
            /// </summary>
            RELAX_ITEM = 7,//使用的鞍片道具Index
        }
        //装备品3部分 头体肢
        public enum EquipmentType_ENUM
        {
            HEAD  	= 0,//头部
            BODY    = 1,//胴体
            LIMBS   = 2,//肢体
        }


        //玩家金钱最大值
        public static int PLAYER_MONEY_MAX = int.MaxValue - 1;

        //保存数据最大数
        public const int SAVE_FILE_MAX = 150;

        //表示点击
        public static float WAIT_CLICK = 1f;
        public static float MAIN_TEXT_SHOW_TIME = 4f;//每个字等待显示的时间

        //能力矢量拨盘最大值
        public static int ATTR_MOVE_SLIDER_VALUE_MAX = 1500;

        //BGM  采用通用的名称，每个场景的BGM名称不同
        public static string BGM_START_MENU = "START_MENU";
        public static string BGM_INGAME     = "InGame_BGM";

        //steam商城页面的修正
        public static bool IsPublicInSteamNextFest = false;

        public static int TURNS_MAX = 45;//游戏回合数最大

        //评价硬币等级
        public static int[] ENDDING_RESULT_TURN_GRADE_LEVEL_ARR = { 80,70,60,50,0};//回合数等级比
        /// <summary>
        /// Five entries, like the turn level array above. Those levels fall from 80 to 0, while
        /// these grades rise from 400 to 3000.
        /// </summary>
        public static int[] ENDDING_RESULT_TURN_GRADE_ARR       = {400,1100,1800,2500,3000};//回合数的倍数

        /// <summary>
        /// This array and AVG_BRANCH_FINISHED_GRADE_ARR both have six entries, so read by index,
        /// entry 0 (11169) lines up with grade 100.
        /// </summary>
        public static int[] AVG_BRANCH_FINISHED_ID_ARR          = { 11169,11104,11049,11111,11097,11137 }; //日常和3阶段活動结束对应AVGID
        public static int[] AVG_BRANCH_FINISHED_GRADE_ARR       = {100,300,700,1300,2100,3000 }; //日常的Grade

        /// <summary>
        /// Attribute thresholds rise from 0 to 8500, the opposite direction to the turn thresholds.
        /// </summary>
        public static int[] ENDDING_RESULT_ATTR_GRADE_LEVEL_ARR = {0,6000,7000,7500,8500};//属性等级比
        public static int[] ENDDING_RESULT_ATTR_GRADE_ARR       = {200,1200,2000,2600,3000};//属性的逝世

        public static int[] ENDDING_RESULT_LEVEL_GRADE_ARR      = { 0, 9999, 14000, 17000 }; //关卡点儿等级

        //继承初期金钱，NewGame增加值，达到Happy ending后基础值从此基础上增加
        public static int HERIT_MONEY_NEW_GAME     = 500000;//50万金币
        public static int HERIT_MONEY_AFTER_FINISH = 100000;//10万金币

        //继承装备
        public static int[] HERIT_EQUIPMENT_ARR = new int[] {11801};

        //通关后获得的装备
        public static int[] PASS_SYNENIX_EQUIPMENT_ARR = {10801};

        //标题画面objSavePic图片大小
        public static int SAVE_IMG_WIDTH  = 480,SAVE_IMG_HEIGHT = 270;


        /// <summary>
        /// The value is negative, so staying up removes 5 bugs. Each day adds 1 (DAY_BUGS_ADD), and
        /// an item multiplies that daily step by 5.
        /// </summary>
        public static int STAY_UP_BUGS_ADD = -5;//熬夜bug
        public static int DAY_BUGS_ADD = 1;//每天bug
        public static int DAY_BUG_ITEM_MULTI = 5;//每天bug道具倍数
        public static float VEDUO_FAST_FORWARD = 3;//开发状态速度

    

        /// <summary>
        /// Keys 0, 20 and 40 are thresholds, and values 1, 4 and 8 are how many text units are
        /// taken at each step. Dictionary enumeration order is not guaranteed, so a threshold
        /// lookup has to test the keys itself.
        /// </summary>
        public static Dictionary<int, int> MAIN_MESSAGE_SPEED_UP_DICT = new Dictionary<int, int>()
        {
        {0,1 },
        {20,4 },
        { 40,8}
        };//主文本加速状况下抽出的文本数

        //steamAPPID
        public static uint STEAM_APP_ID = 0;


        //自订颜色, 用MY_COLOR_NAME[(int)MY_COLOR]当GameObjs.MyColorResLoadDic的key
        public enum MY_COLOR
        {
            NOTHING = 0,//原色(不改变)
            DARK    = 1,//变暗(未解锁)
        }
        /// <summary>
        /// MY_COLOR_NAME[(int)MY_COLOR.DARK] gives "dark", so the array order must follow the enum
        /// values.
        /// </summary>
        public static string[] MY_COLOR_NAME = { "nothing", "dark" };

        //背包道具种类(BackpackItemData.Type)中,持有就生效的技能书,接在BACKPACKITEM_PARAMETER.TYPE_ENUM之后
        public enum BACKPACKITEM_TYPE
        {
            SKILLBOOK_BUFF = 6,//持有时增加属性,移除时删除属性
        }

        //Steam成就系统,
        public enum STEAM_ACHIEVEMENT_KIND
        {
            AVG   = 1,//span有形体子
            SCORE = 2//没有形体子
        }
    }
}
