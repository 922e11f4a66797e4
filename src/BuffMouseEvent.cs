/*
 * Builds a hover tip for a buff icon, then hands it to MouseOverTipEvent to display. The buff ID
 * comes from the icon sprite's name, and the title and description come from the ResultMessage
 * text table in the current language. The days left come from the HasBuffList entry that matches
 * the icon row's position. When any lookup fails, the code logs an error and returns without
 * calling the base method.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BuffMouseEvent : MouseOverTipEvent
{
    public override void OnMouseEnter()
    {
        string imageResName = CachedGameObject().GetComponent<Image>().sprite.name;
        // Example: a sprite named Icon_Buff_12 splits into three parts, and the last part, 12,
        // becomes the ID.
        string[] tmpStrArr = imageResName.Split('_');
        int ID = 0;
        if (!int.TryParse(tmpStrArr[tmpStrArr.Length - 1], out ID))
        {
            Debug.LogError("Buff Image Name[" + imageResName + "]的數字字串無法轉成數字");
            return;
        }
        string tipTitleKey = "Buff_Title_" 
                            + ID.ToString();
        string titleStr = GlobalValues.TIP_PARAMETER.DEFAULT_TITLE_COLOR
                              + GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()].GetFieldTextForLanguage(tipTitleKey, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))
                              + "</color>\n";
        BuffData tmpBuffData = Array.Find(GlobalValues.GameValues.BuffDataArr, x => x.ID == ID);
        if(tmpBuffData == null)
        {
            string errorMsg = "BuffData裡沒有ID為["+ ID.ToString() + "]的資料]";
            GlobalFuncs.SystemMsgAddWords(errorMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(errorMsg);
            return;
        }
        // The grandparent's sibling index serves as the row position, so the UI rows must be in
        // the same order as HasBuffList.
        int siblingIndex = CachedTransform().parent.parent.GetSiblingIndex();
        if(siblingIndex >= GlobalValues.GameValues.PlayerData.HasBuffList.Count)
        {
            string errorMsg = "HasBuffList裡沒有Index為[" + siblingIndex.ToString() + "]的資料],這筆BuffData資料ID為[" + ID.ToString() + "]";
            GlobalFuncs.SystemMsgAddWords(errorMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(errorMsg);
            return;
        }
        string tipContentKey = "Buff_Description_"
                            + tmpBuffData.Type.ToString();
        string leftDayStr = GlobalValues.GameValues.PlayerData.HasBuffList[siblingIndex].LeftDay.ToString();
        string buffValStr = tmpBuffData.Value.ToString();
        content = titleStr
                    + GlobalValues.TIP_PARAMETER.DEFAULT_CONTENT_COLOR
                    + string.Format(GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()].GetFieldTextForLanguage(tipContentKey, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), leftDayStr, buffValStr)
                    + "</color>";

        base.OnMouseEnter();
    }
}
