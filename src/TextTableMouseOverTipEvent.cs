/*
 * A hover tip that looks up its text in a named text table, using the current language setting,
 * when the pointer enters. It then reuses MouseOverTipEvent to show and hide the shared tip. An
 * empty TextTableKey turns off both enter and exit handling.
 */
using System;
using UnityEngine;
/// <summary>繼承 MouseOverTipEvent 類別, 改成利用文字表來顯示訊息</summary>
public class TextTableMouseOverTipEvent : MouseOverTipEvent, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler
{
    /// <summary>文字表的名稱</summary>
    public string TextTableKind = "ResultMessage";
    /// <summary>string文字表的Key值</summary>
    public string TextTableKey = "";
    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (TextTableKey != "")
        {
            try
            {   //support new behavior with multilanguages
                // The table name is lowercased before the dictionary lookup.
                content = GlobalValues.GameObjs.TextTableResLoadDic[TextTableKind.ToLower()].GetFieldTextForLanguage(TextTableKey, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
            }
            catch (Exception ex)
            {
                // After a failed lookup, content keeps its previous value. That value is still
                // shown below unless it is empty.
                Debug.LogError(ex.ToString() + "\n,應該是 GlobalValues.GameObjs.TextTableResLoadDic不存在[" + TextTableKind + "]這個TextTable語言表或該語言表不存在這個Key值[" + TextTableKey + "]");
            }
            base.OnMouseEnter();
        }
    }
    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (TextTableKey != "")
        {
            // Hides the shared tip panel.
            OnMouseExit();
        }
    }
}
