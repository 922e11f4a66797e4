/*
 * On entering the animator state BeforeExploreExit, starts a new exploration using the globally
 * stored explore ID and node ID.
 */
using UnityEngine;

public class ExploreAnimeStateMachine : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("BeforeExploreExit"))
        {
            GlobalValues.GameValues.ExploreManager.StartNewExplore(GlobalValues.GameValues.NowExploreID, GlobalValues.GameValues.NowExploreNodeID);
        }        
    }
}
