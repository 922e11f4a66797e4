/*
 * Base class for action buttons. A subclass must set playerActionExecute before the first click,
 * and a click runs it against the state controller and then switches this button off.
 */
using UnityEngine.UI;
using TMPro;
using Doozy.Engine.UI;
using UnityEngine;
using Doozy.Engine;

public class BtnPlayerActionExecute : BtnCtrlParent
{
    protected PlayerActionExecuteAbstract playerActionExecute;
    private PlayerActionBtnExecute playerActionBtnExecute = new PlayerActionBtnExecute();

    public override void OnBtn()
    {
        playerActionExecute.DoExecute(GlobalValues.GameValues.stateController);
        playerActionBtnExecute.SetBtnExecuteOff(this.CachedGameObject());
    }
}
