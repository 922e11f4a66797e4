/*
 * Enemy turn-effect unit that adds nothing beyond FightContainerTurnEffectUnitParent.
 */
using UnityEngine;

public class FightEnemyContainerTurnEffectUnit : FightContainerTurnEffectUnitParent
{
    public FightEnemyContainerTurnEffectUnit()
    {
    }
}
