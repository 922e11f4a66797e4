/*
 * Auto-selects every usable fight skill toggle when the button is pressed. OnBtn walks the
 * equipment skill toggles under GroupEquipTra and the chip toggles under GroupChipTra, and skips
 * any toggle that is inactive or not interactable. It switches each usable toggle off and passes
 * it to commonDeal, which sorts it into a buff/debuff list or an other list. The toggles are then
 * switched back on, all buff/debuff skills first and the rest after, each group in the order it
 * was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class BtnAutoChosen : BtnCtrlParent {

	/// <summary>
	/// Holds the final switch-on order. It is reset on each press, then filled with the buff/debuff
	/// list followed by ETCSkillList.
	/// </summary>
	private List<ToggleFightSkillUnit> ExecuteSkillList = new List<ToggleFightSkillUnit>();
	private List<ToggleFightSkillUnit> BuffDeBuffSkillList = new List<ToggleFightSkillUnit>();
	private List<ToggleFightSkillUnit> ETCSkillList = new List<ToggleFightSkillUnit>();

	public override void OnBtn()
	{
		// New lists on each press, so toggles collected by an earlier press are not switched on
		// again.
		ExecuteSkillList = new List<ToggleFightSkillUnit>();
		BuffDeBuffSkillList = new List<ToggleFightSkillUnit>();
		ETCSkillList = new List<ToggleFightSkillUnit>();
		int count = GlobalValues.GameValues.FightManager.FightScene.GroupEquipTra.childCount;
		for (int i = 0; i < count; i++)
		{
			FightEquipmentUnit fightEquipmentUnit = GlobalValues.GameValues.FightManager.FightScene.GroupEquipTra.GetChild(i).GetComponent<FightEquipmentUnit>();
			// Child i of GroupEquipTra is paired with EquipNowList[i] by position, so the two must
			// stay in the same order. An ID with no matching equipment logs an error and skips
			// that child's skills.
			EquipmentData tmpEquipmentData = Array.Find(GlobalValues.GameValues.EquipmentDataArr, x => x.ID == GlobalValues.GameValues.PlayerData.EquipNowList[i]);
			if (tmpEquipmentData == null)
			{
				string logStr = "\n玩家裝備資料沒有該ID[" + GlobalValues.GameValues.PlayerData.EquipNowList[i] + "]";
				GlobalFuncs.SystemMsgAddWords(logStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
				UnityEngine.Debug.LogError(logStr);
				tmpEquipmentData = new EquipmentData();
				continue;
			}

			// ToggleFightSkillList is indexed by the equipment's skill index, so the unit needs at
			// least SkillList.Count toggles.
			for (int i2 = 0; i2 < tmpEquipmentData.SkillList.Count; i2++)
			{
				if (!fightEquipmentUnit.ToggleFightSkillList[i2].gameObject.activeInHierarchy||!fightEquipmentUnit.ToggleFightSkillList[i2].Toggle.interactable )
				{
					continue;
				}
				// Switching the toggle off first makes the final isOn = true a real change, even
				// for toggles that were already on.
				if (fightEquipmentUnit.ToggleFightSkillList[i2].Toggle.isOn)
				{
					fightEquipmentUnit.ToggleFightSkillList[i2].Toggle.isOn = false;
				}
                commonDeal(fightEquipmentUnit.ToggleFightSkillList[i2]);
			}
		}

		count = GlobalValues.GameValues.FightManager.FightScene.GroupChipTra.childCount;
		for (int i = 0; i < count; i++)
		{
            var tmpTra = GlobalValues.GameValues.FightManager.FightScene.GroupChipTra.GetChild(i);
            ToggleFightSkillUnit tmpSKillUnit = tmpTra.GetComponent<ToggleFightSkillUnit>();
            if (!tmpTra.gameObject.activeInHierarchy||!tmpSKillUnit.Toggle.interactable)
            {
                continue;
            }
            if (tmpSKillUnit.Toggle.isOn)
            {
                tmpSKillUnit.Toggle.isOn = false;
            }

            commonDeal(tmpSKillUnit);
		}

        // ExploreNodeResult aside, ExecuteSkillList is still empty here, so after these two calls
        // it holds the buff/debuff toggles first. For example, buffs [A, B] and others [C] give
        // the order A, B, C.
        this.ExecuteSkillList.AddRange(this.BuffDeBuffSkillList);
        this.ExecuteSkillList.AddRange(this.ETCSkillList);
        for (int i = 0; i < this.ExecuteSkillList.Count; i++)
        {
            this.ExecuteSkillList[i].Toggle.isOn = true;
        }

	}

    private void commonDeal(ToggleFightSkillUnit unit)
    {
        
        bool isBuffOrDebuff = false;
        // A skill counts as buff/debuff if any one of its effects has a matching kind. The kind is
        // the integer before the first '^' in each effect string, and Int32.Parse throws if that
        // part is not an integer. A skill with no effects goes to ETCSkillList.
        for (int edcl = 0; edcl < unit.UnitSkillData.EffectList.Count; edcl++)
        {
            var arrStr = unit.UnitSkillData.EffectList[edcl].Split('^');
            var seek_enum = (GlobalValues.FIGHT_PARAMETER.SKILL_EFFECT_KIND_ENUM)Int32.Parse(arrStr[0]);
            if (GlobalValues.FIGHT_PARAMETER.SKILL_BUFF_OR_DEBUFF_ENUM_ARR.Contains(seek_enum))
            {
                isBuffOrDebuff = true;
                break;
            }
        }
        if (isBuffOrDebuff)
        {
            this.BuffDeBuffSkillList.Add(unit);
        }
        else
        {
            this.ETCSkillList.Add(unit);
        }

    }
}
