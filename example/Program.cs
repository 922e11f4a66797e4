// The start: plays the engine's part (the two scenes, the frame loop) and boots the game to its title menu; Scenes.cs says what the scenes hold.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Boot
{
    /// <summary>The developer's GameConfig instead of the shipped one: unpublished, with the data check at boot (IsCheckFile) set.</summary>
    public static bool CheckFile;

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

    /// <summary>A fresh world with the two scenes registered; the Logo scene is loaded on the first frame.</summary>
    public static void Start(string dataFolder, string contentFolder)
    {
        Engine.Reset(dataFolder, contentFolder);
        Engine.RegisterScene("Logo", LogoScene);
        Engine.RegisterScene("InGame", InGameScene);
        LoadSoundDatabases(contentFolder);
        SceneManager.LoadScene("Logo");
    }

    /// <summary>The project's Soundy databases (contentFolder/Soundy/SoundDatabase_&lt;Kind&gt;.json: the database name and its sound names), each
    /// sound with a blank placeholder clip named after it; no sound is played here.</summary>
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
                db.Database.Add(new Doozy.Engine.Soundy.SoundGroupData { DatabaseName = db.DatabaseName, SoundName = sound.GetString(),
                    Sounds = { new Doozy.Engine.Soundy.AudioData(AudioClip.Create(sound.GetString(), 0, 1, 44100, false)) } });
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
