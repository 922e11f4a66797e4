/*
 * Toggles this label through BtnCommonFunc, using its cached object and transform, then reverts
 * the action-time image.
 */
using UnityEngine.UI;
using TMPro;
using Doozy.Engine.UI;
using UnityEngine;
using Doozy.Engine;

public class BtnInventionLabel : BtnCtrlParent
{
    BtnCommonFunc btnCommonFunc= new BtnCommonFunc();

    public override void OnBtn()
    {
        btnCommonFunc.Toggle(CachedGameObject(), CachedTransform());
        GlobalFuncs.RevertActionTimeImage(false);
    }
}
