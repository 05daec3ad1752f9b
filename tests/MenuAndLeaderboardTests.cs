/*
 * Covers two components. SwitchToBuyButtonInDemo turns a pause menu entry into a buy button on the
 * console device model while OuyaStore.FullGameBought is false. SteamLeaderboards is a
 * single-instance component whose static calls report saved best times and open the score and
 * achievement screens through Social, but only while a live instance exists. Assertions read the
 * calls recorded in Social.Calls and count upload callbacks.
 */
using UnityEngine;
using Xunit;

public class MenuAndLeaderboardTests : SceneTest
{
    /// <summary>
    /// xUnit creates a new test class instance per test, so this count starts at zero in each one.
    /// </summary>
    private int uploads;

    /// <summary>
    /// Only the console model with the game unbought changes the entry, to command "buy", animation
    /// 1 and sprite y scale 0.13. Every other case keeps "resume", animation 0 and scale 1.
    /// </summary>
    [Theory]
    [InlineData("OUYA Console", false, "buy", 1)]
    [InlineData("OUYA Console", true, "resume", 0)]
    [InlineData("Android phone", false, "resume", 0)]
    public void DemoOnOuyaTurnsTheEntryIntoABuyButton(string device, bool bought, string command, int animation)
    {
        SystemInfo.deviceModel = device;
        OuyaStore.FullGameBought = bought;
        GameObject entry = new GameObject("MenuEntry");
        PackedSprite sprite = Scene.Child(entry, "Sprite").AddComponent<PackedSprite>();
        Scene.Add<PauseMenuSelectable>(entry, "_command", "resume");
        entry.AddComponent<SwitchToBuyButtonInDemo>();
        // One frame lets the added components run their start-up before the entry is read.
        Host.RunFrame();

        Assert.Equal(command, entry.GetComponent<PauseMenuSelectable>()._command);
        Assert.Equal(animation, sprite.playingAnimation);
        Assert.Equal(animation == 1 ? 0.13f : 1, sprite.transform.localScale.y);
    }

    [Fact]
    public void AndroidReportsEachSavedBestTimeThenCallsBackOnce()
    {
        Scene.Add<SteamLeaderboards>(new GameObject("Leaderboards"));
        PlayerPrefs.SetFloat("BestTimeLevel01", 61.5f);
        PlayerPrefs.SetFloat("BestTimeLevel03", 90);
        // Each saved BestTimeLevel key is reported under its own name in thousandths, so 61.5
        // becomes 61500 and 90 becomes 90000. Level02 has no saved entry and produces no report,
        // and the callback runs once after all reports.
        SteamLeaderboards.UploadLeaderboardTimes(() => uploads++);

        Assert.Equal(new[] { "ReportScore 61500 BestTimeLevel01", "ReportScore 90000 BestTimeLevel03" }, Social.Calls);
        Assert.Equal(1, uploads);
    }

    [Fact]
    public void WithNothingSavedOrOnOuyaNothingIsReportedButTheCallbackRuns()
    {
        GameObject android = new GameObject("Leaderboards");
        Scene.Add<SteamLeaderboards>(android);
        // With nothing saved no score is reported, but the callback still runs.
        SteamLeaderboards.UploadLeaderboardTimes(() => uploads++);
        Object.Destroy(android);

        // On the console model a saved time is still not reported, and ShowLeaderboards records
        // nothing.
        SystemInfo.deviceModel = "OUYA Console";
        PlayerPrefs.SetFloat("BestTimeLevel01", 61.5f);
        Scene.Add<SteamLeaderboards>(new GameObject("Leaderboards"));
        SteamLeaderboards.UploadLeaderboardTimes(() => uploads++);
        SteamLeaderboards.ShowLeaderboards();

        Assert.Empty(Social.Calls);
        Assert.Equal(2, uploads);
    }

    [Fact]
    public void ShowCallsOpenTheServiceUiOnlyWithALiveInstance()
    {
        // Before any instance exists, neither call records anything and the callback is never
        // invoked.
        SteamLeaderboards.UploadLeaderboardTimes(() => uploads++);
        SteamLeaderboards.ShowLeaderboards();
        Assert.Empty(Social.Calls);
        Assert.Equal(0, uploads);

        Scene.Add<SteamLeaderboards>(new GameObject("Leaderboards"));
        SteamLeaderboards.ShowLeaderboards();
        SteamLeaderboards.ShowAchievements();
        Assert.Equal(new[] { "ShowLeaderboardUI", "ShowAchievementsUI" }, Social.Calls);
    }

    [Fact]
    public void ASecondInstanceIsIgnoredAndDestroyingItLeavesTheFirst()
    {
        // A second component is ignored, and destroying its object leaves the first one
        // registered, so the later call still reaches Social.
        Scene.Add<SteamLeaderboards>(new GameObject("Leaderboards"));
        GameObject duplicate = new GameObject("Duplicate");
        Scene.Add<SteamLeaderboards>(duplicate);
        Object.Destroy(duplicate);

        SteamLeaderboards.ShowAchievements();
        Assert.Equal(new[] { "ShowAchievementsUI" }, Social.Calls);
    }
}
