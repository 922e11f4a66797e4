/*
 * Button handler that copies its inspector-set IsInherit value into the shared game state, so each
 * button instance can be set to start with or without inheritance.
 */
using GlobalValues;
using static GlobalValues.SETTING_PARAMETER;
using static GlobalFuncs;
using UnityEngine;
using Doozy.Engine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.UI;
using TMPro;

public class BtnStartWithPassed : BtnCtrlParent
{
    public bool IsInherit = true;

    public override void OnBtn()
    {
        GlobalValues.GameValues.IsInherit = IsInherit;
    }
}
