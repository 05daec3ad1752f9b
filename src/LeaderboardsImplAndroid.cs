/*
 * Leaderboards and achievements on Android, through the phone's game service. Each leaderboard
 * holds the best time that the game saved under the leaderboard's id.
 */
using UnityEngine;

public class LeaderboardsImplAndroid : ILeaderboardsImpl
{
    private static readonly string[] leaderboardIds = { "BestTimeLevel01", "BestTimeLevel02", "BestTimeLevel03" };

    /// <summary>
    /// Reports each saved best time in milliseconds and calls onDone once all have answered. The
    /// count starts at one for the loop itself, so answers that come at once cannot end it early.
    /// </summary>
    public void UploadLeaderboardTimes(SteamLeaderboards.OnDoneUploadingLeaderboard onDone)
    {
        int pending = 1;
        System.Action<bool> answered = success =>
        {
            pending--;
            if (pending == 0 && onDone != null)
            {
                onDone();
            }
        };
        foreach (string id in leaderboardIds)
        {
            if (PlayerPrefs.HasKey(id))
            {
                pending++;
                Social.ReportScore((long)(PlayerPrefs.GetFloat(id) * 1000), id, answered);
            }
        }
        answered(true);
    }

    public void ShowLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void Destroy()
    {
    }
}
