/*
 * Applies the chosen dressing effect to the main camera. The entry "Clear All" switches off every
 * camera behaviour not listed as a non-effect component and deactivates every component of the
 * effect volume's profile. Any other entry toggles the camera behaviour whose ToString text equals
 * it and the volume component whose name equals it.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.Rendering;

public class BtnDressingEFExecute : BtnCtrlParent
{
    public override void OnBtn()
    {
        var cam = Camera.main;
        var components = cam.GetComponents<Behaviour>();
        foreach (Behaviour com in components)
        {
            if (GlobalValues.GameValues.DressingEFList[GlobalValues.GameValues.ChosenDressingEFIndex] == "Clear All")
            {
                // Behaviours listed as non-effect components keep their state, so only effect
                // components are cleared.
                if (GlobalValues.SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(com.ToString()) == false)
                {
                    com.enabled = false;
                }
            }
            else if (GlobalValues.GameValues.DressingEFList[GlobalValues.GameValues.ChosenDressingEFIndex] == com.ToString())
            {
                // Each press flips the current state, so choosing the same effect twice returns it
                // to how it was.
                if (com.enabled == true)
                {
                    com.enabled = false;
                }
                else
                {
                    com.enabled = true;
                }
            }
        }
        var volComps = GlobalValues.GameObjs.CameraEffectObjsDict[GlobalValues.GameObjs.CameraEffectObjsDict_ENUM.SCPE_Volume].GetComponent<Volume>().profile;
        foreach (VolumeComponent com in volComps.components)
        {
            if (GlobalValues.GameValues.DressingEFList[GlobalValues.GameValues.ChosenDressingEFIndex] == "Clear All")
            {
                com.active = false;
            }
            else if (GlobalValues.GameValues.DressingEFList[GlobalValues.GameValues.ChosenDressingEFIndex] == com.name)
            {
                if (com.active == true)
                {
                    com.active = false;
                }
                else
                {
                    com.active = true;
                }
            }
        }
    }
}
