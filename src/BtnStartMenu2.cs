/*
 * Sets the money carried into a new game. After the ending is unlocked it uses the after-finish
 * amount and marks inheritance; otherwise it uses the new-game amount and writes it into the start
 * menu message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Doozy.Engine;
using UnityEngine.UI;
using Doozy.Engine.UI;

public class BtnStartMenu2 : BtnCtrlParent
{
    public override void OnBtn()
    {
        //结局解锁后可以选择今后继承金钱来开始游戏
        if (GlobalValues.GameValues.IsSetIsAfterFinish)
        {
            GlobalValues.GameValues.LastPassMoneyPart = GlobalValues.GAME_PARAMETER.HERIT_MONEY_AFTER_FINISH;
            GlobalValues.GameValues.IsInherit = true;
        }
        else
        {
            GlobalValues.GameValues.LastPassMoneyPart = GlobalValues.GAME_PARAMETER.HERIT_MONEY_NEW_GAME;

            // The localized text in the current language is a format string whose placeholder
            // receives the money amount, for example the new-game amount filling {0}.
            string text = string.Format(
            GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("PassOnceStartMenuMessage", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), GlobalValues.GameValues.LastPassMoneyPart);
            GlobalFuncs.SetText(GlobalValues.GameObjs.StartMenuUITextObjsDict[GlobalValues.GameObjs.StartMenuUITextObjsDict_ENUM.PassOnceStartMenuMessage], text, false, true);
        }
    }
}
