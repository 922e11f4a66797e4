/*
 * Shows a skill tooltip on hover. Pointer enter loads SkillID's description from SkillInfo into
 * content and opens the tip through OnMouseEnter, and pointer exit calls OnMouseExit.
 */
using Doozy.Engine;
using Doozy.Engine.UI.Animation;
using SimpleJSON;
using UnityEngine; 

/// <summary>
/// 技能浮動面板
/// </summary>
public class SkillMouseOver : MouseOverTipEvent, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler
{  
    /// <summary>
    /// 技能ID
    /// </summary>
    public int SkillID = -1;

    /// <summary>
    /// OnPointerEnter
    /// </summary>
    public new void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // SkillID defaults to -1; while it is -1, hovering opens no tip.
        if(SkillID != -1)
        {
            content = GlobalFuncs.GetLangText("SkillInfo", SkillID + "_description");
            OnMouseEnter();
        }
    }

    /// <summary>
    /// OnPointerExit
    /// </summary>
    public new void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        OnMouseExit();
    }
}
