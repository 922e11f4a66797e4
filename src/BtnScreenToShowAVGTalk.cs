/*
 * Shows the AVG dialogue screen again by clearing IsAVGScreenClose. Outside album mode and the AVG
 * opening, it also shows the settings button again.
 */
using UnityEngine;

public class BtnScreenToShowAVGTalk : MyMonoBehaviour
{
    public void OnBtn()
    {
        GlobalValues.GameValues.IsAVGScreenClose = false;


        if (!GlobalValues.GameValues.IsAlbumMood && !GlobalValues.GameValues.IsInAVGOP)
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
        }
    }
}
