/*
 * Saves through the shared DataManager, then rebuilds the save panel's slot list so it reflects
 * the result.
 */
using UnityEngine;
using UnityEngine.Events;

public class BtnSaveExecute : BtnCtrlParent
{
    public override void OnBtn()
    {
        //執行存檔
        GlobalValues.GameValues.DataManager.Save();
        GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel]
            .GetComponent<SavePanel>().updateNewData();
    }
}
