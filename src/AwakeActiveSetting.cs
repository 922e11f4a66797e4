/*
 * On Awake, sets each listed game object active or inactive according to its paired flag, and logs
 * an error for empty entries instead.
 */
using System.Collections.Generic;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;

public class AwakeActiveSetting : MyMonoBehaviour
{
    public GlobalValues.GameObjs.ActiveSettingObjsDictClass ActiveSettingObjsDict;

    void Awake()
    {
        foreach (KeyValuePair<GameObject, bool> kvp in ActiveSettingObjsDict)
        {
            // Null keys are reported and skipped, so the rest of the list is still applied.
            if (kvp.Key != null)
            {
                kvp.Key.SetActive(kvp.Value);
            }
            else
            {
                GlobalFuncs.ErrorLog("ActiveSettingObjsDict key[" + kvp.Key?.ToString() + "] null");
            }
        }


    }


}
