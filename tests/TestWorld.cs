// Shared test helper: one data folder for the whole run, the boot to the title through the example's Boot, and the player's clicks through dialogue.
using System;
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;

// The game and the engine stand-in keep static state: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class TestWorld
{
    /// <summary>Seconds per frame in tests: the game's waits (0.1 s continues, 1 s fades) pass in a few frames.</summary>
    public const float FrameTime = 0.1f;

    /// <summary>The one data folder of this run (SYSTEM_PARAMETER.FILE_PATH is computed once from Application.dataPath).</summary>
    public static readonly string DataFolder = NewDataFolder();

    public static readonly string ContentFolder = Boot.FindContentFolder();

    /// <summary>Frames the last BootToTitle took.</summary>
    public static int BootFrames { get; private set; }

    static string NewDataFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>A fresh world booted from the Logo scene to the title menu; throws with the game's exceptions when it does not get there.</summary>
    public static void BootToTitle(int maxFrames = 600)
    {
        // the game's statics outlive a world: a fresh process starts with the title not yet initialised and no start variant chosen
        GlobalValues.GameValues.IsInitFinish = false;
        GlobalValues.GameValues.IsInherit = GlobalValues.GameValues.IsSetIsAfterFinish = false;
        GlobalValues.GameValues.LastPassMoneyPart = 0;
        Engine.FrameTime = FrameTime;
        bool up = Boot.ToTitle(DataFolder, ContentFolder, maxFrames);
        BootFrames = Boot.Frames;
        if (!up) throw new Exception("The title menu is not up after " + Boot.Frames + " frames.\n" + Errors);
    }

    /// <summary>The name the player types at the opening.</summary>
    public const string PlayerName = "Ada";

    /// <summary>A new game from the title's start button (StartMenuBtnStart1: GameInit.GameStart), up to the first morning's first action
    /// slot (see StartGame); throws with the game's exceptions when it does not get there.</summary>
    public static PlayerData NewGame()
    {
        BootToTitle();
        return StartGame(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1]);
    }

    /// <summary>The player's clicks on the title's buttons; the player's name typed into the opening's name entry and confirmed with its
    /// OK button (the after-finish opening asks none); the opening, the tutorial and any message after them read, up to the first
    /// morning's first action slot; throws with the game's exceptions when it does not get there.</summary>
    public static PlayerData StartGame(params GameObject[] buttons)
    {
        foreach (var button in buttons) Click(button);
        if (!GlobalValues.GameValues.PlayerData.IsAfterFinish)
        {
            var nameEntry = UnityEngine.Object.FindObjectOfType<StandardUIInputField>(true);
            if (RunUntil(() => nameEntry.gameObject.activeInHierarchy, 600, false) < 0)
                throw new Exception("The opening does not ask the player's name.\n" + Errors);
            nameEntry.transform.Find("InputField").GetComponent<UnityEngine.UI.InputField>().text = PlayerName;
            Click(nameEntry.transform.Find("BtnOK").gameObject);
        }
        // the tutorial opens over the first slot, unless a run was finished before
        if (!ReadUntil(() => FirstActionSlotWaits() && (GlobalValues.GameValues.PlayerData.HasTutorialList.Contains("1000000") || GlobalValues.GameValues.AchievementData.PassTime > 0)))
            throw new Exception("The first action slot does not wait for the player.\n" + Errors);
        return GlobalValues.GameValues.PlayerData;
    }

    /// <summary>Runs frames until done with no story and no result message shown, the player clicking on through both; false when not done.</summary>
    public static bool ReadUntil(Func<bool> done, int maxFrames = 600)
    {
        var box = GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage];
        return RunUntil(() =>
        {
            if (box.activeInHierarchy && box.GetComponentInChildren<UnityEngine.UI.Button>() is var next && next.interactable) Click(next.gameObject);
            return done() && DialogueManager.currentConversationState == null && !box.activeInHierarchy;
        }, maxFrames) >= 0;
    }

    /// <summary>Reads on (through stories and result messages) until an action slot waits for the player and the other condition holds.</summary>
    public static bool ReadToNextSlot(Func<bool> and = null)
        => ReadUntil(() => GlobalValues.GameValues.stateController.TimeStateNow.stateName.StartsWith("TimeState_State") && !GlobalValues.GameValues.IsRunningTimeState && (and == null || and()));

    /// <summary>The game's exceptions so far, for a failure message.</summary>
    public static string Errors => string.Join("\n", Engine.Errors);

    /// <summary>The main menu's rest button (BtnDaySkip).</summary>
    public static GameObject RestButton => UnityEngine.Object.FindObjectsOfType<BtnDaySkip>(true).Single().gameObject;

    /// <summary>The player rests: a look at the day, then the rest button (BtnDaySkip); runs until the next day has begun.</summary>
    public static void Rest()
    {
        var pd = GlobalValues.GameValues.PlayerData;
        int turn = pd.Turns;
        RunUntil(() => false, 3);
        Click(RestButton);
        if (RunUntil(() => pd.Turns > turn, 600) < 0) throw new Exception("Day " + turn + " does not end.\n" + Errors);
    }

    /// <summary>In a game: the settings toggle opens the settings group, whose back-to-title button (BtnRestart) is clicked.</summary>
    public static void Restart()
    {
        ClickToggle(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<UnityEngine.UI.Toggle>().gameObject);
        Click(UnityEngine.Object.FindObjectOfType<BtnRestart>().gameObject);
    }

    /// <summary>The game is back at the title: its menu shows, no story runs; throws when it does not get there.</summary>
    public static void BackAtTheTitle(string what)
    {
        if (RunUntil(() => GlobalValues.GameValues.isGameStart && GlobalValues.GameObjs.StartMenuObj.activeInHierarchy && DialogueManager.currentConversationState == null, 600) < 0)
            throw new Exception(what + " does not go back to the title.\n" + Errors);
    }

    /// <summary>A new game whose robot rests every day until the run's end (the morning after GAME_PARAMETER.TURNS_MAX days): the ending
    /// plays and the game goes back to the title; throws with the game's exceptions when it does not get there.</summary>
    public static PlayerData FinishARun()
    {
        var pd = NewGame();
        while (pd.Turns <= GlobalValues.GAME_PARAMETER.TURNS_MAX)
        {
            Rest();
            if (pd.Turns <= GlobalValues.GAME_PARAMETER.TURNS_MAX && RunUntil(FirstActionSlotWaits, 600) < 0)
                throw new Exception("Day " + pd.Turns + "'s first slot does not wait.\n" + Errors);
        }
        BackAtTheTitle("The run's end");
        return pd;
    }

    /// <summary>The data folder's files (path and bytes), to put back with RestoreDataFolder.</summary>
    public static System.Collections.Generic.Dictionary<string, byte[]> DataFolderFiles()
        => Directory.GetFiles(DataFolder, "*", SearchOption.AllDirectories).ToDictionary(f => f, File.ReadAllBytes);

    /// <summary>Puts the data folder back as it was: a test that finishes a run leaves the next one no clear and no save of its own.</summary>
    public static void RestoreDataFolder(System.Collections.Generic.Dictionary<string, byte[]> files)
    {
        foreach (var f in Directory.GetFiles(DataFolder, "*", SearchOption.AllDirectories)) if (!files.ContainsKey(f)) File.Delete(f);
        foreach (var kv in files) File.WriteAllBytes(kv.Key, kv.Value);
    }

    /// <summary>The text reads the content's text of the table's key (a key missing from the content would read blank).</summary>
    public static void Shows(string table, string key, TMPro.TextMeshProUGUI text)
    {
        string expected = GlobalFuncs.GetLangText(table, key);
        if (expected == "" || text.text != expected) throw new Exception(text.name + " reads [" + text.text + "], not " + table + "'s " + key + " [" + expected + "]");
    }

    /// <summary>A label of the windows (GameInit.UITextObjsDict) reads its UI text.</summary>
    public static void ShowsLabel(GlobalValues.GameObjs.UITextObjsDict_ENUM key)
        => Shows("UIText", key.ToString(), GlobalValues.GameObjs.UITextObjsDict[key].GetComponent<TMPro.TextMeshProUGUI>());

    /// <summary>The player's click on a scene button: it must be shown and enabled.</summary>
    public static void Click(GameObject go)
    {
        var button = go.GetComponent<UnityEngine.UI.Button>();
        if (!go.activeInHierarchy || !button.interactable) throw new Exception(go.name + " is not shown or cannot be pressed");
        button.onClick.Invoke();
    }

    /// <summary>The player's click on a scene toggle: it must be shown and interactable; the click goes through the toggle's pointer click.</summary>
    public static void ClickToggle(GameObject go)
    {
        var toggle = go.GetComponent<UnityEngine.UI.Toggle>();
        if (!go.activeInHierarchy || !toggle.IsInteractable()) throw new Exception(go.name + " is not shown or cannot be pressed");
        toggle.OnPointerClick(new PointerEventData(EventSystem.current));
    }

    /// <summary>The player's click on the one shown scene button of that name.</summary>
    public static void Click(string name) => Click(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>(true).Single(b => b.name == name && b.gameObject.activeInHierarchy).gameObject);

    /// <summary>A left-button pointer event as the event system's input module sends it: to each enabled handler on the object.</summary>
    static void Send<T>(GameObject target, Action<T, PointerEventData> handle) where T : IEventSystemHandler
    {
        foreach (var h in target.GetComponents<T>())
            if (!(h is Behaviour b) || b.isActiveAndEnabled) handle(h, new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left });
    }
    /// <summary>The pointer moves onto the object.</summary>
    public static void PointerEnter(GameObject target) => Send<IPointerEnterHandler>(target, (h, e) => h.OnPointerEnter(e));
    /// <summary>The player presses the mouse button on the object.</summary>
    public static void PointerDown(GameObject target) => Send<IPointerDownHandler>(target, (h, e) => h.OnPointerDown(e));
    /// <summary>The player releases it there: pointer up, then the click.</summary>
    public static void PointerUp(GameObject target)
    {
        Send<IPointerUpHandler>(target, (h, e) => h.OnPointerUp(e));
        Send<IPointerClickHandler>(target, (h, e) => h.OnPointerClick(e));
    }

    /// <summary>The player's click on the continue button shown with the line of a conversation: the tutorial panel's while the tutorial
    /// dialogue UI shows it, the story's while the story dialogue UI does, else the robot's talk bubble's.</summary>
    public static void ContinueDialogue()
    {
        if (DialogueManager.currentConversationState == null || !(DialogueManager.dialogueUI is StandardDialogueUI ui) || ui == null) return;
        var tutorial = GlobalValues.GameObjs.TutorialObjsDict;
        var story = GlobalValues.GameObjs.AVGPanelObjsDict;
        var button = ui == tutorial[GlobalValues.GameObjs.TutorialObjsDict_ENUM.DialogueUI].GetComponent<StandardDialogueUI>() ? tutorial[GlobalValues.GameObjs.TutorialObjsDict_ENUM.BtnContinue]
            : ui == story[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>() ? story[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnContinue]
            : ui.transform.Find("BtnContinue").gameObject;
        if (button.activeInHierarchy && button.GetComponent<UnityEngine.UI.Button>().interactable) Click(button);
    }

    /// <summary>Runs frames until done; every few frames the player clicks continue on a shown line. Returns the frames run, or -1 when not done.</summary>
    public static int RunUntil(Func<bool> done, int maxFrames, bool clickThroughDialogue = true)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (done()) return i;
            Engine.Frame();
            if (clickThroughDialogue && i % 3 == 2) ContinueDialogue();
        }
        return done() ? maxFrames : -1;
    }

    /// <summary>The first morning's first action slot waits for the player: the time state is slot 1 (State2TimeState) and no state is running.</summary>
    public static bool FirstActionSlotWaits()
    {
        var gv = GlobalValues.GameValues.PlayerData;
        var sc = GlobalValues.GameValues.stateController;
        return sc != null && sc.TimeStateNow is State2TimeState && !GlobalValues.GameValues.IsRunningTimeState
            && !GlobalValues.GameValues.isGameStart && gv != null && gv.TimeNow == 2 && gv.ActionTimeNow == 1;
    }
}
