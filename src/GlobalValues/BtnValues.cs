/*
 * Keeps one writable static long-press threshold, defaulting to 1.0.
 */
using UnityEngine;

namespace GlobalValues
{
	public class BtnValues {
		public BtnValues()
		{
		}

		public static float LONG_PRESSED_SECOND = 1.0f;
	}
}
