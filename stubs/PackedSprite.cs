/*
 * Stand-in for the third-party sprite package's PackedSprite: nothing is drawn; it remembers the
 * animation it was told to play.
 */
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
    public int playingAnimation { get; private set; }

    public void PlayAnim(int index)
    {
        playingAnimation = index;
    }
}
