/*
 * One platform's leaderboards and achievements, which SteamLeaderboards routes its calls to.
 */
public interface ILeaderboardsImpl
{
    void UploadLeaderboardTimes(SteamLeaderboards.OnDoneUploadingLeaderboard onDone);

    void ShowLeaderboards();

    void ShowAchievements();

    void Destroy();
}
