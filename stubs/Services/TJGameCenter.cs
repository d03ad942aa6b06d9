// Stand-in for the TJGameCenter leaderboard plug-in: never signed in; calls are printed.
using UnityEngine;

public static class TJGameCenter
{
    public static bool SignState
    {
        get { return false; }
    }

    public static void ReportScore(string leaderboardId, long score)
    {
        Debug.Log("[TJGameCenter] ReportScore leaderboard=" + leaderboardId + " score=" + score);
    }

    public static void ShowLeaderboard()
    {
        Debug.Log("[TJGameCenter] ShowLeaderboard");
    }
}
