// The menus: a list button's click and long press, the settings, dressing from the title, restart and quit.
using System;
using System.IO;
using System.Linq;
using GlobalValues;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests : IDisposable
{
    // the dressing room's and the night's statics outlive a world: each test leaves them as it found them
    readonly System.Collections.Generic.List<int> dressingLastList = GameValues.DressingLastList.ToList();

    public void Dispose()
    {
        if (GameValues.IsDressing) GameValues.IsDressing = false;
        GameValues.DressingLastList = dressingLastList;
        GameValues._IsStayUp = false;
    }

    /// <summary>Runs the action with the console's output (Debug.Log) or error stream (Debug.LogError) captured, and returns what it wrote.</summary>
    static string Captured(Action action, bool errors = false)
    {
        var old = errors ? Console.Error : Console.Out;
        var writer = new StringWriter();
        if (errors) Console.SetError(writer); else Console.SetOut(writer);
        try { action(); } finally { if (errors) Console.SetError(old); else Console.SetOut(old); }
        return writer.ToString();
    }

    static T Scene<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    static void Click(GameObject go) => TestWorld.Click(go);

    /// <summary>The title's dressing button: its view opens, then its OnBtn refreshes the first list.</summary>
    static GameObject OpenDressing()
    {
        TestWorld.Click(Scene<BtnDressingFromStartMenu>().gameObject);
        Engine.Frame();
        return GameObjs.DressingObjsDict[GameObjs.DressingObjsDict_ENUM.DressingPanel];
    }

    /// <summary>The settings toggle (shown in a game, not at the title) opens the settings group on its settings window.</summary>
    static SettingOtherPanel OpenSettings()
    {
        TestWorld.ClickToggle(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().gameObject);
        Engine.Frame();
        var window = GameObjs.SettingPanelObjsDict[GameObjs.SettingPanelObjsDict_ENUM.SettingPanel];
        Assert.True(window.activeInHierarchy);
        return window.transform.Find("SettingOtherPanel").GetComponent<SettingOtherPanel>();
    }

    static GameObject[] Units(GameObject dressing, int type)
        => dressing.transform.GetChild(type).GetComponent<DressingPanel>().list_group_obj.GetComponentsInChildren<BtnDressingUnit>().Select(u => u.gameObject).ToArray();

    [Fact]
    public void ListButtonClicksOnceAndLongPressDoesNotClick()
    {
        TestWorld.BootToTitle();
        var dressing = GameObjs.DressingObjsDict[GameObjs.DressingObjsDict_ENUM.DressingPanel];
        // the head list has the inspector's long-press option on: its units get setAddLongPressFunc(true) when built
        OpenDressing();
        var units = Units(dressing, 0);
        var heads = GameValues.DressingWithTypeList[0];
        Assert.Equal(heads.Count, units.Length);

        // a click: pointer down, up and the button's click, as the event system sends them
        string log = Captured(() =>
        {
            TestWorld.PointerDown(units[1]);
            Engine.Frame();
            TestWorld.PointerUp(units[1]);
        });
        Assert.Equal(heads[1], GameValues.PlayerData.EquipNowList[0]);
        Assert.DoesNotContain("longPress", log);

        // a press held past the threshold on the first part: the long press runs once, its release clicks nothing
        int frames = (int)Math.Ceiling(BtnValues.LONG_PRESSED_SECOND / TestWorld.FrameTime) + 5;
        log = Captured(() =>
        {
            TestWorld.PointerDown(units[0]);
            for (int i = 0; i < frames; i++) Engine.Frame();
            TestWorld.PointerUp(units[0]);
        });
        Assert.Equal(1, log.Split('\n').Count(l => l.Trim() == "longPress"));
        Assert.Equal(heads[1], GameValues.PlayerData.EquipNowList[0]);

        // the next plain click on it is a click again
        TestWorld.PointerDown(units[0]);
        TestWorld.PointerUp(units[0]);
        Assert.Equal(heads[0], GameValues.PlayerData.EquipNowList[0]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DressingFromTheTitlePutsPartsOnTheTemplate()
    {
        TestWorld.BootToTitle();
        var template = GameValues.PlayerData; // the new-game template, at the title
        var dressing = OpenDressing();
        Assert.True(GameValues.IsDressing);
        // the dressing room's robot and the last outfit worn in it are put on
        Assert.Same(GameObjs.DressingObjsDict[GameObjs.DressingObjsDict_ENUM.EquipmentRoot], GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRoot]);
        var lastOutfit = GameValues.DressingLastList.ToList();
        Assert.Equal(lastOutfit, template.EquipNowList);

        var heads = GameValues.DressingWithTypeList[0];
        var units = Units(dressing, 0);
        // a part whose CondValue is above the Admin level stays locked: no name, and its click changes nothing
        int locked = heads.FindIndex(id => GameValues.EquipmentDataArr.Single(e => e.ID == id).CondValue > template.Admin);
        Assert.True(locked >= 0, "no locked head part in equipmentdata");
        Assert.Equal("????", units[locked].GetComponent<BtnDressingUnit>().Text.text);
        Click(units[locked]);
        Assert.Equal(lastOutfit[0], template.EquipNowList[0]);

        // an open part is put on: the template's head slot, the chosen button, the look (its prefab is found)
        string errors = Captured(() => Click(units[1]), errors: true);
        Assert.Equal(heads[1], template.EquipNowList[0]);
        Assert.Equal(heads[1], GameValues.EquipmentPanelLastChooseIDList[0]);
        Assert.False(units[1].GetComponent<Button>().interactable);
        Assert.Equal("", errors);

        // the exit goes back to the title's robot and keeps the outfit for the next visit
        Click(Scene<BtnDressingExit>().gameObject);
        Assert.False(GameValues.IsDressing);
        Assert.Same(GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRootDefault], GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.EquipmentRoot]);
        Assert.Equal(heads[1], GameValues.DressingLastList[0]);
        Assert.True(GameObjs.StartMenuObj.activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SettingsAreKeptAfterAReboot()
    {
        string prefsFile = Path.Combine(TestWorld.DataFolder, "PlayerPrefs.txt");
        string before = File.Exists(prefsFile) ? File.ReadAllText(prefsFile) : null;
        try
        {
            TestWorld.NewGame();
            var panel = OpenSettings();
            Assert.Equal(SETTING_PARAMETER.DEFAULT_VOLUME_BGM, panel.SliderBGM.value);

            // the player moves the sliders, steps the language right to the last one and mutes
            panel.SliderSpeed.value = 0.25f;
            panel.SliderAutoWait.value = 0.8f;
            panel.SliderVolume.value = 0.4f;
            panel.SliderBGM.value = 0.3f;
            panel.SliderVoice.value = 0.6f;
            while (panel.BtnLanguageRight.interactable) Click(panel.BtnLanguageRight.gameObject);
            var mute = panel.transform.Find("BtnMute").GetComponent<BtnMute>();
            Click(mute.gameObject);
            Assert.Equal("1", PlayerPrefs.GetString("IsAudioMute"));
            Assert.Same(mute.btnImageArr[1], mute.GetComponent<Button>().image.sprite);
            Assert.Equal("ja", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
            Assert.Equal("フルスクリーン", panel.TextScreen.text);
            // a larger resolution: the window mode with it
            TestWorld.Click(panel.BtnResolutionRight.gameObject);
            var size = SETTING_PARAMETER.ResolutionList[SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX + 1];
            Assert.Equal("ウィンドウ", panel.TextScreen.text);
            Assert.False(Screen.fullScreen);
            // the talk speed's slider runs in two halves: 0.25 is half way from the fastest to the normal speed
            float cps = (SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[0] + SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1]) / 2;
            Assert.Equal(cps, GlobalFuncs.GetSettingValue<float>(SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS));

            // after a reboot the saved values come back from the data folder
            TestWorld.NewGame();
            float Setting(SETTING_PARAMETER.GET_VALUE_ENUM key) => GlobalFuncs.GetSettingValue<float>(key);
            Assert.Equal(0.25f, Setting(SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED));
            Assert.Equal(cps, Setting(SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS));
            Assert.Equal(0.8f, Setting(SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED));
            Assert.Equal(0.4f, Setting(SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL));
            Assert.Equal(0.3f, Setting(SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM));
            Assert.Equal(0.6f, Setting(SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_VOICE));
            Assert.Equal("1", PlayerPrefs.GetString("IsAudioMute"));
            Assert.Equal((size.Item1, size.Item2, false), (Screen.width, Screen.height, Screen.fullScreen));
            panel = OpenSettings();
            Assert.Equal(size.Item1 + "X" + size.Item2, panel.TextResolution.text);
            Assert.False(panel.BtnScreenRight.interactable);
            mute = panel.transform.Find("BtnMute").GetComponent<BtnMute>();
            Assert.True(AudioValues.IsAudioMute);
            Assert.Same(mute.btnImageArr[1], mute.GetComponent<Button>().image.sprite);
            Assert.Equal(0.3f, panel.SliderBGM.value);
            // the screen's left arrow goes back to full screen at the default resolution
            TestWorld.Click(panel.BtnScreenLeft.gameObject);
            var defaultSize = SETTING_PARAMETER.ResolutionList[SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX];
            Assert.Equal((defaultSize.Item1, defaultSize.Item2, true), (Screen.width, Screen.height, Screen.fullScreen));
            Assert.Equal(defaultSize.Item1 + "X" + defaultSize.Item2, panel.TextResolution.text);

            // the reset button puts every default back; the mute button unmutes
            Click(panel.transform.Find("BtnSettingReset").GetComponent<BtnSettingReset>().gameObject);
            Assert.Equal(GlobalFuncs.GetDefaultLanguage(), GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
            Assert.Equal(SETTING_PARAMETER.DEFAULT_TALK_SPEED, Setting(SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED));
            Assert.Equal(SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1], Setting(SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS));
            Assert.Equal(SETTING_PARAMETER.DEFAULT_AUTO_WAIT_SPEED, Setting(SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED));
            Assert.Equal(SETTING_PARAMETER.DEFAULT_VOLUME_ALL, Setting(SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL));
            Assert.Equal(SETTING_PARAMETER.DEFAULT_VOLUME_BGM, Setting(SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM));
            Assert.Equal(SETTING_PARAMETER.DEFAULT_VOLUME_VOICE, Setting(SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_VOICE));
            Assert.Equal(SETTING_PARAMETER.DEFAULT_VOLUME_BGM, panel.SliderBGM.value);
            Click(mute.gameObject);
            Assert.Equal("0", PlayerPrefs.GetString("IsAudioMute"));
            Assert.Same(mute.btnImageArr[0], mute.GetComponent<Button>().image.sprite);
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            // the data folder is shared by every test
            if (before == null) File.Delete(prefsFile); else File.WriteAllText(prefsFile, before);
        }
    }

    [Fact]
    public void RestartGoesBackToTheTitleAndExitQuits()
    {
        // the title's start button hides the title's view and starts a new game
        var pd = TestWorld.NewGame();
        var title = GameObjs.StartMenuObj.GetComponent<Doozy.Engine.UI.UIView>();
        Assert.NotEmpty(pd.HasAVGList);
        Assert.True(GameValues.IsInGame);
        Assert.NotEqual(Doozy.Engine.UI.VisibilityState.Visible, title.Visibility);
        Assert.Null(Scene<BtnDressingFromStartMenu>()); // the dressing room is the title's
        // Escape asks whether to quit; no closes the box and the game goes on
        var quitBox = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Panel_Confirm_Ending_Game];
        Input.SetKey(KeyCode.Escape, true);
        TestWorld.RunUntil(() => false, 2);
        Input.SetKey(KeyCode.Escape, false);
        Assert.True(quitBox.activeInHierarchy);
        TestWorld.ShowsLabel(GameObjs.UITextObjsDict_ENUM.Textmesh_EndGame_No);
        TestWorld.Click(quitBox.transform.Find("BtnNo").gameObject);
        TestWorld.RunUntil(() => false, 5);
        Assert.False(quitBox.activeInHierarchy);

        // the settings group's back-to-title button
        TestWorld.Restart();
        Assert.True(GameValues.isGameStart);
        Assert.False(GameValues.IsInGame);
        Assert.Empty(pd.HasAVGList);
        Assert.False(pd.IsDigital);
        Assert.Equal(1f, Time.timeScale);
        TestWorld.RunUntil(() => false, 20);
        Assert.True(GameObjs.StartMenuObj.activeInHierarchy && title.Visibility == Doozy.Engine.UI.VisibilityState.Visible);
        TestWorld.Shows("UIText", "Text_Btn_Memory", GameObjs.StartMenuUITextObjsDict[GameObjs.StartMenuUITextObjsDict_ENUM.Text_Btn_Memory].GetComponent<TMPro.TextMeshProUGUI>());
        Assert.Empty(Engine.Errors);

        // the title's exit button quits: on a data folder without its Logs folder (a fresh install) the quit writes the message list to Logs/Log_<date and time>.file
        string logs = Path.Combine(SYSTEM_PARAMETER.FILE_PATH, "Logs");
        if (Directory.Exists(logs)) Directory.Delete(logs, true);
        string messages = GameObjs.SystemMsgScrollViewObj.GetComponent<ScrollRect>().content.GetComponent<Text>().text;
        var before = DateTime.Now;
        TestWorld.Click("BtnGameStartExit");
        Assert.Empty(Engine.Errors);
        string log = Enumerable.Range(0, (int)(DateTime.Now - before).TotalSeconds + 2)
            .Select(s => "Log_" + before.AddSeconds(s).ToString("yyyy-MM-dd[HH-mm-ss]") + ".file").Single(n => File.Exists(Path.Combine(logs, n)));
        Assert.Equal(messages, ES3.Load<string>(log, Path.Combine(logs, log), new ES3Settings()));
    }
}
