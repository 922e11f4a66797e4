// The start: the Logo scene boots to the title menu, and the title's start button begins a new game up to the first morning's first action slot.
using System;
using System.Linq;
using GlobalValues;
using UnityEngine;
using Xunit;

public class BootTests
{
    readonly Xunit.Abstractions.ITestOutputHelper output;
    public BootTests(Xunit.Abstractions.ITestOutputHelper output) { this.output = output; }

    [Fact]
    public void BootsToTheTitleMenu()
    {
        TestWorld.BootToTitle();
        output.WriteLine("boot: " + TestWorld.BootFrames + " frames (" + TestWorld.FrameTime + " s each)");

        Assert.Empty(Engine.Errors);
        Assert.True(GameObjs.StartMenuObj.activeInHierarchy);
        Assert.False(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Panel_Loading].activeSelf);
        Assert.True(GameValues.IsInitFinish);
        Assert.Equal(1f, GameValues.LoadingPercent);
        // every table of DataManager.Load is read
        Assert.NotEmpty(GameValues.JobDataArr);
        Assert.NotEmpty(GameValues.EquipmentDataArr);
        Assert.NotEmpty(GameValues.QuestDataArr);
        Assert.NotNull(GameObjs.UITextTable);
        Assert.Equal("New Game", GameObjs.UITextTable.GetFieldTextForLanguage("Text_Btn_GameStart", "Default"));
        // the title's labels read their texts right after the boot
        TestWorld.Shows("UIText", "Text_Btn_GameStart", GameObjs.StartMenuUITextObjsDict[GameObjs.StartMenuUITextObjsDict_ENUM.Text_Btn_GameStart].GetComponent<TMPro.TextMeshProUGUI>());
        Assert.Contains("10001", GameValues.ConversationTileDict.Keys);
    }

    [Fact]
    public void NewGameReachesTheFirstActionSlot()
    {
        TestWorld.BootToTitle();
        var template = GameValues.DataManager.PlayerData; // row 0 of playerdata, as loaded at the title

        // the title's start button: the title hides, the opening starts
        TestWorld.Click(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1]);
        Assert.True(GameValues.IsInAVG);
        Assert.True(GameValues.isGameStart);

        // the player clicks through the opening; the tutorial opens over the first slot and is read too
        int frames = TestWorld.RunUntil(() => TestWorld.FirstActionSlotWaits() && GameValues.PlayerData.HasTutorialList.Contains("1000000")
            && PixelCrushers.DialogueSystem.DialogueManager.currentConversationState == null, 600);
        Assert.True(frames >= 0, "the first action slot does not wait for the player\n" + TestWorld.Errors);
        Assert.Empty(Engine.Errors);
        output.WriteLine("boot: " + TestWorld.BootFrames + " frames; start button to the first action slot: " + frames + " frames (" + TestWorld.FrameTime + " s each)");

        var pd = GameValues.PlayerData;
        // a fresh PlayerData from the template
        Assert.NotSame(template, pd);
        Assert.Equal(template.Money, pd.Money);
        Assert.Equal(1, pd.Turns);
        Assert.Equal(1, pd.Week);
        Assert.Equal(2, pd.TimeNow);
        Assert.Equal(1, pd.ActionTimeNow);

        // the equipment worn: head, body, limbs from the template
        Assert.Equal(template.EquipNowList, pd.EquipNowList);
        var worn = pd.EquipNowList.Select(id => GameValues.EquipmentDataArr.Single(e => e.ID == id)).ToList();
        Assert.Equal(3, worn.Count);

        // the stats reset to their bases, plus what the worn equipment gives
        Assert.Equal(pd.StrengthBase + worn.Sum(e => e.Strength), pd.Strength);
        Assert.Equal(pd.DriveBase + worn.Sum(e => e.Drive), pd.Drive);
        Assert.Equal(pd.CalculationBase + worn.Sum(e => e.Calculation), pd.Calculation);
        Assert.Equal(pd.PerformanceBase + worn.Sum(e => e.Performance), pd.Performance);
        Assert.Equal(pd.ArmorBase + worn.Sum(e => e.Armor), pd.Armor);
        Assert.Equal(pd.PowerBase + worn.Sum(e => e.Power), pd.Power);
        Assert.Equal(GlobalFuncs.GetHPMax(), pd.NowHP);
        foreach (var e in worn) foreach (var skill in e.SkillList) Assert.Contains(int.Parse(skill.Split('^')[0]), pd.HasSkillList);

        // the quests sized to the highest quest type
        int questTypes = GameValues.QuestDataArr.Max(q => q.Type);
        Assert.Equal(questTypes, pd.HasQuestList.Count);
        Assert.Equal(questTypes, pd.HasQuestNewTipList.Count);

        // the opening AVGs recorded, the tutorial started
        Assert.Contains(10001, pd.HasAVGList);
        Assert.Contains(10002, pd.HasAVGList);
        Assert.Contains("1000000", pd.HasTutorialList);
        Assert.False(GameValues.isGameStart);
    }

    [Fact]
    public void AfterAFinishedRunEachStartButtonReachesTheFirstActionSlot()
    {
        var dataFolder = TestWorld.DataFolderFiles();
        try
        {
            // a run finished by play, then a reboot: the title shows start button 2 and the after-finish button
            TestWorld.FinishARun();
            TestWorld.BootToTitle();
            var template = GameValues.DataManager.PlayerData;
            var start2 = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2];
            var afterFinish = GameObjs.AchievementSetActivePanelObjsDict[GameObjs.AchievementSetActivePanelObjsDict_ENUM.Btn_AfterFinish];
            GameObject Answer(string name) => UnityEngine.Object.FindObjectsOfType<BtnStartWithPassed>(true).Single(b => b.name == name).gameObject;
            bool Owns(PlayerData pd, int part) => pd.HasEquipmentList.Any(e => e.ID == part);
            void BackToTheTitle()
            {
                TestWorld.Restart();
                Assert.True(TestWorld.RunUntil(() => GameObjs.StartMenuObj.activeInHierarchy, 60) >= 0);
            }

            // start button 2 asks whether to pass on the money of a finished run; "no": a new game as start button 1's
            TestWorld.Click(start2);
            string ask = GameObjs.UITextTable.GetFieldTextForLanguage("PassOnceStartMenuMessage", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
            Assert.Equal(string.Format(ask, GAME_PARAMETER.HERIT_MONEY_NEW_GAME),
                GameObjs.StartMenuUITextObjsDict[GameObjs.StartMenuUITextObjsDict_ENUM.PassOnceStartMenuMessage].GetComponent<TMPro.TextMeshProUGUI>().text);
            var pd = TestWorld.StartGame(Answer("BtnStartWithPassed_No"));
            Assert.Equal(template.Money, pd.Money);
            Assert.False(Owns(pd, GAME_PARAMETER.HERIT_EQUIPMENT_ARR[0]));
            Assert.Contains(10001, pd.HasAVGList);
            Assert.DoesNotContain("1000000", pd.HasTutorialList); // a cleared game skips the new game's tutorial
            Assert.False(pd.IsAfterFinish);

            // "yes": the money and the part that a finished run passes on
            BackToTheTitle();
            TestWorld.Click(start2);
            pd = TestWorld.StartGame(Answer("BtnStartWithPassed_Yes"));
            Assert.Equal(GAME_PARAMETER.HERIT_MONEY_NEW_GAME, pd.Money);
            Assert.True(Owns(pd, GAME_PARAMETER.HERIT_EQUIPMENT_ARR[0]));
            Assert.Contains(10001, pd.HasAVGList);
            Assert.False(pd.IsAfterFinish);

            // after finish: its own opening, its money, the part, and the stories, jobs and places of the finished run
            BackToTheTitle();
            pd = TestWorld.StartGame(afterFinish);
            Assert.True(pd.IsAfterFinish);
            Assert.Equal(GAME_PARAMETER.HERIT_MONEY_AFTER_FINISH, pd.Money);
            Assert.True(Owns(pd, GAME_PARAMETER.HERIT_EQUIPMENT_ARR[0]));
            Assert.Contains(int.Parse(AVG_PARAMETER.OP_AFTERFINISH_AVG), pd.HasAVGList);
            Assert.Contains(GameValues.AVGLogList, line => line.ConverSationTitle.EndsWith("/" + AVG_PARAMETER.OP_AFTERFINISH_AVG));
            Assert.Contains(20226, pd.HasAVGList);
            Assert.Equal(GameValues.JobDataArr.Select(j => j.ID).OrderBy(i => i), pd.HasJobList.Select(j => j.ID).OrderBy(i => i));
            Assert.Equal(GameValues.AdventureDataArr.Select(a => a.ID).OrderBy(i => i), pd.HasAdventureList.OrderBy(i => i));
            Assert.Equal(3, pd.ChipMax);
            Assert.Equal(1, pd.Turns);
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            // the data folder is shared by every test: the next one starts from an unfinished game again
            TestWorld.RestoreDataFolder(dataFolder);
        }
    }
}
