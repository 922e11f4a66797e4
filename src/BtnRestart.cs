/*
 * Overrides the shared button callback and passes the press to GlobalFuncs.ReStart.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnRestart : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalFuncs.ReStart();
    }
}
