/*
 * Six time-state classes that each keep the StateController they were built with and, when
 * HandleEvent is called, pass it to the inherited handle's TimeAnimeResultHandle. They differ only
 * in the fixed string returned by stateName, so a caller can tell them apart only by that name.
 * The controller reference is the only state each one holds.
 */
using GlobalValues;
using UnityEngine;
public class State2AnimeResultState : TimeStateParent, ITimeState
{
    /// <summary>
    /// Set once by the constructor and passed unchanged on every HandleEvent call.
    /// </summary>
    private StateController this_controller;

    /// <summary>
    /// Fixed per class; this string is the only difference between these six result states.
    /// </summary>
    public string stateName => "AnimeResultState_State2";

    public State2AnimeResultState(StateController controller)
    {
        this_controller = controller;
    }

    /// <summary>
    /// Does no work of its own; the result handling happens in the inherited handle.
    /// </summary>
    public void HandleEvent()
    {
        handle.TimeAnimeResultHandle(this_controller);
    }
}
public class State3AnimeResultState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AnimeResultState_State3";

    public State3AnimeResultState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeResultHandle(this_controller);
    }
}

public class State5AnimeResultState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AnimeResultState_State5";

    public State5AnimeResultState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeResultHandle(this_controller);
    }
}

public class State6AnimeResultState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AnimeResultState_State6";

    public State6AnimeResultState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeResultHandle(this_controller);
    }
}
public class State7AnimeResultState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AnimeResultState_State7";

    public State7AnimeResultState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeResultHandle(this_controller);
    }
}
/// <summary>
/// Carries the StayUp suffix in its name but handles events exactly like the other result states.
/// </summary>
public class State8AnimeResultStateStayUp : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AnimeResultState_State8_StayUp";

    public State8AnimeResultStateStayUp(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeResultHandle(this_controller);
    }
}
