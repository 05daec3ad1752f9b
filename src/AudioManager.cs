/*
 * Plays the game's sounds, each at the volume of its layer.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public enum AudioLayer
    {
        World
    }

    /// <summary>
    /// One volume for each AudioLayer, in its order.
    /// </summary>
    [SerializeField]
    private float[] _layerVolumes = { 1f };

    /// <summary>
    /// Plays one of the sources, picked at random; an empty array plays nothing.
    /// </summary>
    public void PlayOneShot(AudioSource[] sources, AudioLayer layer)
    {
        AudioSource source = Pick(sources);
        if (source != null)
        {
            source.volume = _layerVolumes[(int)layer];
            source.Play();
        }
    }

    /// <summary>
    /// As above, with the picked source first put at that point.
    /// </summary>
    public void PlayOneShot(AudioSource[] sources, Vector2 position, AudioLayer layer)
    {
        AudioSource source = Pick(sources);
        if (source != null)
        {
            source.transform.position = position;
            PlayOneShot(new[] { source }, layer);
        }
    }

    private static AudioSource Pick(AudioSource[] sources)
    {
        return sources.Length == 0 ? null : sources[Random.Range(0, sources.Length)];
    }
}
