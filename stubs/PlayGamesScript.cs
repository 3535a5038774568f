// Stand-in for the game's sign-in, achievements and leaderboard service script (Google Play Games).
// There is no such service here: every call writes a log line; unlocked achievements are kept.
using System.Collections.Generic;
using UnityEngine;

public class PlayGamesScript : MonoBehaviour
{
    public static PlayGamesScript instance;

    // Achievement ids unlocked so far, in order, each once.
    public static List<string> unlockedAchievements = new List<string>();

    void Awake()
    {
        instance = this;
    }

    public static void UnlockAchievement(string id)
    {
        Debug.Log("PlayGames: unlock achievement " + id + " (no service here)");
        if (!unlockedAchievements.Contains(id)) unlockedAchievements.Add(id);
    }

    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        Debug.Log("PlayGames: score " + score + " to leaderboard " + leaderboardId + " (no service here)");
    }

    public static void ShowAchievementsUI()
    {
        Debug.Log("PlayGames: show achievements (no service here)");
    }

    public void ShowLeaderboardsUI()
    {
        Debug.Log("PlayGames: show leaderboards (no service here)");
    }
}
