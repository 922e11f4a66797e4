/*
 * On every enable, fills TextClickContinue with the localized "ResultMessageClickContinue" entry
 * from the "UIText" table. TextResult is not set here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using GlobalValues;
public class ResultMessageData : MyMonoBehaviour
{
    public TextMeshProUGUI TextResult = null;
    public TextMeshProUGUI TextClickContinue = null;
    void OnEnable()
    {
        TextClickContinue.text = GlobalFuncs.GetLangText("UIText", "ResultMessageClickContinue");
    }
}
