using UnityEngine;
using Language.Lua;

namespace GlobalValues
{
	public class DATA_PARAMETER
	{
	}
}
