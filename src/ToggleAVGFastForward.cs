/*
 * Fast-forward toggle: sets BtnFastForwardOn, and turning it on also clears
 * IsAVGCommandStopFastForwardAWhile.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleAVGFastForward : MyMonoBehaviour
{
    public void OnBtn(bool isOn)
    {
        if (isOn)
        {
            GlobalValues.GameValues.BtnFastForwardOn = true;
            GlobalValues.GameValues.IsAVGCommandStopFastForwardAWhile = false;
        }
        else
        {
            GlobalValues.GameValues.BtnFastForwardOn = false;
        }
    }
}
