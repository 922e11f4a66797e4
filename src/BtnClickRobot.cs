/*
 * A click starts the talk picked for a player click; LeaveMainMenuEvent closes any open
 * conversation while one runs outside an AVG.
 */
using UnityEngine.UI;
using TMPro;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Doozy.Engine;

public class BtnClickRobot : MyMonoBehaviour
{
    public void OnBtn()
    {
        GlobalValues.GameValues.SynenixAction.ExecuteSynenixTalk(GlobalValues.GameValues.SynenixAction.CheckTalkData(GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM.PlayerClick, false), true);
    }

    public void LeaveMainMenuEvent()
    {
        // Conversations inside an AVG stay open; only a Synenix talk outside one is closed.
        if (GlobalValues.GameValues.IsInSynenixTalk && !GlobalValues.GameValues.IsInAVG)
        {
            if (DialogueManager.ConversationController != null)
            {
                DialogueManager.ConversationController.Close();
            }
        }
    }
}
