using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	// Token: 0x020007C5 RID: 1989
	public class AVG_PARAMETER
	{
		// Token: 0x0400448C RID: 17548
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

		// Token: 0x0400448D RID: 17549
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

		// Token: 0x0400448E RID: 17550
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

		// Token: 0x0400448F RID: 17551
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

		// Token: 0x04004490 RID: 17552
		public static float AVG_FAST_FORWARD = 2f;

		// Token: 0x04004491 RID: 17553
		public static int AVG_LOG_MAX = 100;

		// Token: 0x04004492 RID: 17554
		public static float AVG_FASTFORWARD_WAIT_Time = 0.3f;

		// Token: 0x04004493 RID: 17555
		public static int WEAPON_AVG_ID = 0;

		// Token: 0x04004494 RID: 17556
		public static int IDOL_SYNCH_AVG_ID = 0;

		// Token: 0x04004495 RID: 17557
		public static int IDOL_POPULARITY_AVG_ID = 0;

		// Token: 0x04004496 RID: 17558
		public static int[] ASSEMENT_DAY_1_AVG_ID_ARR = new int[0];

		// Token: 0x04004497 RID: 17559
		public static int ASSEMENT_DAY_1 = 8;

		// Token: 0x04004498 RID: 17560
		public static int[] ASSEMENT_DAY_2_AVG_ID_ARR = new int[0];

		// Token: 0x04004499 RID: 17561
		public static int ASSEMENT_DAY_2 = 21;

		// Token: 0x0400449A RID: 17562
		public static int[] ASSEMENT_DAY_3_AVG_ID_ARR = new int[0];

		// Token: 0x0400449B RID: 17563
		public static string[] END_BAD_AVG_ID_ARR = new string[] { "11083", "99999" };

		// Token: 0x0400449C RID: 17564
		public static int END_DAY_AVG_ID = 0;

		// Token: 0x0400449D RID: 17565
		public static string[] END_GOOD_AVG_ID_ARR = new string[]
		{
			"20226",
			"20516",
			"20815"
		};

		// Token: 0x0400449E RID: 17566
		public static string OPEN_AFTER_FINISH_AVG = "20226";

		// Token: 0x0400449F RID: 17567
		public static int STEAM_NEXT_FEST_END_AVG = 3000001;

		// Token: 0x040044A0 RID: 17568
		public static string OP_AVG = "10001";

		// Token: 0x040044A1 RID: 17569
		public static string OP_AFTERFINISH_AVG = "30001";

		// Token: 0x040044A2 RID: 17570
		public static string STARTMENU_MEMBER_AVG_ID = "40001";

		// Token: 0x040044A3 RID: 17571
		public static Color NO_TALK_ROLE_COLOR = new Color(0.5f, 0.5f, 0.5f);

		// Token: 0x040044A4 RID: 17572
		public static Color DIGITAL_ROLE_MATERIAL_COLOR = new Color(0.8235294f, 0.9137255f, 0.9529412f);

		// Token: 0x040044A5 RID: 17573
		public static string[] DIGITAL_MATERIAL_NAME_ARR = new string[]
		{
			"Verity_FX",
			"Verity_FX2",
			"Synenix_FX"
		};

		// Token: 0x040044A6 RID: 17574
		public static string[] AINOTALK_BTN_SKIP_ID_ARR = new string[]
		{
			"9999"
		};

		// Token: 0x040044A7 RID: 17575
		public static int FIGHT_GAME_OVER_AVG_ID = 99999;

		// Token: 0x040044A8 RID: 17576
		public static int CHECK_BUG_DOWN_TUTORIAL_AVG = 10004;

		// Token: 0x040044A9 RID: 17577
		public static int BUG_DOWN_TUTORIAL_AVG = 1111100;

		// Token: 0x040044AA RID: 17578
		public static Vector3 AVG_ROBOT_SIZE = new Vector3(0.87f, 0.87f, 0.87f);

		// Token: 0x040044AB RID: 17579
		public static Vector2 AVG_ROBOT_POS = new Vector2(124.5f, 95f);

		// Token: 0x040044AC RID: 17580
		public static float GOOD_ENDING_SKIP_TIME_PERCENT = 0.9f;

		// Token: 0x040044AD RID: 17581
		public static int FIRST_EXPLORE_ID = 10;

		// Token: 0x040044AE RID: 17582
		public static int TUTORIAL_AVG_FIRST_EXPLORE = 2000000;

		// Token: 0x040044AF RID: 17583
		public static int FIRST_FIGHT_ID = 280;

		// Token: 0x040044B0 RID: 17584
		public static int TUTORIAL_AVG_FIRST_FIGHT = 3000000;

		// Token: 0x040044B1 RID: 17585
		public static string LOG_AUDIO_PLAY_SOUNDY_KEYWORD = "Kind=MainVoice";

		// Token: 0x040044B2 RID: 17586
		public static float H_SPEED_DEAULT = 1f;

		// Token: 0x040044B3 RID: 17587
		public static float H_SPEED_MAX = 10f;

		// Token: 0x040044B4 RID: 17588
		public static float H_SPEED_MIN = 0f;

		// Token: 0x040044B5 RID: 17589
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

		// Token: 0x020007C6 RID: 1990
		public enum TYPE_ENUM
		{
			// Token: 0x040044B7 RID: 17591
			NOT_CHECK,
			// Token: 0x040044B8 RID: 17592
			MAIN_0,
			// Token: 0x040044B9 RID: 17593
			MAIN_1,
			// Token: 0x040044BA RID: 17594
			MAIN_2,
			// Token: 0x040044BB RID: 17595
			BRANCH,
			// Token: 0x040044BC RID: 17596
			EXPLORE_0,
			// Token: 0x040044BD RID: 17597
			EXPLORE_1,
			// Token: 0x040044BE RID: 17598
			EXPLORE_2,
			// Token: 0x040044BF RID: 17599
			EXPLORE_3,
			// Token: 0x040044C0 RID: 17600
			PLAYER_ACTION_0,
			// Token: 0x040044C1 RID: 17601
			PLAYER_ACTION_1,
			// Token: 0x040044C2 RID: 17602
			PLAYER_ACTION_2,
			// Token: 0x040044C3 RID: 17603
			PLAYER_ACTION_3,
			// Token: 0x040044C4 RID: 17604
			NORMAL_0,
			// Token: 0x040044C5 RID: 17605
			NORMAL_1,
			// Token: 0x040044C6 RID: 17606
			NORMAL_2,

			//别名: 不会被自动扫描选中的类型(0和4),只由探索节点或战斗直接播放
			FOLLOW_EXPLORESCENE = NOT_CHECK,//探索场景里播放的剧情
			FIGHTING            = BRANCH,//战斗里播放的剧情
		}

		// Token: 0x020007C7 RID: 1991
		public enum MODE_TYPE
		{
			// Token: 0x040044C8 RID: 17608
			MAIN = 1,
			// Token: 0x040044C9 RID: 17609
			AFTER_FINISH,
			// Token: 0x040044CA RID: 17610
			COMMON
		}

		// Token: 0x020007C8 RID: 1992
		public enum BEFORE_AVG_ANIME_TYPE_ENUM
		{
			// Token: 0x040044CC RID: 17612
			NOTHING,
			// Token: 0x040044CD RID: 17613
			NORMAL,
			// Token: 0x040044CE RID: 17614
			SPECIAL
		}

		// Token: 0x020007C9 RID: 1993
		public enum RESULT_TYPE_ENUM : int
		{
			// Token: 0x040044D0 RID: 17616
			JOB_OPEN = 1,
			// Token: 0x040044D1 RID: 17617
			GET_BACKPACK_ITEM,
			// Token: 0x040044D2 RID: 17618
			GET_EQUIPMENT,
			// Token: 0x040044D3 RID: 17619
			REMOVE_BACKPACK_ITEM,
			// Token: 0x040044D4 RID: 17620
			ADVENTURE_OPEN,
			// Token: 0x040044D5 RID: 17621
			START_COUNTDOWN_AVG,
			// Token: 0x040044D6 RID: 17622
			START_EXPLORE,
			// Token: 0x040044D7 RID: 17623
			START_FIGHT,
			// Token: 0x040044D8 RID: 17624
			GET_CHIP,
			// Token: 0x040044D9 RID: 17625
			ADD_ATTR_BASE = 999,
			// Token: 0x040044DA RID: 17626
			ADD_POPULARITY = 998,
			// Token: 0x040044DB RID: 17627
			GET_CONCEPT = 997,
			// Token: 0x040044DC RID: 17628
			ADD_ASSESSMENT = 996,
			// Token: 0x040044DD RID: 17629
			ADD_MONEY = 995,
			// Token: 0x040044DE RID: 17630
			ADD_BUG = 994,
			// Token: 0x040044DF RID: 17631
			ADD_MASTERLOVE = 993
		}

		// Token: 0x020007CA RID: 1994
		public enum CONDITION_TYPE_ENUM : int
		{
			// Token: 0x040044E1 RID: 17633
			PLAYER_ACTION = 1,
			// Token: 0x040044E2 RID: 17634
			HAD_AVG,
			// Token: 0x040044E3 RID: 17635
			EQUIP,
			// Token: 0x040044E4 RID: 17636
			ATTR,
			// Token: 0x040044E5 RID: 17637
			WEEK,
			// Token: 0x040044E6 RID: 17638
			TP,
			// Token: 0x040044E7 RID: 17639
			JOB_GOOD_TIME = 999,
			// Token: 0x040044E8 RID: 17640
			HAS_SKILL = 7,
			// Token: 0x040044E9 RID: 17641
			HAS_BACKPACK_ITEM,
			// Token: 0x040044EA RID: 17642
			COUNTDOWN_AVG,
			// Token: 0x040044EB RID: 17643
			ROLVE_LOVE,
			// Token: 0x040044EC RID: 17644
			RATE
		}

		// Token: 0x020007CB RID: 1995
		public enum CONDITION_ATTR_TYPE_ENUM
		{
			// Token: 0x040044EE RID: 17646
			Strength = 1,
			// Token: 0x040044EF RID: 17647
			Drive,
			// Token: 0x040044F0 RID: 17648
			Calculation,
			// Token: 0x040044F1 RID: 17649
			Performance,
			// Token: 0x040044F2 RID: 17650
			Popularity,
			// Token: 0x040044F3 RID: 17651
			MasterLove,
			// Token: 0x040044F4 RID: 17652
			Assessment,
			// Token: 0x040044F5 RID: 17653
			AllBasicAttr,
			// Token: 0x040044F6 RID: 17654
			Bugs,
			// Token: 0x040044F7 RID: 17655
			Money
		}

		// Token: 0x020007CC RID: 1996
		public enum RESULT_ATTR_TYPE_ENUM
		{
			// Token: 0x040044F9 RID: 17657
			StrengthBase = 1,
			// Token: 0x040044FA RID: 17658
			DriveBase,
			// Token: 0x040044FB RID: 17659
			CalculationBase,
			// Token: 0x040044FC RID: 17660
			PerformanceBase,
			// Token: 0x040044FD RID: 17661
			ALL
		}
	}
}
