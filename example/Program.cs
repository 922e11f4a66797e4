// The start: plays the engine's part (the two scenes, the frame loop) and boots the game to its title menu.
using System;
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Boot
{
    /// <summary>Frames run by the last ToTitle.</summary>
    public static int Frames { get; private set; }

    /// <summary>src/Content, found by walking up from the program's folder (or the current folder, or this source file's folder).</summary>
    public static string FindContentFolder()
    {
        foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), SourceFolder() })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                var content = Path.Combine(dir.FullName, "src", "Content");
                if (Directory.Exists(content)) return content;
            }
        throw new DirectoryNotFoundException("src/Content not found above " + AppContext.BaseDirectory);
    }

    static string SourceFolder([System.Runtime.CompilerServices.CallerFilePath] string path = "") => Path.GetDirectoryName(path) ?? "";

    /// <summary>A new folder under the system temp folder (the game's Application.dataPath).</summary>
    public static string NewDataFolder()
        => Path.Combine(Path.GetTempPath(), "robot-game-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-" + Guid.NewGuid().ToString("N").Substring(0, 6));

    /// <summary>What the Logo scene holds: the logo, and the loading panel that lives on into InGame.</summary>
    static void LogoScene()
    {
        var logo = Engine.AddToScene("Logo", typeof(LogoInit)).GetComponent<LogoInit>();
        var panel = Engine.AddToScene("AllSceneLoadingPanel", typeof(CanvasGroup), typeof(LoadingPercent), typeof(AlwaysInTheScene));
        var loading = panel.GetComponent<LoadingPercent>();
        loading.Anime = Engine.AddToScene("AllSceneLoadingPanel/LoadingAnime", typeof(Animator)).GetComponent<Animator>();
        logo.AllSceneLoadingPanel = panel;
    }

    /// <summary>The project's font for each language.</summary>
    static readonly System.Collections.Generic.Dictionary<string, TMPro.TMP_FontAsset> Fonts = GlobalValues.SETTING_PARAMETER.LanguageTypeArr
        .ToDictionary(lang => lang, lang => { var f = ScriptableObject.CreateInstance<TMPro.TMP_FontAsset>(); f.name = "Font_" + lang; return f; });

    /// <summary>What the InGame scene holds: the game's managers, the title menu's owners on the Main Camera and the Dialogue Manager.</summary>
    static void InGameScene()
    {
        var cam = Engine.AddToScene("Main Camera", typeof(Camera), typeof(AudioListener), typeof(GameInit), typeof(StartMenuInit), typeof(AwakeActiveSetting));
        cam.tag = "MainCamera";
        var data = Engine.AddToScene("DataManager", typeof(DataManager)).GetComponent<DataManager>();
        Engine.AddToScene("UpdateManager", typeof(UpdateManager));
        Engine.AddToScene("GameConfig", typeof(GameConfig));
        var fonts = Engine.AddToScene("FontDictInit", typeof(FontDictInit)).GetComponent<FontDictInit>();
        // the inspector gives every language a font and sizes
        foreach (var lang in GlobalValues.SETTING_PARAMETER.LanguageTypeArr)
        {
            fonts.FontDict[lang] = Fonts[lang];
            if (!fonts.AVGFontSize.ContainsKey(lang)) fonts.AVGFontSize[lang] = 40;
            if (!fonts.SynenixTalkFontSize.ContainsKey(lang)) fonts.SynenixTalkFontSize[lang] = 40;
            if (!fonts.TutorialFontSize.ContainsKey(lang)) fonts.TutorialFontSize[lang] = 40;
        }
        Engine.AddToScene("MyLuaFunctions", typeof(MyLuaFunctions));
        var fight = Engine.AddToScene("FightHandle", typeof(FightHandle)).GetComponent<FightHandle>();
        var dialogue = Engine.AddToScene("Dialogue Manager", typeof(DialogueSystemController), typeof(DialogueSystemEvents), typeof(MyDialogueEvent));

        var init = cam.GetComponent<GameInit>();
        init.dataManager = data;
        init.DialogueSystemObj = dialogue;
        var start = cam.GetComponent<StartMenuInit>();
        start.AllSceneLoadingPanel = GameObject.Find("AllSceneLoadingPanel");
        start.AudioPlayerObj = init.AudioPlayerObj;
        _ = fight;
        Layout(init);
    }

    /// <summary>A child object under the parent with the components.</summary>
    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>A number that the game counts up or down (UITextMeshProNumberChange) starts at "0" in the scene.</summary>
    static void Counter(GameObject go)
    {
        var text = go.GetComponent<TMPro.TextMeshProUGUI>() ?? go.AddComponent<TMPro.TextMeshProUGUI>();
        text.text = "0";
        if (go.GetComponent<UITextMeshProNumberChange>() == null) go.AddComponent<UITextMeshProNumberChange>();
    }

    /// <summary>The windows that the scene keeps closed (inactive) until a button opens them.</summary>
    static readonly string[] ClosedWindows =
    {
        "JobPanel", "JobSkillPanel", "CompanyTabPanel", "EquipmentPanel", "EquipmentListPanel", "ChipPanel",
        "InventionPanel", "InventionListPanel", "AdventurePanel", "ShopPanel", "ShopChipListPanel", "ShopDescriptionPanel",
        "ShopBackpackItemListPanel", "BackpackPanel", "BackpackListPanel", "DescriptionPanel", "QuestPanel", "SavePanel",
        "LoadPanel", "SettingPanel", "PanelAlbum", "PanelMemory", "PanelCG", "Panel_SliderShow_CG", "PanelSpine",
        "DressingPanel", "Panel_BG", "Panel_EF", "Panel_Bug", "Panel_Face", "Panel_Confirm_Ending_Game",
        "Panel_Confirm_Save_And_Load", "StartMenuPanelLoadGroup", "Panel_Log", "Panel_Tutorial", "GroupPanel",
    };

    /// <summary>An Animator running the named controller.</summary>
    static void Anime(GameObject go, string controller)
        => (go.GetComponent<Animator>() ?? go.AddComponent<Animator>()).runtimeAnimatorController = RuntimeAnimatorController.Load(controller);

    /// <summary>A view that the code shows and hides instantly and finds again later: its object stays active when hidden.</summary>
    static void View(GameObject go) => go.AddComponent<Doozy.Engine.UI.UIView>().DisableGameObjectWhenHidden = false;

    /// <summary>The parts of the scene's layout that the code reaches by child index or reads back as numbers.</summary>
    static void Layout(GameInit init)
    {
        foreach (var field in typeof(GameInit).GetFields())
            if (field.GetValue(init) is System.Collections.IDictionary dict)
                foreach (System.Collections.DictionaryEntry kv in dict)
                    if (Array.IndexOf(ClosedWindows, kv.Key.ToString()) >= 0 && kv.Value is GameObject window) window.SetActive(false);

        foreach (var kv in init.MainPanelObjsDict)
            if (kv.Key.ToString().StartsWith("Text_Player_") || kv.Key.ToString() == "Text_Bugs") Counter(kv.Value);
        foreach (var kv in init.EquipmentPanelObjsDict)
            if (kv.Key.ToString().StartsWith("Text_Player_")) Counter(kv.Value);

        var explore = init.ExploreObjsDict[GlobalValues.GameObjs.ExploreObjsDict_ENUM.AllObjsGroup1].GetComponent<ExploreHandle>();
        Counter(explore.TextBugs.gameObject);
        Counter(explore.TextAP.gameObject);

        // the dialogue text is typed out when a line is shown, not when the panel wakes
        var talk = init.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk];
        talk.AddComponent<TMPro.TextMeshProUGUI>();
        talk.AddComponent<TextMeshProTypewriterEffect>().playOnEnable = false;

        // the animators this path plays, with their controllers (contentFolder/Animator/<controller>.json)
        var main = init.MainPanelObjsDict;
        var anime = init.AnimePanelObjsDict;
        Anime(main[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartAnimeObj], "StartAnime");
        for (int i = 1; i <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR_Normal.Length; i++)
            Anime(main[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i)], "ActionTime");
        Anime(anime[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel], "TimeAnime");
        Anime(anime[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel], "ChangeTurn");
        Anime(anime[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel], "BeforeAVG");
        Anime(init.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadAnimation], "LoadAnimation");

        // texts with their own font per language
        foreach (var key in new[] { GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.InPutNameText, GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Response })
        {
            var font = init.AVGPanelObjsDict[key].GetComponent<CustomFont>();
            foreach (var lang in GlobalValues.SETTING_PARAMETER.LanguageTypeArr)
            {
                font.FontDict[lang] = Fonts[lang];
                font.FontSizeDict[lang] = 36;
            }
        }

        // the main background: child 0 is the base, children 1-3 the time-of-day views; its effects: one child per time of day
        var bg = init.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main];
        var fx = init.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX];
        for (int i = 0; i < 4; i++)
        {
            View(Child(bg, "BG_" + i));
            Child(fx, "FX_" + i);
        }
        // the outing panel's background: child 1 is the day-result view
        var advBg = init.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.BG];
        Child(advBg, "BG_0");
        View(Child(advBg, "BG_DayResult"));
        // the turn-change date: two digits each for the month and the day
        foreach (var key in new[] { GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnMonth, GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnDay })
            for (int i = 0; i < 2; i++) Counter(Child(init.AnimePanelObjsDict[key], "Digit_" + i));
        LayoutExplore(init);
    }

    /// <summary>The explore screen: a canvas (1/100 scale) holding the scroll view, whose map holds the lines, the nodes, the moving
    /// marker and the robot; the result message box (its text typed out, a continue button); the before-explore animation.</summary>
    static void LayoutExplore(GameInit init)
    {
        var group = init.ExploreObjsDict[GlobalValues.GameObjs.ExploreObjsDict_ENUM.AllObjsGroup1];
        var explore = group.GetComponent<ExploreHandle>();
        group.transform.localScale = Vector3.one * 0.01f;
        explore.scrollRect.transform.SetParent(group.transform, false);
        var map = explore.MapGenerationTra.gameObject.GetComponent<RectTransform>();
        map.SetParent(explore.scrollRect.transform, false);
        map.sizeDelta = new Vector2(1000, 600);
        explore.MapLineGroupTra.SetParent(map, false);
        explore.MapPointGroupTra.SetParent(map, false);
        explore.MoveCtrlObj.transform.SetParent(map, false);
        explore.MoveCtrlObjRectTra = explore.MoveCtrlObj.GetComponent<RectTransform>();
        explore.RobotTra.SetParent(map, false);

        var box = explore.ResultMessageObj;
        box.SetActive(false);
        box.AddComponent<Doozy.Engine.UI.UIView>();
        var text = Child(box, "TextResult", typeof(TMPro.TextMeshProUGUI), typeof(UITextMeshProTypeWriter));
        var data = box.AddComponent<ResultMessageData>();
        data.TextResult = text.GetComponent<TMPro.TextMeshProUGUI>();
        data.TextClickContinue = Child(box, "TextClickContinue", typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
        Child(box, "BtnContinue", typeof(UnityEngine.UI.Button));

        Anime(init.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeExplorePanel], "BeforeExplore");
    }

    /// <summary>A fresh world with the two scenes registered; the Logo scene is loaded on the first frame.</summary>
    public static void Start(string dataFolder, string contentFolder)
    {
        Engine.Reset(dataFolder, contentFolder);
        Engine.RegisterScene("Logo", LogoScene);
        Engine.RegisterScene("InGame", InGameScene);
        LoadSoundDatabases(contentFolder);
        SceneManager.LoadScene("Logo");
    }

    /// <summary>The project's Soundy databases (contentFolder/Soundy/SoundDatabase_&lt;Kind&gt;.json: the database name and its sound names); no sound is played here.</summary>
    static void LoadSoundDatabases(string contentFolder)
    {
        var settings = Doozy.Engine.Soundy.SoundySettings.Database;
        settings.SoundDatabases.Clear();
        var dir = Path.Combine(contentFolder, "Soundy");
        if (!Directory.Exists(dir)) return;
        foreach (var file in Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal))
        {
            using var doc = System.Text.Json.JsonDocument.Parse(File.ReadAllText(file));
            var db = ScriptableObject.CreateInstance<Doozy.Engine.Soundy.SoundDatabase>();
            db.name = Path.GetFileNameWithoutExtension(file);
            db.DatabaseName = doc.RootElement.GetProperty("DatabaseName").GetString();
            foreach (var sound in doc.RootElement.GetProperty("Sounds").EnumerateArray())
                db.Database.Add(new Doozy.Engine.Soundy.SoundGroupData { DatabaseName = db.DatabaseName, SoundName = sound.GetString() });
            settings.SoundDatabases.Add(db);
        }
    }

    /// <summary>The title menu is up: the game is initialised, the loading panel is gone and the title is showing.</summary>
    public static bool TitleIsUp()
    {
        var title = GlobalValues.GameObjs.StartMenuObj;
        var panels = GlobalValues.GameObjs.MainPanelObjsDict;
        // the game's statics outlive a world: only objects of the scene now loaded count
        if (!GlobalValues.GameValues.IsInitFinish || !InThisWorld(title) || !title.activeInHierarchy || panels == null) return false;
        return panels.TryGetValue(GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Loading, out var loading) && InThisWorld(loading) && !loading.activeSelf;
    }

    static bool InThisWorld(GameObject go)
    {
        if (go == null) return false;
        var root = go.transform.root.gameObject;
        return root.scene.GetRootGameObjects().Contains(root);
    }

    /// <summary>Boots from the Logo scene until the title menu is up (false when it is not up within maxFrames or the game threw).</summary>
    public static bool ToTitle(string dataFolder, string contentFolder, int maxFrames)
    {
        Start(dataFolder, contentFolder);
        Frames = 0;
        bool up = Engine.RunUntil(() => { Frames++; return TitleIsUp(); }, maxFrames);
        Frames--;
        return up && Engine.Errors.Count == 0;
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        string dataFolder = args.Length > 0 ? Path.GetFullPath(args[0]) : Boot.NewDataFolder();
        string contentFolder = args.Length > 1 ? Path.GetFullPath(args[1]) : Boot.FindContentFolder();
        Console.WriteLine("data folder: " + dataFolder);
        Console.WriteLine("content folder: " + contentFolder);
        bool up = Boot.ToTitle(dataFolder, contentFolder, 3000);
        if (up)
        {
            Console.WriteLine("The title menu is up (" + Boot.Frames + " frames, " + Time.realtimeSinceStartup.ToString("0.00") + " s of game time).");
            return 0;
        }
        Console.Error.WriteLine("The title menu did not come up after " + Boot.Frames + " frames.");
        foreach (var e in Engine.Errors) Console.Error.WriteLine(e);
        return 1;
    }
}
