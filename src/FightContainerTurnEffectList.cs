/*
 * List of the turn effects on one fight container. It applies each effect when it enters, reverts
 * it when it leaves, and manages the effect's icon object. Add and Insert call AddElement, which
 * applies the effect through DealEffect and shows or hides the icon. Remove, RemoveAt and Clear
 * call RemoveElement, which reverts UPDATE_VALUE effects and hides or destroys the icon.
 * DealEffect also runs the per-turn damage, heal and overload ticks and the visuals when called
 * with IsInNewTurn. These methods hide List's own with new, so calls made through a List or
 * interface reference skip all of this.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class FightContainerTurnEffectList<T> : List<FightContainerTurnEffectUnitParent>
{
	public Transform IconListContainerTra;
	/// <summary>
	/// Starts from an empty icon container by destroying any children already under it.
	/// </summary>
	public FightContainerTurnEffectList(Transform IconListContainerTra, GameObject IconPrefabObj)
	{
		this.IconListContainerTra = IconListContainerTra;
		if (IconListContainerTra != null && IconListContainerTra.childCount > 0)
		{
			GlobalFuncs.DestroyChildren(IconListContainerTra, true);
		}

	}
	public void DealEffect(FightContainerTurnEffectUnitParent item, GlobalValues.GeneralValues.ValueSet_ENUM addOrRemove, bool IsInNewTurn=false)
	{
		// CommandStr is split on '^'. For UPDATE_VALUE, the first part is a type name and the
		// second is a member name on that type.
		string[] tmp3 = item.CommandStr.Split('^');
		if (item.CommandKind == GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.UPDATE_VALUE)
		{
			Type tmpTypeTarget = Type.GetType(tmp3[0]);
			object targetObj = item.TargetContainerUnit;
			// The type name "PlayerData" sends the read and the write to the global PlayerData
			// instead of the target container.
			if (tmp3[0] == "PlayerData")
			{
				targetObj = GlobalValues.GameValues.PlayerData;
			}
			int targetVal = (int)GlobalFuncs.GetValueByString(tmpTypeTarget, tmp3[1], false, targetObj);
			int effectVal = item.ValueInt;
			// For example, a member at 10 with ValueInt 3 becomes 13 on PLUS and 7 on MINUS. A
			// MINUS therefore exactly undoes an earlier PLUS of the same item.
			int newVal = targetVal + effectVal;
			string addOrRemoveStr = "添加";
			if (addOrRemove == GlobalValues.GeneralValues.ValueSet_ENUM.MINUS)
			{
				newVal = targetVal - effectVal;
				addOrRemoveStr = "移除";
				// When a player-side effect is removed, its TextName key is dropped from
				// NowFightTurnEffectNameKeyDict.
				if (item.GetType()== typeof(FightPlayerContainerTurnEffectUnit)&&GlobalValues.GameValues.NowFightTurnEffectNameKeyDict.ContainsKey(item.TextName))
				{
					GlobalValues.GameValues.NowFightTurnEffectNameKeyDict.Remove(item.TextName);
				}
			}

			GlobalFuncs.SystemMsgAddWords("目前是進行ID:\"" + item.TargetContainerUnit.ID + "\"(ID為0是玩家)的回合列表擁有效果" + addOrRemoveStr + ":\n屬性為\"" + tmp3[1] + "\",目前數值為\"" + newVal + "\"(" + addOrRemove + "數值為:\"" + item.ValueInt+ "\")");
			GlobalFuncs.SetValueByString<int>(tmpTypeTarget, tmp3[1], newVal, false, targetObj);
		}
		else if(item.CommandKind== GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.TURN_INT)
        {
			// TURN_INT effects do nothing when added or removed. They act only on PLUS with
			// IsInNewTurn, once per call, by matching CommandStr against the DAMAGE, HEAL and
			// OVERLOAD entries.
			if (addOrRemove == GlobalValues.GeneralValues.ValueSet_ENUM.PLUS)
			{
				if (IsInNewTurn)
				{
					if (item.CommandStr == GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_TURN_INT_COMMAND_KIND[(int)GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_TURN_INT_ENUM.DAMAGE])
					{
						GlobalFuncs.SystemMsgAddWords("目前是進行每回合的傷害計算公式:");
						bool IsCritical = false;
						// GetDamage sets IsCritical through ref, and DealHP receives that flag
						// when it applies the tick.
						int damageValue = GlobalValues.GameValues.FightManager.GetDamage(item.actionUnit, item.ActorContainerUnit, item.TargetContainerUnit, item.actorSkillEffectKind, item.ValueInt, ref IsCritical);
						GlobalValues.GameValues.FightManager.DealHP(item.TargetKind, item.TargetIndex, damageValue, IsCritical);
					}
					else if (item.CommandStr == GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_TURN_INT_COMMAND_KIND[(int)GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_TURN_INT_ENUM.HEAL])
					{
						GlobalFuncs.SystemMsgAddWords("目前是進行每回合的治療計算公式:");
						GlobalValues.GameValues.FightManager.DealHP(item.TargetKind, item.TargetIndex, GlobalValues.GameValues.FightManager.GetHeal(item.ValueInt, item.actionUnit), false);
					}
					else if (item.CommandStr == GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_TURN_INT_COMMAND_KIND[(int)GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_TURN_INT_ENUM.OVERLOAD])
					{
						GlobalFuncs.SystemMsgAddWords("目前是進行每回合的超載加減:" + item.ValueInt);
						item.TargetContainerUnit.Overload += item.ValueInt;
					}
				}
			
			}
			
		}

		// Visuals play only on new-turn calls. The effect file is skipped when it is empty or when
		// the target has no HP left. The animation plays on the first Animator found under
		// MainTra.
		if (IsInNewTurn)
		{
			if (item.TargetEffectFile != "" && item.TargetContainerUnit.HP > 0)
			{
				GlobalValues.GameValues.FightManager.CreateEffect(item.TargetKind, item.TargetIndex, item.TargetEffectFile);
			}
			if (item.TargetAnimeStr != "")
			{
				Animator tmpCtrl = item.TargetContainerUnit.MainTra.GetComponentInChildren<Animator>();
				if (tmpCtrl != null)
				{
					tmpCtrl.Play(item.TargetAnimeStr);
				}
			}
		}
	}
	public FightContainerTurnEffectUnitParent AddElement(FightContainerTurnEffectUnitParent item)
	{
		// When there is no icon container, this returns null and the effect is not applied.
		FightContainerTurnEffectUnitParent returnUnit = null;
		if (IconListContainerTra != null)
		{
			DealEffect(item, GlobalValues.GeneralValues.ValueSet_ENUM.PLUS);
			if (item.GetType()== typeof(FightPlayerContainerTurnEffectUnit))
			{
				returnUnit = item.CachedGameObject().GetComponent<FightPlayerContainerTurnEffectUnit>();
				// An effect whose Turn equals the no-countdown number has its icon object hidden;
				// any other effect has its view shown.
				if((returnUnit as FightPlayerContainerTurnEffectUnit).Turn == GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_NOT_COUNT_DOWN_NUMBER)
                {
					returnUnit.gameObject.SetActive(false);
				} else
                {
					(returnUnit as FightPlayerContainerTurnEffectUnit).uiView.Show();
				}
				
			} else
            {
				returnUnit = item.CachedGameObject().GetComponent<FightEnemyContainerTurnEffectUnit>();
			}
			
		}
		return returnUnit;
	}
	public void RemoveElement(FightContainerTurnEffectUnitParent item)
	{
		if (IconListContainerTra != null)
		{
			string[] tmp3 = item.CommandStr.Split('^');
			// Only UPDATE_VALUE changes are reverted. TURN_INT ticks that were already applied
			// stay.
			if (item.CommandKind == GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_COMMAND_KIND.UPDATE_VALUE)
			{
				DealEffect(item, GlobalValues.GeneralValues.ValueSet_ENUM.MINUS);
			}
			if (item.GetType()==typeof(FightPlayerContainerTurnEffectUnit))
			{
				FightPlayerContainerTurnEffectUnit pRrt = (item as FightPlayerContainerTurnEffectUnit);
				// A counting-down player icon is hidden, and the Awake handler in
				// FightContainerTurnEffectUnitParent destroys it once the hide animation finishes.
				// Any other icon is destroyed at once.
				if(	pRrt.Turn != GlobalValues.FIGHT_PARAMETER.TURN_EFFECT_NOT_COUNT_DOWN_NUMBER)
                {
					pRrt.uiView.Hide();
				} else
                {
					GameObject.Destroy(item.gameObject);
				}

			} else
            {
				GameObject.Destroy(item.gameObject);
			}
		}
	}
	public new void Insert(int index,FightContainerTurnEffectUnitParent item)
	{
		// Turn is kept at 0 or above, so this test separates effects that are kept from effects
		// with no turns. An effect with no turns is applied once and its object destroyed without
		// being stored, so RemoveElement never reverts it.
		if (item.Turn > 0)
		{
			base.Insert(index, this.AddElement(item));
		} else
        {
			GameObject.Destroy(item.CachedGameObject());
			DealEffect(item, GlobalValues.GeneralValues.ValueSet_ENUM.PLUS);
		}
	}
	public new void Add(FightContainerTurnEffectUnitParent item)
	{
		if (item.Turn > 0)
		{
			base.Add(this.AddElement(item));
		}
		else
		{
			GameObject.Destroy(item.CachedGameObject());
			DealEffect(item, GlobalValues.GeneralValues.ValueSet_ENUM.PLUS);
		}
	}
	public new void Remove(FightContainerTurnEffectUnitParent item)
	{
		// The effect is reverted and its icon handled even when item is not in the list.
		this.RemoveElement(item);
		base.Remove(item);
	}

	public new void RemoveAt(int i)
	{
		this.RemoveElement(this[i]);
		base.RemoveAt(i);

	}
	public new void Clear()
	{
		// Removes from the front one at a time so each effect goes through RemoveElement, which
		// List.Clear would skip.
		while (this.Count > 0)
		{
			this.RemoveAt(0);
		}
	}
}
