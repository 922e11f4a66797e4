/*
 * Boots the start menu. Awake publishes the inspector references into the shared GlobalValues
 * statics, resets start flags, checks the save file, restores the saved windowed resolution and
 * settles the language setting. Start then applies localized texts and either plays the start-menu
 * BGM or, when album mode is set, clears that flag and destroys childless AUDIOPLAYER-tagged
 * objects. UILang is static and reads only the shared statics, so it depends on Awake having run
 * first.
 */
using PixelCrushers;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using GlobalValues;
using static GlobalValues.GameObjs;
using static GlobalFuncs;
using UnityEngine.SceneManagement;
using Doozy.Engine;
using Doozy.Engine.UI;

public class StartMenuInit : MyMonoBehaviour
{
    public GameObject StartMenuObj;
    public TextTable UITextTextTable;
    public GlobalValues.GameObjs.StartMenuUITextObjsDictClass StartMenuUITextObjsDict;
    public GameObject AllSceneLoadingPanel;
    public GameObject AudioPlayerObj;
    public GameObject LoadPanelObj;
    public GameObject LoadConfirmPanelObj;
    public GameObject SceneLoaderObj;
    public GameObject ThisEndConfirmPanel;
    public GameObject LogoObj;
    /// <summary>
    /// Static copy of ThisEndConfirmPanel so that StartMenuUpdateManager can reach it through the
    /// class.
    /// </summary>
    public static GameObject EndConfirmPanel;

    private void Awake()
    {
        // These assignments must happen before Start and UILang, which read the statics rather
        // than these fields.
        GlobalValues.GameObjs.StartMenuObj = StartMenuObj;
        GlobalValues.GameObjs.StartMenuUITextObjsDict = StartMenuUITextObjsDict;
        AudioValues.AudioPlayerObj = AudioPlayerObj;
        StartMenuLoadPanelObj = LoadPanelObj;
        StartMenuLoadConfirmPanelObj = LoadConfirmPanelObj;
        GlobalValues.GameObjs.SceneLoaderObj = SceneLoaderObj;
        UITextTable = UITextTextTable;
        GlobalValues.GameObjs.LogoObj = LogoObj;
        EndConfirmPanel = ThisEndConfirmPanel;

        GameValues.isGameStart = true;
        GlobalValues.GameValues.IsInitFinish = false;

        DataManager.CheckSaveFile();

        // In windowed mode the saved resolution index picks a width and height pair from
        // ResolutionList; in fullscreen the current resolution is kept.
        if (!Screen.fullScreen)
        {
            int selIndex = GetSettingValue<int>(SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX);
            Screen.SetResolution(GlobalValues.SETTING_PARAMETER.ResolutionList[selIndex].Item1, GlobalValues.SETTING_PARAMETER.ResolutionList[selIndex].Item2, Screen.fullScreen);
        }

        // SteamAPI.Init runs on every Awake, but the Steam language is adopted only the first time
        // init succeeds; afterwards, or without Steam, the stored language is saved back
        // unchanged.
        if (SteamAPI.Init() && !GlobalValues.GameValues.IsSteamInitFinish)
        {
            GlobalValues.GameValues.IsSteamInitFinish = true;
            GlobalFuncs.SetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, SteamLanguage.GetMyLanguage());
        }
        else
        {
            GlobalFuncs.SetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        }
    }

    private void Start()
    {
        UILang();
        // When IsAlbumMood is set, the flag is cleared here and the start-menu BGM is not started
        // again; instead, every AUDIOPLAYER-tagged object with no children is destroyed.
        if (!GlobalValues.GameValues.IsAlbumMood)
        {
            PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_START_MENU, false, 0.5f, 0.5f);
        }
        else
        {
            GlobalValues.GameValues.IsAlbumMood = false;
            foreach (GameObject obj in GameObject.FindGameObjectsWithTag("AUDIOPLAYER"))
            {
                if (obj.transform.childCount == 0)
                {
                    Destroy(obj);
                }
            }
        }
    }

    public static void UILang()
    {
        foreach (KeyValuePair<GlobalValues.GameObjs.StartMenuUITextObjsDict_ENUM, GameObject> obj in GlobalValues.GameObjs.StartMenuUITextObjsDict)
        {
            // Enum names double as text table field names. The pass-once message is a format
            // string filled with LastPassMoneyPart, and every other key's text is used as is.
            if (obj.Key.ToString() == "PassOnceStartMenuMessage")
            {
                GlobalFuncs.SetText(obj.Value, string.Format(
                    GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage(obj.Key.ToString(),
                        GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),
                        GlobalValues.GameValues.LastPassMoneyPart), false, true);
            }
            else
            {
                GlobalFuncs.SetText(obj.Value,
                    GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage(obj.Key.ToString(),
                        GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            }
        }

        // The logo swap runs after the texts, and LogoObj must carry a LogoLanguage component.
        GlobalValues.GameObjs.LogoObj.GetComponent<LogoLanguage>().SetLogoLanguage();
    }
}
