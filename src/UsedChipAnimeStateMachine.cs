/*
 * On entering the OpenLockExit state, makes the nearest Button on the animator's object or its
 * parents clickable again.
 */
using UnityEngine;

public class UsedChipAnimeStateMachine : StateMachineBehaviour
{


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (stateInfo.IsName("OpenLockExit"))
        {
            animator.gameObject.GetComponentInParent<UnityEngine.UI.Button>().interactable = true;

        }



    }

}
