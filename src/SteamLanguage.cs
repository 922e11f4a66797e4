/*
 * Maps the Steam client's UI language to the game's language code when Steam is initialized, and
 * otherwise returns the game's default language.
 */
using UnityEngine;
/// <summary>
/// 取得遊戲語言的類別
/// </summary>
public class SteamLanguage
{
    /// <summary>符合Steam語系代號的類別</summary>
    public static string GetMyLanguage()
    {
        string setLanguage = GlobalFuncs.GetDefaultLanguage();

        if (SteamManager.Initialized)
        {
            if (Steamworks.SteamUtils.GetSteamUILanguage() == "tchinese")
            {
                // Traditional Chinese maps to "Default". Any Steam language not listed here falls
                // back to "en".
                setLanguage = "Default";
            }
            else if (Steamworks.SteamUtils.GetSteamUILanguage() == "schinese")
            {
                setLanguage = "zh-CN";
            }
            else if (Steamworks.SteamUtils.GetSteamUILanguage() == "english")
            {
                setLanguage = "en";
            }
            else if (Steamworks.SteamUtils.GetSteamUILanguage() == "japanese")
            {
                setLanguage = "ja";
            }
            else
            {
                setLanguage = "en";
            }
        }

        return setLanguage;
    }
}
