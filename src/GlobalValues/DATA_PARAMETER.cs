using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	// Token: 0x020007D1 RID: 2001
	public class DATA_PARAMETER
	{
	}
}
