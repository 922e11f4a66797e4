// What the two scenes hold (the engine's part): which of the game's components sit on which objects, and the few parts of the scene's layout that the code reaches by child index, by animator controller or by a field the scene sets.
using System;
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public static partial class Boot
{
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
        // the shipped game: the developer test modes stay off and the player's language setting is kept; the developer's data check
        // runs unpublished with IsCheckFile set
        var config = Engine.AddToScene("GameConfig", typeof(GameConfig)).GetComponent<GameConfig>();
        config.isPublished = !CheckFile;
        config.IsCheckFile = CheckFile;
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
        // the UI text table asset that the scene gives the title (its labels read it before the boot has loaded the tables)
        start.UITextTextTable = PixelCrushers.TextTable.FromFile(Path.Combine(Engine.ContentPath, "TextTable", "uitext.json"));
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

    /// <summary>The object's component of the type, added if it has none.</summary>
    static T Get<T>(GameObject go) where T : Component => go.GetComponent<T>() ?? go.AddComponent<T>();

    /// <summary>A button whose click runs the button script's OnBtn, as the scene wires it (the Button and the script added if missing).</summary>
    static GameObject Btn<T>(GameObject go) where T : BtnCtrlParent
    {
        var b = Get<UnityEngine.UI.Button>(go);
        b.onClick.AddListener(Get<T>(go).OnBtn);
        return go;
    }

    /// <summary>A new button under the parent, its click wired to the script's OnBtn.</summary>
    static GameObject Btn<T>(GameObject parent, string name) where T : BtnCtrlParent
        => Btn<T>(Child(parent, name, typeof(RectTransform), typeof(UnityEngine.UI.Image)));

    /// <summary>A number that the game counts up or down (UITextMeshProNumberChange) starts at "0" in the scene.</summary>
    static void Counter(GameObject go)
    {
        var text = Get<TMPro.TextMeshProUGUI>(go);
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

    /// <summary>A result message box, closed: its text typed out, the click-to-continue text and the continue button.</summary>
    static void ResultBox(GameObject box)
    {
        box.SetActive(false);
        box.AddComponent<Doozy.Engine.UI.UIView>();
        var text = Child(box, "TextResult", typeof(TMPro.TextMeshProUGUI), typeof(UITextMeshProTypeWriter));
        var data = box.AddComponent<ResultMessageData>();
        data.TextResult = text.GetComponent<TMPro.TextMeshProUGUI>();
        data.TextClickContinue = Child(box, "TextClickContinue", typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
        Child(box, "BtnContinue", typeof(UnityEngine.UI.Button));
    }

    /// <summary>A window's close button (its own script's OnBtn already wired, if it has one) hides the window's view, and is the one
    /// GlobalFuncs.ReturnMainPanel clicks while the window is open.</summary>
    static void CloseButton(GameInit init, GameObject window, GameObject close)
    {
        var view = Get<Doozy.Engine.UI.UIView>(window);
        Get<UnityEngine.UI.Button>(close).onClick.AddListener(() => view.Hide());
        close.AddComponent<ForDragToExecuteClicking>();
        init.ReturnMainPanelValueArr = (init.ReturnMainPanelValueArr ?? new GlobalValues.GameObjs.ReturnMainPanelClass[0]).Append(new GlobalValues.GameObjs.ReturnMainPanelClass
        {
            ReturnMainPanelValues = new GlobalValues.GameObjs.ReturnMainPanelValuesClass { MainPanelObjsArr = new[] { window }, CloseBtnObjsArr = new[] { close } }
        }).ToArray();
    }

    /// <summary>The main menu (Group_Btns_MainMenu): a button per window that the game opens there (job, equipment with its chip tab,
    /// invention, outing, shop, backpack, quest), each showing its window's view, and each window's close button (the job window's first
    /// puts back the look of the picked job's button: JobPanelClose.ResetBtnSprite); the settings toggle
    /// (BtnSetting) that opens the settings group, whose buttons switch between the settings, save and load windows.</summary>
    static void LayoutMainMenu(GameInit init)
    {
        var menu = init.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Btns_MainMenu];
        void Opens(GameObject button, GameObject window, GameObject parent)
        {
            button.transform.SetParent(parent.transform, false);
            var view = Get<Doozy.Engine.UI.UIView>(window);
            Get<UnityEngine.UI.Button>(button).onClick.AddListener(() => view.Show());
        }
        void Window<T>(GameObject button, GameObject window) where T : BtnCtrlParent
        {
            Opens(button, window, menu);
            CloseButton(init, window, Btn<T>(window, typeof(T).Name));
        }
        var job = init.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel];
        Opens(init.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.MenuBtn], job, menu);
        var closeJob = Child(job, "BtnCloseJobPanel", typeof(RectTransform), typeof(UnityEngine.UI.Button), typeof(JobPanelClose));
        closeJob.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(closeJob.GetComponent<JobPanelClose>().ResetBtnSprite);
        CloseButton(init, job, closeJob);
        Opens(init.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MenuBtn], init.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel], menu);
        Window<BtnCloseInvention>(init.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.MenuBtn], init.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionPanel]);
        Window<BtnAdventureClose>(init.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtn], init.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel]);
        Window<BtnCloseShop>(init.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.MenuBtn], init.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopPanel]);
        Window<BtnCloseBackpack>(init.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.MenuBtn], init.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackPanel]);
        Opens(Child(menu, "BtnQuest", typeof(RectTransform)), init.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.QuestPanel], menu);
        // the invention, equipment and outing buttons are the ones the game locks and unlocks (BtnInventOpen, BtnEquipOpen, BtnAdventureOpen)
        init.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnInventOpen] = init.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.MenuBtn];
        init.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnEquipOpen] = init.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MenuBtn];
        init.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnAdventureOpen] = init.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtn];

        // the settings toggle opens and closes the settings group; in it the tab buttons show the settings, save or load window
        var settings = init.SettingPanelObjsDict;
        var group = settings[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting];
        group.SetActive(false);
        var toggle = init.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting];
        Get<UnityEngine.UI.Toggle>(toggle).onValueChanged.AddListener(toggle.AddComponent<ToggleSetting>().OnBtn);
        var windows = new[] { (settings[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSetting], settings[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.SettingPanel]),
            (settings[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave], init.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel]),
            (settings[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad], init.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadPanel]) };
        foreach (var (button, window) in windows)
        {
            window.transform.SetParent(group.transform, false);
            Opens(button, window, group);
            foreach (var (_, other) in windows)
                if (other != window) button.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => other.GetComponent<Doozy.Engine.UI.UIView>().Hide(true));
        }
        settings[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.SettingPanel].SetActive(true);
    }

    /// <summary>An Animator running the named controller.</summary>
    static void Anime(GameObject go, string controller)
        => Get<Animator>(go).runtimeAnimatorController = RuntimeAnimatorController.Load(controller);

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
        LayoutSaveLoad(init);
        LayoutMenus(init);
        LayoutDayLoop(init);
        LayoutFight(init);
        LayoutStory(init);
        LayoutDialogue(init);
        LayoutAlbum(init);
        LayoutItems(init);
        LayoutContentCheck(init);
        LayoutTitleLoad(init);
        LayoutTitle(init);
        LayoutMainMenu(init);
    }

    /// <summary>The outing window: a custom list of one spot per place, read by index, each with the mark and effects the window sets;
    /// a spot's click goes out there; the pointer over it shows its outer buttons (MouseEnter keeps the explore button to a turn with a
    /// map there), leaving it hides them; the explore button starts the map. The explore screen: a canvas (1/100 scale) holding the
    /// scroll view, whose map holds the lines, the nodes, the moving marker and the robot; the result message box (its text typed out,
    /// a continue button); the exit button; the equipment button (BtnExploreEquip), which shows the equipment window; the
    /// before-explore animation.</summary>
    static void LayoutExplore(GameInit init)
    {
        var outing = init.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel];
        var places = outing.GetComponent<AdventurePanel>();
        places.is_custom = true;
        places.list_group_obj.transform.SetParent(outing.transform, false);
        places.custom_create_units = new GameObject[2];
        for (int i = 0; i < places.custom_create_units.Length; i++)
        {
            var spot = Btn<BtnAdventureUnitCtrl>(places.list_group_obj, "Spot_" + i).GetComponent<BtnAdventureUnitCtrl>();
            Child(spot.gameObject, "image_mark", typeof(RectTransform), typeof(UnityEngine.UI.Image));
            foreach (var fx in new[] { "FX_Mark", "FX_Node", "FX_H" }) Child(spot.gameObject, fx, typeof(RectTransform));
            spot.GroupOuterBtnObj = Child(spot.gameObject, "GroupOuterBtn", typeof(RectTransform));
            spot.TextBtnAVG = Child(spot.GroupOuterBtnObj, "TextBtnAVG", typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
            spot.BtnExploreObj = Child(spot.GroupOuterBtnObj, "BtnExplore", typeof(RectTransform), typeof(UnityEngine.UI.Button));
            spot.BtnExploreObj.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(spot.ExploreOnBtn);
            spot.TextBtnExplore = Child(spot.BtnExploreObj, "TextBtnExplore", typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
            var pointer = spot.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
            var enter = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = UnityEngine.EventSystems.EventTriggerType.PointerEnter };
            enter.callback.AddListener(_ => { spot.GroupOuterBtnObj.SetActive(true); spot.MouseEnter(); });
            var exit = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = UnityEngine.EventSystems.EventTriggerType.PointerExit };
            exit.callback.AddListener(_ => spot.MouseExit());
            pointer.triggers.Add(enter);
            pointer.triggers.Add(exit);
            places.custom_create_units[i] = spot.gameObject;
        }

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

        ResultBox(explore.ResultMessageObj);
        Child(group, "BtnExitExplore", typeof(RectTransform), typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(explore.ExitExplore);
        var equipment = Get<Doozy.Engine.UI.UIView>(init.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel]);
        Btn<BtnExploreEquip>(group, "BtnExploreEquip").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => equipment.Show());

        Anime(init.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeExplorePanel], "BeforeExplore");
    }

    /// <summary>The save and load panels: one page of six slot buttons each (a custom paged list), every slot with its thumbnail, date,
    /// number and markers; the yes/no box they ask with (two buttons).</summary>
    static void LayoutSaveLoad(GameInit init)
    {
        SlotPage<SavePanel, BtnSaveUnit>(init.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel].GetComponent<SavePanel>());
        SlotPage<LoadPanel, BtnLoadUnit>(init.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadPanel].GetComponent<LoadPanel>());

        YesNoBox(init.MsgBoxObjsDict[GlobalValues.GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo]);
    }

    /// <summary>A save or load panel's page of six slot buttons (a custom paged list), each with its thumbnail, marks, date and number.</summary>
    static void SlotPage<TList, TUnit>(TList list, Action<TUnit> each = null) where TList : CreateListParent where TUnit : BtnCtrlParent
    {
        list.is_custom = true;
        list.is_page = true;
        list.custom_create_units = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            var unit = Btn<TUnit>(Child(list.list_group_obj, "Slot_" + i));
            each?.Invoke(unit.GetComponent<TUnit>());
            Child(unit, "image_thumbnail", typeof(UnityEngine.UI.Image));
            Child(unit, "image_afterfinish", typeof(UnityEngine.UI.Image));
            Child(unit, "Image_TextBase", typeof(UnityEngine.UI.Image));
            Child(unit, "Image_NoData", typeof(UnityEngine.UI.Image));
            Child(unit, "TextmeshNotChangeFont_name", typeof(TMPro.TextMeshProUGUI));
            Child(unit, "TextmeshNotChangeFont_number", typeof(TMPro.TextMeshProUGUI));
            list.custom_create_units[i] = unit;
        }
    }

    /// <summary>A yes/no box, closed: its view, its message text and its two buttons (MsgBoxGetButton.BtnArr).</summary>
    static void YesNoBox(GameObject box)
    {
        box.SetActive(false);
        box.AddComponent<Doozy.Engine.UI.UIView>();
        var ask = box.GetComponent<MsgBoxGetButton>();
        ask.MessageText.transform.SetParent(box.transform, false);
        ask.BtnArr = new[] { "BtnYes", "BtnNo" }.Select(n => Child(box, n, typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>()).ToArray();
    }

    /// <summary>The menus: the title's dressing and quit buttons, the settings group's back-to-title and quit buttons (their clicks wired to
    /// OnBtn); the quit box that Escape opens, with its yes (quits) and no buttons; the settings window's panel with its sliders and language buttons wired to its handlers (the volume sliders carry their own scripts), its reset and
    /// mute buttons; the dressing window: one part list per type (head, body, limbs, by sibling index) building BtnDressingUnit buttons from a
    /// unit template kept in an inactive holder after them (the head list with the long-press option on), and its exit; the Main Camera's effect components (off); the equipment panel's robot body
    /// with one child per part type.</summary>
    static void LayoutMenus(GameInit init)
    {
        var title = init.GetComponent<StartMenuInit>().StartMenuObj;
        // the title's dressing button shows the dressing window's view, then its script refreshes the shown list
        var dressingObj = init.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.DressingPanel];
        var dressingView = Get<Doozy.Engine.UI.UIView>(dressingObj);
        var toDressing = Child(title, "BtnDressingFromStartMenu", typeof(RectTransform), typeof(UnityEngine.UI.Button));
        toDressing.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => dressingView.Show());
        Btn<BtnDressingFromStartMenu>(toDressing);
        // the settings group (shown in a game) holds the back-to-title and quit buttons beside its tabs (Textmesh_backtostart, Textmesh_end);
        // the title its own quit button (Text_Btn_GameStartExit)
        var settingGroup = init.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting];
        Btn<BtnRestart>(settingGroup, "BtnRestart");
        Btn<BtnExitGame>(settingGroup, "BtnExitGame");
        Btn<BtnExitGame>(title, "BtnGameStartExit");
        // the quit box that Escape opens (UpdateManager): its yes button quits, its no button hides it
        var quitBox = init.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Confirm_Ending_Game];
        var quitView = Get<Doozy.Engine.UI.UIView>(quitBox);
        init.UITextObjsDict[GlobalValues.GameObjs.UITextObjsDict_ENUM.Textmesh_EndGame_Yes].transform.SetParent(Btn<BtnExitGame>(quitBox, "BtnYes").transform, false);
        var quitNo = Child(quitBox, "BtnNo", typeof(RectTransform), typeof(UnityEngine.UI.Button));
        init.UITextObjsDict[GlobalValues.GameObjs.UITextObjsDict_ENUM.Textmesh_EndGame_No].transform.SetParent(quitNo.transform, false);
        quitNo.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => quitView.Hide());

        var panelObj = Engine.AddToScene("SettingOtherPanel", typeof(SettingOtherPanel));
        panelObj.transform.SetParent(init.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.SettingPanel].transform, false);
        var panel = panelObj.GetComponent<SettingOtherPanel>();
        foreach (var slider in new[] { panel.SliderVolume, panel.SliderBGM, panel.SliderSound, panel.SliderVoice, panel.SliderSpeed, panel.SliderDialogue, panel.SliderAutoWait })
            slider.transform.SetParent(panelObj.transform, false);
        foreach (var button in new[] { panel.BtnLanguageLeft, panel.BtnLanguageRight, panel.BtnScreenLeft, panel.BtnScreenRight, panel.BtnResolutionLeft, panel.BtnResolutionRight })
            button.transform.SetParent(panelObj.transform, false);
        panel.SliderVolume.onValueChanged.AddListener(panel.SliderVolume.gameObject.AddComponent<SettingSliderVolumeAll>().OnSliderValueChanged);
        panel.SliderBGM.onValueChanged.AddListener(panel.SliderBGM.gameObject.AddComponent<SettingSliderVolumeBGM>().OnSliderValueChanged);
        panel.SliderSound.onValueChanged.AddListener(panel.SliderSound.gameObject.AddComponent<SettingSliderVolumeSound>().OnSliderValueChanged);
        panel.SliderVoice.onValueChanged.AddListener(panel.SliderVoice.gameObject.AddComponent<SettingSliderVolumeVoice>().OnSliderValueChanged);
        panel.SliderSpeed.onValueChanged.AddListener(panel.TalkSpeedOnSliderValueChanged);
        panel.SliderDialogue.onValueChanged.AddListener(panel.TalkFrameOnSliderValueChanged);
        panel.SliderAutoWait.onValueChanged.AddListener(panel.AutoWaitOnSliderValueChanged);
        panel.BtnLanguageLeft.onClick.AddListener(panel.OnBtnLanguageLeft);
        panel.BtnLanguageRight.onClick.AddListener(panel.OnBtnLanguageRight);
        panel.BtnScreenLeft.onClick.AddListener(panel.OnBtnScreenLeft);
        panel.BtnScreenRight.onClick.AddListener(panel.OnBtnScreenRight);
        panel.BtnResolutionLeft.onClick.AddListener(panel.OnBtnResolutionLeft);
        panel.BtnResolutionRight.onClick.AddListener(panel.OnBtnResolutionRight);
        Btn<BtnSettingReset>(panelObj, "BtnSettingReset").GetComponent<BtnSettingReset>().panel = panel;
        var mute = Child(panelObj, "BtnMute", typeof(RectTransform), typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button), typeof(BtnMute));
        mute.GetComponent<UnityEngine.UI.Button>().image = mute.GetComponent<UnityEngine.UI.Image>();
        mute.GetComponent<BtnMute>().btnImageArr = new[] { "Sound_On", "Sound_Off" }
            .Select(n => Sprite.Create(new Texture2D(4, 4) { name = n }, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f))).ToArray();
        mute.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(mute.GetComponent<BtnMute>().OnBtn);

        var dressing = init.DressingObjsDict[GlobalValues.GameObjs.DressingObjsDict_ENUM.DressingPanel];
        var lists = Enumerable.Range(0, 3).Select(type => Child(dressing, "PartList_" + type, typeof(RectTransform), typeof(DressingPanel)).GetComponent<DressingPanel>()).ToList();
        var templates = Child(dressing, "UnitTemplates", typeof(RectTransform));
        templates.SetActive(false);
        foreach (var list in lists)
        {
            list.list_group_obj = Child(list.gameObject, "Group", typeof(RectTransform));
            var unit = Child(templates, "DressingUnit", typeof(RectTransform), typeof(UnityEngine.UI.Button), typeof(BtnDressingUnit));
            unit.GetComponent<BtnDressingUnit>().Text = Child(unit, "textMesh_name", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
            Child(unit, "textMesh_Set", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI));
            list.create_unit = unit;
            list.list_type = CreateListParent.ListType.InLine;
            list.isAutoAddListener = true;
            list.on_btn_script = new TextAsset[0];
        }
        // the head list's units take the long press (the inspector's option)
        lists[0].is_add_long_press_func = true;
        // the dressing window's exit (after the lists) hides it
        Btn<BtnDressingExit>(dressing, "BtnDressingExit").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => dressingView.Hide());
        // the Main Camera's effects, off until a story or the digital look turns them on
        foreach (var effect in typeof(CameraFilterPack_AAA_SuperComputer).Assembly.GetTypes().Where(t => t.Name.StartsWith("CameraFilterPack_")))
            if (init.GetComponent(effect) == null) ((Behaviour)init.gameObject.AddComponent(effect)).enabled = false;
        var body = init.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentRobotBody];
        if (body.transform.childCount == 0)
            foreach (var part in new[] { "Head", "Body", "Limbs" }) Child(body, part, typeof(RectTransform));
    }

    /// <summary>The fight scene (hidden until a fight opens): the start panel's begin and escape buttons, the act and escape buttons;
    /// three enemy slots and the robot's slot, each with an animated main part; three equipment parts with two skill toggles each and
    /// three chip slots (each toggle calls its OnBtn and is its own origin); the result message box; the escape confirm box (closed);
    /// the before-fight, win and lose animations.</summary>
    static void LayoutFight(GameInit init)
    {
        const string root = "FightCanvas/FightScene";
        var fight = UnityEngine.Object.FindObjectOfType<FightHandle>(true);
        // the scene is hidden before its parts are added: they wake when a fight shows it
        var sceneObj = Engine.AddToScene(root);
        sceneObj.SetActive(false);
        var scene = Engine.AddToScene(root, typeof(FightSceneRef)).GetComponent<FightSceneRef>();
        fight.FightScene = scene;
        // the fight's graph, which the scene gave FightHandle's FSMOwner
        fight.FSMOwner.graph = NodeCanvas.StateMachines.FSM.FromJson(File.ReadAllText(Path.Combine(Engine.ContentPath, "FightFSM", "Fight.json")));
        // the start panel's button starts the graph and closes the panel; the act button hands the player's picks to the graph; the
        // escape button and the start panel's escape button ask to flee
        var begin = Child(scene.StartChooseObj, "BtnBegin", typeof(RectTransform), typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>();
        begin.onClick.AddListener(scene.StartFSM);
        begin.onClick.AddListener(() => scene.StartChooseObj.SetActive(false));
        scene.BtnStartFight.onClick.AddListener(fight.PlayerAct);
        scene.BtnEscape.onClick.AddListener(fight.Escape);
        scene.BtnStartEscape.onClick.AddListener(fight.Escape);
        scene.BtnStartEscape.transform.SetParent(scene.StartChooseObj.transform, false);
        foreach (var part in new[] { scene.StartChooseObj.transform, scene.BtnStartFight.transform, scene.BtnEscape.transform }) part.SetParent(sceneObj.transform, false);
        // a unit's animated main part; its HP, HP max and overload numbers count from "0"; its number popups
        Transform Main(FightContainerUnitParent unit)
        {
            foreach (var number in new[] { unit.HPTextObj, unit.HPMaxTextObj, unit.OverloadTextObj }) Counter(number);
            // the popup templates (hurt, critical, heal, miss) are cloned; only a clone destroys itself when it is disabled
            foreach (var popup in new[] { unit.TextNumberHurtObj, unit.TextNumberCriticalHurtObj, unit.TextNumberHealObj, unit.TextMissObj })
            {
                popup.SetActive(false);
                popup.AddComponent<DisableDestroyEvent>().enabled = false;
                popup.SetActive(true);
            }
            var main = Child(unit.gameObject, "Main", typeof(RectTransform));
            Anime(main, "FightUnit");
            return main.transform;
        }
        // a skill toggle is wired before it wakes
        ToggleFightSkillUnit SkillToggle(Transform parent, string name, bool isEquip)
        {
            var go = Child(parent.gameObject, name, typeof(RectTransform), typeof(UnityEngine.UI.Toggle), typeof(ToggleFightSkillUnit));
            TMPro.TextMeshProUGUI Text(string n) => Child(go, n, typeof(RectTransform), typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
            var unit = go.GetComponent<ToggleFightSkillUnit>();
            unit.IsEquipSkill = isEquip;
            unit.Toggle = go.GetComponent<UnityEngine.UI.Toggle>();
            unit.ImageIcon = Child(go, "Icon", typeof(RectTransform), typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
            unit.TextNameObj = Text("TextName").gameObject;
            unit.TextAmmo = Text("TextAmmo");
            unit.TextNowCoolDown = Text("TextCoolDown");
            unit.TextActionIndex = Text("TextActionIndex");
            unit.GroupCoolDownObj = Child(go, "GroupCoolDown", typeof(RectTransform));
            unit.FrameObj = Child(go, "Frame", typeof(RectTransform));
            unit.ChosenObj = Child(go, "Chosen", typeof(RectTransform));
            unit.ToggleAnimeCtrl = go.AddComponent<Animator>();
            typeof(ToggleFightSkillUnit).GetField("OriginSkillUnit", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(unit, unit);
            unit.Toggle.onValueChanged.AddListener(unit.OnBtn);
            return unit;
        }

        scene.GroupEnemyTra = Engine.AddToScene(root + "/GroupEnemy").transform;
        for (int i = 0; i < 3; i++)
        {
            var enemy = Engine.AddToScene(root + "/GroupEnemy/Enemy_" + i, typeof(FightEnemyContainerUnit)).GetComponent<FightEnemyContainerUnit>();
            enemy.MainTra = Main(enemy);
        }
        scene.GroupPlayerTra = Engine.AddToScene(root + "/GroupPlayer").transform;
        scene.playerUnit = Engine.AddToScene(root + "/GroupPlayer/Player_0", typeof(FightPlayerContainerUnit)).GetComponent<FightPlayerContainerUnit>();
        scene.playerUnit.MainTra = Main(scene.playerUnit);
        scene.GroupEquipTra = Engine.AddToScene(root + "/GroupEquip").transform;
        for (int i = 0; i < 3; i++)
        {
            var equip = Engine.AddToScene(root + "/GroupEquip/Equip_" + i, typeof(FightEquipmentUnit)).GetComponent<FightEquipmentUnit>();
            equip.ToggleFightSkillList = new System.Collections.Generic.List<ToggleFightSkillUnit>();
            for (int j = 0; j < 2; j++) equip.ToggleFightSkillList.Add(SkillToggle(equip.transform, "Skill_" + j, true));
        }
        scene.GroupChipTra = Engine.AddToScene(root + "/GroupChip").transform;
        for (int i = 0; i < 3; i++) SkillToggle(scene.GroupChipTra, "Chip_" + i, false);

        var box = scene.WinResultMessageObj = Child(sceneObj, "WinResultMessage");
        box.SetActive(false);
        box.AddComponent<Doozy.Engine.UI.UIView>();
        var data = box.AddComponent<ResultMessageData>();
        data.TextResult = Child(box, "TextResult", typeof(TMPro.TextMeshProUGUI), typeof(UITextMeshProTypeWriter)).GetComponent<TMPro.TextMeshProUGUI>();
        data.TextClickContinue = Child(box, "TextClickContinue", typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
        Child(box, "BtnContinue", typeof(UnityEngine.UI.Button));

        var confirm = scene.ConfirmObj = Child(sceneObj, "Confirm", typeof(Doozy.Engine.UI.UIView), typeof(MsgBoxGetButton));
        confirm.SetActive(false);
        var msgBox = confirm.GetComponent<MsgBoxGetButton>();
        msgBox.MessageText = Child(confirm, "Text", typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
        msgBox.BtnArr = new[] { "BtnYes", "BtnNo" }.Select(n => Child(confirm, n, typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>()).ToArray();

        Anime(scene.WinAnimeObj, "FightWin");
        Anime(scene.LoseAnimeObj, "FightLose");
        Anime(init.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeFightPanel], "BeforeFight");
    }

    /// <summary>The day's actions: the job panel as a custom list of one job row per job of the content (title, icon, background, "unknown"
    /// mark and the level-1 button group carrying the job button) and its execute button; the main result message box (its text typed out,
    /// a continue button); the main menu's rest (day skip) button, its click wired to OnBtn.</summary>
    static void LayoutDayLoop(GameInit init)
    {
        var jobs = init.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>();
        jobs.is_custom = true;
        jobs.custom_create_units = new GameObject[SimpleJSON.JSON.Parse(File.ReadAllText(Path.Combine(Engine.ContentPath, "Data", "jobdata.json"))).Count];
        for (int i = 0; i < jobs.custom_create_units.Length; i++)
        {
            var row = Child(jobs.list_group_obj, "JobRow_" + i, typeof(RectTransform));
            Child(row, "textMesh_title", typeof(TMPro.TextMeshProUGUI));
            Child(row, "Image_JobIcon", typeof(UnityEngine.UI.Image));
            Child(row, "Images_bg", typeof(UnityEngine.UI.Image));
            Child(row, "unkown", typeof(RectTransform));
            Child(Btn<BtnJobUnitCtrl>(row, "Group_Btn_Lv1"), "Image_TabLock", typeof(UnityEngine.UI.Image));
            jobs.custom_create_units[i] = row;
        }
        // the main menu's job button is the one the game opens and closes for work (BtnJobOpen)
        init.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen] = init.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.MenuBtn];
        foreach (var bar in new[] { GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Slider_TechTypeNow, GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Slider_TechTypeAdd })
            Get<UnityEngine.UI.Image>(init.JobPanelObjsDict[bar]).type = UnityEngine.UI.Image.Type.Filled;
        var execute = init.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute];
        Btn<BtnJobExecute>(execute);
        Child(execute, "Text", typeof(TMPro.TextMeshProUGUI));

        ResultBox(init.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage]);

        var rest = Btn<BtnDaySkip>(init.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Btns_MainMenu], "BtnDaySkip").GetComponent<BtnDaySkip>();
        rest.thisBtn = rest.GetComponent<UnityEngine.UI.Button>();
    }

    /// <summary>A list panel that builds its rows in a line from a row template (with the components) kept in an inactive holder.</summary>
    static GameObject Rows(CreateListParent list, string name, params Type[] components)
    {
        list.list_group_obj = Child(list.gameObject, "Group", typeof(RectTransform));
        list.list_group_obj.GetComponent<RectTransform>().sizeDelta = new Vector2(640, 880);
        var templates = Child(list.gameObject, "RowTemplates", typeof(RectTransform));
        templates.SetActive(false);
        var row = Child(templates, name, components.Prepend(typeof(RectTransform)).ToArray());
        row.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 100);
        list.create_unit = row;
        list.list_type = CreateListParent.ListType.InLine;
        list.on_btn_script = new TextAsset[0];
        return row;
    }

    /// <summary>The story's controls: the story dialogue UI's subtitle panel (the talk text and the name); the dialogue's auto and
    /// fast-forward toggles wired to their scripts; the log panel, building its rows (name, text, voice button) from a template kept in
    /// an inactive holder; the story scene's picture slot; the robot's click button.</summary>
    static void LayoutStory(GameInit init)
    {
        var avg = init.AVGPanelObjsDict;
        var standUI = avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI];
        var subtitles = Child(standUI, "SubtitlePanel", typeof(RectTransform), typeof(SharedTextSubtitlePanel)).GetComponent<SharedTextSubtitlePanel>();
        subtitles.subtitleText = new PixelCrushers.UITextField(avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TMPro.TextMeshProUGUI>());
        subtitles.portraitName = new PixelCrushers.UITextField(avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Name].GetComponent<TMPro.TextMeshProUGUI>());
        standUI.GetComponent<StandardDialogueUI>().conversationUIElements.subtitlePanels = new StandardUISubtitlePanel[] { subtitles };
        var auto = avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto];
        auto.GetComponent<UnityEngine.UI.Toggle>().onValueChanged.AddListener(auto.AddComponent<ToggleAVGAuto>().OnBtn);
        var fast = avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward];
        fast.GetComponent<UnityEngine.UI.Toggle>().onValueChanged.AddListener(fast.AddComponent<ToggleAVGFastForward>().OnBtn);

        var logRow = Rows(avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Log].GetComponent<LogPanel>(), "LogRow");
        Child(logRow, "TextMesh_name", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI));
        Child(logRow, "TextMesh_dialogue", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI));
        Child(logRow, "Btn_Sound", typeof(RectTransform), typeof(UnityEngine.UI.Button));

        // the story scene's picture slot, in a group tagged AVG_Group (the story's end clears its slots): SetImage(Slot_CG, name) shows a picture there
        var pictures = Child(avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene], "Group_Pictures", typeof(RectTransform));
        pictures.tag = "AVG_Group";
        Child(pictures, "Slot_CG", typeof(RectTransform));

        var robot = Child(init.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot], "BtnClickRobot", typeof(RectTransform), typeof(UnityEngine.UI.Button), typeof(BtnClickRobot));
        robot.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(robot.GetComponent<BtnClickRobot>().OnBtn);
    }

    /// <summary>The album (PanelAlbum, in the title menu), opened by the title's album button and closed by its back button; the memory
    /// replay's close button (BtnAlbumModeClose, wired to its OnBtn); the album's memory and CG tabs (a tab group),
    /// each showing its list and closing the other; the memory and CG lists, building their rows from templates (a button wired to the
    /// row's OnBtn, its thumbnail); the CG slide show (its image, arrows and page numbers; a left click shows the next image); the video button.</summary>
    static void LayoutAlbum(GameInit init)
    {
        var album = init.AlbumObjsDict;
        var panel = album[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelAlbum];
        panel.transform.SetParent(init.GetComponent<StartMenuInit>().StartMenuObj.transform, false);
        var view = panel.AddComponent<Doozy.Engine.UI.UIView>();
        Btn<BtnAlbum>(init.GetComponent<StartMenuInit>().StartMenuObj, "BtnAlbum").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => view.Show());
        // the back button (its text AlbumBtnTexBackStartMenu) hides the album's view, back on the title
        var back = Child(panel, "BtnBackStartMenu", typeof(RectTransform), typeof(UnityEngine.UI.Button));
        init.UITextObjsDict[GlobalValues.GameObjs.UITextObjsDict_ENUM.AlbumBtnTexBackStartMenu].transform.SetParent(back.transform, false);
        back.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => view.Hide());
        // the replay's close button, shown by the game during a memory replay only
        Btn<BtnAlbumModeClose>(init.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnBtnAlbumModeClose]).SetActive(false);
        // the album tutorial's help button (plays once)
        var help = Btn<BtnExecuteTutorial>(panel, "BtnTutorialAlbum").GetComponent<BtnExecuteTutorial>();
        help.TutorialKey = "1900000";
        help.IsCheckHasTutorialList = true;

        var tabs = Child(panel, "Tabs", typeof(RectTransform));
        var lists = new[] { GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelMemory, GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelCG }.Select(k => album[k]).ToArray();
        foreach (var list in lists)
        {
            list.transform.SetParent(panel.transform, false);
            var tab = Child(tabs, "Tab_" + list.name, typeof(RectTransform), typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button), typeof(BtnCommonFuncMono));
            tab.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(tab.GetComponent<BtnCommonFuncMono>().Toggle);
            tab.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => { foreach (var other in lists) other.SetActive(other == list); });
        }
        var memoryRow = Rows(lists[0].GetComponent<AlbumMemoryPanel>(), "MemoryUnit", typeof(UnityEngine.UI.Button), typeof(BtnMemoryUnit));
        memoryRow.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(memoryRow.GetComponent<BtnMemoryUnit>().OnBtn);
        var cgRow = Rows(lists[1].GetComponent<AlbumCGPanel>(), "CGUnit", typeof(UnityEngine.UI.Button), typeof(BtnCGUnit));
        cgRow.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(cgRow.GetComponent<BtnCGUnit>().OnBtn);
        foreach (var row in new[] { memoryRow, cgRow }) Child(row, "image_thumbnail", typeof(RectTransform), typeof(UnityEngine.UI.Image));

        var show = album[GlobalValues.GameObjs.AlbumObjsDict_ENUM.Panel_SliderShow_CG];
        show.transform.SetParent(panel.transform, false);
        var slides = show.AddComponent<CGSliderShowPanel>();
        slides.thisPanelUIView = show.AddComponent<Doozy.Engine.UI.UIView>();
        slides.CGImage = Child(show, "CGImage", typeof(RectTransform), typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
        slides.BtnLeft = Child(show, "BtnLeft", typeof(RectTransform), typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>();
        slides.BtnRight = Child(show, "BtnRight", typeof(RectTransform), typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>();
        slides.TextPageNow = Child(show, "TextPageNow", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
        slides.TextPageMax = Child(show, "TextPageMax", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
        slides.BtnLeft.onClick.AddListener(slides.OnBtnLeft);
        slides.BtnRight.onClick.AddListener(slides.OnBtnRight);
        slides.leftClick.AddListener(slides.MouseLeftClick);

        Btn<BtnOpenVideo>(panel, "BtnOpenVideo");
    }

    /// <summary>The story dialogue's controls. The menu and talk frame (a view that stays active when hidden) holds the talk frame and
    /// the menu group: the log button (opens the log), the auto and fast-forward toggles, the hide-UI button (hides the frame and shows
    /// the full-screen button that brings it back), and the continue button (continues the story dialogue UI's line). The tutorial panel's
    /// continue button (TutorialBtnContinue: continues the tutorial dialogue UI's line in the tutorials it names) and its subtitle panel
    /// with its text. The robot's talk bubbles (the main menu's and the job window's): each its subtitle panel showing the line in its text (typed out when shown) and
    /// its continue button (continues its dialogue UI's line). The log's close button; the response menu (four buttons, each with its
    /// text, a click picks its response); the name entry of the opening (closed: its prompt, its input field and its OK button).</summary>
    static void LayoutDialogue(GameInit init)
    {
        var avg = init.AVGPanelObjsDict;
        var frame = avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame];
        View(frame);
        var frameView = frame.GetComponent<Doozy.Engine.UI.UIView>();
        avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Talk_Frame].transform.SetParent(frame.transform, false);
        var menu = Child(frame, "Group_Menu", typeof(RectTransform));
        foreach (var key in new[] { GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnLog, GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto,
            GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward, GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_screenshot })
            avg[key].transform.SetParent(menu.transform, false);

        var next = avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnContinue];
        next.transform.SetParent(avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Talk_Frame].transform, false);
        next.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation);
        var tutorial = init.TutorialObjsDict;
        var tutorialNext = tutorial[GlobalValues.GameObjs.TutorialObjsDict_ENUM.BtnContinue];
        tutorialNext.transform.SetParent(tutorial[GlobalValues.GameObjs.TutorialObjsDict_ENUM.Panel_Tutorial].transform, false);
        var tutorialContinue = tutorialNext.AddComponent<TutorialBtnContinue>();
        tutorialContinue.TutorialIDArr = new[] { "1000000", "1900000" };
        tutorialNext.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(tutorialContinue.OnBtn);
        // a dialogue UI's subtitle panel, showing the line in its text (typed out when shown)
        void Subtitles(GameObject ui, GameObject text)
        {
            var subtitles = Child(ui, "SubtitlePanel", typeof(RectTransform), typeof(StandardUISubtitlePanel)).GetComponent<StandardUISubtitlePanel>();
            text.transform.SetParent(subtitles.transform, false);
            subtitles.subtitleText = new PixelCrushers.UITextField(Get<TMPro.TextMeshProUGUI>(text));
            Get<TextMeshProTypewriterEffect>(text).playOnEnable = false;
            ui.GetComponent<StandardDialogueUI>().conversationUIElements.subtitlePanels = new[] { subtitles };
        }
        Subtitles(tutorial[GlobalValues.GameObjs.TutorialObjsDict_ENUM.DialogueUI], tutorial[GlobalValues.GameObjs.TutorialObjsDict_ENUM.TalkTextMesh]);
        foreach (var (key, line) in new[] { (GlobalValues.GameObjs.RobotObjsDict_ENUM.SynenixTalkDialogueUI, GlobalValues.GameObjs.RobotObjsDict_ENUM.SynenixTalkTextMesh),
            (GlobalValues.GameObjs.RobotObjsDict_ENUM.JobTalkDialogueUI, GlobalValues.GameObjs.RobotObjsDict_ENUM.JobTalkTextMesh) })
        {
            var talk = init.RobotObjsDict[key];
            Subtitles(talk, init.RobotObjsDict[line]);
            Child(talk, "BtnContinue", typeof(RectTransform), typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(talk.GetComponent<StandardDialogueUI>().OnContinueConversation);
        }

        var log = avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Log];
        avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnLog].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => log.SetActive(true));
        var close = avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnClose];
        close.transform.SetParent(log.transform, false);
        close.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => log.SetActive(false));

        var back = avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_FromScreenToShowAVGTalk];
        back.SetActive(false);
        var hide = avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Btn_screenshot].GetComponent<UnityEngine.UI.Button>();
        hide.onClick.AddListener(hide.gameObject.AddComponent<BtnAVGScreenClose>().OnBtn);
        hide.onClick.AddListener(() => frameView.Hide());
        hide.onClick.AddListener(() => back.SetActive(true));
        var show = back.GetComponent<UnityEngine.UI.Button>();
        show.onClick.AddListener(back.AddComponent<BtnScreenToShowAVGTalk>().OnBtn);
        show.onClick.AddListener(() => frameView.Show());
        show.onClick.AddListener(() => back.SetActive(false));

        var responses = avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Group_Response].AddComponent<StandardUIMenuPanel>();
        responses.buttons = Enumerable.Range(0, 4).Select(i =>
        {
            var b = Child(responses.gameObject, "Response_" + i, typeof(RectTransform), typeof(UnityEngine.UI.Button), typeof(StandardUIResponseButton));
            b.SetActive(false);
            var unit = b.GetComponent<StandardUIResponseButton>();
            unit.button = b.GetComponent<UnityEngine.UI.Button>();
            unit.label = new PixelCrushers.UITextField(Child(b, "Text", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>());
            unit.button.onClick.AddListener(unit.OnClick);
            return unit;
        }).ToArray();
        avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().conversationUIElements.defaultMenuPanel = responses;

        var nameEntry = new GameObject("NameInput", typeof(RectTransform), typeof(StandardUIInputField));
        nameEntry.SetActive(false);
        var entry = nameEntry.GetComponent<StandardUIInputField>();
        var prompt = avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.InPutNameText];
        prompt.transform.SetParent(nameEntry.transform, false);
        entry.label = new PixelCrushers.UITextField(prompt.GetComponent<TMPro.TextMeshProUGUI>());
        entry.inputField = new PixelCrushers.UIInputField(Child(nameEntry, "InputField", typeof(RectTransform), typeof(UnityEngine.UI.InputField)).GetComponent<UnityEngine.UI.InputField>());
        Child(nameEntry, "BtnOK", typeof(RectTransform), typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(entry.AcceptTextInput);
    }

    /// <summary>The item screens. Each list panel fills rows cloned from an inactive unit template that holds the parts its rows fill by
    /// name, under a "List" child; where the code finds a list by child index (equipment slot, backpack kind, invention slot), the panel is
    /// that child. Each window holds the panels it shows with it. The equipment window holds its slot lists, the chip list, the used-chip
    /// slots, the tabs and the execute button; the invention window a tree per slot (InventionListPanel/slot/Tree/ScrollRect/Viewport/
    /// Container/row, a series row's button opening it, an invention row's button picking it), a tab per slot and the base/concept slots;
    /// the shop its two lists, a tab for each and their buy buttons; the backpack its item and concept lists and the description panel
    /// with the use button; the quests their list and close button.</summary>
    static void LayoutItems(GameInit init)
    {
        var eq = init.EquipmentPanelObjsDict;
        var inv = init.InventionPanelObjsDict;
        var shop = init.ShopPanelObjsDict;
        var bag = init.BackpackPanelObjsDict;
        GameObject Part(GameObject parent, string name, params Type[] components)
            => Child(parent, name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
        Type PartType(string name) => name.StartsWith("Image", StringComparison.OrdinalIgnoreCase) ? typeof(UnityEngine.UI.Image)
            : name.StartsWith("TextMesh", StringComparison.OrdinalIgnoreCase) ? typeof(TMPro.TextMeshProUGUI) : typeof(RectTransform);
        T List<T>(GameObject panel, Type button, params string[] parts) where T : CreateListParent
        {
            var list = Get<T>(panel);
            list.list_type = CreateListParent.ListType.InLine;
            list.list_group_obj = Part(panel, "List");
            var unit = Part(panel, "Unit", typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button), button);
            foreach (var p in parts) Part(unit, p, PartType(p));
            unit.SetActive(false);
            list.create_unit = unit;
            list.isAutoAddListener = true;
            list.on_btn_script = new TextAsset[0];
            return list;
        }
        TMPro.TextMeshProUGUI Text(GameObject parent, string name) => Part(parent, name, typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
        // the parts a window shows with it (open unless listed)
        void Inside(GameObject window, GameObject[] shown, params GameObject[] closed)
        {
            foreach (var part in shown.Concat(closed)) part.transform.SetParent(window.transform, false);
            foreach (var part in shown) part.SetActive(true);
        }

        // equipment: one part list per slot (shown), the chip list (shown by the chip tab), three used-chip slots, the tabs (three slots, then chips), the execute button
        var window = eq[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel];
        Inside(window, new[] { GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel, GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_UsedChip,
            GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_Btns_Type, GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute }.Select(key => eq[key]).ToArray(),
            eq[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.ChipPanel]);
        var partLists = eq[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel];
        for (int i = 0; i < 3; i++)
            List<EquipmentPanel>(Part(partLists, "PartList_" + i), typeof(BtnEquipmentUnit), "textMesh_name", "Image_NewChipSpot", "textMesh_Set");
        var chips = eq[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.ChipPanel];
        List<ChipPanel>(chips, typeof(BtnChipUnit), "textMesh_name", "textMesh_LeftTime", "Image_NewChipSpot");
        for (int i = 0; i < 3; i++)
        {
            var slot = Btn<BtnUsedChipUnit>(Part(eq[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_UsedChip], "UsedChip_" + i, typeof(UnityEngine.UI.Image), typeof(Animator)));
            var used = slot.GetComponent<BtnUsedChipUnit>();
            used.NameText = Text(slot, "Name");
            used.LeftTimeText = Text(slot, "LeftTime");
            used.animeCtrl = slot.GetComponent<Animator>();
            used.unLockAnimeCtrl = Part(slot, "Lock", typeof(Animator)).GetComponent<Animator>();
        }
        for (int i = 0; i < 4; i++)
        {
            var label = Btn<BtnEquipmentLabel>(Part(eq[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_Btns_Type], "Tab_" + i)).GetComponent<BtnEquipmentLabel>();
            label.IsEquipment = i < 3;
            label.PanelRightEquipment = partLists;
            label.PanelRightChip = chips;
            label.btn = label.GetComponent<UnityEngine.UI.Button>();
        }
        Btn<BtnEquipExecute>(eq[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute]);
        // the window is a view; its close button reverts the choice and hides it, and is the one GlobalFuncs.ReturnMainPanel clicks
        CloseButton(init, window, Btn<BtnCloseEquipmentPanel>(Part(window, "BtnCloseEquipmentPanel")));
        var body = eq[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentRobotBody];
        while (body.transform.childCount < 3) Part(body, "Part_" + body.transform.childCount);
        for (int i = 0; i < body.transform.childCount; i++)
            if (body.transform.GetChild(i).GetComponent<UnityEngine.UI.Text>() == null) body.transform.GetChild(i).gameObject.AddComponent<UnityEngine.UI.Text>();

        // invention: per slot a tree whose rows show a series (its button opens it) or an invention (its button, its index data); a tab
        // per slot switches to its tree (the first shown)
        var inventWindow = inv[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionPanel];
        var inventions = inv[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel];
        var inventTabs = inv[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnTypeList];
        Inside(inventWindow, new[] { inventions, inventTabs, inv[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute] });
        for (int type = 0; type < 3; type++)
        {
            var tree = Part(Part(inventions, "InventionType_" + type), "Tree");
            var container = Part(Part(Part(tree, "ScrollRect"), "Viewport"), "Container");
            var sample = tree.AddComponent<TreeViewMySample>();
            sample.Container = container.transform;
            var row = Part(tree, "Row", typeof(UnityEngine.UI.Image), typeof(CreateListParent), typeof(UIWidgets.TextAdapter), typeof(TreeViewMySampleComponent));
            row.GetComponent<CreateListParent>().IsJustUseTheClassFunction = true;
            row.GetComponent<CreateListParent>().on_btn_script = new TextAsset[0];
            var rowView = row.GetComponent<TreeViewMySampleComponent>();
            rowView.Icon = row.GetComponent<UnityEngine.UI.Image>();
            rowView.TextAdapter = row.GetComponent<UIWidgets.TextAdapter>();
            rowView.MyParentObj = Part(row, "Series", typeof(UnityEngine.UI.Button));
            rowView.MyParentObj.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(rowView.ToggleNode);
            Text(rowView.MyParentObj, "TextMesh_ParentName");
            Part(rowView.MyParentObj, "ImageShow_Spot");
            rowView.MyChildObj = Btn<BtnInventionUnit>(Part(row, "Invention", typeof(UnityEngine.UI.Image)));
            rowView.MyChildObj.GetComponent<UnityEngine.UI.Button>().targetGraphic = rowView.MyChildObj.GetComponent<UnityEngine.UI.Image>();
            Text(rowView.MyChildObj, "TextMesh_ChildName");
            Part(rowView.MyChildObj, "ImageShow_Spot");
            Part(rowView.MyChildObj, "image_ATTR", typeof(UnityEngine.UI.Image));
            Part(Part(rowView.MyChildObj, "MyData_string_GotParentIndexAndChildIndex"), "MyData_string_GotParentIndexAndChildIndex", typeof(MyDataInTheScene));
            sample.DefaultItem = rowView;
            var view = tree.AddComponent<InventionTreeView>();
            typeof(TreeViewMySampleData).GetField("TreeViewMySample", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(view, sample);
            var tab = Btn<BtnInventionLabel>(Part(inventTabs, "Tab_" + type));
            int shown = type;
            tab.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                for (int i = 0; i < inventions.transform.childCount; i++) inventions.transform.GetChild(i).gameObject.SetActive(i == shown);
            });
            tab.GetComponent<UnityEngine.UI.Button>().interactable = type != 0;
            inventions.transform.GetChild(type).gameObject.SetActive(type == 0);
        }
        for (int i = 0; i < 3; i++)
        {
            var slot = Part(inv[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Group_InventionConcept], "Concept_" + i);
            Part(slot, "Frame");
            Part(slot, "Icon", typeof(UnityEngine.UI.Image));
            Text(slot, "Name");
        }
        Btn<BtnInventExecute>(inv[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute]);

        // shop: the item list (shown) and the chip list, each with its buy button, one at a time (each list refills both lists' data):
        // a tab per list shows it; the description opens on a row's click
        var shopWindow = shop[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopPanel];
        var shopLists = new[] { GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBackpackItemListPanel, GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopChipListPanel }.Select(key => shop[key]).ToArray();
        Inside(shopWindow, new[] { shopLists[0] }, shopLists[1], shop[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel]);
        foreach (var (list, type, buy) in new[] {
            (shopLists[0], GlobalValues.SHOP_PARAMETER.TYPE_ENUM.BACKPACKITEM, GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShoBackpackItemBtnExecute),
            (shopLists[1], GlobalValues.SHOP_PARAMETER.TYPE_ENUM.CHIP, GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopChipBtnExecute) })
        {
            List<ShopBuyListPanel>(list, typeof(BtnShopBuyUnit), "TextMesh_ItemName", "TextmeshNotChangeFont_money", "TextmeshNotChangeFont_inventory",
                "TextmeshNotChangeFont_inventoryMax", "Image_ItemIcon").Type = type;
            Inside(list, new[] { shop[buy] });
            Btn<BtnShopBuyExecute>(shop[buy]).GetComponent<BtnShopBuyExecute>().Type = type;
            Part(shopWindow, "Tab_" + type, typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                foreach (var other in shopLists) other.SetActive(other == list);
            });
        }

        // backpack: the item list (child 0) and the concept list (child 1) share the use button, which sits in the description panel
        // (its text first) that a row's click fills and then shows: a view hidden at its start whose object stays active, so that it is
        // there when the row sets its texts
        var bagWindow = bag[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackPanel];
        var description = bag[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel];
        Inside(bagWindow, new[] { bag[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel], description });
        View(description);
        description.GetComponent<Doozy.Engine.UI.UIView>().BehaviorAtStart = Doozy.Engine.UI.UIViewStartBehavior.Hide;
        Text(description, "TextMesh_Description");
        var use = Btn<BtnDesBtn>(Part(description, "BtnUse"));
        Text(use, "Text");
        for (int kind = 0; kind < 2; kind++)
        {
            var list = List<BackpackPanel>(Part(bag[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel], "BackpackList_" + kind), typeof(BtnBackpackUnit), "textMesh_name", "Image_Icon");
            list.DesBtnObj = use;
            list.DesBtn = use.GetComponent<UnityEngine.UI.Button>();
        }

        // quests: one row per quest line, and the close button
        var quests = init.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.QuestPanel];
        List<QuestPanel>(quests, typeof(BtnQuestUnit), "Image_BG", "Textmesh_title", "TextmeshNotChangeFont_total", "Image_Icon", "Image_Clear");
        CloseButton(init, quests, Btn<BtnCloseQuestPanel>(Part(quests, "BtnCloseQuestPanel")));
    }

    /// <summary>The fight player's main animator (the one the data check asks for the skills' states) is its unit's animated main part.</summary>
    static void LayoutContentCheck(GameInit init)
    {
        var player = GameObject.Find("FightHandle").GetComponent<FightHandle>().FightScene.playerUnit;
        player.PlayerMainAnimeCtrl = player.MainTra.GetComponent<Animator>();
    }

    /// <summary>The title's load panel: inside its group view (StartMenuPanelLoadGroup, closed), a page of six slot buttons built as the
    /// in-game load panel's (from the title); its own yes/no box (two buttons); the title's load button, which shows the group.</summary>
    static void LayoutTitleLoad(GameInit init)
    {
        var start = init.GetComponent<StartMenuInit>();
        var group = init.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuPanelLoadGroup];
        var view = group.AddComponent<Doozy.Engine.UI.UIView>();
        Child(start.StartMenuObj, "BtnGameStartLoad", typeof(RectTransform), typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => view.Show());
        start.LoadPanelObj.transform.SetParent(group.transform, false);
        SlotPage<LoadPanel, BtnLoadUnit>(start.LoadPanelObj.GetComponent<LoadPanel>(), unit => unit.isFromStartMenu = true);
        YesNoBox(start.LoadConfirmPanelObj);
    }

    /// <summary>The title's start buttons, under the title (StartMenuObj), each start hiding the title's view before GameInit.GameStart:
    /// start button 1; start button 2 (closed until a finished run shows it) with BtnStartMenu2, which opens the pass-on box (closed):
    /// its message (PassOnceStartMenuMessage) and its yes and no buttons (BtnStartWithPassed: inherit or not), each starting the game;
    /// the after-finish button (AchievementSetActivePanelObjsDict.Btn_AfterFinish, locked until the ending that opens it), whose flag
    /// start button 2's script reads before the start.</summary>
    static void LayoutTitle(GameInit init)
    {
        var title = init.GetComponent<StartMenuInit>().StartMenuObj;
        var titleView = title.GetComponent<Doozy.Engine.UI.UIView>();
        UnityEngine.Events.UnityAction start = () => { titleView.Hide(); init.GameStart(); };

        var start1 = init.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1];
        start1.transform.SetParent(title.transform, false);
        Get<UnityEngine.UI.Button>(start1).onClick.AddListener(start);

        var box = Child(title, "Panel_PassOnceStartMenu", typeof(RectTransform), typeof(Doozy.Engine.UI.UIView));
        box.SetActive(false);
        var boxView = box.GetComponent<Doozy.Engine.UI.UIView>();
        init.GetComponent<StartMenuInit>().StartMenuUITextObjsDict[GlobalValues.GameObjs.StartMenuUITextObjsDict_ENUM.PassOnceStartMenuMessage].transform.SetParent(box.transform, false);
        foreach (var (name, inherit, text) in new[] { ("BtnStartWithPassed_Yes", true, GlobalValues.GameObjs.UITextObjsDict_ENUM.Textmesh_PassOnceStartMenuMessage_Yes),
            ("BtnStartWithPassed_No", false, GlobalValues.GameObjs.UITextObjsDict_ENUM.Textmesh_PassOnceStartMenuMessage_No) })
        {
            var answer = Btn<BtnStartWithPassed>(box, name);
            answer.GetComponent<BtnStartWithPassed>().IsInherit = inherit;
            init.UITextObjsDict[text].transform.SetParent(answer.transform, false);
            answer.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => boxView.Hide());
            answer.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(start);
        }

        var start2 = Btn<BtnStartMenu2>(init.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2]);
        start2.transform.SetParent(title.transform, false);
        start2.SetActive(false);
        start2.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => boxView.Show());

        var afterFinish = Btn<BtnAfterFinish>(init.AchievementSetActivePanelObjsDict[GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM.Btn_AfterFinish]);
        afterFinish.transform.SetParent(title.transform, false);
        afterFinish.GetComponent<UnityEngine.UI.Button>().interactable = false;
        afterFinish.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(start2.GetComponent<BtnStartMenu2>().OnBtn);
        afterFinish.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(start);
    }
}
