/*
 * Leaves album mode by starting the menu animation and closing the current Dialogue System
 * conversation.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class BtnAlbumModeClose : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalFuncs.StartMenuAnime();
        DialogueManager.ConversationController.Close();
    }
}
