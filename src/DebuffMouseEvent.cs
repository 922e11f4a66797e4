/*
 * Builds a hover tip for a debuff icon, then lets MouseOverTipEvent show it. The ID parsed from
 * the sprite name selects both text keys. It also selects which DEBUFF_PARAMETER constants fill
 * the description's {0} and {1} slots; any other ID leaves both slots empty.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DebuffMouseEvent : MouseOverTipEvent
{
    public override void OnMouseEnter()
    {
        string imageResName = CachedGameObject().GetComponent<Image>().sprite.name;
        string[] tmpStrArr = imageResName.Split('_');
        int ID = 0;
        // A failed parse is only logged: TryParse leaves ID at 0 and the tip is still built.
        if (!int.TryParse(tmpStrArr[tmpStrArr.Length - 1], out ID))
        {
            Debug.LogError("Debuff Image Name[" + imageResName + "]的數字字串無法轉成數字");
        }
        string tipTitleKey = "Debuff_Title_"
                            + ID.ToString();
        string titleStr = GlobalValues.TIP_PARAMETER.DEFAULT_TITLE_COLOR
                              + GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()].GetFieldTextForLanguage(tipTitleKey, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))
                              + "</color>\n";
        string tipContentKey = "Debuff_Description_"
                            + ID.ToString();
        string valStr1 = "";
        string valStr2 = "";

        if (ID == (int)GlobalValues.DEBUFF_PARAMETER.TYPE_ENUM.JOB_FAIL)
        {
            // Rates are shown as whole percents, so 0.25 becomes 25, and the int cast cuts off any
            // fraction beyond that.
            valStr1 = (((int)(GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_RATE * 100f)).ToString() ?? "");

        }
        else if (ID == (int)GlobalValues.DEBUFF_PARAMETER.TYPE_ENUM.JOB_MONEY_LOST)
        {
            valStr1 = (((int)(GlobalValues.DEBUFF_PARAMETER.JOB_MONEY_LOST_RATE * 100f)).ToString() ?? "");

        }
        else if (ID == (int)GlobalValues.DEBUFF_PARAMETER.TYPE_ENUM.EQUIP_BUGS_DOWN)
        {
            valStr1 = (((int)(GlobalValues.DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_RATE * 100f)).ToString() ?? "");
            // Debuffs with two values pass a rate percent in the first slot and a raw multiple or
            // amount in the second.
            valStr2 = (GlobalValues.DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_MULTIPLE.ToString());

        }
        else if (ID == (int)GlobalValues.DEBUFF_PARAMETER.TYPE_ENUM.BUGS_DOWN)
        {
            valStr1 = (((int)(GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_BUG_RATE * 100f)).ToString() ?? "");
            valStr2 = (GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_BUG.ToString());

        }

        // Unlike buffs, the description key uses the ID, and no player list is read.
        content = titleStr
                    + GlobalValues.TIP_PARAMETER.DEFAULT_CONTENT_COLOR
                    + string.Format(GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()].GetFieldTextForLanguage(tipContentKey, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), valStr1, valStr2)
                    + "</color>";

        base.OnMouseEnter();
    }
}
