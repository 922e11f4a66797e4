/*
 * Button handler that turns on album mode and points the dialogue system at the StandardDialogueUI
 * found in the AVG panel dictionary.
 */
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class BtnAlbum : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameValues.IsAlbumMood = true;

        DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();
    }
}
