/*
 * Swaps the dressing background image's sprite for the cached sprite keyed by the lowercased name
 * of the chosen background entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnDressingBGExecute : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.Dressing_BG].GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic[GlobalValues.GameValues.DressingBGList[GlobalValues.GameValues.ChosenDressingBGIndex].ToLower()];
    }
}
