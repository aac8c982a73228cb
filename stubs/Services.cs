// Stand-ins for outside code: PreviewLabs.PlayerPrefs (kept in memory), and GameManager, the phone
// platform's services (rewarded ad, store rating, share, leaderboards, achievements, store page): each
// request is printed with its values; there is no ad to show, so no coins come from it.
using System.Collections.Generic;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool GetBool(string key) { return values.TryGetValue(key, out var v) && (bool)v; }
        public static void SetBool(string key, bool value) { values[key] = value; }
        public static void SetColor(string key, Color value) { values[key] = value; }
    }
}

public static class GameManager
{
    public static void GetFreeCoint() { Debug.Log("GameManager.GetFreeCoint: no ad to show"); }
    public static void RateGame() { Debug.Log("GameManager.RateGame"); }
    public static void ShareOther() { Debug.Log("GameManager.ShareOther"); }
    public static void ShowLeaderboardsRequested(int score, int board) { Debug.Log($"GameManager.ShowLeaderboardsRequested score={score} board={board}"); }
    public static void ShowAchievementsRequested(int level) { Debug.Log($"GameManager.ShowAchievementsRequested level={level}"); }
    public static void OpenDownload(string id) { Debug.Log("GameManager.OpenDownload " + id); }
}
