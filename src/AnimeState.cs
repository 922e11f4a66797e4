/*
 * Six time-state classes built to the same pattern as the result states, except that HandleEvent
 * routes the stored StateController to the inherited handle's TimeAnimeHandle. Each one stores the
 * controller given at construction and reports a fixed name through stateName. That name is the
 * only thing that distinguishes one class from another.
 */
using GlobalValues;
using UnityEngine;
public class State2AnimeState : TimeStateParent, ITimeState
{
    /// <summary>
    /// Assigned only in the constructor and passed unchanged to TimeAnimeHandle.
    /// </summary>
    private StateController this_controller;

    /// <summary>
    /// Fixed per class and the only member that differs among these states.
    /// </summary>
    public string stateName => "AnimeState_State2";

    public State2AnimeState(StateController controller)
    {
        this_controller = controller;
    }

    /// <summary>
    /// Passes the controller on; the inherited handle does the anime handling.
    /// </summary>
    public void HandleEvent()
    {
        handle.TimeAnimeHandle(this_controller);
    }
}
public class State3AnimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AnimeState_State3";

    public State3AnimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeHandle(this_controller);
    }
}

public class State5AnimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AnimeState_State5";

    public State5AnimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeHandle(this_controller);
    }
}

public class State6AnimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AnimeState_State6";

    public State6AnimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeHandle(this_controller);
    }
}
public class State7AnimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AnimeState_State7";

    public State7AnimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeHandle(this_controller);
    }
}
/// <summary>
/// Differs from the others only by the StayUp suffix in stateName.
/// </summary>
public class State8AnimeStateStayUp : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AnimeState_State8_StayUp";

    public State8AnimeStateStayUp(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeHandle(this_controller);
    }
}
