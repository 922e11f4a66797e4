using System.Collections.Generic;
using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	// Token: 0x020007D2 RID: 2002
	public class DEBUFF_PARAMETER
	{
		// Token: 0x0400450B RID: 17675
		public static List<Tuple<int, int>> LEVEL_DEBUFF = new List<Tuple<int, int>>
		{
			new Tuple<int, int>(70, 85),
			new Tuple<int, int>(55, 70),
			new Tuple<int, int>(40, 55),
			new Tuple<int, int>(20, 40),
			new Tuple<int, int>(0, 20)
		};

		// Token: 0x0400450C RID: 17676
		public static float JOB_DOWN_RATE = 0.3f;

		// Token: 0x0400450D RID: 17677
		public static float JOB_MONEY_LOST_RATE = 0.5f;

		// Token: 0x0400450E RID: 17678
		public static float EQUIPED_DOWN_BUG_RATE = 0.3f;

		// Token: 0x0400450F RID: 17679
		public static int EQUIPED_DOWN_BUG_MULTIPLE = 2;

		// Token: 0x04004510 RID: 17680
		public static float JOB_DOWN_BUG_RATE = 0.3f;

		// Token: 0x04004511 RID: 17681
		public static int JOB_DOWN_BUG = 1;

		// Token: 0x04004512 RID: 17682
		public static int GAMEOVER_TURN = 2;

		// Token: 0x04004513 RID: 17683
		public static int GAMEOVER_AVG_ID = 11083;

		// Token: 0x04004514 RID: 17684
		public static Vector3 IMG_0_POS = new Vector3(-130f, 10f, 0f);

		// Token: 0x04004515 RID: 17685
		public static float IMG_ADD_DISTANCE = 84f;

		// Token: 0x04004516 RID: 17686
		public static float IMG_REMOVE_DURATION = 0.5f;

		// Token: 0x020007D3 RID: 2003
		public enum TYPE_ENUM
		{
			// Token: 0x04004518 RID: 17688
			JOB_FAIL,
			// Token: 0x04004519 RID: 17689
			JOB_MONEY_LOST,
			// Token: 0x0400451A RID: 17690
			EQUIP_BUGS_DOWN,
			// Token: 0x0400451B RID: 17691
			BUGS_DOWN,
			// Token: 0x0400451C RID: 17692
			JOB_CLOSE
		}
	}
}
