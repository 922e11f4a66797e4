/*
 * On entering the animator state BeforeFightExit, opens the fight whose ID is stored in
 * NowFightID.
 */
using UnityEngine;

public class FightAnimeStateMachine : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("BeforeFightExit"))
        {
            GlobalValues.GameValues.FightManager.OpenAFight(GlobalValues.GameValues.NowFightID);
        }        
    }
}
