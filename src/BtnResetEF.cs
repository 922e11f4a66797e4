/*
 * Turns off camera effects: each Behaviour on the main camera whose string form is not in
 * CAMERA_NONE_EFFECT_COMPONENT is disabled, then every component of the SCPE volume profile is
 * deactivated.
 */
using Spine.Unity;
using System.Linq;
using static GlobalValues.GameObjs;
using UnityEngine;
using static GlobalValues.DRESSING_PARAMETER;
using UnityEngine.Rendering;

public class BtnResetEF : BtnCtrlParent
{

    public override void OnBtn()
    {

        foreach (var eff in Camera.main.GetComponents<Behaviour>())
        {
            if (!GlobalValues.SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(eff.ToString()))
            {
                eff.enabled = false;
            }
        }

        var VolumeComp = CameraEffectObjsDict[CameraEffectObjsDict_ENUM.SCPE_Volume].GetComponent<Volume>().profile;
        foreach (var eff in VolumeComp.components)
        {
            eff.active = false;
        }
    }
}
