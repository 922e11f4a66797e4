using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	public class EXPLORE_PARAMETER
	{
		public static int[] CouldSeeLevel1SkillArr = new int[]
		{
			2044
		};

		public static int[] CouldSeeLevel2SkillArr = new int[]
		{
			2044,
			2045
		};

		public static int AP_INIT_BASIC = 5;

		public static int AP_INIT_PARA_0 = 100;

		public static int AP_INIT_PARA_1 = 50;

		public static int AP_NORMAL_DOWN = 1;

		public static float MOVE_ANIME_SPEND_TIME = 1.5f;

		public static float MOVE_ANIME_FADE_TIME = 0.1f;

		public static float MAP_CAMERA_MOVE_START_NODE_TIME_BASE = 0.3f;

		public static float MAP_CAMERA_MOVE_START_NODE_TIME_DELTA = 5f;

		public static string UNLOCK_STR_CONDITION_NOTICE_COLOR_1 = "#FF0000";

		public static string[] NOT_CHECK_ID_ARR = new string[]
		{
			"1",
			"2",
			"BlankFile 1",
			"BlankFile",
			"Explore_CENTER",
			"Explore_DOWN",
			"Explore_LEFT",
			"Explore_RIGHT - 複製",
			"Explore_RIGHT",
			"Explore_UP"
		};

		public enum FIGHT_CONDITION_TYPE
		{
			TOTAL_TIME,
			WIN_TIME,
			LOSE_TIME
		}

		public enum EXPLORE_CONDITION_TYPE
		{
			ENTER_TIME,
			FINISH_TIME,
			NOT_FINISH_TIME
		}

		public enum NODE_RESULT_ENUM
		{
			PLAYER_DATA_INT,
			GET_BACKPACK_ITEM,
			GET_EQUIPMENT,
			GET_CHIP,
			REMOVE_BACKPACK_ITEM,
			START_FIGHT,
			START_AVG,
			REMOVE_PASSED_MARK,
			JOB_OPEN,
			ADVENTURE_OPEN,
			START_COUNTDOWN_AVG,
			AP,

			//以下是节点编辑器里使用的别名,值与上面相同(已存的数据不受影响)
			AVG_COUNT_DOWN       = START_COUNTDOWN_AVG,//倒数回合后开启剧情
			STORY_TEXT4WAR       = START_FIGHT,//开启战斗
			OPEN_STORY_TEXT      = START_AVG,//开启剧情
			OPEN_JOB             = JOB_OPEN,//开启工作
			OPEN_ADVENTURE       = ADVENTURE_OPEN,//开启历险
			REMOVE_MARKED_NODE   = REMOVE_PASSED_MARK,//移除节点的已通过标记
			AP_DELTA             = AP,//AP增减
		}

		public enum NODE_CONDITION_ENUM
		{
			HAS_AVG,
			NO_AVG,
			EQUIP_NOW,
			NO_EQUIP_NOW,
			PLAYER_DATA_INT,
			JOB_GOOD_TIME,
			HAS_SKILL,
			NO_SKILL,
			HAS_BACKPACK_ITEM,
			NO_BACKPACK_ITEM,
			HAS_EQUIPMENT,
			NO_EQUIPMENT,
			HAS_CHIP,
			NO_CHIP,
			EXPLORE,
			EXPLORE_NODE,
			FIGHT,
			ROLE_LOVE,
			TEAM_MEMBER,
			NO_TEAM_MEMBER,
			WEEK,
			NO_WEEK,
			TIME_NOW,
			NO_TIME_NOW,

			//以下是节点编辑器里使用的别名,值与上面相同(已存的数据不受影响)
			HAS_STORY_TEXT                     = HAS_AVG,//看过剧情
			NO_STORY_TEXT                      = NO_AVG,//没看过剧情
			JOB_G0OD_TIME                      = JOB_GOOD_TIME,//工作大成功次数
			EXPLORE_TIMES_TYPE_VALUE_NODE_NOW  = EXPLORE,//探索次数(只填探索ID)
			EXPLORE_TIMES_TYPE_VALUE_NODE      = EXPLORE_NODE,//探索节点次数(探索ID+节点ID)
			RECORD__FIGHT_RESULT               = FIGHT,//战斗结果记录
			HAS_TEAM_MEMBER                    = TEAM_MEMBER,//有队员
			WEEK_OR_EVEN_ODD                   = WEEK,//星期(或单双周)
			NO_WEEK_OR_EVEN_ODD                = NO_WEEK,//非星期(或单双周)
		}

		public enum NODE_TYPE_ENUM
		{
			NOTHING,
			FIGHT_NORMAL,
			FIGHT_BOSS,
			GET_ITEM,
			GET_EFFECT,
			TRAP,
			AVG_NORMAL,
			AVG_SPECIAL
		}

		public enum NODE_STATUS
		{
			SHOW,
			HIDE_LEVEL_1,
			HIDE_LEVEL_2,
			LOCK,
			PASSED,
			NOTHING
		}

		public enum NODE_DEFAULT_DIRECTION
		{
			UP,
			DOWN,
			LEFT,
			RIGHT,
			CENTER
		}

		public enum NODE_DISPLAY_ENUM
		{
			SHOW,
			HIDE_LEVEL_1,
			HIDE_LEVEL_2
		}

		public enum NODE_MARK
		{
			NONE,
			EXIT,
			FAKE_EXIT,
			FLAG,

			NOTHING = NONE,//没有标记(NONE的别名)
		}

		//探索FSM里固定的节点ID
		public enum FSM_NODE_ID_ENUM
		{
			START = 0,//开始节点(放ExploreInitData),开始探索时的NowExploreNodeID也是0
		}

		public enum LINE_TYPE_ENUM
		{
			DEFAULT,
			DIRECT,
			RIGHT_ANGLE,
			NONE
		}

		public enum LINE_UNLOCK_CONDITION_ENUM
		{
			ZERO,
			ONE,
			TWO
		}
	}
}
