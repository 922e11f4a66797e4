/*
 * Handles the day-result Next button by disabling it, letting the state controller react, and then
 * hiding the day-result panel.
 */
using Doozy.Engine.UI;

public class BtnDayResultNext : BtnCtrlParent
{
    public override void OnBtn()
    {
        // The button is disabled before anything else, so a second click during the transition is
        // not taken.
        GlobalValues.GameObjs.DayResultObjsDict[GlobalValues.GameObjs.DayResultObjsDict_ENUM.Btn_DayResultNext].GetComponent<UnityEngine.UI.Button>().interactable = false;
        GlobalValues.GameValues.stateController.AfterClickBtnDayResult(GlobalValues.GameValues.stateController);
        GlobalValues.GameObjs.DayResultObjsDict[GlobalValues.GameObjs.DayResultObjsDict_ENUM.GroupPanel].GetComponent<UIView>().Hide();
    }
}
