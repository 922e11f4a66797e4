/*
 * Static tables describing the numbered time states of a day, most kept in three forms:
 * unsuffixed, _Normal and _StayUp. The unsuffixed arrays start out equal to the _Normal ones; as
 * mutable static fields they can be reassigned. The StayUp schedule adds a ninth state: 9 replaces
 * 8 as the last average-time state, 8 becomes an action state, and each class-name and
 * display-name array grows to match. Arrays pair up by position, so their orders and lengths must
 * change together.
 */
namespace GlobalValues
{
    public class TimeStateValues
    {
        public TimeStateValues()
        {
        }

        /// <summary>
        /// 時間狀態下被打開時，會自動趴下的玩家行為
        /// </summary>

        public static GAME_PARAMETER.PlayerAction_ENUM[] TIMEANIME_OPEN_ARR =
        {
            GAME_PARAMETER.PlayerAction_ENUM.INVENTION,
            GAME_PARAMETER.PlayerAction_ENUM.JOB,
        };

        /// <summary>
        /// 檢查是否結束平均時間的狀態List
        /// </summary>
        public static int[] CHECK_AVG_TIME_STATE_ARR = { 1, 4, 8 };
        
        /// <summary>
        /// Entries are state numbers that end an average-time phase, and they pair by position with
        /// the AVG class-name arrays: {1, 4, 8} matches State1AVGState, State4AVGState,
        /// State8AVGState.
        /// </summary>
        public static int[] CHECK_AVG_TIME_STATE_ARR_Normal = { 1, 4, 8 };
        
        /// <summary>
        /// With stay-up the last average-time state moves from 8 to 9, so state 8 becomes an
        /// ordinary action state.
        /// </summary>
        public static int[] CHECK_AVG_TIME_STATE_ARR_StayUp = { 1, 4, 9 };
        
        /// <summary>
        /// 檢查是否結束平均時間的狀態(TimeState)
        /// </summary>
        public static int CHECK_AVG_TIME_STATE = 0;

        /// <summary>
        /// 運行背景的狀態
        /// </summary>
        public static int TIME_NOW_BG_VALUE_1 = 4;
        public static int TIME_NOW_BG_VALUE_2 = 6;
        /// <summary>
        /// Morning and midnight are the first and last check states of the normal schedule (1 and
        /// 8); with stay-up the last one becomes TIME_NOW_STAY_UP (9).
        /// </summary>
        public static int TIME_NOW_MORNING = 1;
        public static int TIME_NOW_MID_NIGHT = 8;
        public static int TIME_NOW_STAY_UP = 9;

        /// <summary>
        /// 可操作的時間狀態
        /// </summary>
        public static int[] ACTION_TIME_STATE_ARR = { 2, 3, 5, 6, 7 };  // [(1)StateOne][(4)StateFour][(8)StateEight]為平均時間不列入其中
        
        /// <summary>
        /// Action states are the states from 1 to 8 that are not in the check array; they pair by
        /// position with the Anime, AnimeResult and EndAVG class arrays, e.g. state 5 sits at index
        /// 2 and maps to State5AnimeState.
        /// </summary>
        public static int[] ACTION_TIME_STATE_ARR_Normal = { 2, 3, 5, 6, 7 };
        
        /// <summary>
        /// Adds state 8, whose stay-up classes sit last in each StayUp class array, such as
        /// State8AnimeStateStayUp and State8TimeEndAVGStateStayUp.
        /// </summary>
        public static int[] ACTION_TIME_STATE_ARR_StayUp = { 2, 3, 5, 6, 7, 8 };
        
        /// <summary>
        /// 所有時間狀態Class的名稱
        /// </summary>
        public static string[] TIME_STATE_CLASS_NAME_ARR = // 新增TimeState要修改
        {   
            "State1TimeState", "State2TimeState", "State3TimeState", "State4TimeState",
            "State5TimeState", "State6TimeState", "State7TimeState", "State8TimeState",
        };
        
        /// <summary>
        /// Indexed by state number minus one: state 3 is index 2, giving "State3TimeState".
        /// </summary>
        public static string[] TIME_STATE_CLASS_NAME_ARR_Normal = // 新增TimeState要修改
        {   
            "State1TimeState", "State2TimeState", "State3TimeState", "State4TimeState",
            "State5TimeState", "State6TimeState", "State7TimeState", "State8TimeState",
        };
        
        /// <summary>
        /// Nine entries, so state 9 at index 8 has a class, while state 8 uses its stay-up variant.
        /// </summary>
        public static string[] TIME_STATE_CLASS_NAME_ARR_StayUp = // 新增TimeState要修改
        {   
            "State1TimeState", "State2TimeState", "State3TimeState", "State4TimeState",
            "State5TimeState", "State6TimeState", "State7TimeState", "State8TimeStateStayUp", "State9TimeState",
        };

        /// <summary>
        /// 所有人均狀態(AVGState)Class的名稱
        /// </summary>
        public static string[] TIME_STATE_AVG_CLASS_NAME_ARR = // 可繼承於 TimeStateParent.cs
        {
            "State1AVGState", "State4AVGState", "State8AVGState"
        };
        
        public static string[] TIME_STATE_AVG_CLASS_NAME_ARR_Normal = // 可繼承於 TimeStateParent.cs
        {
            "State1AVGState", "State4AVGState", "State8AVGState"
        };
        
        /// <summary>
        /// Only the third entry differs, following the last check state from 8 to 9.
        /// </summary>
        public static string[] TIME_STATE_AVG_CLASS_NAME_ARR_StayUp = // 可繼承於 TimeStateParent.cs
        {
            "State1AVGState", "State4AVGState", "State9AVGState"
        };

        /// <summary>
        /// 所有個人狀態(AnimeState)Class的名稱
        /// </summary>
        public static string[] TIME_STATE_ANIME_CLASS_NAME_ARR = // 可繼承於 TimeStateAnimeParent.cs
        {
            "State2AnimeState", "State3AnimeState", "State5AnimeState", "State6AnimeState", "State7AnimeState"
        };
        
        public static string[] TIME_STATE_ANIME_CLASS_NAME_ARR_Normal = // 可繼承於 TimeStateAnimeParent.cs
        {
            "State2AnimeState", "State3AnimeState", "State5AnimeState", "State6AnimeState", "State7AnimeState"
        };
        
        /// <summary>
        /// One entry longer than the normal list, matching the six action states of the stay-up
        /// schedule.
        /// </summary>
        public static string[] TIME_STATE_ANIME_CLASS_NAME_ARR_StayUp = // 可繼承於 TimeStateAnimeParent.cs
        {
            "State2AnimeState", "State3AnimeState", "State5AnimeState", "State6AnimeState", "State7AnimeState", "State8AnimeStateStayUp"
        };

        /// <summary>
        /// 所有個人AnimeResult狀態(AnimeResult)Class的名稱
        /// </summary>
        public static string[] TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR = // 可繼承於 TimeStateAnimeResultParent.cs
        {
            "State2AnimeResultState", "State3AnimeResultState", "State5AnimeResultState", "State6AnimeResultState", "State7AnimeResultState"
        };
        
        public static string[] TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR_Normal = // 可繼承於 TimeStateAnimeResultParent.cs
        {
            "State2AnimeResultState", "State3AnimeResultState", "State5AnimeResultState", "State6AnimeResultState", "State7AnimeResultState"
        };
        
        /// <summary>
        /// The extra last entry lines up with state 8 in ACTION_TIME_STATE_ARR_StayUp.
        /// </summary>
        public static string[] TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR_StayUp = // 可繼承於 TimeStateAnimeResultParent.cs
        {
            "State2AnimeResultState", "State3AnimeResultState", "State5AnimeResultState", "State6AnimeResultState", "State7AnimeResultState", 
            "State8AnimeResultStateStayUp",
        };
        
        /// <summary>
        /// 平均時間後的人均狀態(EndAVGState)Class的名稱
        /// </summary>
        public static string[] TIME_STATE_END_AVG_CLASS_NAME_ARR = // 可繼承於 TimeStateEndAVGParent.cs
        {
            "State2TimeEndAVGState", "State3TimeEndAVGState", "State5TimeEndAVGState", "State6TimeEndAVGState", "State7TimeEndAVGState"
        };
        
        public static string[] TIME_STATE_END_AVG_CLASS_NAME_ARR_Normal = // 可繼承於 TimeStateEndAVGParent.cs
        {
            "State2TimeEndAVGState", "State3TimeEndAVGState", "State5TimeEndAVGState", "State6TimeEndAVGState", "State7TimeEndAVGState"
        };
        
        /// <summary>
        /// The extra last entry lines up with state 8 in ACTION_TIME_STATE_ARR_StayUp.
        /// </summary>
        public static string[] TIME_STATE_END_AVG_CLASS_NAME_ARR_StayUp = // 可繼承於 TimeStateEndAVGParent.cs
        {
            "State2TimeEndAVGState", "State3TimeEndAVGState", "State5TimeEndAVGState", "State6TimeEndAVGState", "State7TimeEndAVGState",
            "State8TimeEndAVGStateStayUp"
        };
        
        /// <summary>
        /// 各狀態時間的顯示名稱
        /// </summary>
        public static string[] TIME_SATE_NAME_ARR = // 新增TimeState要修改
        {   
            "早上", "午前", "中午", "午後", "下午", "黃昏", "夜晚", "深夜",
        };
        
        /// <summary>
        /// Display names use the same index as the class-name arrays, state number minus one.
        /// </summary>
        public static string[] TIME_SATE_NAME_ARR_Normal = // 新增TimeState要修改
        {   
            "早上", "午前", "中午", "午後", "下午", "黃昏", "夜晚", "深夜",
        };
        
        /// <summary>
        /// The ninth name is for state 9 at index 8; the length must match
        /// TIME_STATE_CLASS_NAME_ARR_StayUp.
        /// </summary>
        public static string[] TIME_SATE_NAME_ARR_StayUp = // 新增TimeState要修改
        {   
            "早上", "午前", "中午", "午後", "下午", "黃昏", "夜晚", "深夜", "熬夜",
        };
    }
}
