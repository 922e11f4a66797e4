/*
 * Ends fast-forward in a dialogue sequence. Awake raises a shared flag and, if fast-forward is on,
 * turns it off and locks the panel's toggle. It then schedules, through GlobalFuncs.RunMyCoroutine
 * with 1 passed, an action that unlocks the toggle and switches it off. Update resets
 * Time.timeScale to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// void SeqStopFastForward（）terminate掉快轉,並讓操作介面的快轉開關關閉、禁用1秒鐘
    /// <para>終止AVG的快轉</para>
    /// <para>如果你要在最後一個node,終結快轉,使用此語法alarm(SeqStopFastForward())</para>
    /// </summary>  
    public class SequencerCommandStopFastForward : SequencerCommand
    {
        protected void Awake()
        {
            GlobalValues.GameValues.IsAVGCommandStopFastForwardAWhile = true;
            Toggle toggle = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>();
            if (GlobalValues.GameValues.BtnFastForwardOn)
            {
                GlobalValues.GameValues.BtnFastForwardOn = false;
                toggle.interactable = false;
                UnityAction unityAction = () =>
                {
                    toggle.interactable = true;
                    toggle.isOn = false;
                };
                GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward], unityAction, 1);
            }
        }
        public void Update()
        {
            // This class calls no Stop, so the time scale is reset on every frame for as long as
            // the command is kept alive.
            Time.timeScale = 1;
        }
    }
}
