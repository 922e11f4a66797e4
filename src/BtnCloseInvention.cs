/*
 * On close, sets IsInitInventionPanel so that the panel is set up again, then calls
 * ResetSynenixEQAndMaterial.
 */
using UnityEngine.UI;
using TMPro;
using Doozy.Engine.UI;
using UnityEngine;
using Doozy.Engine;

public class BtnCloseInvention : BtnCtrlParent
{
    public override void OnBtn()
    {

        GlobalValues.GameValues.IsInitInventionPanel = true;

        GlobalFuncs.ResetSynenixEQAndMaterial();
    }
}
