/*
 * Returns the robot face to its default look: each Animator under the Synenix object plays the
 * default eye and mouth states on every layer that contains them.
 */
using Spine.Unity;
using UnityEngine;
using static GlobalValues.DRESSING_PARAMETER;
using static GlobalValues.GameObjs;

public class BtnResetFace : BtnCtrlParent
{

    public override void OnBtn()
    {

        Animator[] anmCtrlArr = DressingObjsDict[DressingObjsDict_ENUM.Synenix].GetComponentsInChildren<Animator>();
        for (int j = 0; j < anmCtrlArr.Length; j++)
        {
            for (int i = 0; i < anmCtrlArr[j].layerCount; i++)
            {
                // HasState guards each Play call, because Play on a state missing from that layer
                // only logs a warning and changes nothing.
                if (anmCtrlArr[j].HasState(i, Animator.StringToHash(RobotFaceEyeDefaultAnimeState)))
                {
                    anmCtrlArr[j].Play(RobotFaceEyeDefaultAnimeState, i);
                }
                if (anmCtrlArr[j].HasState(i, Animator.StringToHash(RobotFaceMouthDefaultAnimeState)))
                {
                    anmCtrlArr[j].Play(RobotFaceMouthDefaultAnimeState, i);
                }
            }
        }

    }
}
