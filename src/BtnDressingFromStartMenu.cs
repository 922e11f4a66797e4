/*
 * Enters dressing mode from the start menu: it sets the dressing flag, switches off every camera
 * behaviour not listed as non-effect, then calls CallEnable on the first active child of the
 * dressing panel.
 */
using UnityEngine;
using System.Linq;


public class BtnDressingFromStartMenu : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameValues.IsDressing = true;
        var cam = Camera.main;
        var components = cam.GetComponents<Behaviour>();
        foreach (Behaviour com in components)
        {
            if (GlobalValues.SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(com.ToString()) == false)
            {
                com.enabled = false;
            }
        }

        for (int i = 0, length = GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.DressingPanel].transform.childCount; i < length; i++)
        {
            if (GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.DressingPanel].transform.GetChild(i).gameObject.activeInHierarchy == true)
            {
                GlobalValues.GameObjs.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.DressingPanel].transform.GetChild(i).GetComponent<DressingPanel>().CallEnable();
                // Returning here means only the first active child is refreshed; if no child is
                // active, nothing is called.
                return;
            }
        }
    }
}
