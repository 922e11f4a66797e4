using UnityEngine;
using GlobalValues;
/// <summary>
/// Adds nothing beyond MouseClickEventUpdate.
/// </summary>
public class AVGSettingMouseClickEventUpdate : MouseClickEventUpdate
{   //控制 遊戲前要跳出來的設定表格 滑鼠的行為操作
}
