/*
 * On entering the animator state named BeforeAVGExit, runs the global handler that is meant to run
 * before the AVG scene exits.
 */
using Spine.Unity;
using UnityEngine;

public class AVGAnimeStateMachine : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("BeforeAVGExit"))
        {
            GlobalFuncs.BeforeAVGEndHandle.Invoke();
        }        
    }
}
