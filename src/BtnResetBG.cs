/*
 * Restores the dressing background image to the "bg_01_01" sprite.
 */
using UnityEngine.UI;
using static GlobalValues.GameObjs;

public class BtnResetBG : BtnCtrlParent
{
    public override void OnBtn()
    {
        DressingObjsDict[DressingObjsDict_ENUM.Dressing_BG].GetComponent<Image>().sprite = SprResLoadDic["bg_01_01"];
    }
}
