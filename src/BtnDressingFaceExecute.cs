/*
 * Plays the chosen facial expression on every Animator under the dressing character, on each layer
 * that has a state of that name.
 */
using UnityEngine;
using Spine.Unity;
using System.Linq;

public class BtnDressingFaceExecute : BtnCtrlParent
{
    public override void OnBtn()
    {
        Animator[] animators = GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.Synenix].GetComponentsInChildren<Animator>();
        for (int index = 0; index < animators.Length; index++)
        {
            for (int i = 0, length = animators[index].layerCount; i < length; i++)
            {
                // The state name is the key at the chosen index in the face dictionary's
                // enumeration order.
                string expressStateName = GlobalValues.GameValues.DressingFaceDict.ElementAt(GlobalValues.GameValues.ChosenDressingFaceIndex).Key;
                int stateNameHash = Animator.StringToHash(expressStateName);

                // Layers without the state are skipped, so Play never gets a missing state.
                if (animators[index].HasState(i, stateNameHash))
                    animators[index].Play(expressStateName, i);
            }
        }
    }
}
