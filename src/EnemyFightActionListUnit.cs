/*
 * Enemy action icon that shows a skill description tip on hover, but only while it is revealed.
 * The isHide flag drives AnimeHideObj and blocks the tip while it is true.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EnemyFightActionListUnit : MouseOverTipEvent, IPointerEnterHandler ,IPointerExitHandler
{
	public FightEnemyGroupActionUnit FightGroupActionUnit;
	public GameObject ChosenFrameObj;
	public Image IconImage;
	public SkillData SkillData;
	private bool _isHide=true;
	/// <summary>
	/// Setting true activates AnimeHideObj and setting false deactivates it. The backing field
	/// starts true, but the object only changes through this setter.
	/// </summary>
	public bool isHide
	{
		set
		{
			_isHide = value;
			if(_isHide)
            {
				AnimeHideObj.SetActive(true);
			} else
            {
				AnimeHideObj.SetActive(false);
			}

		}
		get { return _isHide; }
	}
	public Animator AnimeCtrl;
	public GameObject AnimeHideObj;
    public Text TextSKillID;
	public GameObject LoopInterruptObj;

	public void OnPointerEnter(PointerEventData eventData)
	{
		if(!isHide)
        {
			// Looks up SkillData.ID + "_description" in the skill info text table for the current
			// language setting. It stores the result in the inherited content before showing the
			// tip.
			content = GlobalFuncs.MySmartStr(GlobalValues.GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].GetFieldTextForLanguage(this.SkillData.ID + "_description", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
			OnMouseEnter();
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if(!isHide)
        {
			OnMouseExit();
		}
	}
}
