/*
 * Leaves dressing mode and clears the dressing flag. Every camera behaviour not listed as
 * non-effect is switched off, except digital effect components when the player data is digital,
 * which are switched on. It then deactivates every component of the effect volume profile and
 * starts the menu animation.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.Rendering;

public class BtnDressingExit : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameValues.IsDressing = false;
        var cam = Camera.main;
        var components = cam.GetComponents<Behaviour>();
        foreach (Behaviour com in components)
        {
            if (GlobalValues.SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(com.ToString()) == false)
            {
                // A null PlayerData falls to the else branch, so every effect behaviour ends
                // disabled.
                if (GlobalValues.GameValues.PlayerData != null && GlobalValues.GameValues.PlayerData.IsDigital == true && GlobalValues.SYSTEM_PARAMETER.CAMERA_EFFECT_DIGITAL_COMPONENT.Contains(com.ToString()) == true)
                {
                    com.enabled = true;
                }
                else
                {
                    com.enabled = false;
                }
            }
        }
        var volComps = GlobalValues.GameObjs.CameraEffectObjsDict[GlobalValues.GameObjs.CameraEffectObjsDict_ENUM.SCPE_Volume].GetComponent<Volume>().profile;
        foreach (VolumeComponent com in volComps.components)
        {
            com.active = false;
        }
        GlobalFuncs.StartMenuAnime();
    }
}
