/*
 * Animator state callback that hides the globally held turn-player animation object whenever the
 * state being entered is named "Exit".
 */
using UnityEngine;

public class AfterTurnPlayerAnime : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(stateInfo.IsName("Exit")) {
            GlobalValues.GameValues.TurnPlayerAnimeObj.SetActive(false);
        }
    }
}
