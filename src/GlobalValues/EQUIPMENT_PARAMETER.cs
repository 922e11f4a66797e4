using System.Collections.Generic;
using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	// Token: 0x020007D6 RID: 2006
	public class EQUIPMENT_PARAMETER
	{
		// Token: 0x04004527 RID: 17703
		public static int EQUIPMENT_COST_ACTION_TIME = 1;

		// Token: 0x04004528 RID: 17704
		public static Tuple<int, int> EQUIPED_DOWN_BUGS_RANGE = new Tuple<int, int>(1, 4);

		// Token: 0x04004529 RID: 17705
		public static List<int> SPECIAL_BODY_LIST = new List<int>
		{
			11701,
			11702,
			11704,
			11101,
			11102,
			11705
		};

		// Token: 0x0400452A RID: 17706
		public static int[] INVENTION_FINISH_ASSESSMENT = new int[]
		{
			0,
			5,
			10,
			20,
			50
		};

		// Token: 0x0400452B RID: 17707
		public static float DEBUFF_RATE = 0.3f;

		// Token: 0x0400452C RID: 17708
		public static string EQUIPMENT_COLOR_STR_NORMAL = "#00FC4C";

		// Token: 0x0400452D RID: 17709
		public static string EQUIPMENT_COLOR_STR_DEBUFF = "red";

		// Token: 0x0400452E RID: 17710
		public static string TMP_NEW_VALUE_COLOR_STR_UP = "#00FEF6";

		// Token: 0x0400452F RID: 17711
		public static string TMP_NEW_VALUE_COLOR_STR_NOCHANGE = "#FFFFFF";

		// Token: 0x04004530 RID: 17712
		public static string TMP_NEW_VALUE_COLOR_STR_DOWN = "#FF0000";

		// Token: 0x04004531 RID: 17713
		public static int[] TEST_ID_ARR = new int[]
		{
			10205,
			12207,
			11307,
			11309,
			10404,
			11404,
			11405,
			12403,
			10503,
			11503,
			12503,
			12505,
			10603,
			11603,
			11605,
			10703,
			11703
		};

		// Token: 0x020007D7 RID: 2007
		public enum SORT_TYPE_ENUM
		{
			// Token: 0x04004533 RID: 17715
			Date,
			// Token: 0x04004534 RID: 17716
			Strength,
			// Token: 0x04004535 RID: 17717
			Drive,
			// Token: 0x04004536 RID: 17718
			Calculation,
			// Token: 0x04004537 RID: 17719
			Performance
		}
	}
}
