using System.Collections.Generic;
using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	public class DRESSING_PARAMETER
	{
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

		public static string RobotFaceAnimtorCtrlName = "NovaAnimCtrl";

		public static string RobotFaceEyeStr = "Eyes_";

		public static string RobotFaceMouthStr = "Mouth_";

		public static string RobotFaceEyeAnimeStateStr = "NV_1";

		public static string RobotFaceMouthAnimeStateStr = "NV_2";

		public static string RobotFaceEyeDefaultAnimeState = "NV_1001_0";

		public static string RobotFaceMouthDefaultAnimeState = "NV_2001_0";
	}
}
