/*
 * Starts the member conversation from the start menu. It marks the game as in AVG and album mode,
 * routes dialogue to the standard UI, starts the conversation looked up by the configured ID, and
 * hides the start menu.
 */
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;

public class BtnMember : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameValues.IsInAVG = true;
        GlobalValues.GameValues.IsAlbumMood = true;

        // The UI is assigned before StartConversation so that the conversation appears in this
        // panel.
        DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();
        DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[GlobalValues.AVG_PARAMETER.STARTMENU_MEMBER_AVG_ID]);
        GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Hide();
    }
}
