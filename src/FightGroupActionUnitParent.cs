/*
 * Plain data for one queued action: the skill, owning unit, unit ID, overload gain and an
 * interrupt count.
 */
using DG.Tweening;
using UnityEngine;

public class FightGroupActionUnitParent
{
    public int SkillID;

    public FightContainerUnitParent CoainterUnit;

    public bool IsCahnge;

    private int _InterruptTime = new int();
    public int InterruptTime
    {
        get { return _InterruptTime; }
        set
        {
            // The count is capped at INTERUPT_NOT_EXECUTE_TIME; smaller values, including
            // negatives, are stored as given.
            if (value >= GlobalValues.FIGHT_PARAMETER.INTERUPT_NOT_EXECUTE_TIME)
            {
                _InterruptTime = GlobalValues.FIGHT_PARAMETER.INTERUPT_NOT_EXECUTE_TIME;
            }
            else
            {
                _InterruptTime = value;
            }
        }
    }

    public int UnitID;

    public int OverLoadGain;
}
