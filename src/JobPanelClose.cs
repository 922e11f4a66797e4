/*
 * Resets the button sprite of the job unit at the player's current PlayerJobIndex among JobPanel's
 * created units.
 */
using UnityEngine;

public class JobPanelClose : MonoBehaviour
{
    public void ResetBtnSprite()
    {
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units[GlobalValues.GameValues.PlayerJobIndex].GetComponentInChildren<BtnJobUnitCtrl>().ResetNormalSprite();
    }
}
