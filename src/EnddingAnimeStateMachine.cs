using UnityEngine;

/// <summary>
/// Animator state hook for the ending animation; it reacts to nothing on enter.
/// </summary>
public class EnddingAnimeStateMachine : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        
    }

}
