/*
 * Button control whose OnBtn override takes no action when pressed.
 */
using UnityEngine;
using GlobalValues;

public class BtnEnddingReault : BtnCtrlParent
{
    public override void OnBtn()
    {
    }

}
