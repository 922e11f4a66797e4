/*
 * MonoBehaviour for one turn effect: who applied it, its target, its command kind and string, its
 * value, its remaining turns, and the icon and text that show it. Setting Turn keeps it at zero or
 * above and updates the turn text. When Turn reaches zero, the setter takes the effect out of its
 * target's TurnEffectList.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FightContainerTurnEffectUnitParent : MyMonoBehaviour
{

	public FightActionUnitParent actionUnit;
	public GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM actorSkillEffectKind;
	public GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM TargetKind;
	public int TargetIndex;
	public GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND CommandKind;
	public FightContainerUnitParent ActorContainerUnit;
	public FightContainerUnitParent TargetContainerUnit;
	public Image IconImage;

    public Doozy.Engine.UI.UIView uiView;

    public TextMeshProUGUI TextName;
	[SerializeField]
	private TextMeshProUGUI TextTurn;
	void Awake()
    {
        if(this.uiView!=null)
        {
			// Removal by hiding depends on this: once the view's hide animation ends, the object
			// is destroyed.
			this.uiView.HideBehavior.OnFinished.Action = (gameObj) =>
			{
				// Destroy should be called only after the hide animation was finished
				GameObject.Destroy(this.CachedGameObject());
			};
		}
	}

	private string _CommandStr = "";
	public string CommandStr
	{
		set { _CommandStr = value; }
		get { return _CommandStr; }
	}
	private int _ValueInt;
	public int ValueInt
	{
		set
		{
			_ValueInt = value;
		}
		get { return _ValueInt; }
	}
	private int _Turn;
	public int Turn
	{
		set
		{
			// Negative values are clamped to 0; for example, setting -2 stores 0.
			if(value<=0)
            {
				_Turn = 0;
			} else
            {
				_Turn = value;
			}
			
			if (TextTurn!=null)
            {
				TextTurn.text = _Turn.ToString();
			}
			// TargetContainerUnit is only read when the new value is zero or less, so it must be
			// set by then.
			if (_Turn <= 0 && this.TargetContainerUnit.TurnEffectList.Contains(this))
            {
				this.TargetContainerUnit.TurnEffectList.Remove(this);
			}
		}
		get { return _Turn; }
	}
	public string TargetEffectFile="";
	public string TargetAnimeStr="";
}
