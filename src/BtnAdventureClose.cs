/*
 * A click reverts the action-time image, the same call the adventure buttons make on mouse exit.
 */
using UnityEngine.UI;
using TMPro;
using Doozy.Engine.UI;
using UnityEngine;
using Doozy.Engine;

public class BtnAdventureClose : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalFuncs.RevertActionTimeImage(false);
    }
}
