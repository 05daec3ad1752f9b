/*
 * The heads-up display, and the part of the world that it covers.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    /// <summary>
    /// The world rectangle behind the HUD; empty unless the scene sets it.
    /// </summary>
    [SerializeField]
    private Rect _worldRect;

    public bool IntersectsHUD(Rect rect)
    {
        return _worldRect.Overlaps(rect);
    }
}
