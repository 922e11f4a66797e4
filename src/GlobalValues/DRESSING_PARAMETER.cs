using System.Collections.Generic;
using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	// Token: 0x020007D5 RID: 2005
	public class DRESSING_PARAMETER
	{
		// Token: 0x0400451E RID: 17694
		public static Dictionary<int, string> DressingBugDict = new Dictionary<int, string>
		{
			{
				100,
				"Normal"
			},
			{
				84,
				"Damage-Low"
			},
			{
				69,
				"Damage-Mid"
			},
			{
				54,
				"Damage-High"
			},
			{
				39,
				"Damage-Very High"
			}
		};

		// Token: 0x0400451F RID: 17695
		public static string RobotFaceAnimtorCtrlName = "NovaAnimCtrl";

		// Token: 0x04004520 RID: 17696
		public static string RobotFaceEyeStr = "Eyes_";

		// Token: 0x04004521 RID: 17697
		public static string RobotFaceMouthStr = "Mouth_";

		// Token: 0x04004522 RID: 17698
		public static string RobotFaceEyeAnimeStateStr = "NV_1";

		// Token: 0x04004523 RID: 17699
		public static string RobotFaceMouthAnimeStateStr = "NV_2";

		// Token: 0x04004524 RID: 17700
		public static string RobotFaceEyeDefaultAnimeState = "NV_1001_0";

		// Token: 0x04004525 RID: 17701
		public static string RobotFaceMouthDefaultAnimeState = "NV_2001_0";
	}
}
