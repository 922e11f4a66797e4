using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	// Token: 0x020007CF RID: 1999
	public class BACKPACKITEM_PARAMETER
	{
		// Token: 0x04004502 RID: 17666
		public static int BTN_SKIP_ITEM = 10000;

		// Token: 0x04004503 RID: 17667
		public static int[] CHECK_IGNORE_IMAGE_FILE_ID_ARR = new int[]
		{
			20005
		};

		// Token: 0x020007D0 RID: 2000
		public enum TYPE_ENUM
		{
			// Token: 0x04004505 RID: 17669
			CONCEPT,
			// Token: 0x04004506 RID: 17670
			NORMAL,
			// Token: 0x04004507 RID: 17671
			SHOP,
			// Token: 0x04004508 RID: 17672
			COULD_USE_NORMAL,
			// Token: 0x04004509 RID: 17673
			COULD_USE_EXPLORE,
			Quest,//任务道具(要有两张图 backpackitem_<Icon>_0 和 _1)
		}
	}
}
