/*
 * Auto-play toggle: sets IsAutoPlay and shows whichever of the on and off indicator objects
 * matches the new state.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

public class ToggleAVGAuto : MyMonoBehaviour
{
    public GameObject on;
    public GameObject off;
    public void OnBtn(bool isOn)
    {
        if (isOn)
        {
            GlobalValues.GameValues.IsAutoPlay = true;
            // If the typewriter is not currently typing a line, turning auto-play on continues the
            // conversation right away through the standard dialogue UI.
            if (!GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().isPlaying)
            {
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
            }

            on.SetActive(true);
            off.SetActive(false);
        }
        else
        {
            GlobalValues.GameValues.IsAutoPlay = false;

            on.SetActive(false);
            off.SetActive(true);
        }
    }
}
