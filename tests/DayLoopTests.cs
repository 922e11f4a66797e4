// The day's actions from a new game's first morning: a work shift through the job panel and the time animation, an outing with its
// story event, rest to the end of the day and the next morning through the time states (ITimeState), a time-triggered story event and
// its countdown; then the rules of the story events' conditions and results.
using System;
using System.Linq;
using GlobalValues;
using UnityEngine;
using Xunit;

public class DayLoopTests
{
    static string Errors => string.Join("\n", Engine.Errors);

    /// <summary>A new game up to its first action slot (the morning's first slot waits).</summary>
    static PlayerData NewGame() => TestWorld.NewGame();

    /// <summary>Runs frames until an action slot waits for the player again, clicking through dialogue and the result message.</summary>
    static bool RunToNextSlot(int maxFrames = 600)
    {
        var box = GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.ResultMessage];
        return TestWorld.RunUntil(() =>
        {
            if (box.activeInHierarchy && box.GetComponentInChildren<UnityEngine.UI.Button>() is var btn && btn.interactable) btn.onClick.Invoke();
            return GameValues.stateController.TimeStateNow is var s && s.stateName.StartsWith("TimeState_State") && !GameValues.IsRunningTimeState
                && PixelCrushers.DialogueSystem.DialogueManager.currentConversationState == null && !box.activeInHierarchy;
        }, maxFrames) >= 0;
    }

    [Fact]
    public void AWorkShiftThatFailsEverySlotPaysTheAllBadShareAndAdvancesTime()
    {
        var pd = NewGame();
        int money = pd.Money, earned = pd.EarnedMoney, bugs = pd.Bugs, mine = pd.MineTP, church = pd.ChurchTP;
        var job = GameValues.JobDataArr.Single(j => j.ID == 1002);
        int index = Array.IndexOf(GameValues.JobDataArr, job);

        // the player opens the job panel and picks the mine job (its strength need is out of reach: success rate 0)
        var panel = GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobPanel];
        panel.SetActive(true);
        TestWorld.RunUntil(() => false, 2);
        panel.GetComponent<JobPanel>().custom_create_units[index].GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.Equal(index, GameValues.PlayerJobIndex);
        Assert.Equal(0f, JobExecute.GetRate());
        Assert.Equal("MineTP", GameValues.GotJobPointTechType);
        var execute = GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponent<UnityEngine.UI.Button>();
        Assert.True(execute.interactable);

        // work: two slots of the time animation, each failing, then the shift's result
        execute.onClick.Invoke();
        Assert.False(execute.interactable);
        Assert.True(RunToNextSlot(), "no slot waits after the shift\n" + Errors);
        Assert.Empty(Engine.Errors);

        Assert.Equal(bugs + 2 * JOB_PARAMETER.JOB_FAIL_ADD_BUG, pd.Bugs);
        int allBadMoney = Mathf.RoundToInt(job.GiveMoney * JOB_PARAMETER.RATE_ALL_FAIL_ONCE_GET_MONEY);
        int allBadPoint = Mathf.RoundToInt(job.TechPoint * JOB_PARAMETER.RATE_ALL_FAIL_ONCE_GET_POINT);
        Assert.Equal(money + allBadMoney, pd.Money);
        Assert.Equal(earned + allBadMoney, pd.EarnedMoney);
        Assert.Equal(mine + allBadPoint, pd.MineTP);
        Assert.Equal(church, pd.ChurchTP);
        Assert.Equal(0, pd.HasJobList.Single(j => j.ID == 1002).GoodTime);
        // slots 2 and 3 spent, the midday check passed: the afternoon's first slot (5) waits
        Assert.Equal(0, pd.LeftActionTime);
        Assert.Equal(5, pd.TimeNow);
        Assert.Equal(3, pd.ActionTimeNow);
        Assert.IsType<State5TimeState>(GameValues.stateController.TimeStateNow);
        Assert.True(GameValues.PlayerJobAllBad && GameValues.PlayerJobAllGood && GameValues.GotJobMoneyNow == 0, "the shift's totals are not reset");
    }

    [Fact]
    public void RestSpendsTheDayAndTheNextMorningStartsThroughTheTimeStates()
    {
        var pd = NewGame();
        int turns = pd.Turns, week = pd.Week, assessmentDay = pd.AssessmentDay;
        // two buffs as an item gives them: one day of extra day bugs, then three days of extra job money
        new BuffHandle().Add(1301);
        new BuffHandle().Add(1);
        Assert.Equal(new[] { 1, 3 }, pd.HasBuffList.Select(b => b.LeftDay));

        // rest: every slot left today is spent
        var rest = UnityEngine.Object.FindObjectsOfType<BtnDaySkip>(true).Single();
        rest.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        int left = TimeStateValues.ACTION_TIME_STATE_ARR.Length;
        Assert.Equal(left, GameValues.DaySkipLeftAction);

        // the day closes by itself after the last slot (8): the turn changes and the next morning's first slot waits
        Assert.True(TestWorld.RunUntil(() => pd.Turns == turns + 1, 600) >= 0, "the day does not end\n" + Errors);
        Assert.Equal(1, pd.TimeNow);
        Assert.Equal(1, pd.ActionTimeNow);
        Assert.Equal(assessmentDay - 1, pd.AssessmentDay);
        Assert.Equal(left + GAME_PARAMETER.DAY_BUGS_ADD + 3, pd.DayBugsAdd);
        // the one-day buff is gone, the buff after it still counted down
        Assert.Equal(new[] { 1 }, pd.HasBuffList.Select(b => b.ID));
        Assert.Equal(2, pd.HasBuffList[0].LeftDay);
        Assert.False(GameValues.IsStayUp);

        Assert.True(TestWorld.RunUntil(TestWorld.FirstActionSlotWaits, 600) >= 0, "the next morning's first slot does not wait\n" + Errors);
        Assert.Empty(Engine.Errors);
        Assert.Equal(week + 1, pd.Week);
        Assert.Equal("TimeState_State2", GameValues.stateController.TimeStateNow.stateName);
        Assert.Equal(GAME_PARAMETER.PlayerAction_ENUM.NOTHING, GameValues.PlayerActionNow);
    }

    /// <summary>The outing to spot 5001 from the first slot: its story event 13001 plays and the time of the outing is spent.</summary>
    static void GoOut(PlayerData pd)
    {
        // this turn's outing to spot 5001 offers story event 13001 (AVGData 13001: "1^4^5001")
        Assert.Equal(5001, GameValues.AdventureDataArr[0].ID);
        Assert.Equal(13001, pd.ThisTurnAdventureAVGIDList[0]);
        var spot = UnityEngine.Object.FindObjectsOfType<BtnAdventureUnitCtrl>(true).Single(b => b.name == "Spot_0");
        spot.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.Equal(GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE, GameValues.PlayerActionNow);
        Assert.Equal(13001, GameValues.NowExecuteAVGData.ID);
        Assert.True(TestWorld.RunUntil(() => pd.HasAVGList.Contains(13001) && GameValues.stateController.TimeStateNow is State3TimeState
            && !GameValues.IsRunningTimeState && PixelCrushers.DialogueSystem.DialogueManager.currentConversationState == null, 600) >= 0,
            "the outing does not end in the next slot\n" + Errors);
    }

    [Fact]
    public void AnOutingPlaysItsStoryEventAndSpendsItsTime()
    {
        var pd = NewGame();
        int money = pd.Money;
        Assert.DoesNotContain(2001, pd.HasBackpackItemList);

        GoOut(pd);
        Assert.Empty(Engine.Errors);

        // the event's results: money 995^200, item 2^2001
        Assert.Equal(money + 200, pd.Money);
        Assert.Contains(2001, pd.HasBackpackItemList);
        // one slot spent: slot 3 waits
        Assert.Equal(0, pd.LeftActionTime);
        Assert.Equal(3, pd.TimeNow);
        Assert.Equal(2, pd.ActionTimeNow);
        Assert.Equal(1, pd.Turns);
        Assert.Null(PixelCrushers.DialogueSystem.DialogueManager.currentConversationState);
        // a unique event played is not offered again
        Assert.Equal(-1, pd.ThisTurnAdventureAVGIDList[0]);
    }

    [Fact]
    public void ATimeTriggeredEventFiresAtNightAndItsCountdownTheNextMorning()
    {
        var pd = NewGame();
        GoOut(pd);
        int money = pd.Money;

        // rest: at night (slot 8) of the first day event 13002 fires (turn 1, time 8, seen 13001, week 1) and starts countdown 13003@1
        UnityEngine.Object.FindObjectsOfType<BtnDaySkip>(true).Single().GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.True(TestWorld.RunUntil(() => pd.HasAVGList.Contains(13002), 600) >= 0, "event 13002 does not fire\n" + Errors);
        Assert.Equal(1, pd.Turns);
        Assert.Equal(8, pd.TimeNow);
        Assert.Equal(1, pd.CountdownAVGTurnDict[13003]);

        // the next morning (slot 1) the countdown is due: 13003 plays (995^77) and leaves the countdowns
        Assert.True(TestWorld.RunUntil(TestWorld.FirstActionSlotWaits, 600) >= 0, "the next morning's first slot does not wait\n" + Errors);
        Assert.Empty(Engine.Errors);
        Assert.Equal(2, pd.Turns);
        Assert.Contains(13003, pd.HasAVGList);
        Assert.Empty(pd.CountdownAVGTurnDict);
        Assert.Equal(money + 77, pd.Money);
    }

    static bool Matches(int avgID) => AVGManager.CheckConditionMatch(Array.FindIndex(GameValues.AVGDataArr, a => a.ID == avgID));

    [Fact]
    public void StoryEventConditionsCombineSeenEventsWeeksAttributesAndChance()
    {
        var pd = NewGame();
        // seen events: "a&b" needs both, "aorb" either (10001 is the opening, seen)
        Assert.False(Matches(13011));
        Assert.True(Matches(13012));
        pd.HasAVGList.Add(13001);
        Assert.True(Matches(13011));
        pd.HasAVGList.Remove(10001);
        Assert.False(Matches(13011));
        Assert.True(Matches(13012));

        // week "1or3"
        pd.Week = 1; Assert.True(Matches(13013));
        pd.Week = 2; Assert.False(Matches(13013));
        pd.Week = 3; Assert.True(Matches(13013));

        // attributes: Strength at least 30 (>=), Bugs below 50 (type 9 turns the test round)
        pd.Strength = 30; pd.Bugs = 49; Assert.True(Matches(13014));
        pd.Strength = 29; Assert.False(Matches(13014));
        pd.Strength = 30; pd.Bugs = 50; Assert.False(Matches(13014));

        // chance: 100 always passes, -1 never
        for (int i = 0; i < 20; i++)
        {
            Assert.True(Matches(13015));
            Assert.False(Matches(13016));
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StoryEventResultsPayMoneyGiveItemsAndStartOneCountdownPerEvent()
    {
        var pd = NewGame();
        var data = GameValues.AVGDataArr.Single(a => a.ID == 13017); // 995^-30, 2^2001, 6^13003@2
        int money = pd.Money;
        var avg = new AVGManager();

        // a check only describes the results
        Assert.NotEqual("", avg.DealAndGetAVGResultMSG(data, true));
        Assert.Equal(money, pd.Money);
        Assert.DoesNotContain(2001, pd.HasBackpackItemList);
        Assert.False(pd.CountdownAVGTurnDict.ContainsKey(13003));

        avg.DealAndGetAVGResultMSG(data);
        Assert.Equal(money - 30, pd.Money);
        Assert.Contains(2001, pd.HasBackpackItemList);
        Assert.Equal(2, pd.CountdownAVGTurnDict[13003]);

        // a countdown already running for that event keeps its turns
        pd.CountdownAVGTurnDict[13003] = 1;
        avg.DealAndGetAVGResultMSG(data);
        Assert.Equal(money - 60, pd.Money);
        Assert.Equal(1, pd.CountdownAVGTurnDict[13003]);
        Assert.Empty(Engine.Errors);
    }
}
