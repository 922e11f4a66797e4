/*
 * Opens and closes the settings panel from a toggle while keeping the shared input flags
 * consistent. Turning it on shows the panel and allows right-click; inside an AVG it also forces
 * fast-forward and auto-play off, syncs their toggles, and marks AVG settings as open. Turning it
 * off undoes those flags, hides the panel, and also hides the save/load confirm panel if it is
 * showing.
 */
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

public class ToggleSetting : MyMonoBehaviour
{
    public void OnBtn(bool isOn)
    {
        if (isOn)
        {
            GlobalValues.GameValues.IsInPlayerStateSetting = true;
            GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting].GetComponent<UIView>().Show(false);
            GlobalValues.GameValues.isCouldRightClick = true;

            if (GlobalValues.GameValues.IsInAVG)
            {
                GlobalValues.GameValues.BtnFastForwardOn = false;
                // The toggle is set from the flag just changed, so the on-screen state matches
                // GameValues.
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.BtnFastForwardOn;

                GlobalValues.GameValues.IsAutoPlay = false;
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.IsAutoPlay;

                GlobalValues.GameValues.IsAVGSetting = true;
            }
        }
        else
        {
            if (GlobalValues.GameValues.IsFight)
            {
                // During a fight, the settings button itself is hidden when the panel closes.
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
            }
            if (GlobalValues.GameValues.IsInAVG)
            {
                GlobalValues.GameValues.IsAVGSetting = false;

                // Right-click is turned off only when the AVG log is not open as well.
                if (!GlobalValues.GameValues.IsAVGLog)
                {
                    GlobalValues.GameValues.isCouldRightClick = false;
                }
            }

            GlobalValues.GameValues.IsInPlayerStateSetting = false;
            GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting].GetComponent<UIView>().Hide(false);

            // The confirm panel is checked with activeInHierarchy, so an already inactive panel is
            // left alone.
            if (GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Confirm_Save_And_Load].activeInHierarchy)
            {
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Confirm_Save_And_Load].GetComponent<UIView>().Hide(true);
            }
        }
    }
}
