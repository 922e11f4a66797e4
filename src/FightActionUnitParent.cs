/*
 * Serializable record of one fight action: actor index, target index and kind (enemy by default),
 * group, skill, effect string and a hide flag.
 */
using ParadoxNotion.Design;
using System;
using UnityEngine;

[Serializable]
public class FightActionUnitParent
{
	public int ActorNowIndex;
	public int TargetIndex;
	public GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM TargetKind= GlobalValues.FIGHT_PARAMETER.TARGET_KIND_ENUM.EMEMY;
	public FightGroupActionUnitParent FightGroupActionUnit;
	public SkillData SkillData;
	public string SkillDataEffectStr="";
	public bool IsActionHide;
}
