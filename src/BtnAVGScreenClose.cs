/*
 * Hides the AVG dialogue screen. It turns off fast-forward and auto-play and syncs their toggles,
 * then marks the screen closed. Outside album mode and the AVG opening, it also hides the main
 * settings button. BtnScreenToShowAVGTalk reverses the flag and the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnAVGScreenClose : MyMonoBehaviour
{
    public void OnBtn()
    {
        GlobalValues.GameValues.BtnFastForwardOn = false;
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.BtnFastForwardOn;
        GlobalValues.GameValues.IsAutoPlay = false;
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.IsAutoPlay;

        GlobalValues.GameValues.IsAVGScreenClose = true;


        if (!GlobalValues.GameValues.IsAlbumMood && !GlobalValues.GameValues.IsInAVGOP)
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
        }
    }
}
