/*
 * Stand-in for the Ouya store, which says whether the full game was bought. It answers "not
 * bought"; nothing in the game records a purchase, only a test's own call does.
 */
public static class OuyaStore
{
    public static bool FullGameBought { get; set; }
}
