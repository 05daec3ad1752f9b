/*
 * Routes static leaderboard and achievement calls through whichever ILeaderboardsImpl the single
 * live SteamLeaderboards instance created. The dummy implementation only logs, but it still fires
 * the upload callback so callers waiting on it continue.
 */
using UnityEngine;

public class LeaderboardsImplDummy : ILeaderboardsImpl
{
    public void UploadLeaderboardTimes(SteamLeaderboards.OnDoneUploadingLeaderboard onDone)
    {
        Debug.Log(Platform.Current + " has no leaderboards");
        if (onDone != null)
        {
            onDone();
        }
    }

    public void ShowLeaderboards()
    {
        Debug.Log(Platform.Current + " has no leaderboards to show");
    }

    public void ShowAchievements()
    {
        Debug.Log(Platform.Current + " has no achievments to show");
    }

    public void Destroy()
    {}
}

public class SteamLeaderboards : MonoBehaviour
{
	public delegate void OnDoneUploadingLeaderboard();

    private static SteamLeaderboards activeInstance;

    private ILeaderboardsImpl impl;


	/// <summary>
	/// The first instance to wake becomes the active one; later ones leave impl unset and are
	/// ignored by the static methods.
	/// </summary>
	private void Awake()
	{
		if (activeInstance != null)
		{
			Debug.LogWarning("There should only be one steam stats in the scene!");
			return;
		}

        impl = Platform.IsOuya ? new LeaderboardsImplDummy() : new LeaderboardsImplAndroid();

		activeInstance = this;
	}

	/// <summary>
	/// Only the active instance tears down the implementation, so destroying a duplicate leaves the
	/// live one intact.
	/// </summary>
	private void OnDestroy()
	{
		if (activeInstance == this)
		{
			activeInstance = null;
            impl.Destroy();
            impl = null;
		}
	}

	/// <summary>
	/// When no instance is active this does nothing and never invokes the callback.
	/// </summary>
	public static void UploadLeaderboardTimes(OnDoneUploadingLeaderboard callback)
	{
		if (activeInstance != null)
		{
            activeInstance.impl.UploadLeaderboardTimes(callback);
		}
	}

	public static void ShowLeaderboards()
	{

        if (activeInstance != null)
        {
            activeInstance.impl.ShowLeaderboards();
        }
        else {
            Debug.Log("leaderboards =======> null");
        }
	}

	public static void ShowAchievements()
	{

        if (activeInstance != null)
        {
            activeInstance.impl.ShowAchievements();
        }
        else {
            Debug.Log("achievements =======> null");
        }
    }
}
