/*
 * Holds a skill toggle reference and a list of player action units that starts out empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FightPlayerGroupActionUnit : FightGroupActionUnitParent
{
    public ToggleFightSkillUnit OriginSkillUnit;
    public List<FightPlayerActionUnit> ActionList = new List<FightPlayerActionUnit>();
}
