using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	public class AVG_PARAMETER
	{
		public static bool[] TYPE_IS_UNIQUE = new bool[]
		{
			true,
			true,
			true,
			true,
			false,
			true,
			true,
			false,
			false,
			true,
			true,
			false,
			false,
			false,
			false,
			false
		};

		public static bool[] TYPE_COULD_OPEN_IN_TIME_STATE_AVG = new bool[]
		{
			true,
			true,
			true,
			true,
			false,
			false,
			false,
			false,
			false,
			false,
			false,
			false,
			false,
			true,
			true,
			true
		};

		public static bool[] TYPE_COULD_SHOW_TIP_IN_MAIN_MENU = new bool[]
		{
			false,
			true,
			true,
			true,
			false,
			true,
			true,
			true,
			true,
			true,
			true,
			true,
			true,
			true,
			true,
			false
		};

		public static AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM[] TYPE_USE_BEFORE_AVG = new AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM[]
		{
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NOTHING,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.SPECIAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.SPECIAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.SPECIAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.SPECIAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NOTHING,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.SPECIAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NOTHING,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL,
			AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NOTHING
		};

		public static float AVG_FAST_FORWARD = 2f;

		public static int AVG_LOG_MAX = 100;

		public static float AVG_FASTFORWARD_WAIT_Time = 0.3f;

		public static int WEAPON_AVG_ID = 0;

		public static int IDOL_SYNCH_AVG_ID = 0;

		public static int IDOL_POPULARITY_AVG_ID = 0;

		public static int[] ASSEMENT_DAY_1_AVG_ID_ARR = new int[0];

		public static int ASSEMENT_DAY_1 = 8;

		public static int[] ASSEMENT_DAY_2_AVG_ID_ARR = new int[0];

		public static int ASSEMENT_DAY_2 = 21;

		public static int[] ASSEMENT_DAY_3_AVG_ID_ARR = new int[0];

		public static string[] END_BAD_AVG_ID_ARR = new string[] { "11083", "99999" };

		public static int END_DAY_AVG_ID = 0;

		public static string[] END_GOOD_AVG_ID_ARR = new string[]
		{
			"20226",
			"20516",
			"20815"
		};

		public static string OPEN_AFTER_FINISH_AVG = "20226";

		public static int STEAM_NEXT_FEST_END_AVG = 3000001;

		public static string OP_AVG = "10001";

		public static string OP_AFTERFINISH_AVG = "30001";

		public static string STARTMENU_MEMBER_AVG_ID = "40001";

		public static Color NO_TALK_ROLE_COLOR = new Color(0.5f, 0.5f, 0.5f);

		public static Color DIGITAL_ROLE_MATERIAL_COLOR = new Color(0.8235294f, 0.9137255f, 0.9529412f);

		public static string[] DIGITAL_MATERIAL_NAME_ARR = new string[]
		{
			"Verity_FX",
			"Verity_FX2",
			"Synenix_FX"
		};

		public static string[] AINOTALK_BTN_SKIP_ID_ARR = new string[]
		{
			"9999"
		};

		public static int FIGHT_GAME_OVER_AVG_ID = 99999;

		public static int CHECK_BUG_DOWN_TUTORIAL_AVG = 10004;

		public static int BUG_DOWN_TUTORIAL_AVG = 1111100;

		public static Vector3 AVG_ROBOT_SIZE = new Vector3(0.87f, 0.87f, 0.87f);

		public static Vector2 AVG_ROBOT_POS = new Vector2(124.5f, 95f);

		public static float GOOD_ENDING_SKIP_TIME_PERCENT = 0.9f;

		public static int FIRST_EXPLORE_ID = 10;

		public static int TUTORIAL_AVG_FIRST_EXPLORE = 2000000;

		public static int FIRST_FIGHT_ID = 280;

		public static int TUTORIAL_AVG_FIRST_FIGHT = 3000000;

		public static string LOG_AUDIO_PLAY_SOUNDY_KEYWORD = "Kind=MainVoice";

		public static float H_SPEED_DEAULT = 1f;

		public static float H_SPEED_MAX = 10f;

		public static float H_SPEED_MIN = 0f;

		public static string[] CHECK_ROLE_ID_IGNORE = new string[]
		{
			"106",
			"107",
			"108",
			"109",
			"110",
			"111",
			"112",
			"113"
		};

		public enum TYPE_ENUM
		{
			NOT_CHECK,
			MAIN_0,
			MAIN_1,
			MAIN_2,
			BRANCH,
			EXPLORE_0,
			EXPLORE_1,
			EXPLORE_2,
			EXPLORE_3,
			PLAYER_ACTION_0,
			PLAYER_ACTION_1,
			PLAYER_ACTION_2,
			PLAYER_ACTION_3,
			NORMAL_0,
			NORMAL_1,
			NORMAL_2,

			//别名: 不会被自动扫描选中的类型(0和4),只由探索节点或战斗直接播放
			FOLLOW_EXPLORESCENE = NOT_CHECK,//探索场景里播放的剧情
			FIGHTING            = BRANCH,//战斗里播放的剧情
		}

		public enum MODE_TYPE
		{
			MAIN = 1,
			AFTER_FINISH,
			COMMON
		}

		public enum BEFORE_AVG_ANIME_TYPE_ENUM
		{
			NOTHING,
			NORMAL,
			SPECIAL
		}

		public enum RESULT_TYPE_ENUM : int
		{
			JOB_OPEN = 1,
			GET_BACKPACK_ITEM,
			GET_EQUIPMENT,
			REMOVE_BACKPACK_ITEM,
			ADVENTURE_OPEN,
			START_COUNTDOWN_AVG,
			START_EXPLORE,
			START_FIGHT,
			GET_CHIP,
			ADD_ATTR_BASE = 999,
			ADD_POPULARITY = 998,
			GET_CONCEPT = 997,
			ADD_ASSESSMENT = 996,
			ADD_MONEY = 995,
			ADD_BUG = 994,
			ADD_MASTERLOVE = 993
		}

		public enum CONDITION_TYPE_ENUM : int
		{
			PLAYER_ACTION = 1,
			HAD_AVG,
			EQUIP,
			ATTR,
			WEEK,
			TP,
			JOB_GOOD_TIME = 999,
			HAS_SKILL = 7,
			HAS_BACKPACK_ITEM,
			COUNTDOWN_AVG,
			ROLVE_LOVE,
			RATE
		}

		public enum CONDITION_ATTR_TYPE_ENUM
		{
			Strength = 1,
			Drive,
			Calculation,
			Performance,
			Popularity,
			MasterLove,
			Assessment,
			AllBasicAttr,
			Bugs,
			Money
		}

		public enum RESULT_ATTR_TYPE_ENUM
		{
			StrengthBase = 1,
			DriveBase,
			CalculationBase,
			PerformanceBase,
			ALL
		}
	}
}
