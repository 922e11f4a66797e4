/*
 * Button handler that only raises the shared after-finish flag in GameValues.
 */
using TMPro;
using UnityEngine;

public class BtnAfterFinish : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameValues.IsSetIsAfterFinish = true;
    }
}
