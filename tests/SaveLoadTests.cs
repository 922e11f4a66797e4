// Saves and data files: saving to slots and loading one back through the save and load windows' slot buttons and their yes/no box,
// the data tables read through DataManager.MySetValueFromSimpleJSON, the old AES save files, and the achievement file kept across runs.
using System;
using System.IO;
using System.Linq;
using GlobalValues;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveLoadTests
{
    /// <summary>A new game from the title, run to the first morning's first action slot.</summary>
    static PlayerData NewGame() => TestWorld.NewGame();

    static GameObject SettingToggle => GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().gameObject;

    /// <summary>The player opens the settings group by its toggle on the main panel, then the save or load window by its button.</summary>
    static CreateListParent Open(GameObjs.SettingPanelObjsDict_ENUM button, GameObject window)
    {
        TestWorld.ClickToggle(SettingToggle);
        TestWorld.Click(GameObjs.SettingPanelObjsDict[button]);
        Assert.True(window.activeInHierarchy);
        return window.GetComponent<CreateListParent>();
    }

    /// <summary>The player clicks the slot's button, reads the question in the yes/no box it opens and answers yes.</summary>
    static void ClickSlotAndYes(CreateListParent list, int slot, string question, GameObject box = null)
    {
        box ??= GameObjs.MsgBoxObjsDict[GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo];
        TestWorld.Click(list.custom_create_units[slot]);
        Assert.True(box.activeInHierarchy);
        Assert.Equal(question, box.GetComponent<MsgBoxGetButton>().MessageText.text);
        TestWorld.Click(box.GetComponent<MsgBoxGetButton>().BtnArr[0].gameObject);
        TestWorld.RunUntil(() => !box.activeSelf, 10);
        Assert.False(box.activeSelf);
    }

    /// <summary>The player saves to the slot from the save window, then closes the settings group by its toggle to play on.</summary>
    static CreateListParent Save(int slot, string question)
    {
        var save = Open(GameObjs.SettingPanelObjsDict_ENUM.BtnSave, SavePanel);
        ClickSlotAndYes(save, slot, question);
        TestWorld.ClickToggle(SettingToggle);
        return save;
    }

    static GameObject SavePanel => GameObjs.SavePanelObjsDict[GameObjs.SavePanelObjsDict_ENUM.SavePanel];
    static GameObject LoadPanel => GameObjs.LoadPanelObjsDict[GameObjs.LoadPanelObjsDict_ENUM.LoadPanel];

    [Fact]
    public void SaveWindowSavesToSlotsAndTheLoadWindowLoadsOne()
    {
        // slot 5 of the first page (the file Save_4) is empty in this run
        string empty = DataManager.GetFilePath("SaveFile/Save_4.file");
        if (File.Exists(empty)) File.Delete(empty);
        var pd = NewGame();
        // slot 0 is the auto-save, so slot 2 is the file Save_1 and slot 3 the file Save_2
        Save(2, "Save to slot 1?");
        // the outing's story event (13001) takes the first action slot, pays and finds an item and two parts; then slot 2
        DayLoopTests.GoOut(pd);
        int money = pd.Money, parts = pd.HasEquipmentList.Count;
        Save(3, "Save to slot 2?");
        // a rest to the next morning (its night's event 13002 and the morning's 13003 play); slot 1 again: its file is overwritten
        TestWorld.Rest();
        Assert.True(TestWorld.RunUntil(TestWorld.FirstActionSlotWaits, 600) >= 0, "the next morning's first slot does not wait\n" + TestWorld.Errors);
        var save = Save(2, "Save to slot 1?");
        Assert.Empty(Engine.Errors);
        Assert.True(File.Exists(DataManager.GetFilePath("SaveFile/Images/Save_1.jpg")));
        // the window shows the slot filled, with its date
        var unit = save.custom_create_units[2];
        Assert.True(unit.transform.Find("TextmeshNotChangeFont_name").gameObject.activeSelf);
        Assert.False(unit.transform.Find("Image_NoData").gameObject.activeSelf);

        // the file read as the load does
        PlayerData[] rows = null;
        DataManager.MySetValueFromSimpleJSON(typeof(PlayerData), ref rows, DataManager.MyLoadFile("SaveFile/Save_1"));
        var saved = Assert.Single(rows);
        Assert.Empty(Engine.Errors);
        Assert.Equal((2, pd.Money), (saved.Turns, saved.Money));
        Assert.Equal(pd.HasAVGList, saved.HasAVGList);
        Assert.Equal(pd.HasBackpackItemList, saved.HasBackpackItemList);
        Assert.Equal(pd.HasTutorialList, saved.HasTutorialList);
        Assert.Equal(pd.EquipNowList, saved.EquipNowList);
        Assert.Equal(pd.HasEquipmentList.Select(e => (e.ID, e.LV, e.Strength, e.Debuff)), saved.HasEquipmentList.Select(e => (e.ID, e.LV, e.Strength, e.Debuff)));
        Assert.Equal(pd.SetActiveDict, saved.SetActiveDict);

        // the load window: the empty slot can't be clicked, slot 3 loads the second save (the first day, after the outing)
        var load = Open(GameObjs.SettingPanelObjsDict_ENUM.BtnLoad, LoadPanel);
        Assert.False(SavePanel.activeSelf);
        Assert.False(load.custom_create_units[5].GetComponent<Button>().interactable);
        ClickSlotAndYes(load, 3, "Load slot 2?");
        Assert.Empty(Engine.Errors);
        var loaded = GameValues.PlayerData;
        Assert.NotSame(pd, loaded);
        Assert.True(GameValues.IsSaveLoaded);
        Assert.Equal((1, 2, money), (loaded.Turns, loaded.ActionTimeNow, loaded.Money));
        Assert.Contains(13001, loaded.HasAVGList);
        Assert.DoesNotContain(13002, loaded.HasAVGList);
        Assert.Equal(parts, loaded.HasEquipmentList.Count);
        // the stats are the bases plus the worn equipment
        var worn = loaded.EquipNowList.Select(id => GameValues.EquipmentDataArr.Single(e => e.ID == id)).ToList();
        Assert.Equal(loaded.StrengthBase + worn.Sum(e => e.Strength), loaded.Strength);
        Assert.Equal(loaded.DriveBase + worn.Sum(e => e.Drive), loaded.Drive);
        Assert.Equal(loaded.ArmorBase + worn.Sum(e => e.Armor), loaded.Armor);
    }

    [Fact]
    public void LoadSlotFromTheTitleStartsTheSavedRun()
    {
        // a run saved after the outing (story event 13001) took the first action slot
        var pd = NewGame();
        DayLoopTests.GoOut(pd);
        Save(4, "Save to slot 3?");
        TestWorld.BootToTitle();

        // the title's load button opens its load group; the player clicks slot 4 and yes in the title's own box
        var group = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartMenuPanelLoadGroup];
        TestWorld.Click("BtnGameStartLoad");
        Assert.True(group.activeInHierarchy);
        var box = GameObjs.StartMenuLoadConfirmPanelObj;
        ClickSlotAndYes(GameObjs.StartMenuLoadPanelObj.GetComponent<CreateListParent>(), 4, "Load slot 3?", box);

        Assert.Empty(Engine.Errors);
        Assert.True(GameValues.IsSaveLoaded);
        Assert.False(GameValues.isGameStart);
        Assert.Equal((pd.Money, 2), (GameValues.PlayerData.Money, GameValues.PlayerData.ActionTimeNow));
        Assert.Contains(13001, GameValues.PlayerData.HasAVGList);
        Assert.False(group.activeSelf);
        Assert.False(GameObjs.StartMenuObj.activeInHierarchy);
        Assert.False(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.OPBlock].activeSelf);
        Assert.True(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].activeSelf);
    }

    /// <summary>What the game logs with Debug.LogError (the console's error stream) while the action runs.</summary>
    static string Logged(Action action)
    {
        var was = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { action(); } finally { Console.SetError(was); }
        return log.ToString();
    }

    [Fact]
    public void DataTableCellsFollowTheReadingRules()
    {
        TestWorld.BootToTitle();
        const string fights = @"[
  { ""ID"": 1, ""WinAVG"": ""12.6"", ""LoseAVG"": ""7"", ""IsCouldEscape"": ""TRUE"", ""IsGameOver"": ""ture"",
    ""WinConditionList"": [1, """", 3], ""LoseConditionList"": ""4&5"", ""ResultBackpackItemIDList"": 0,
    ""ResultChipIDList"": ""8&x"", ""ResultMoney"": 50, ""BGMFile"": ""Fight_BGM"", ""NoSuchColumn"": 9 },
  { ""ID"": 2, ""IsCouldEscape"": 0, ""IsGameOver"": 1 }
]";
        FightData[] rows = null;
        string log = Logged(() => DataManager.MySetValueFromSimpleJSON(typeof(FightData), ref rows, fights));
        Assert.Equal(2, rows.Length);
        var f = rows[0];
        Assert.Equal(13, f.WinAVG);                                   // a decimal is rounded
        Assert.Equal(7, f.LoseAVG);                                   // a number written as text
        Assert.True(f.IsCouldEscape);                                 // "true" in any case
        Assert.False(f.IsGameOver);                                   // a typo is false, and logged
        Assert.Contains("ture", log);
        Assert.Equal(new[] { 1, 3 }, f.WinConditionList);             // an array, empty cells skipped
        Assert.Equal(new[] { 4, 5 }, f.LoseConditionList);            // an a&b string
        Assert.Empty(f.ResultBackpackItemIDList);                     // 0 is no list
        Assert.Empty(f.ResultChipIDList);                             // a bad cell is logged...
        Assert.Contains("ResultChipIDList", log);
        Assert.Equal(50, f.ResultMoney);                              // ...and the rest of the row is read
        Assert.Equal("Fight_BGM", f.BGMFile);
        Assert.False(rows[1].IsCouldEscape);                          // numbers are bools too
        Assert.True(rows[1].IsGameOver);
        Assert.Empty(rows[1].WinConditionList);

        // string lists: an a&b string, an array, and one cell per element (List_<name>_<n>) that stops at a "0" cell
        const string avgs = @"[
  { ""ID"": 7, ""ResultList"": ""3^2001&995^100"", ""List_ConditionList_0"": ""2^10001"", ""List_ConditionList_1"": ""5^1or3"", ""List_ConditionList_2"": ""0"" },
  { ""ID"": 8, ""ResultList"": [""1^3"", ""2^4""] }
]";
        AVGData[] avg = null;
        DataManager.MySetValueFromSimpleJSON(typeof(AVGData), ref avg, avgs);
        Assert.Equal(new[] { "3^2001", "995^100" }, avg[0].ResultList);
        Assert.Equal(new[] { "2^10001", "5^1or3" }, avg[0].ConditionList);
        Assert.Equal(new[] { "1^3", "2^4" }, avg[1].ResultList);
    }

    [Fact]
    public void LoadFileReadsOldAesAndJsonSaves()
    {
        TestWorld.BootToTitle();
        string aes = DataManager.GetFilePath("SaveFile/Save_120.file"), json = DataManager.GetFilePath("SaveFile/Save_121.json"),
            bad = DataManager.GetFilePath("SaveFile/Save_122.file");
        try
        {
            // an old save: the JSON text kept by Easy Save with AES, without the two Base64 layers
            ES3.Save("Save_120", "[{\"Money\":\"777\"}]", aes, GameValues.ESAESSettings);
            File.WriteAllText(json, "[{\"Money\":\"888\"}]");
            Assert.Equal("[{\"Money\":\"777\"}]", DataManager.MyLoadFile("SaveFile/Save_120"));
            DataManager.CheckSaveFile();
            Assert.Equal("777", (string)GameValues.SaveFileJSONNodeArr[121]["Money"]);
            Assert.Equal("888", (string)GameValues.SaveFileJSONNodeArr[122]["Money"]);

            // a file neither way can read gives no text, and its name is logged
            File.WriteAllText(bad, "not a save");
            string text = null;
            Assert.Contains("SaveFile/Save_122", Logged(() => text = DataManager.MyLoadFile("SaveFile/Save_122")));
            Assert.Equal("", text);
            Assert.Equal("", DataManager.MyLoadFile("SaveFile/Save_123"));
        }
        finally
        {
            File.Delete(aes);
            File.Delete(json);
            File.Delete(bad);
            GameValues.SaveFileJSONNodeArr[121] = GameValues.SaveFileJSONNodeArr[122] = null;
        }
    }

    [Fact]
    public void SeenAvgIsKeptInTheAchievementFileAcrossRuns()
    {
        string file = DataManager.GetFilePath("AchievementData.file");
        var old = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        var dataFolder = TestWorld.DataFolderFiles();
        try
        {
            // a fresh install: the new game's opening (10001) is the first story seen, and the file is written
            File.Delete(file);
            var pd = NewGame();
            Assert.Contains(10001, GameValues.AchievementData.AVGList);
            Assert.True(File.Exists(file));

            // the outing's story event 13001 (also a Steam achievement's condition, steamdata row 1; Steam is not running here)
            File.SetLastWriteTimeUtc(file, old);
            string log = Logged(() => DayLoopTests.GoOut(pd));
            Assert.Empty(Engine.Errors);
            Assert.Equal("", log);
            Assert.Contains(13001, GameValues.AchievementData.AVGList);
            Assert.NotEqual(old, File.GetLastWriteTimeUtc(file));

            // the next run reads it back
            var before = GameValues.AchievementData;
            TestWorld.BootToTitle();
            Assert.NotSame(before, GameValues.AchievementData);
            Assert.Equal(new[] { 10001, 13001 }, GameValues.AchievementData.AVGList.Where(id => id == 10001 || id == 13001));

            // its opening seen again: already there, so nothing is added and the file is not written
            File.SetLastWriteTimeUtc(file, old);
            TestWorld.StartGame(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1]);
            Assert.Contains(10001, GameValues.PlayerData.HasAVGList);
            Assert.Single(GameValues.AchievementData.AVGList, 10001);
            Assert.Equal(old, File.GetLastWriteTimeUtc(file));
        }
        finally
        {
            // the data folder is shared by every test: the next one finds the achievements of the earlier ones
            TestWorld.RestoreDataFolder(dataFolder);
        }
    }
}
