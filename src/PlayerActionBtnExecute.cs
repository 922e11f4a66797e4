/*
 * Small helpers for player actions. One disables an action button, and PlayerActionExecuteAbstract
 * runs its assigned action, then moves the StateController to the time state that matches the
 * player's current time.
 */
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerActionBtnExecute
{
    public void SetBtnExecuteOff(GameObject btnObj)
    {
        btnObj.GetComponent<Button>().interactable = false;
    }
}
public abstract class PlayerActionExecuteAbstract
{
    public PlayerActionDoExecuteInterface playerActionDoExecute;
    public void DoExecute(StateController stateController)
    {
        GlobalFuncs.RevertActionTimeImage(false);
        playerActionDoExecute.DoExecute(stateController);
        StateHandle(stateController);        
    }
    public void StateHandle(StateController stateController)
    {
        // These are parallel arrays: the position of TimeNow in ACTION_TIME_STATE_ARR picks the
        // state in animeTimeStateArr. A TimeNow that is not found gives -1, and the indexing
        // throws.
        stateController.TimeStateNow = stateController.animeTimeStateArr[Array.IndexOf(GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR, GlobalValues.GameValues.PlayerData.TimeNow)];
        stateController.HandleTimeEvent();
    }
}
