/*
 * Pairs a button with its long-press hold time, which starts at the shared BtnValues default.
 */
using UnityEngine;

/// <summary>
/// 長按的設定值: 哪個按鈕、按住多久算長按。
/// </summary>
public class LongPressValues
{
    public GameObject btn_obj;//長按的按鈕
    public float long_press_second = GlobalValues.BtnValues.LONG_PRESSED_SECOND;//按住多少秒算長按
}
