// Stand-in for the TJGooglePlay leaderboard plug-in: never signed in; calls are printed.
using UnityEngine;

public static class TJGooglePlay
{
    public static bool SignState
    {
        get { return false; }
    }

    public static void SubmitScore(string leaderboardId, long score)
    {
        Debug.Log("[TJGooglePlay] SubmitScore leaderboard=" + leaderboardId + " score=" + score);
    }

    public static void ShowLeaderboards(string leaderboardId)
    {
        Debug.Log("[TJGooglePlay] ShowLeaderboards leaderboard=" + leaderboardId);
    }
}
