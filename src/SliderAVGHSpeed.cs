/*
 * Maps the AVG H-scene speed slider to the playback speed of every animator marked with
 * MarkToSetAVGSpeed under the act scene. It does this only while the slider is active in the
 * hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderAVGHSpeed : MyMonoBehaviour
{
    public void OnSliderValueChanged(float value)
    {
        if (this.gameObject.activeInHierarchy)
        {
            MarkToSetAVGSpeed[] marks = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene].GetComponentsInChildren<MarkToSetAVGSpeed>();


            for (int i = 0; i < marks.Length; i++)
            {
                // A value of 0.5 gives the default speed, 1 gives the max and 0 gives the min. For
                // example, with default 1, max 2 and min 0.5, a value of 0.75 gives 1 + 1×0.5 =
                // 1.5, and a value of 0.25 gives 1 + 0.5×(−0.5) = 0.75.
                if (value - 0.5f > 0)
                {
                    // 因為是搭配value為過半才會變快,所以最大 = 原始 + (最大-原始)*( (vaule-0.5) / 0.5)
                    marks[i].Animator.speed = GlobalValues.AVG_PARAMETER.H_SPEED_DEAULT + (GlobalValues.AVG_PARAMETER.H_SPEED_MAX - GlobalValues.AVG_PARAMETER.H_SPEED_DEAULT) * ((value - 0.5f) / 0.5f);
                }
                else
                {
                    // 因為是搭配value為過半才會變快,所以最小 = 原始 + (原始-最小)*( (vaule-0.5) / 0.5)
                    marks[i].Animator.speed = GlobalValues.AVG_PARAMETER.H_SPEED_DEAULT + (GlobalValues.AVG_PARAMETER.H_SPEED_DEAULT - GlobalValues.AVG_PARAMETER.H_SPEED_MIN) * ((value - 0.5f) / 0.5f);
                }
            }
        }
    }
}
