/*
 * Which device the game runs on, and what the player bought there.
 */
using UnityEngine;

public static class Platform
{
    public enum PlatformType
    {
        Android,
        Ouya
    }

    public static PlatformType Current
    {
        get { return SystemInfo.deviceModel.ToUpperInvariant().Contains("OUYA") ? PlatformType.Ouya : PlatformType.Android; }
    }

    public static bool IsOuya
    {
        get { return Current == PlatformType.Ouya; }
    }

    /// <summary>
    /// Asks the Ouya store.
    /// </summary>
    public static bool BoughtFullgame
    {
        get { return OuyaStore.FullGameBought; }
    }
}
