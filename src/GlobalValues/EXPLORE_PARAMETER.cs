using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	// Token: 0x020007DA RID: 2010
	public class EXPLORE_PARAMETER
	{
		// Token: 0x04004542 RID: 17730
		public static int[] CouldSeeLevel1SkillArr = new int[]
		{
			2044
		};

		// Token: 0x04004543 RID: 17731
		public static int[] CouldSeeLevel2SkillArr = new int[]
		{
			2044,
			2045
		};

		// Token: 0x04004544 RID: 17732
		public static int AP_INIT_BASIC = 5;

		// Token: 0x04004545 RID: 17733
		public static int AP_INIT_PARA_0 = 100;

		// Token: 0x04004546 RID: 17734
		public static int AP_INIT_PARA_1 = 50;

		// Token: 0x04004547 RID: 17735
		public static int AP_NORMAL_DOWN = 1;

		// Token: 0x04004548 RID: 17736
		public static float MOVE_ANIME_SPEND_TIME = 1.5f;

		// Token: 0x04004549 RID: 17737
		public static float MOVE_ANIME_FADE_TIME = 0.1f;

		// Token: 0x0400454A RID: 17738
		public static float MAP_CAMERA_MOVE_START_NODE_TIME_BASE = 0.3f;

		// Token: 0x0400454B RID: 17739
		public static float MAP_CAMERA_MOVE_START_NODE_TIME_DELTA = 5f;

		// Token: 0x0400454C RID: 17740
		public static string UNLOCK_STR_CONDITION_NOTICE_COLOR_1 = "#FF0000";

		// Token: 0x0400454D RID: 17741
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

		// Token: 0x020007DB RID: 2011
		public enum FIGHT_CONDITION_TYPE
		{
			// Token: 0x0400454F RID: 17743
			TOTAL_TIME,
			// Token: 0x04004550 RID: 17744
			WIN_TIME,
			// Token: 0x04004551 RID: 17745
			LOSE_TIME
		}

		// Token: 0x020007DC RID: 2012
		public enum EXPLORE_CONDITION_TYPE
		{
			// Token: 0x04004553 RID: 17747
			ENTER_TIME,
			// Token: 0x04004554 RID: 17748
			FINISH_TIME,
			// Token: 0x04004555 RID: 17749
			NOT_FINISH_TIME
		}

		// Token: 0x020007DD RID: 2013
		public enum NODE_RESULT_ENUM
		{
			// Token: 0x04004557 RID: 17751
			PLAYER_DATA_INT,
			// Token: 0x04004558 RID: 17752
			GET_BACKPACK_ITEM,
			// Token: 0x04004559 RID: 17753
			GET_EQUIPMENT,
			// Token: 0x0400455A RID: 17754
			GET_CHIP,
			// Token: 0x0400455B RID: 17755
			REMOVE_BACKPACK_ITEM,
			// Token: 0x0400455C RID: 17756
			START_FIGHT,
			// Token: 0x0400455D RID: 17757
			START_AVG,
			// Token: 0x0400455E RID: 17758
			REMOVE_PASSED_MARK,
			// Token: 0x0400455F RID: 17759
			JOB_OPEN,
			// Token: 0x04004560 RID: 17760
			ADVENTURE_OPEN,
			// Token: 0x04004561 RID: 17761
			START_COUNTDOWN_AVG,
			// Token: 0x04004562 RID: 17762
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

		// Token: 0x020007DE RID: 2014
		public enum NODE_CONDITION_ENUM
		{
			// Token: 0x04004564 RID: 17764
			HAS_AVG,
			// Token: 0x04004565 RID: 17765
			NO_AVG,
			// Token: 0x04004566 RID: 17766
			EQUIP_NOW,
			// Token: 0x04004567 RID: 17767
			NO_EQUIP_NOW,
			// Token: 0x04004568 RID: 17768
			PLAYER_DATA_INT,
			// Token: 0x04004569 RID: 17769
			JOB_GOOD_TIME,
			// Token: 0x0400456A RID: 17770
			HAS_SKILL,
			// Token: 0x0400456B RID: 17771
			NO_SKILL,
			// Token: 0x0400456C RID: 17772
			HAS_BACKPACK_ITEM,
			// Token: 0x0400456D RID: 17773
			NO_BACKPACK_ITEM,
			// Token: 0x0400456E RID: 17774
			HAS_EQUIPMENT,
			// Token: 0x0400456F RID: 17775
			NO_EQUIPMENT,
			// Token: 0x04004570 RID: 17776
			HAS_CHIP,
			// Token: 0x04004571 RID: 17777
			NO_CHIP,
			// Token: 0x04004572 RID: 17778
			EXPLORE,
			// Token: 0x04004573 RID: 17779
			EXPLORE_NODE,
			// Token: 0x04004574 RID: 17780
			FIGHT,
			// Token: 0x04004575 RID: 17781
			ROLE_LOVE,
			// Token: 0x04004576 RID: 17782
			TEAM_MEMBER,
			// Token: 0x04004577 RID: 17783
			NO_TEAM_MEMBER,
			// Token: 0x04004578 RID: 17784
			WEEK,
			// Token: 0x04004579 RID: 17785
			NO_WEEK,
			// Token: 0x0400457A RID: 17786
			TIME_NOW,
			// Token: 0x0400457B RID: 17787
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

		// Token: 0x020007DF RID: 2015
		public enum NODE_TYPE_ENUM
		{
			// Token: 0x0400457D RID: 17789
			NOTHING,
			// Token: 0x0400457E RID: 17790
			FIGHT_NORMAL,
			// Token: 0x0400457F RID: 17791
			FIGHT_BOSS,
			// Token: 0x04004580 RID: 17792
			GET_ITEM,
			// Token: 0x04004581 RID: 17793
			GET_EFFECT,
			// Token: 0x04004582 RID: 17794
			TRAP,
			// Token: 0x04004583 RID: 17795
			AVG_NORMAL,
			// Token: 0x04004584 RID: 17796
			AVG_SPECIAL
		}

		// Token: 0x020007E0 RID: 2016
		public enum NODE_STATUS
		{
			// Token: 0x04004586 RID: 17798
			SHOW,
			// Token: 0x04004587 RID: 17799
			HIDE_LEVEL_1,
			// Token: 0x04004588 RID: 17800
			HIDE_LEVEL_2,
			// Token: 0x04004589 RID: 17801
			LOCK,
			// Token: 0x0400458A RID: 17802
			PASSED,
			// Token: 0x0400458B RID: 17803
			NOTHING
		}

		// Token: 0x020007E1 RID: 2017
		public enum NODE_DEFAULT_DIRECTION
		{
			// Token: 0x0400458D RID: 17805
			UP,
			// Token: 0x0400458E RID: 17806
			DOWN,
			// Token: 0x0400458F RID: 17807
			LEFT,
			// Token: 0x04004590 RID: 17808
			RIGHT,
			// Token: 0x04004591 RID: 17809
			CENTER
		}

		// Token: 0x020007E2 RID: 2018
		public enum NODE_DISPLAY_ENUM
		{
			// Token: 0x04004593 RID: 17811
			SHOW,
			// Token: 0x04004594 RID: 17812
			HIDE_LEVEL_1,
			// Token: 0x04004595 RID: 17813
			HIDE_LEVEL_2
		}

		// Token: 0x020007E3 RID: 2019
		public enum NODE_MARK
		{
			// Token: 0x04004597 RID: 17815
			NONE,
			// Token: 0x04004598 RID: 17816
			EXIT,
			// Token: 0x04004599 RID: 17817
			FAKE_EXIT,
			// Token: 0x0400459A RID: 17818
			FLAG,

			NOTHING = NONE,//没有标记(NONE的别名)
		}

		//探索FSM里固定的节点ID
		public enum FSM_NODE_ID_ENUM
		{
			START = 0,//开始节点(放ExploreInitData),开始探索时的NowExploreNodeID也是0
		}

		// Token: 0x020007E4 RID: 2020
		public enum LINE_TYPE_ENUM
		{
			// Token: 0x0400459C RID: 17820
			DEFAULT,
			// Token: 0x0400459D RID: 17821
			DIRECT,
			// Token: 0x0400459E RID: 17822
			RIGHT_ANGLE,
			// Token: 0x0400459F RID: 17823
			NONE
		}

		// Token: 0x020007E5 RID: 2021
		public enum LINE_UNLOCK_CONDITION_ENUM
		{
			// Token: 0x040045A1 RID: 17825
			ZERO,
			// Token: 0x040045A2 RID: 17826
			ONE,
			// Token: 0x040045A3 RID: 17827
			TWO
		}
	}
}
