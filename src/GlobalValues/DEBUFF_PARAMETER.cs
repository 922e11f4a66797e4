using System.Collections.Generic;
using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	public class DEBUFF_PARAMETER
	{
		public static List<Tuple<int, int>> LEVEL_DEBUFF = new List<Tuple<int, int>>
		{
			new Tuple<int, int>(70, 85),
			new Tuple<int, int>(55, 70),
			new Tuple<int, int>(40, 55),
			new Tuple<int, int>(20, 40),
			new Tuple<int, int>(0, 20)
		};

		public static float JOB_DOWN_RATE = 0.3f;

		public static float JOB_MONEY_LOST_RATE = 0.5f;

		public static float EQUIPED_DOWN_BUG_RATE = 0.3f;

		public static int EQUIPED_DOWN_BUG_MULTIPLE = 2;

		public static float JOB_DOWN_BUG_RATE = 0.3f;

		public static int JOB_DOWN_BUG = 1;

		public static int GAMEOVER_TURN = 2;

		public static int GAMEOVER_AVG_ID = 11083;

		public static Vector3 IMG_0_POS = new Vector3(-130f, 10f, 0f);

		public static float IMG_ADD_DISTANCE = 84f;

		public static float IMG_REMOVE_DURATION = 0.5f;

		public enum TYPE_ENUM
		{
			JOB_FAIL,
			JOB_MONEY_LOST,
			EQUIP_BUGS_DOWN,
			BUGS_DOWN,
			JOB_CLOSE
		}
	}
}
