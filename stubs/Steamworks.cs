// Stand-in for the Steam client and its stats server (Steamworks.NET and its SteamManager):
// stats and achievements live in memory for the run; callbacks are delivered on the next frame
// by SteamManager, and what is stored is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Steam is running while a SteamManager has woken; it delivers the callbacks each frame.</summary>
public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get; private set; }

    void Awake() { Initialized = true; }

    void Update() { Steamworks.Callbacks.Deliver(); }
}

namespace Steamworks
{
    public struct AppId_t
    {
        internal uint value;
    }

    public struct CGameID
    {
        readonly ulong id;
        public CGameID(AppId_t appId) { id = appId.value; }
        public static explicit operator ulong(CGameID gameId) { return gameId.id; }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() { return new AppId_t { value = 1 }; }
    }

    public enum EResult { k_EResultOK = 1, k_EResultInvalidParam = 8 }

    /// <summary>No game state is reported by this stand-in.</summary>
    public enum EClientGameState { }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public uint m_nMaxProgress;
    }

    public class Callback<T>
    {
        public delegate void DispatchDelegate(T param);
        internal static readonly List<DispatchDelegate> handlers = new List<DispatchDelegate>();

        public static Callback<T> Create(DispatchDelegate func)
        {
            handlers.Add(func);
            return new Callback<T>();
        }
    }

    static class Callbacks
    {
        static readonly List<Action> queued = new List<Action>();

        internal static void Post<T>(T result)
        {
            queued.Add(() => { foreach (var h in Callback<T>.handlers.ToArray()) h(result); });
        }

        internal static void Deliver()
        {
            var now = queued.ToArray();
            queued.Clear();
            foreach (var call in now) call();
        }
    }

    public static class SteamUserStats
    {
        static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
        static readonly HashSet<string> achieved = new HashSet<string>();
        static ulong GameId { get { return (ulong)new CGameID(SteamUtils.GetAppID()); } }

        public static bool RequestCurrentStats()
        {
            Callbacks.Post(new UserStatsReceived_t { m_nGameID = GameId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool GetStat(string pchName, out int pData) { return stats.TryGetValue(pchName, out pData); }

        public static bool SetStat(string pchName, int nData)
        {
            stats[pchName] = nData;
            return true;
        }

        public static bool StoreStats()
        {
            foreach (var stat in stats) Console.WriteLine($"Steam: stat {stat.Key} = {stat.Value}");
            Callbacks.Post(new UserStatsStored_t { m_nGameID = GameId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            achieved.Add(pchName);
            Console.WriteLine("Steam: achievement " + pchName);
            return true;
        }

        /// <summary>This stand-in has no display texts: the name is the API name, the rest empty.</summary>
        public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
        {
            return pchKey == "name" ? pchName : string.Empty;
        }
    }
}
