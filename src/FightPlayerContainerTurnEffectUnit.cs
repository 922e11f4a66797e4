/*
 * Builds hover tooltip text for a turn-effect unit. On pointer enter, the tip content is set to
 * the effect's localized name and description, both looked up by the integer value of the effect
 * kind, and then the base handler is called. Pointer exit and disabling the object both call
 * OnMouseExit.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FightPlayerContainerTurnEffectUnit : FightContainerTurnEffectUnitParent
{
}

public class FightPlayerContainerTurnEffectUnitMouseOver : MouseOverTipEvent, IPointerEnterHandler, IPointerExitHandler
{
    public FightPlayerContainerTurnEffectUnit unit;
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Both keys use the enum's numeric value, so kind 3 looks up "3_name" and "3_description".
        // The description is read from the lower-cased table key, with the language setting passed
        // in explicitly.
        content = GlobalFuncs.GetLangText("TurnEffectInfo", ((int)unit.actorSkillEffectKind).ToString() + "_name")
                    + "\n"
                    + GlobalValues.GameObjs.TextTableResLoadDic["TurnEffectInfo".ToLower()].GetFieldTextForLanguage(((int)unit.actorSkillEffectKind).ToString() + "_description", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        base.OnMouseEnter();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        OnMouseExit();
    }

    private void OnDisable()
    {
        OnMouseExit();
    }
}
