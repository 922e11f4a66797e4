// The day's actions from a new game's first morning: a week of work shifts from the job window's rows and rests from the main menu,
// clicked as the slots appear (the time animation, the day's end, the next morning through the time states (ITimeState), the auto-save);
// rest with the buffs of an item found on an outing, a time-triggered story event and its countdown;
// then the rules of the story events' conditions and results.
using System;
using System.IO;
using System.Linq;
using GlobalValues;
using UnityEngine;
using Xunit;

public class DayLoopTests
{

    /// <summary>A new game up to its first action slot (the morning's first slot waits).</summary>
    static PlayerData NewGame() => TestWorld.NewGame();

    static GameObject RestButton => GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Group_Btns_MainMenu].transform.Find("BtnDaySkip").gameObject;

    /// <summary>A work shift: the player opens the job window from the main menu, reads its rows (one per job: an owned job shows its
    /// title and button, the others none), picks the job's row, reads its success rate and works; the shift pays by the rules.</summary>
    static void Work(PlayerData pd, int jobID, string title, string rate)
    {
        TestWorld.Click(GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.MenuBtn]);
        TestWorld.ShowsLabel(GameObjs.UITextObjsDict_ENUM.Job_Title);
        var rows = GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units;
        Assert.Equal(GameValues.JobDataArr.Length, rows.Length);
        for (int i = 0; i < rows.Length; i++)
        {
            bool owned = pd.HasJobList.Any(j => j.ID == GameValues.JobDataArr[i].ID);
            Assert.Equal(owned, rows[i].transform.Find("Group_Btn_Lv1").gameObject.activeInHierarchy);
            Assert.Equal(owned, rows[i].transform.Find("textMesh_title").gameObject.activeSelf);
        }
        var row = rows[Array.FindIndex(GameValues.JobDataArr, j => j.ID == jobID)].transform;
        Assert.Equal(title, row.Find("textMesh_title").GetComponent<TMPro.TextMeshProUGUI>().text);
        TestWorld.Click(row.Find("Group_Btn_Lv1").gameObject);
        Assert.Equal(rate, GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.Job_Rate].GetComponent<TMPro.TextMeshProUGUI>().text);

        var job = GameValues.JobDataArr[GameValues.PlayerJobIndex];
        Assert.Equal(jobID, job.ID);
        Func<int> points = () => (int)typeof(PlayerData).GetProperty(job.TechType).GetValue(pd);
        int money = pd.Money, earned = pd.EarnedMoney, bugs = pd.Bugs, tp = points(), good = pd.HasJobList.Single(j => j.ID == jobID).GoodTime;
        int slot = pd.ActionTimeNow;
        var execute = GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute];
        TestWorld.Click(execute);
        Assert.False(execute.GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.True(TestWorld.ReadToNextSlot(), "no slot waits after the shift\n" + TestWorld.Errors);

        // each slot of the shift succeeds (its pay) or fails (a bug); a shift without a success pays the all-bad share
        int wins = pd.HasJobList.Single(j => j.ID == jobID).GoodTime - good, fails = job.NeedActionTime - wins;
        int pay = wins == 0 ? Mathf.RoundToInt(job.GiveMoney * JOB_PARAMETER.RATE_ALL_FAIL_ONCE_GET_MONEY) : wins * job.GiveMoney;
        int gain = wins == 0 ? Mathf.RoundToInt(job.TechPoint * JOB_PARAMETER.RATE_ALL_FAIL_ONCE_GET_POINT) : wins * job.TechPoint;
        Assert.Equal(bugs + fails * JOB_PARAMETER.JOB_FAIL_ADD_BUG, pd.Bugs);
        Assert.Equal(money + pay, pd.Money);
        Assert.Equal(earned + pay, pd.EarnedMoney);
        Assert.Equal(tp + gain, points());
        Assert.True(GameValues.PlayerJobAllBad && GameValues.PlayerJobAllGood && GameValues.GotJobMoneyNow == 0, "the shift's totals are not reset");
        // its slots spent (the midday check passed over): the next action slot waits
        Assert.Equal(0, pd.LeftActionTime);
        Assert.Equal(slot + job.NeedActionTime, pd.ActionTimeNow);
        Assert.Equal(TimeStateValues.ACTION_TIME_STATE_ARR[pd.ActionTimeNow - 1], pd.TimeNow);
    }

    [Fact]
    public void AWeekOfWorkAndRestRunsFromTheMainMenu()
    {
        var pd = NewGame();
        string autoSave = DataManager.GetFilePath("SaveFile/Save_auto.file");
        if (File.Exists(autoSave)) File.Delete(autoSave);
        for (int day = 0; day < 7; day++)
        {
            int turns = pd.Turns, week = pd.Week;
            if (day % 2 == 0 && week != 7)
            {
                // a working day: after the morning's talk, a shift at the church (its needs met) or the mine (its strength need out of
                // reach: it always fails), then rest
                Assert.True(TestWorld.ReadToNextSlot(), "the morning's talk does not end\n" + TestWorld.Errors);
                if (day % 4 == 0) Work(pd, 1001, "Church", "Low");
                else Work(pd, 1002, "Mine", "No chance");
            }
            else
            {
                // a day of rest, clicked as the morning slot appears or a few frames later; on Sunday there is no work
                for (int i = 0; i < day / 2; i++) Engine.Frame();
                Assert.Equal(week != 7, GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.MenuBtn].activeInHierarchy);
            }
            int left = TimeStateValues.ACTION_TIME_STATE_ARR.Length - pd.ActionTimeNow + 1;
            TestWorld.Click(RestButton);
            Assert.Equal(left, GameValues.DaySkipLeftAction);

            // the day closes by itself after the last slot: the turn and the day of the week change, the next morning's slot appears
            Assert.True(TestWorld.RunUntil(() => pd.Turns == turns + 1 && GameValues.stateController.TimeStateNow is State2TimeState
                && !GameValues.IsRunningTimeState, 600) >= 0, "day " + day + " does not end\n" + TestWorld.Errors);
            Assert.Equal(week % 7 + 1, pd.Week);
            Assert.Equal((2, 1), (pd.TimeNow, pd.ActionTimeNow));
            Assert.Equal(left + GAME_PARAMETER.DAY_BUGS_ADD, pd.DayBugsAdd);
        }
        // the robot's talk on the morning of the fifth day of the week saved the run to the auto slot
        Assert.True(TestWorld.ReadToNextSlot());
        Assert.Empty(Engine.Errors);
        Assert.True(File.Exists(autoSave));
    }

    [Fact]
    public void RestSpendsTheDayAndTheNextMorningStartsThroughTheTimeStates()
    {
        var pd = NewGame();
        int turns = pd.Turns, week = pd.Week, assessmentDay = pd.AssessmentDay;
        // the riverside's event finds the Spare Fuse (item 2003); used from the backpack it gives two buffs: one day of extra day bugs,
        // then three days of extra job money
        GoOut(pd, 1, 15001);
        var bag = GameObjs.BackpackPanelObjsDict;
        TestWorld.Click(bag[GameObjs.BackpackPanelObjsDict_ENUM.MenuBtn]);
        TestWorld.RunUntil(() => false, 3);
        var items = bag[GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel].GetComponentInChildren<BackpackPanel>();
        var fuse = items.list_group_obj.GetComponentsInChildren<BtnBackpackUnit>().Single();
        Assert.Equal("Spare Fuse", fuse.transform.Find("textMesh_name").GetComponent<TMPro.TextMeshProUGUI>().text);
        TestWorld.Click(fuse.gameObject);
        TestWorld.Click(items.DesBtnObj);
        Assert.True(TestWorld.ReadToNextSlot(), "no slot waits after the item's use\n" + TestWorld.Errors);
        TestWorld.Click(bag[GameObjs.BackpackPanelObjsDict_ENUM.BackpackPanel].GetComponentInChildren<BtnCloseBackpack>().gameObject);
        Assert.Equal(new[] { 1301, 1 }, pd.HasBuffList.Select(b => b.ID));
        Assert.Equal(new[] { 1, 3 }, pd.HasBuffList.Select(b => b.LeftDay));

        // rest: every slot left today (the outing took the first) is spent
        TestWorld.Click(RestButton);
        int left = TimeStateValues.ACTION_TIME_STATE_ARR.Length - 1;
        Assert.Equal(left, GameValues.DaySkipLeftAction);

        // the day closes by itself after the last slot (8): the turn changes and the next morning's first slot waits
        Assert.True(TestWorld.RunUntil(() => pd.Turns == turns + 1, 600) >= 0, "the day does not end\n" + TestWorld.Errors);
        Assert.Equal(1, pd.TimeNow);
        Assert.Equal(1, pd.ActionTimeNow);
        Assert.Equal(assessmentDay - 1, pd.AssessmentDay);
        Assert.Equal(left + GAME_PARAMETER.DAY_BUGS_ADD + 3, pd.DayBugsAdd);
        // the one-day buff is gone, the buff after it still counted down
        Assert.Equal(new[] { 1 }, pd.HasBuffList.Select(b => b.ID));
        Assert.Equal(2, pd.HasBuffList[0].LeftDay);
        Assert.False(GameValues.IsStayUp);

        Assert.True(TestWorld.RunUntil(TestWorld.FirstActionSlotWaits, 600) >= 0, "the next morning's first slot does not wait\n" + TestWorld.Errors);
        Assert.Empty(Engine.Errors);
        Assert.Equal(week + 1, pd.Week);
        Assert.Equal("TimeState_State2", GameValues.stateController.TimeStateNow.stateName);
        Assert.Equal(GAME_PARAMETER.PlayerAction_ENUM.NOTHING, GameValues.PlayerActionNow);
    }

    /// <summary>The outing from the first slot: the main menu's outing button opens the outing window, the player clicks the spot
    /// (0: 5001, whose story event is 13001; 1: 5002, event 15001); its story event plays and the time of the outing is spent.</summary>
    internal static void GoOut(PlayerData pd, int spot = 0, int avgID = 13001)
    {
        // this turn's outing to the spot offers the story event (AVGData 13001: "1^4^5001")
        Assert.Equal(avgID, pd.ThisTurnAdventureAVGIDList[spot]);
        TestWorld.Click(GameObjs.AdventurePanelObjsDict[GameObjs.AdventurePanelObjsDict_ENUM.MenuBtn]);
        TestWorld.RunUntil(() => false, 3);
        TestWorld.Click(UnityEngine.Object.FindObjectsOfType<BtnAdventureUnitCtrl>(true).Single(b => b.name == "Spot_" + spot).gameObject);
        Assert.Equal(GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE, GameValues.PlayerActionNow);
        Assert.Equal(avgID, GameValues.NowExecuteAVGData.ID);
        Assert.True(TestWorld.ReadToNextSlot(() => pd.HasAVGList.Contains(avgID) && GameValues.stateController.TimeStateNow is State3TimeState),
            "the outing does not end in the next slot\n" + TestWorld.Errors);
    }

    [Fact]
    public void ATimeTriggeredEventFiresAtNightAndItsCountdownTheNextMorning()
    {
        var pd = NewGame();
        GoOut(pd);
        int money = pd.Money;

        // rest: at night (slot 8) of the first day event 13002 fires (turn 1, time 8, seen 13001, week 1) and starts countdown 13003@1
        TestWorld.Click(RestButton);
        Assert.True(TestWorld.RunUntil(() => pd.HasAVGList.Contains(13002), 600) >= 0, "event 13002 does not fire\n" + TestWorld.Errors);
        Assert.Equal(1, pd.Turns);
        Assert.Equal(8, pd.TimeNow);
        Assert.Equal(1, pd.CountdownAVGTurnDict[13003]);

        // the next morning (slot 1) the countdown is due: 13003 plays (995^77) and leaves the countdowns
        Assert.True(TestWorld.RunUntil(TestWorld.FirstActionSlotWaits, 600) >= 0, "the next morning's first slot does not wait\n" + TestWorld.Errors);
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
        pd.Week = 2; Assert.False(Matches(13013));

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
