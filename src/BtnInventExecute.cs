/*
 * Plugs InventExecute into the shared execute-button flow; Awake assigns it before any click can
 * use it.
 */
using UnityEngine.UI;
using TMPro;
using Doozy.Engine.UI;
using UnityEngine;
using Doozy.Engine;

public class BtnInventExecute : BtnPlayerActionExecute
{
    void Awake()
    {
        playerActionExecute = new InventExecute();
    }

    public override void OnBtn()
    {
        base.OnBtn();
    }
}
