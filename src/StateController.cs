/*
 * Builds and holds the objects that drive a day's time flow, and rolls the game over to the next
 * day. The constructor uses reflection to turn five class-name lists from
 * GlobalValues.TimeStateValues into five ITimeState arrays, handing each instance this controller.
 * TimeStateNow points at the active state. HandleTimeEvent locks parts of the UI and then
 * delegates to that state, whose HandleEvent forwards the controller to one of the inherited
 * `handle` methods: CheckAVGTimeHandle, TimeAVGHandle, ActionTimeEndAVGHandle or ActionTimeHandle.
 * AfterClickBtnDayResult resets the clock to the first morning slot, recomputes the day's bug
 * increment, ages buffs and plays the day-change panel. DealLeftTime turns an action's cost into
 * LeftActionTime and may set the stay-up flag that AfterClickBtnDayResult later reads.
 */
using UnityEngine;
using Doozy.Engine.UI;
using System;
using TMPro;
using UnityEngine.UI;

public class StateController
{

    /// <summary>
    /// Stays null only until the constructor assigns flowTimeStateArr[0]. If the flow name list is
    /// empty, that index throws IndexOutOfRangeException and the controller is never built.
    /// </summary>
    private ITimeState _timeState = null;
    /// <summary>
    /// Each array is sized from its name list, so slot i always holds an instance of the class
    /// named at index i of that list.
    /// </summary>
    public ITimeState[] flowTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR.Length];
    public ITimeState[] AVGTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR.Length];
    public ITimeState[] animeTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR.Length];
    public ITimeState[] animeResultTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR.Length];
    public ITimeState[] ActionTimeEndAVGStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR.Length];
    /// <summary>
    /// 流程
    /// </summary>
    public StateController()
    {
        // Type.GetType is called with throwOnError true, so a misspelt or unresolvable name throws
        // at construction instead of leaving a null slot. The state classes here are in the global
        // namespace, so their bare class names resolve from this assembly.
        for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR.Length; i++)
        {
            Type type = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR[i], true);
            // Activator needs a public constructor taking a StateController, as every state class
            // in this file declares; otherwise it throws MissingMethodException. A type that
            // doesn't implement ITimeState fails the cast instead. Passing `this` is what lets
            // each state's HandleEvent reach back to this controller.
            flowTimeStateArr[i] = (ITimeState)Activator.CreateInstance(type, new object[] { this });
        }

        for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR.Length; i++)
        {
            Type type = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR[i], true);
            AVGTimeStateArr[i] = (ITimeState)Activator.CreateInstance(type, new object[] { this });
        }

        for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR.Length; i++)
        {
            Type type = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR[i], true);
            animeTimeStateArr[i] = (ITimeState)Activator.CreateInstance(type, new object[] { this });
        }

        for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR.Length; i++)
        {
            Type type = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR[i], true);
            animeResultTimeStateArr[i] = (ITimeState)Activator.CreateInstance(type, new object[] { this});
        }

        for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR.Length; i++)
        {
            Type type = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR[i], true);
            ActionTimeEndAVGStateArr[i] = (ITimeState)Activator.CreateInstance(type, new object[] { this });
        }
        // A new controller always starts at the first entry of the flow list.
        _timeState = flowTimeStateArr[0];
    }

    /// <summary>
    /// Replaces all five arrays with freshly constructed instances, in the same order as the
    /// constructor. _timeState is not reassigned, so TimeStateNow still refers to an instance from
    /// the old arrays until something sets it again. Comparing it by reference with the new array
    /// entries would therefore fail.
    /// </summary>
    public void ChangeTimeState()
    {
        flowTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR.Length];
        AVGTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR.Length];
        animeTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR.Length];
        animeResultTimeStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR.Length];
        ActionTimeEndAVGStateArr = new ITimeState[GlobalValues.TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR.Length];

        for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR.Length; i++)
        {
            Type type = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR[i], true);
            flowTimeStateArr[i] = (ITimeState)Activator.CreateInstance(type, new object[] { this });
        }

        for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR.Length; i++)
        {
            Type type = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_AVG_CLASS_NAME_ARR[i], true);
            AVGTimeStateArr[i] = (ITimeState)Activator.CreateInstance(type, new object[] { this });
        }

        for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR.Length; i++)
        {
            Type type = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_ANIME_CLASS_NAME_ARR[i], true);
            animeTimeStateArr[i] = (ITimeState)Activator.CreateInstance(type, new object[] { this });
        }

        for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR.Length; i++)
        {
            Type type = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR[i], true);
            animeResultTimeStateArr[i] = (ITimeState)Activator.CreateInstance(type, new object[] { this });
        }

        for (int i = 0; i < GlobalValues.TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR.Length; i++)
        {
            Type type = Type.GetType(GlobalValues.TimeStateValues.TIME_STATE_END_AVG_CLASS_NAME_ARR[i], true);
            ActionTimeEndAVGStateArr[i] = (ITimeState)Activator.CreateInstance(type, new object[] { this });
        }
    }

    /// <summary>
    /// The setter is how the day rollover below, and any other holder of the controller, moves the
    /// flow to another state object.
    /// </summary>
    public ITimeState TimeStateNow
    {
        get => _timeState;
        set => _timeState = value;
    }

    /// <summary>
    /// Sets IsRunningTimeState, blocks right-click, disables the settings toggle and hides the
    /// mouse tip before the active state runs. Nothing here restores them, so whatever the state's
    /// handler leads to has to undo these global changes.
    /// </summary>
    public void HandleTimeEvent()
    {
        GlobalValues.GameValues.IsRunningTimeState = true;
        GlobalValues.GameValues.isCouldRightClick = false;
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = false;
        GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.MouseTip].SetActive(false);

        _timeState.HandleEvent();
    }

    /// <summary>
    /// Acts on the controller passed in, not on `this`: the TimeStateNow assignment below changes
    /// this_controller. GlobalValues itself is shared global state.
    /// </summary>
    public void AfterClickBtnDayResult(StateController this_controller)
    {
        GlobalFuncs.SystemMsgAddWords("深夜換早上動畫");

        //關閉每日結算並開啟時間點Panel
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(3).GetComponentInChildren<UIView>().Hide(false);
        // Child indices 3, 2 and 1 of the main background group are fixed positions. Child 3 gets
        // Hide(false) while 2 and 1 are hidden with InstantHide.
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(2).GetComponentInChildren<UIView>().InstantHide();
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(1).GetComponentInChildren<UIView>().InstantHide();

        //開啟早上Panel下特效
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(true);
        // Of the four FX children, only child 0 is left active. The others are switched off
        // explicitly, so an effect left on from an earlier time of day doesn't stay visible.
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(false);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(false);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(3).gameObject.SetActive(false);

        //關閉日期結算大圖
        GameObject ADVPanel_DayResult = GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.BG].transform.GetChild(1).gameObject;
        // InstantHide is used when the result object is inactive in the hierarchy, and Hide(false)
        // only while it is visible.
        if (ADVPanel_DayResult.activeInHierarchy)
            ADVPanel_DayResult.GetComponentInChildren<UIView>().Hide(false);
        else ADVPanel_DayResult.GetComponentInChildren<UIView>().InstantHide();

        //state設為早上第一回合
        this_controller.TimeStateNow = this_controller.flowTimeStateArr[0];

        //不管有多少剩餘時間皆設為早上第一回合
        GlobalValues.GameValues.PlayerData.ActionTimeNow = 1;
        // The clock returns to slot 1 whatever time was left. Turns goes up by one and
        // AssessmentDay goes down by one on every call, and AssessmentDay has no lower bound here.
        GlobalValues.GameValues.PlayerData.TimeNow = 1;
        GlobalValues.GameValues.PlayerData.Turns++;
        GlobalValues.GameValues.PlayerData.AssessmentDay--;

        // Stay-up takes precedence over the item flag. If StayUpOverTime is 2 and STAY_UP_BUGS_ADD
        // were 5, DayBugsAdd becomes -2 + 5 = 3. In the item branch, with DaySkipLeftAction 1,
        // DAY_BUGS_ADD 2 and DAY_BUG_ITEM_MULTI 2, the result is (1 + 2) * 2 = 6.
        if (GlobalValues.GameValues.IsStayUp)//day上班BUG值 = 固定值 - 時間超出;
            GlobalValues.GameValues.PlayerData.DayBugsAdd = -GlobalValues.GameValues.StayUpOverTime + GlobalValues.GAME_PARAMETER.STAY_UP_BUGS_ADD;
        else if (GlobalValues.GameValues.IsUseItemDayBugsAdd)//day上班BUG值 = (昨日行動不足 + 固定值) * 2;
            GlobalValues.GameValues.PlayerData.DayBugsAdd = (GlobalValues.GameValues.DaySkipLeftAction + GlobalValues.GAME_PARAMETER.DAY_BUGS_ADD) * GlobalValues.GAME_PARAMETER.DAY_BUG_ITEM_MULTI;
        else //day上班BUG值 = 昨日行動不足 + 固定值;
            GlobalValues.GameValues.PlayerData.DayBugsAdd = GlobalValues.GameValues.DaySkipLeftAction + GlobalValues.GAME_PARAMETER.DAY_BUGS_ADD;

        //=======================================Buff===========================================//
        //BUFF對day上班BUG值修正
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasBuffList.Count; i++)
        {
            // Array.Find returns null when no BuffData has the owned buff's ID. That case is
            // reported to both the in-game system message and the Unity log, then skipped, so one
            // bad ID doesn't stop the other buffs from applying.
            BuffData result = System.Array.Find(GlobalValues.GameValues.BuffDataArr, x => x.ID == GlobalValues.GameValues.PlayerData.HasBuffList[i].ID);
            if (result == null)
            {
                string Warn_message = "HasBuffList裡ID為[" + GlobalValues.GameValues.PlayerData.HasBuffList[i].ID + "]不存在於BuffData";
                GlobalFuncs.SystemMsgAddWords(Warn_message, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(Warn_message);
                continue;
            }
            // Only type 2 buffs change DayBugsAdd, and their Value is added after the base
            // formula. In the item branch this means buffs are not doubled: 6 + 1 = 7.
            if (result.Type == 2) GlobalValues.GameValues.PlayerData.DayBugsAdd += result.Value;
        }
        // The loop below decrements i after RemoveAt(i), so the entry that moves into slot i is
        // checked on the next pass. This keeps the index right only if RemoveAt removes entry i of
        // HasBuffList.
        BuffHandle RM_Buff_handle = new BuffHandle();

        //buff(BUG類型與PRO類型)存在日期減一並刪除到期的
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasBuffList.Count; i++)
        {
            // Buffs whose LeftDay is already 0 or less are neither counted down nor removed, so
            // they persist. A buff with LeftDay 1 drops to 0 and is removed the same day, while
            // one with LeftDay 3 becomes 2.
            if (GlobalValues.GameValues.PlayerData.HasBuffList[i].LeftDay > 0)
            {
                // Runs after the type 2 totals above, so a buff expiring today still adds to
                // today's DayBugsAdd.
                GlobalValues.GameValues.PlayerData.HasBuffList[i].LeftDay--;
                if (GlobalValues.GameValues.PlayerData.HasBuffList[i].LeftDay <= 0)
                {
                    RM_Buff_handle.RemoveAt(i);
                    i--;
                }
            }
        }


        //初始化下一日變數
        GlobalValues.GameValues.DaySkipLeftAction = 0;
        // DaySkipLeftAction is cleared only after the bug formula has used it. The stay-up icon is
        // set from IsStayUp before that flag is cleared a few lines below, so this order has to be
        // kept.
        if (GlobalValues.GameValues.IsStayUp)//顯示熬夜圖示
        {
            GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnStayUpObj].SetActive(true);
        }
        else
        {
            GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnStayUpObj].SetActive(false);
        }
        GlobalValues.GameValues.IsStayUp = false;
        // Marks the coming turn as the first of the day for code that reads IsDayFirstTurn.
        GlobalValues.GameValues.IsDayFirstTurn = true;

        //所有時間點狀態換成Normal
        for (int i = 1; i <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR_Normal.Length; i++)
            GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i.ToString())].GetComponent<Animator>().Play("Normal");

        //開啟換日面板
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].SetActive(true);
        // The panel is activated before Show is called on its UIView. The loop just above builds
        // enum names "ActionTime1" onward, one per entry of ACTION_TIME_STATE_ARR_Normal, so each
        // name must exist in MainPanelObjsDict_ENUM or Enum.Parse throws.
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].GetComponentInChildren<UIView>().Show(false);

        // Called on the same panel object that RunMyCoroutine is given just below, before Func is
        // handed over.
        GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel]);

        // Splits Month and Day into their first two elements, for example "07" into 0 and 7, to
        // drive the two digit displays of each. Both values need at least two elements and digit
        // content. A one-element value throws IndexOutOfRangeException, and a non-digit makes
        // int.Parse throw FormatException.
        UnityEngine.Events.UnityAction Func = delegate ()
        {
            int month_one = int.Parse(GlobalValues.GameValues.Month[0].ToString());
            int month_two = int.Parse(GlobalValues.GameValues.Month[1].ToString());
            int day_one = int.Parse(GlobalValues.GameValues.Day[0].ToString());
            int day_two = int.Parse(GlobalValues.GameValues.Day[1].ToString());
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnMonth].transform.GetChild(0).gameObject, month_one, false);
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnMonth].transform.GetChild(1).gameObject, month_two, false);
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnDay].transform.GetChild(0).gameObject, day_one, false);
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnDay].transform.GetChild(1).gameObject, day_two, false);
        };
        // Month and Day are read when Func runs, not when this line runs, so the panel shows
        // whatever values they hold at that time.
        GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel], Func, 1.0f);
    }


    /// <summary>
    /// The stay-up test compares against the Normal array's length plus one, while StayUpOverTime
    /// and LeftActionTime are computed from ACTION_TIME_STATE_ARR's length. If both arrays had 5
    /// entries, ActionTimeNow 4 with costTime 3 gives 7 &gt; 6, which sets stay-up with overtime 7
    /// - 6 = 1 and LeftActionTime (5 - 4) + 2 = 3. With costTime 2, 6 &gt; 6 is false, so
    /// LeftActionTime is simply 2.
    /// </summary>
    public void DealLeftTime(int costTime)
    {
        if ((costTime + GlobalValues.GameValues.PlayerData.ActionTimeNow) > (GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR_Normal.Length +1 ))
        {
            GlobalFuncs.SystemMsgAddWords("[熬夜狀態]");
            GlobalValues.GameValues.StayUpOverTime = costTime + GlobalValues.GameValues.PlayerData.ActionTimeNow - (GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1);
            GlobalValues.GameValues.PlayerData.LeftActionTime = (GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length - GlobalValues.GameValues.PlayerData.ActionTimeNow) +2;
            // Only set here and cleared by AfterClickBtnDayResult, which reads it first for the
            // bug formula and the stay-up icon.
            GlobalValues.GameValues.IsStayUp = true;
        }
        else GlobalValues.GameValues.PlayerData.LeftActionTime = costTime;
    }


}

/// <summary>
/// Has no TimeNow check, unlike the 4, 8 and 9 variants, and forwards to CheckAVGTimeHandle.
/// </summary>
public class State1TimeState : TimeStateParent, ITimeState
{
    /// <summary>
    /// Kept only so it can be passed to the inherited handler. Each state in this file is bound to
    /// the controller that created it.
    /// </summary>
    private StateController this_controller;

    public string stateName => "TimeState_State1";


    public State1TimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.CheckAVGTimeHandle(this_controller);
    }
}

public class State4TimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "TimeState_State4";


    public State4TimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        // A mismatch is logged but not acted on: CheckAVGTimeHandle still runs with the unexpected
        // TimeNow.
        if (GlobalValues.GameValues.PlayerData.TimeNow != 4) Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是4)");

        handle.CheckAVGTimeHandle(this_controller);
    }
}

public class State8TimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "TimeState_State8";


    public State8TimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        // Expects TimeNow 8. The stay-up variant further down expects the same TimeNow, paired
        // with ActionTimeNow 6.
        if (GlobalValues.GameValues.PlayerData.TimeNow != 8) Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是8)");

        handle.CheckAVGTimeHandle(this_controller);
    }
}

public class State9TimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "TimeState_State9";


    public State9TimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        // Expects TimeNow 9, the highest TimeNow any check in this file expects.
        if (GlobalValues.GameValues.PlayerData.TimeNow != 9) Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是9)");

        handle.CheckAVGTimeHandle(this_controller);
    }
}

/// <summary>
/// Has no checks before forwarding to TimeAVGHandle. The 4, 8 and 9 AVG variants are identical
/// apart from stateName.
/// </summary>
public class State1AVGState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AVGState_State1";


    public State1AVGState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        // Which AVG state instance is active decides only which stateName the handler sees, since
        // the body is the same in all four.
        handle.TimeAVGHandle(this_controller);
    }
}

public class State4AVGState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AVGState_State4";


    public State4AVGState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAVGHandle(this_controller);
    }
}

public class State8AVGState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AVGState_State8";


    public State8AVGState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAVGHandle(this_controller);
    }
}

public class State9AVGState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "AVGState_State9";


    public State9AVGState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAVGHandle(this_controller);
    }
}

/// <summary>
/// Forwards to ActionTimeEndAVGHandle without checks. The 3, 5, 6, 7 and stay-up variants differ
/// from it only in stateName.
/// </summary>
public class State2TimeEndAVGState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "ActionTimeEndAVGState_State2";

    public State2TimeEndAVGState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        // Passes the owning controller so the handler can change TimeStateNow or read its arrays.
        handle.ActionTimeEndAVGHandle(this_controller);
    }
}

public class State3TimeEndAVGState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "ActionTimeEndAVGState_State3";


    public State3TimeEndAVGState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.ActionTimeEndAVGHandle(this_controller);
    }
}

public class State5TimeEndAVGState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "ActionTimeEndAVGState_State5";


    public State5TimeEndAVGState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.ActionTimeEndAVGHandle(this_controller);
    }
}

public class State6TimeEndAVGState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "ActionTimeEndAVGState_State6";


    public State6TimeEndAVGState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.ActionTimeEndAVGHandle(this_controller);
    }
}

public class State7TimeEndAVGState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "ActionTimeEndAVGState_State7";


    public State7TimeEndAVGState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.ActionTimeEndAVGHandle(this_controller);
    }
}

public class State8TimeEndAVGStateStayUp : TimeStateParent, ITimeState
{
    private StateController this_controller;

    /// <summary>
    /// The string is used exactly as written. Any lookup by stateName has to match this spelling.
    /// </summary>
    public string stateName => "ActionTimeEndAVGState_State8_stayYp";


    public State8TimeEndAVGStateStayUp(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.ActionTimeEndAVGHandle(this_controller);
    }
}

/// <summary>
/// The paired checks across these action-time states map action slots to TimeNow as 1→2, 2→3, 3→5,
/// 4→6, 5→7 and 6→8. TimeNow 4 and 8 have their own check states as well, and 1 and 9 do not appear
/// in these pairs.
/// </summary>
public class State2TimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "TimeState_State2";


    public State2TimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        // Both checks only log. ActionTimeHandle runs even when the counters disagree, so the log
        // is the only sign of a desynchronised clock.
        if (GlobalValues.GameValues.PlayerData.ActionTimeNow != 1) Debug.LogError("ActionTimeNow:" + GlobalValues.GameValues.PlayerData.ActionTimeNow + "(一定要是1)");
        if (GlobalValues.GameValues.PlayerData.TimeNow != 2) Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是2)");

        handle.ActionTimeHandle(this_controller);
    }
}

public class State3TimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "TimeState_State3";


    public State3TimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        if (GlobalValues.GameValues.PlayerData.ActionTimeNow != 2) Debug.LogError("ActionTimeNow:" + GlobalValues.GameValues.PlayerData.ActionTimeNow + "(一定要是2)");
        if (GlobalValues.GameValues.PlayerData.TimeNow != 3) Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是3)");

        handle.ActionTimeHandle(this_controller);
    }
}

public class State5TimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "TimeState_State5";


    public State5TimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        if (GlobalValues.GameValues.PlayerData.ActionTimeNow != 3) Debug.LogError("ActionTimeNow:" + GlobalValues.GameValues.PlayerData.ActionTimeNow + "(一定要是3)");
        if (GlobalValues.GameValues.PlayerData.TimeNow != 5) Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是5)");

        // Expects the third action slot at TimeNow 5. TimeNow 4 falls between slots 2 and 3.
        handle.ActionTimeHandle(this_controller);
    }
}

public class State6TimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "TimeState_State6";


    public State6TimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        if (GlobalValues.GameValues.PlayerData.ActionTimeNow != 4) Debug.LogError("ActionTimeNow:" + GlobalValues.GameValues.PlayerData.ActionTimeNow + "(一定要是4)");
        if (GlobalValues.GameValues.PlayerData.TimeNow != 6) Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是6)");

        handle.ActionTimeHandle(this_controller);
    }
}

public class State7TimeState : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "TimeState_State7";


    public State7TimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        if (GlobalValues.GameValues.PlayerData.ActionTimeNow != 5) Debug.LogError("ActionTimeNow:" + GlobalValues.GameValues.PlayerData.ActionTimeNow + "(一定要是5)");
        if (GlobalValues.GameValues.PlayerData.TimeNow != 7) Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是7)");

        handle.ActionTimeHandle(this_controller);
    }
}

/// <summary>
/// The sixth action slot, expected at TimeNow 8, which lies beyond the 5 slots the other action
/// states cover.
/// </summary>
public class State8TimeStateStayUp : TimeStateParent, ITimeState
{
    private StateController this_controller;

    public string stateName => "TimeState_State8_StayUp";


    public State8TimeStateStayUp(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        if (GlobalValues.GameValues.PlayerData.ActionTimeNow != 6) Debug.LogError("ActionTimeNow:" + GlobalValues.GameValues.PlayerData.ActionTimeNow + "(一定要是6)");
        if (GlobalValues.GameValues.PlayerData.TimeNow != 8) Debug.LogError("TimeNow:" + GlobalValues.GameValues.PlayerData.TimeNow + "(一定要是8)");

        // Handled like the normal action slots, through ActionTimeHandle.
        handle.ActionTimeHandle(this_controller);
    }
}
