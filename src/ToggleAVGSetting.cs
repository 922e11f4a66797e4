/*
 * Settings toggle used during AVG. Turning it on stops fast-forward and auto-play, syncs their
 * toggles, allows right-click cancel, sets IsAVGSetting and shows the settings group panel.
 * Turning it off clears IsAVGSetting, turns right-click cancel off unless the log is open, and
 * hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine.UI;

public class ToggleAVGSetting : MonoBehaviour
{
    public void OnBtn(bool isOn)
    {
        if (isOn)
        {
            // 允許右鍵取消
            GlobalValues.GameValues.isCouldRightClick = true;

            // 快轉相關到關閉
            GlobalValues.GameValues.BtnFastForwardOn = false;
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.BtnFastForwardOn;
            // 自動播放關閉
            GlobalValues.GameValues.IsAutoPlay = false;
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.IsAutoPlay;

            // 開啟到設置狀態
            GlobalValues.GameValues.IsAVGSetting = true;

            // 開啟設置panel
            GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting].GetComponent<UIView>().Show(false);
        }
        else
        {
            // 回到一般狀態
            GlobalValues.GameValues.IsAVGSetting = false;
            // Right-click cancel stays on while the log panel is open, because LogPanel turns it
            // off itself when it is disabled.
            if(!GlobalValues.GameValues.IsAVGLog)
            {
                GlobalValues.GameValues.isCouldRightClick = false;
            }
            
            // 關閉設置panel
            GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting].GetComponent<UIView>().Hide(false);
        }
    }

}
