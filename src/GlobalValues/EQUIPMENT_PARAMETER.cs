using System.Collections.Generic;
using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	public class EQUIPMENT_PARAMETER
	{
		public static int EQUIPMENT_COST_ACTION_TIME = 1;

		public static Tuple<int, int> EQUIPED_DOWN_BUGS_RANGE = new Tuple<int, int>(1, 4);

		public static List<int> SPECIAL_BODY_LIST = new List<int>
		{
			11701,
			11702,
			11704,
			11101,
			11102,
			11705
		};

		public static int[] INVENTION_FINISH_ASSESSMENT = new int[]
		{
			0,
			5,
			10,
			20,
			50
		};

		public static float DEBUFF_RATE = 0.3f;

		public static string EQUIPMENT_COLOR_STR_NORMAL = "#00FC4C";

		public static string EQUIPMENT_COLOR_STR_DEBUFF = "red";

		public static string TMP_NEW_VALUE_COLOR_STR_UP = "#00FEF6";

		public static string TMP_NEW_VALUE_COLOR_STR_NOCHANGE = "#FFFFFF";

		public static string TMP_NEW_VALUE_COLOR_STR_DOWN = "#FF0000";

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

		public enum SORT_TYPE_ENUM
		{
			Date,
			Strength,
			Drive,
			Calculation,
			Performance
		}
	}
}
