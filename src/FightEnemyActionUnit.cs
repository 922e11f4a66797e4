/*
 * Enemy-side action unit that adds nothing beyond FightActionUnitParent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FightEnemyActionUnit : FightActionUnitParent
{
    public FightEnemyActionUnit()
    {
    }
}
