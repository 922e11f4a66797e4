/*
 * Base for time-state classes, giving each instance its own TimeStateEventFlowHandle.
 */
using UnityEngine;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;
using PixelCrushers.DialogueSystem;

public class TimeStateParent
{
    protected TimeStateEventFlowHandle handle = new TimeStateEventFlowHandle();
}
