/*
 * Animator state behaviour that plays one non-looping sound, chosen by kind and name, whenever its
 * state is entered; it skips the sound when either string is empty.
 */
using UnityEngine;

public class AnimeNodeAudioPlay : StateMachineBehaviour
{

    public string Kind;
    public string AudioName;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Kind != "" && AudioName != "")
        {
            GlobalFuncs.PlayAudio(Kind, AudioName, false, 0.5f, 0.5f);
        }
    }
}
