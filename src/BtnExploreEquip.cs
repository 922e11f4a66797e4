/*
 * On press, hides the main-menu button group by setting its CanvasGroup alpha to zero.
 */
using UnityEngine;
using GlobalValues;

public class BtnExploreEquip : BtnCtrlParent
{
    public override void OnBtn()
    {
        GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Group_Btns_MainMenu].GetComponent<CanvasGroup>().alpha = 0;
    }

}
