using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	public class BACKPACKITEM_PARAMETER
	{
		public static int BTN_SKIP_ITEM = 10000;

		public static int[] CHECK_IGNORE_IMAGE_FILE_ID_ARR = new int[]
		{
			20005
		};

		public enum TYPE_ENUM
		{
			CONCEPT,
			NORMAL,
			SHOP,
			COULD_USE_NORMAL,
			COULD_USE_EXPLORE,
			Quest,//任务道具(要有两张图 backpackitem_<Icon>_0 和 _1)
		}
	}
}
