// Stand-in of Steamworks.NET (SteamAPI, SteamUserStats, SteamUtils) and its SteamManager: Steam is not running here, so Init answers false and nothing is stored.
using UnityEngine;

namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init() => false;
    }

    public static class SteamUserStats
    {
        public static bool SetAchievement(string pchName) => false;
        public static bool StoreStats() => false;
    }

    public static class SteamUtils
    {
        public static string GetSteamUILanguage() => string.Empty;
    }
}

public class SteamManager : MonoBehaviour
{
    public static bool Initialized => false;
}
