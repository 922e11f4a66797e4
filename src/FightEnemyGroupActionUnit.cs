/*
 * Enemy group action that holds a list of FightEnemyActionUnit entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightEnemyGroupActionUnit : FightGroupActionUnitParent
{
    public List<FightEnemyActionUnit> ActionList;
}
