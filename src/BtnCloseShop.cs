/*
 * Hides the shop description panel's view when this button is pressed, closing the item details.
 */
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;
public class BtnCloseShop : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel].GetComponent<UIView>().Hide(false);
    }
}
