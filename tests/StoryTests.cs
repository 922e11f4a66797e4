// The story (issues 7, 18, 19; jobs J15-J17, J19, J21): the game's conversations from src/Content/Dialogue/story.json run through the Dialogue System
// replacement with the game's Lua functions, sequencer commands and MyDialogueEvent; the name entry; fast-forward, auto play, the log and hiding
// the UI; player choices; robot talk; tutorials; the album.
using System;
using System.Collections.Generic;
using System.Linq;
using GlobalValues;
using PixelCrushers.DialogueSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    static readonly string[] EventLines = { "The workshop is quiet this morning.", "Synenix counts the coins on the bench.", "That was a good week." };

    /// <summary>A new game from the title, played to the first morning's first action slot with the opening tutorial read.</summary>
    static PlayerData NewGame() => TestWorld.NewGame();


    static int? LineShown() => DialogueManager.currentConversationState?.subtitle.dialogueEntry.id;

    /// <summary>The title of the conversation shown, or null.</summary>
    internal static string Title() => DialogueManager.currentConversationState is { } state ? DialogueManager.masterDatabase.GetConversation(state.subtitle.dialogueEntry.conversationID).Title : null;

    /// <summary>The outing window's riverside spot (5002): the place's event plays (AVGData: 15001 on the first visit, 19003 on the later ones).</summary>
    static void GoToTheRiverside()
    {
        ExploreTests.OpenOuting();
        TestWorld.Click(ExploreTests.Spot(1).gameObject);
    }

    /// <summary>A new game and its first visit to the riverside: the event 15001 plays, and the next slot waits.</summary>
    static PlayerData NewGameAfterTheRiverside()
    {
        var pd = NewGame();
        GoToTheRiverside();
        Assert.True(TestWorld.RunUntil(() => pd.HasAVGList.Contains(15001) && ItemTests.SlotWaits(), 600) >= 0, "the outing does not end\n" + TestWorld.Errors);
        return pd;
    }

    /// <summary>The player rests: at night the talk 19001 starts (AVGData: at night and in the morning once the riverside's 15001 was seen).
    /// Returns when its first line is shown.</summary>
    static void RestUntilTheNightsTalk(PlayerData pd)
    {
        TestWorld.Click(TestWorld.RestButton);
        Assert.True(TestWorld.RunUntil(() => Title() == "Story/19001" && LineShown() == 1, 600, false) >= 0, "the night's talk does not start\n" + TestWorld.Errors);
        Assert.Equal(8, pd.TimeNow);
    }

    static T Scene<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>(true);

    static GameObject Avg(GameObjs.AVGPanelObjsDict_ENUM key) => GameObjs.AVGPanelObjsDict[key];

    /// <summary>Runs the frames without a click.</summary>
    static void Wait(int frames) => TestWorld.RunUntil(() => false, frames, false);

    /// <summary>The opening's name entry names the player and ends name-entry mode. The night's talk after the riverside runs
    /// its conversation: a line's Lua script calls the game's SetPlayerAttr and sets a variable, the next line's condition reads it, the
    /// StopFastForward command runs, and the end copies the Lua variables into PlayerData. Read now, it plays again the next morning:
    /// fast-forward skips its lines without a click until StopFastForward stops it, and held Ctrl skips on to the end.</summary>
    [Fact]
    public void StoryEventRunsLuaAndSequencerCommandsAndKeepsTheVariables()
    {
        var pd = NewGameAfterTheRiverside();
        Assert.False(GameValues.IsInPlayerTypeNameMode);
        Assert.Equal(1f, Avg(GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame).GetComponent<CanvasGroup>().alpha);
        Assert.Equal(TestWorld.PlayerName, pd.DialogueVarDict["PlayerName"]);
        Assert.Contains(GameValues.AVGLogList, u => u.Talk == "Good morning, " + TestWorld.PlayerName + ". I am your new robot.");
        Assert.NotEqual("3", pd.DialogueVarDict.TryGetValue("StoryMood", out var before) ? before : "0");

        RestUntilTheNightsTalk(pd);
        int money = pd.Money;
        // the player turns fast-forward on during the first line
        var fast = Avg(GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward);
        TestWorld.ClickToggle(fast);
        Assert.True(GameValues.BtnFastForwardOn);
        Assert.False(GameValues.IsAVGCommandStopFastForwardAWhile);

        Assert.True(TestWorld.RunUntil(() => !GameValues.IsInAVG, 300) >= 0, "the talk does not end\n" + TestWorld.Errors);
        Assert.Empty(Engine.Errors);

        Assert.Equal(money + 5, pd.Money);                         // SetPlayerAttr("Money", "+5") from the line's script
        Assert.True(GameValues.IsAVGCommandStopFastForwardAWhile);  // SequencerCommandStopFastForward ran
        Assert.False(GameValues.BtnFastForwardOn);
        Assert.Equal("3", pd.DialogueVarDict["StoryMood"]);        // OnConversationEnd copied the Lua variables
        Assert.Contains(19001, pd.HasAVGList);
        // the third line's condition (Variable["StoryMood"] == 3) held, so it was shown and logged
        Assert.Equal(new[] { 1, 2, 3 }, GameValues.AVGLogList.Where(u => u.ConverSationTitle == "Story/19001").Select(u => u.NodeID));

        // read now, the next morning: fast-forward skips the first line without a click, StopFastForward stops it on the second, held
        // Ctrl skips on (StopFastForward keeps the toggle off for a second)
        Assert.True(TestWorld.RunUntil(() => Title() == "Story/19001" && LineShown() == 1 && fast.GetComponent<Toggle>().interactable, 600, false) >= 0,
            "the morning's talk does not start\n" + TestWorld.Errors);
        Assert.Equal((2, 1), (pd.Turns, pd.TimeNow));
        TestWorld.ClickToggle(fast);
        Assert.True(TestWorld.RunUntil(() => LineShown() == 2, 20, false) >= 0, "fast-forward does not skip a read line\n" + TestWorld.Errors);
        Wait(20);
        Assert.Equal(2, LineShown());
        Assert.False(GameValues.BtnFastForwardOn);
        Input.SetKey(KeyCode.LeftControl, true);
        try { Assert.True(TestWorld.RunUntil(() => !GameValues.IsInAVG, 20, false) >= 0, "held Ctrl does not skip a read line\n" + TestWorld.Errors); }
        finally { Input.SetKey(KeyCode.LeftControl, false); }
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Each typed line of the night's talk goes into the log; with auto play on, the lines move on by themselves
    /// after the auto wait. The wheel and the log button open the log, which lists the lines so far and turns auto play off; its close
    /// button closes it. A right click hides the menu and talk frame, and a click brings it back.</summary>
    [Fact]
    public void AutoPlayContinuesTheLinesAndTheLogAndHideUIAnswer()
    {
        RestUntilTheNightsTalk(NewGameAfterTheRiverside());
        int logged = GameValues.AVGLogList.Count(u => u.ConverSationTitle != "Story/19001");
        var typewriter = Avg(GameObjs.AVGPanelObjsDict_ENUM.Text_Talk).GetComponent<TextMeshProTypewriterEffect>();
        Assert.True(TestWorld.RunUntil(() => LineShown() == 1 && !typewriter.isPlaying, 100, false) >= 0, TestWorld.Errors);

        // the player turns auto play on; from here nobody clicks until the last line is logged
        var auto = Avg(GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto).GetComponent<Toggle>();
        TestWorld.ClickToggle(auto.gameObject);
        Assert.True(GameValues.IsAutoPlay);
        var shownAt = new Dictionary<int, float>();
        int frames = TestWorld.RunUntil(() =>
        {
            if (LineShown() is int id && !shownAt.ContainsKey(id)) shownAt[id] = Time.time;
            return GameValues.AVGLogList.Count == logged + 3;
        }, 200, false);
        Assert.True(frames >= 0, "auto play does not reach the last line\n" + TestWorld.Errors);
        float wait = GlobalFuncs.GetMySliderRealValue(GlobalFuncs.GetSettingValue<float>(SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED),
            SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[0], SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[1], SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[2], false);
        Assert.True(wait > 0);
        float gap = shownAt[3] - shownAt[2];
        Assert.InRange(gap, wait, wait + 0.5f);

        // one log unit per line: the speaker's display name and the text (the START entry's None() is not logged)
        var log = GameValues.AVGLogList.Skip(logged).ToList();
        Assert.Equal(EventLines, log.Select(u => u.Talk));
        Assert.All(log, u => Assert.Equal("Synenix", u.Name));

        // the wheel opens the log: it lists every unit, and opening it stops auto play; its close button closes it
        var panel = Avg(GameObjs.AVGPanelObjsDict_ENUM.Panel_Log);
        var close = Avg(GameObjs.AVGPanelObjsDict_ENUM.BtnClose);
        Input.SetAxis("Mouse ScrollWheel", 0.1f);
        Wait(1);
        Input.SetAxis("Mouse ScrollWheel", 0f);
        Assert.True(panel.activeInHierarchy && GameValues.IsAVGLog);
        var rows = panel.GetComponent<LogPanel>().list_group_obj.transform;
        var shown = Enumerable.Range(0, rows.childCount).Select(i => rows.GetChild(i)).Where(r => r.gameObject.activeSelf)
            .Select(r => r.Find("TextMesh_dialogue").GetComponent<TextMeshProUGUI>().text).ToList();
        Assert.Equal(GameValues.AVGLogList.Select(u => u.Talk), shown);
        Assert.Equal(EventLines, shown.Skip(logged));
        Assert.False(GameValues.IsAutoPlay);
        Assert.False(auto.isOn);
        TestWorld.Click(close);
        Assert.False(panel.activeSelf || GameValues.IsAVGLog);
        TestWorld.Click(Avg(GameObjs.AVGPanelObjsDict_ENUM.BtnLog));
        Assert.True(panel.activeInHierarchy && GameValues.IsAVGLog);
        TestWorld.Click(close);

        // a right click hides the menu and talk frame; the button that covers the screen brings it back
        var frame = Avg(GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame).GetComponent<Doozy.Engine.UI.UIView>();
        var back = Avg(GameObjs.AVGPanelObjsDict_ENUM.Btn_FromScreenToShowAVGTalk);
        Assert.Equal(Doozy.Engine.UI.VisibilityState.Visible, frame.Visibility);
        Input.SetKey(KeyCode.Mouse1, true);
        Wait(1);
        Input.SetKey(KeyCode.Mouse1, false);
        Wait(3);
        Assert.True(frame.IsHidden && GameValues.IsAVGScreenClose);
        TestWorld.Click(back);
        Wait(3);
        Assert.True(frame.Visibility == Doozy.Engine.UI.VisibilityState.Visible && !back.activeSelf && !GameValues.IsAVGScreenClose);
        Assert.Equal(3, LineShown());
        Assert.True(TestWorld.RunUntil(() => !GameValues.IsInAVG, 100) >= 0, "the talk does not end\n" + TestWorld.Errors);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The riverside's talk after its first visit: its first line plays a voice and offers two choices on the
    /// response buttons; on two visits the player clicks each, and each plays its branch with its result. The voice stops at the end, and
    /// each run ends without an exception. Fast-forward turned on after the choice skips no line of the unread talk (first run) and every
    /// line of the read one.</summary>
    [Fact]
    public void EachChoiceOfAStoryPlaysItsBranch()
    {
        var pd = NewGameAfterTheRiverside();
        var menu = Avg(GameObjs.AVGPanelObjsDict_ENUM.Group_Response).transform;
        GameObject[] Choices() => Enumerable.Range(0, menu.childCount).Select(i => menu.GetChild(i).gameObject).Where(b => b.activeSelf).ToArray();
        var fast = Avg(GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward);
        foreach (var (choice, delta, branch) in new[] { (0, 10, 4), (1, -10, 5) })
        {
            bool read = choice == 1;
            int money = pd.Money;
            GoToTheRiverside();
            Assert.True(TestWorld.RunUntil(() => Choices().Length > 0, 600) >= 0, "the choices are not shown\n" + TestWorld.Errors);
            Assert.Equal("Story/19003", Title());
            Assert.Equal(new[] { "Open the gate.", "Let it ring." }, Choices().Select(b => b.GetComponentInChildren<TextMeshProUGUI>().text));
            Assert.Contains(SoundyController(), c => c.name == "SoundyController [NV_103]" && c.gameObject.activeSelf);
            Assert.Contains("NV_103", GameValues.DialoguePlayedAudioList);
            TestWorld.RunUntil(() => false, 10); // clicking continue does not pass the choice
            Assert.Equal(1, LineShown());
            TestWorld.Click(Choices()[choice]);
            Assert.Empty(Choices());
            TestWorld.ClickToggle(fast);
            Wait(20);
            Assert.Equal(read, !GameValues.IsInAVG);
            Assert.True(TestWorld.RunUntil(ItemTests.SlotWaits, 600) >= 0, "the outing does not end\n" + TestWorld.Errors);
            Assert.Empty(Engine.Errors);
            Assert.Equal(money + delta, pd.Money);
            Assert.Equal(new[] { 1, 2 + choice, branch }, GameValues.AVGLogList.TakeLast(3).Select(u => u.NodeID));
            // the conversation's end stopped the voice it played (its controller back in the pool, inactive)
            Assert.Empty(GameValues.DialoguePlayedAudioList);
            Assert.DoesNotContain(SoundyController(), c => c.gameObject.activeSelf && c.name == "SoundyController [NV_103]");
        }
    }

    static IEnumerable<Doozy.Engine.Soundy.SoundyController> SoundyController()
        => Doozy.Engine.Soundy.SoundyManager.Instance.GetComponentsInChildren<Doozy.Engine.Soundy.SoundyController>(true);

    /// <summary>The Lua functions a conversation's conditions and scripts call: HasID ('&amp;' groups must all hold, one ID of an
    /// "or" group is enough, any case), GetPlayerAttr, SetPlayerAttr with "+n" (add), "-n" (subtract), "n" (set), and a stat with a
    /// Base moving both by the same amount.</summary>
    [Fact]
    public void LuaFunctionsReadAndChangeThePlayerData()
    {
        var pd = NewGame(); // the opening's AVGs 10001 and 10002 are seen
        bool HasID(string ids) => Lua.IsTrue("HasID(\"HasAVGList\", \"" + ids + "\")");
        Assert.True(HasID("10001&10002"));
        Assert.True(HasID("19999or10002&10001OR19998"));
        Assert.False(HasID("10001&19999"));
        Assert.False(HasID("19998or19999"));

        int money = pd.Money;
        Assert.Equal(money, Lua.Run("return GetPlayerAttr(\"Money\")").asInt);
        Lua.Run("SetPlayerAttr(\"Money\", \"+5\")");
        Assert.Equal(money + 5, Lua.Run("return GetPlayerAttr(\"Money\")").asInt);
        Lua.Run("SetPlayerAttr(\"Money\", \"-5\")");
        Assert.Equal(money, pd.Money);
        Lua.Run("SetPlayerAttr(\"Money\", \"5\")");
        Assert.Equal(5, pd.Money);

        int strength = pd.Strength, strengthBase = pd.StrengthBase;
        Lua.Run("SetPlayerAttr(\"Strength\", \"+2\")");
        Assert.Equal(strengthBase + 2, pd.StrengthBase);
        Assert.Equal(strength + 2, pd.Strength);
        // set to a number: the Base takes it, the stat moves by the change only
        Lua.Run("SetPlayerAttr(\"Strength\", \"" + (strengthBase + 5) + "\")");
        Assert.Equal(strengthBase + 5, pd.StrengthBase);
        Assert.Equal(strength + 5, pd.Strength);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Clicking the robot picks the one PlayerClick talk whose filters pass (time of day, mode, AVG condition with
    /// and/or, skip condition) and plays it; a play-once talk is recorded and not picked again, so the next click plays the base talk.</summary>
    [Fact]
    public void ClickingTheRobotPlaysAnEligibleTalkOnce()
    {
        var pd = NewGame();
        var robot = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.Robot].transform.Find("BtnClickRobot").GetComponent<Button>();
        var titles = new List<string>();
        var lines = new List<string>();
        var bubble = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.SynenixTalkTextMesh].GetComponent<TMPro.TextMeshProUGUI>();
        void Click()
        {
            TestWorld.Click(robot.gameObject);
            Assert.True(GameValues.IsInSynenixTalk);
            titles.Add(Title());
            // the line shows in the talk bubble's text
            Assert.True(TestWorld.RunUntil(() => LineShown() == 1, 100, false) >= 0, "the robot's line does not show\n" + TestWorld.Errors);
            lines.Add(bubble.text);
            Assert.True(TestWorld.RunUntil(() => DialogueManager.currentConversationState == null, 100) >= 0, "the robot talk does not end\n" + TestWorld.Errors);
            Assert.False(GameValues.IsInSynenixTalk);
        }
        Click();
        Assert.Equal("Synenix/7101", titles[0]);
        Assert.Contains(7101, pd.HasSynenixTalkList);
        Click();
        Assert.Equal("Synenix/SynenixTalk_Base", titles[1]);
        Assert.Equal(new[] { "You poked me, Master?", "Hm?" }, lines);
        Assert.Equal(new[] { 7101 }, pd.HasSynenixTalkList.Where(id => id > 7100 && id < 7200));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A robot talk the player leaves open when he clicks an outing spot: the talk is closed before the spot's story, which plays
    /// and pays once.</summary>
    [Fact]
    public void AStoryStartedOverAnOpenRobotTalkClosesTheTalk()
    {
        var pd = NewGame();
        TestWorld.Click(GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.Robot].transform.Find("BtnClickRobot").gameObject);
        Assert.Equal("Synenix/7101", Title());
        TestWorld.Click(GameObjs.AdventurePanelObjsDict[GameObjs.AdventurePanelObjsDict_ENUM.MenuBtn]);
        Wait(3);
        TestWorld.Click(ExploreTests.Spot(0).gameObject);
        Assert.True(TestWorld.RunUntil(() => Title() == "Day/13001", 300, false) >= 0, "the spot's story does not start\n" + TestWorld.Errors);
        Assert.False(GameValues.IsInSynenixTalk);
        Assert.True(TestWorld.ReadToNextSlot(() => pd.HasAVGList.Contains(13001)), "the outing does not end\n" + TestWorld.Errors);
        Assert.Single(pd.HasEquipmentList, e => e.ID == 11102);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The album's tutorial help button plays its tutorial in the tutorial UI and records it; pressed again it is skipped
    /// (HasTutorialList).</summary>
    [Fact]
    public void TutorialPlaysOnceAndIsThenSkipped()
    {
        TestWorld.BootToTitle();
        var pd = GameValues.PlayerData;
        TestWorld.Click(UnityEngine.Object.FindObjectOfType<BtnAlbum>().gameObject);
        var help = UnityEngine.Object.FindObjectsOfType<BtnExecuteTutorial>(true).Single(b => b.TutorialKey == "1900000").GetComponent<Button>();
        TestWorld.Click(help.gameObject);
        Assert.True(GameValues.IsInTutorial);
        Assert.Contains("1900000", pd.HasTutorialList);
        Assert.Equal("Tutorial/1900000", Title());
        Assert.Same(GameObjs.TutorialObjsDict[GameObjs.TutorialObjsDict_ENUM.DialogueUI].GetComponent<StandardDialogueUI>(), DialogueManager.dialogueUI);
        Assert.True(TestWorld.RunUntil(() => LineShown() == 1, 100, false) >= 0, "the tutorial's line does not show\n" + TestWorld.Errors);
        Assert.Equal("The album keeps the scenes you have seen.", GameObjs.TutorialObjsDict[GameObjs.TutorialObjsDict_ENUM.TalkTextMesh].GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.True(TestWorld.RunUntil(() => DialogueManager.currentConversationState == null, 100) >= 0, "the tutorial does not end\n" + TestWorld.Errors);
        Assert.False(GameValues.IsInTutorial);

        TestWorld.Click(help.gameObject);
        Assert.Null(DialogueManager.currentConversationState);
        Assert.False(GameValues.IsInTutorial);

        Assert.Single(pd.HasTutorialList, k => k == "1900000");
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A game's riverside story shows a CG of each album group (SetImage unlocks them); back at the title, the album button
    /// opens the album. Its memory tab lists the memories; a row's click replays its conversation and the replay's close button ends it
    /// early: the title and the album come back, the replay's log is dropped and nothing is recorded as played. Its CG tab lists one row
    /// per CG group (cg_*/aqcg_* images); a row's click opens the slide show on the group's first unlocked image, the arrows page through
    /// the unlocked ones and a left click past the last one closes it. The video button plays the video, which ends and gives the BGM
    /// back. The back button returns to the title.</summary>
    [Fact]
    public void AlbumReplaysAMemoryShowsTheCGsAndPlaysTheVideo()
    {
        NewGameAfterTheRiverside();
        TestWorld.Restart();
        TestWorld.BackAtTheTitle("The restart");
        var player = GameValues.PlayerData;
        var seen = player.HasAVGList.ToList();
        var album = GameObjs.AlbumObjsDict[GameObjs.AlbumObjsDict_ENUM.PanelAlbum];
        void Click(GameObject go) { TestWorld.Click(go); Engine.Frame(); }
        Click(Scene<BtnAlbum>().gameObject);
        Assert.True(GameValues.IsAlbumMood);
        Assert.True(album.activeInHierarchy);

        var memories = GameObjs.AlbumObjsDict[GameObjs.AlbumObjsDict_ENUM.PanelMemory];
        Click(album.transform.Find("Tabs/Tab_PanelMemory").gameObject);
        TestWorld.ShowsLabel(GameObjs.UITextObjsDict_ENUM.AlbumBtnTextMemory);
        var rows = memories.GetComponent<AlbumMemoryPanel>().list_group_obj.transform;
        var row = rows.GetChild(Array.FindIndex(GameValues.AlbumMemoryDataArr, m => m.AVGID == 19002));
        Assert.Same(GameObjs.SprResLoadDic["album_19002"], row.Find("image_thumbnail").GetComponent<Image>().sprite);
        Click(row.gameObject);
        Assert.True(GameValues.IsInAVG);
        Assert.False(GameObjs.StartMenuObj.activeSelf);
        Assert.Equal("Story/19002", Title());

        Click(Avg(GameObjs.AVGPanelObjsDict_ENUM.BtnBtnAlbumModeClose));
        Assert.Null(DialogueManager.currentConversationState);
        Assert.Empty(Engine.Errors);
        Assert.False(GameValues.IsInAVG);
        Assert.True(GameValues.IsAlbumMood);
        Assert.True(album.activeInHierarchy);
        Assert.Empty(GameValues.AVGLogList);
        Assert.Same(player, GameValues.PlayerData);
        Assert.Equal(seen, player.HasAVGList);
        Assert.DoesNotContain(19002, GameValues.resultAVGList);

        // the CG tab closes the memories and lists the CG groups, each with its _0 thumbnail
        var cgs = GameObjs.AlbumObjsDict[GameObjs.AlbumObjsDict_ENUM.PanelCG];
        Click(album.transform.Find("Tabs/Tab_PanelCG").gameObject);
        Assert.False(memories.activeSelf);
        Assert.Equal(new[] { "cg_1", "aqcg_1" }, GameValues.AlbumCGList.Select(c => c.Name));
        var cgRows = cgs.GetComponent<AlbumCGPanel>().list_group_obj.transform;
        var shownRows = Enumerable.Range(0, cgRows.childCount).Select(i => cgRows.GetChild(i)).Where(r => r.gameObject.activeSelf).ToList();
        Sprite Cg(string name) => GameObjs.SprResLoadDic[name];
        Assert.Equal(new[] { Cg("cg_1_0"), Cg("aqcg_1_0") }, shownRows.Select(r => r.Find("image_thumbnail").GetComponent<Image>().sprite));
        var show = GameObjs.AlbumObjsDict[GameObjs.AlbumObjsDict_ENUM.Panel_SliderShow_CG].GetComponent<CGSliderShowPanel>();
        void LeftClick() { TestWorld.PointerDown(show.gameObject); TestWorld.PointerUp(show.gameObject); Engine.Frame(); }
        Click(shownRows[0].gameObject);
        Assert.True(show.gameObject.activeInHierarchy);
        Assert.Equal((Cg("cg_1_1"), "1", "2"), (show.CGImage.sprite, show.TextPageNow.text, show.TextPageMax.text));
        Click(show.BtnRight.gameObject);
        Assert.Equal((Cg("cg_1_2"), "2"), (show.CGImage.sprite, show.TextPageNow.text));
        Click(show.BtnLeft.gameObject);
        Assert.Equal((Cg("cg_1_1"), "1"), (show.CGImage.sprite, show.TextPageNow.text));
        LeftClick();
        Assert.Same(Cg("cg_1_2"), show.CGImage.sprite);
        LeftClick();
        Assert.False(show.gameObject.activeSelf);
        Click(shownRows[1].gameObject);
        Assert.Equal((Cg("aqcg_1_1"), "1", "1"), (show.CGImage.sprite, show.TextPageNow.text, show.TextPageMax.text));
        LeftClick();
        Assert.False(show.gameObject.activeSelf);

        // the video stops the BGM, plays, ends and gives it back
        var video = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.VideoPlayer];
        var bgm = GameObjs.AudioBGMCtrl;
        Assert.True(bgm.gameObject.activeSelf);
        bool played = false;
        GameValues.VideoPlayer.loopPointReached += _ => played = true;
        Click(album.transform.Find("BtnOpenVideo").gameObject);
        Assert.False(bgm.gameObject.activeSelf);
        Assert.True(TestWorld.RunUntil(() => played && !video.activeSelf, 10) >= 0, "the video does not end\n" + TestWorld.Errors);
        Assert.True(TestWorld.RunUntil(() => GameObjs.AudioBGMCtrl.gameObject.activeSelf, 20) >= 0, "the BGM does not come back");
        Assert.Equal(bgm.name, GameObjs.AudioBGMCtrl.name);
        Assert.True(album.activeInHierarchy);

        Click(album.transform.Find("BtnBackStartMenu").gameObject);
        Assert.False(album.activeInHierarchy);
        Assert.True(GameObjs.StartMenuObj.activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }
}
