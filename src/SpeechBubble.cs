/*
 * Shows a text bubble built from ten quad planes: nine form a grid that stretches to fit the
 * measured text, and one forms a tail that can slide along the bottom edge toward a target.
 * Activate lays out the grid and nudges the bubble left if its rectangle overlaps the HUD. It then
 * starts a grow-in coroutine, which hands off to endless pulse and bob coroutines. Deactivate
 * either hides the bubble at once or runs a shrink-out coroutine that can destroy the object. Both
 * entry points first run any unfinished start or end animation to completion, so a new call never
 * overlaps an old one, and a static list of live bubbles gives each new one its own depth offset.
 */
using System.Collections.Generic;
using Core;
using Core.Utility;
using Coroutines;
using UnityEngine;

internal class SpeechBubble : MonoBehaviour
{
    /// <summary>
    /// Fixed count of grid and tail planes; _planes must hold at least this many, and indices 0 to
    /// 9 are used directly throughout.
    /// </summary>
    private const int numPlanes = 10;
    [SerializeField]
    private ConfigText _configText;
    [SerializeField]
    private TextMesh _textMesh;
    /// <summary>
    /// Index 0 is the tail; after layout in Activate, 7, 8 and 9 form the row with the greatest
    /// local y, 4, 5 and 6 the middle row, and 1, 2 and 3 the lowest row.
    /// </summary>
    [SerializeField]
    private Transform[] _planes;
    [SerializeField]
    private AudioSource[] _appearSound;
    [SerializeField]
    private AudioSource[] _disappearSound;

    /// <summary>
    /// Resting scale reached by the grow-in and used as the base of the endless pulse.
    /// </summary>
    private Vector3 endScale;
    /// <summary>
    /// Text size in plane units, each axis at least 1 after Activate clamps it.
    /// </summary>
    private Vector2 textSize;
    private Font font;
    private ICoroutineID scalingCoroutine;
    private ICoroutineID bobbingCoroutine;
    private ICoroutineID startingCoroutine;
    private ICoroutineID endingCoroutine;
    /// <summary>
    /// Shared by all bubbles; destroyed entries are pruned lazily by CountActiveBubbles rather than
    /// on destroy.
    /// </summary>
    private static List<SpeechBubble> activeSpeechBubbles = new List<SpeechBubble>();

    /// <summary>
    /// Width or height a plane covers per unit of its local scale in the layout math.
    /// </summary>
    private const float planeScale = 10;

    /// <summary>
    /// One style reused for every measurement; its font is replaced on each call.
    /// </summary>
    private static GUIStyle guiStyle = new GUIStyle();

    /// <summary>
    /// True whenever no shrink-out is pending, which includes before any Deactivate call.
    /// </summary>
    public bool Ended
    {
        get { return endingCoroutine == null; }
    }

    /// <summary>
    /// True once the grow-in has finished, or when none was ever started.
    /// </summary>
    public bool Started
    {
        get { return startingCoroutine == null; }
    }

    public bool IsItan
    {
        get;
        set;
    }

    public bool IsActivated
    {
        get;
        private set;
    }

    private void Awake()
    {
        _textMesh.text = string.Empty;
        Visible(false);
    }

    private void OnDestroy()
    {
        scalingCoroutine.Stop();
        bobbingCoroutine.Stop();
        startingCoroutine.Stop();
        endingCoroutine.Stop();
    }

    /// <summary>
    /// Walks backwards so RemoveAt does not skip entries; destroyed bubbles compare equal to null
    /// in Unity and are dropped here.
    /// </summary>
    private int CountActiveBubbles()
    {
        int count = 0;
        for (int i = activeSpeechBubbles.Count - 1; i >= 0; i--)
        {
            SpeechBubble bubble = activeSpeechBubbles[i];
            if (bubble != null)
            {
                count++;
            }
            else
            {
                activeSpeechBubbles.RemoveAt(i);
            }
        }
        return count;
    }

    private static void AddActiveSpeechBubble(SpeechBubble bubble)
    {
        // Add the bubble to the active list.
        if (!activeSpeechBubbles.Contains(bubble))
        {
            activeSpeechBubbles.Add(bubble);
        }
    }
    /// <summary>
    /// Places the bubble, lays it out, then aims the tail; SetTail must come after Activate because
    /// it clamps against the bottom corner positions that Activate just computed.
    /// </summary>
    public void Activate(string message, Vector3 centerPosition, Transform tailTrans, bool realString = false)
    {
        transform.position = centerPosition;
        Activate(message, realString);
        Position2D.SetDepth(transform, Constants.DepthOrder.SpeechBubble);
        SetTail(tailTrans);
    }

    public void Activate(string message, bool realString = false)
    {
        // Finishes any grow-in or shrink-out synchronously by stepping it until it reports no more
        // work, and stops any pulse and bob, so the new layout starts from a settled state.
        if (startingCoroutine != null)
        {
            while (startingCoroutine.Step())
            {
            }
        }
        if (endingCoroutine != null)
        {
            while (endingCoroutine.Step())
            {
            }
        }
        scalingCoroutine.Stop();
        scalingCoroutine = null;
        bobbingCoroutine.Stop();
        bobbingCoroutine = null;

        IsActivated = true;
        if (realString)
        {
            _configText.RealString = message;
        }
        else
        {
            _configText.String = message;
        }
        _textMesh
            .GetComponent<Renderer>()
            .material
            .color = new Color(0, 0, 0, 1);
        _textMesh.anchor = TextAnchor.MiddleCenter;
        font = _textMesh.font;
        // Worked example: text measuring 192 by 48 pixels gives (2, 0.5), minus 0.5 gives (1.5,
        // 0), then y is raised to 1, so the bubble is 1.5 by 1 plane units.
        textSize = MeasureString(font, _textMesh.text) / 96f;
        textSize -= new Vector2(0.5f, 0.5f);
        if (textSize.y < 1)
        {
            textSize.y = 1;
        }
        if (textSize.x < 1)
        {
            textSize.x = 1;
        }
        // Corners stay at scale 1, the top and bottom edges stretch in x, the side edges in z, and
        // the centre in both, so only edges and middle grow with the text.
        _planes[0].localScale = new Vector3(1, 1, 1);
        _planes[1].localScale = new Vector3(1, 1, 1);
        _planes[3].localScale = new Vector3(1, 1, 1);
        _planes[7].localScale = new Vector3(1, 1, 1);
        _planes[9].localScale = new Vector3(1, 1, 1);
        _planes[5].localScale = new Vector3(textSize.x, 1, textSize.y);
        _planes[4].localScale = new Vector3(1, 1, textSize.y);
        _planes[6].localScale = new Vector3(1, 1, textSize.y);
        _planes[8].localScale = new Vector3(textSize.x, 1, 1);
        _planes[2].localScale = new Vector3(textSize.x, 1, 1);

        // The HUD test measures the bubble at its final scale and then restores the scale; if the
        // rectangle touches the HUD, the bubble moves one unit left, only once.
        endScale = new Vector3(0.05f, 0.05f, 0.05f);
        Vector3 currScale = transform.localScale;
        transform.localScale = endScale;
        Vector3 upperLeftCorner = transform.TransformPoint(Vector3.zero);
        Vector3 bottomRightCorner = transform.TransformPoint(new Vector3(textSize.x * planeScale * .5f + 5, textSize.y * planeScale, 5));
        Vector3 diff = bottomRightCorner - upperLeftCorner;
        Rect bubbleRect = new Rect(upperLeftCorner.x, upperLeftCorner.y - diff.y, diff.x, diff.y);
        if (Services.HUD.IntersectsHUD(bubbleRect))
        {
            Vector3 pos = transform.position;
            pos.x -= 1;
            transform.position = pos;
        }
        transform.localScale = currScale;

        // Local z scale acts as height here, and rows go down as negative y. With textSize (1.5,
        // 1): Plane2X is 12.5, Plane3X 25, Plane2Y -10, Plane3Y -20, totalW 25 and totalH -20, so
        // an offset of (12.5, -10) centres the grid on the origin.
        float Plane1X = 0;
        float Plane2X = _planes[7].localScale.x * planeScale * .5f + _planes[8].localScale.x * planeScale * .5f; // things with "plane2" in them, used for middle X plane position 
        float Plane3X = Plane2X + _planes[8].localScale.x * planeScale * 0.5f + _planes[9].localScale.x * 0.5f * planeScale; // things with "plane 3" int them, used for right side X plane position
        float Plane1Y = 0;
        float Plane2Y = -_planes[7].localScale.z * planeScale * 0.5f + -_planes[4].localScale.z * planeScale * .5f;
        float Plane3Y = Plane2Y + -_planes[4].localScale.z * .5f * planeScale + -_planes[1].localScale.z * .5f * planeScale;

        float totalW = Plane3X + _planes[9].localScale.x * planeScale * 0.5f - _planes[7].localScale.x * planeScale * 0.5f;

        float totalH = Plane3Y + -_planes[1].localScale.z * planeScale * .5f - -_planes[7].localScale.z * planeScale * .5f;

        // Each other live bubble pushes this one's planes 10 more units along negative local z,
        // with the text 1 unit beyond them; a bubble re-activated while still listed also counts
        // itself.
        float extraZ = CountActiveBubbles() * planeScale;


        Vector3 offset = new Vector3(totalW / 2, totalH / 2, extraZ);

        _planes[7].localPosition = new Vector3(Plane1X, Plane1Y, 0) - offset;
        _planes[8].localPosition = new Vector3(Plane2X, Plane1Y, 0) - offset;
        _planes[9].localPosition = new Vector3(Plane3X, Plane1Y, 0) - offset;


        _planes[4].localPosition = new Vector3(Plane1X, Plane2Y, 0) - offset;
        _planes[5].localPosition = new Vector3(Plane2X, Plane2Y, 0) - offset;
        _planes[6].localPosition = new Vector3(Plane3X, Plane2Y, 0) - offset;

        _planes[1].localPosition = new Vector3(Plane1X, Plane3Y, 0) - offset;
        _planes[2].localPosition = new Vector3(Plane2X, Plane3Y, 0) - offset;
        _planes[3].localPosition = new Vector3(Plane3X, Plane3Y, 0) - offset;

        for (int i = 0; i < numPlanes; i++)
        {
            _planes[i].localRotation = Quaternion.Euler(new Vector3(90, 180, 0));
        }

        _textMesh.transform.position = _planes[5].position;
        _textMesh.transform.localPosition = new Vector3(0, 0, -1 - extraZ);

        // Initialize tail needs to happen last
        _planes[0].localPosition = new Vector3(Plane1X, Plane3Y, 0) - offset + new Vector3(0, tailOffset.y, tailOffset.z);

        Destroy(gameObject.GetComponent<Collider>());

        for (int i = 0; i < numPlanes; i++)
        {
            Destroy(_planes[i].gameObject.GetComponent<Collider>());
        }

        // Zero scale keeps the bubble hidden until Starting grows it; the bubble joins the live
        // list only after its depth was computed, so the first time it does not count itself.
        transform.localScale = Vector3.zero;
        startingCoroutine = Services.CoroutineManager.StartCoroutine(Starting());
        AddActiveSpeechBubble(this);

    }

    /// <summary>
    /// skipAnimations hides the bubble at once; otherwise a shrink-out starts only if some
    /// animation was running, so a never-activated bubble is left untouched. autoDestroy also
    /// removes the object and the per-renderer material instance that reading Renderer.material
    /// created in Activate.
    /// </summary>
    public void Deactivate(bool skipAnimations = false, bool autoDestroy = false)
    {
        if (startingCoroutine != null)
        {
            while (startingCoroutine.Step())
            {
            }
        }
        if (endingCoroutine != null)
        {
            while (endingCoroutine.Step())
            {
            }
        }

        // Leaving the list before any shrink-out frees this bubble's depth slot for the next
        // bubble straight away.
        activeSpeechBubbles.Remove(this);

        if (endingCoroutine != null)
        {
            bool anyRunning = true;
            while (anyRunning)
            {
                anyRunning = false;
                anyRunning |= endingCoroutine.Step();
                if (startingCoroutine != null)
                {
                    anyRunning |= startingCoroutine.Step();
                }
            }
        }
        if (skipAnimations)
        {
            scalingCoroutine.Stop();
            scalingCoroutine = null;

            bobbingCoroutine.Stop();
            bobbingCoroutine = null;

            transform.localScale = Vector3.zero;
            
            IsActivated = false;
            
            if(autoDestroy)
            {
                Destroy(_textMesh.GetComponent<Renderer>().material);
                Destroy(gameObject);
            }
        }
        
        else if (bobbingCoroutine != null || scalingCoroutine != null || startingCoroutine != null)
        {

            endingCoroutine = Services.CoroutineManager.StartCoroutine(Ending(autoDestroy));
        }
    }

    /// <summary>
    /// The parameter shadows the component's own transform, hence this.transform. Only the tail's x
    /// moves: the direction to the target is scaled until its y reaches the text height, and x is
    /// clamped to stay 5 units inside the bottom corners.
    /// </summary>
    public void SetTail(Transform transform)
    {
        Vector2 tailPosition = (Vector2)transform.position - (Vector2)this.transform.position;
        tailPosition.Normalize();

        // Scale to rectangle bounds.
        if (Mathf.Abs(tailPosition.y) > 0.0001f)
        {
            // Example: direction (0.6, -0.8) with textSize.y 1 is scaled by 12.5 to (7.5, -10);
            // with corners at -12.5 and 12.5 the allowed range is -7.5 to 7.5, so x stays 7.5. A
            // near-horizontal direction keeps unit length.
            tailPosition *= textSize.y / Mathf.Abs(tailPosition.y) * planeScale;
        }

        Vector3 plocPos = _planes[0].localPosition;
        plocPos.x = tailPosition.x;
        if (plocPos.x < _planes[1].localPosition.x + 5)
        {
            plocPos.x = _planes[1].localPosition.x + 5;
        }
        else if (plocPos.x > _planes[3].localPosition.x - 5)
        {
            plocPos.x = _planes[3].localPosition.x - 5;
        }
        _planes[0].localPosition = plocPos;
    }

    // Everything below here is for animation(Except the messy MeasureString)=====================

    private System.Collections.IEnumerator Starting()
    {
        Visible(true);
        float time = Constants.SpeechBubble.StartingTime;
        float counter = 0;

        // The sound is unpositioned for IsItan bubbles and placed at the bubble otherwise.
        if (IsItan)
        {
            Services.AudioManager.PlayOneShot(_appearSound, AudioManager.AudioLayer.World);
        }
        else
        {
            Services.AudioManager.PlayOneShot(_appearSound, transform.position, AudioManager.AudioLayer.World);
        }

        while (counter < time)
        {
            // Clamping the counter makes the last frame land exactly on endScale.
            counter += Constants.Elapsed;
            if (counter > time)
            {
                counter = time;
            }
            transform.localScale = Misc.SmoothStep(Vector3.zero, endScale, (counter / time));
            yield return null;
        }
        // Pulse and bob start only after the grow-in ends, and clearing startingCoroutine is what
        // Started reports.
        scalingCoroutine = Services.CoroutineManager.StartCoroutine(Scaling());
        bobbingCoroutine = Services.CoroutineManager.StartCoroutine(Bobbing());
        startingCoroutine = null;
    }

    private System.Collections.IEnumerator Ending(bool autoDestroy = false)
    {
        // Pulse and bob stop first and one frame passes, so the shrink begins from whatever scale
        // the pulse left.
        scalingCoroutine.Stop();
        scalingCoroutine = null;
        bobbingCoroutine.Stop();
        bobbingCoroutine = null;
        yield return null;


        if (IsItan)
        {
            Services.AudioManager.PlayOneShot(_disappearSound, AudioManager.AudioLayer.World);
        }
        else
        {
            Services.AudioManager.PlayOneShot(_disappearSound, transform.position, AudioManager.AudioLayer.World);
        }
        // The shrink reuses the grow-in duration.
        float time = Constants.SpeechBubble.StartingTime;
        float counter = 0;
        Vector3 currentScale = transform.localScale;
        enabled = true;
        while (counter < time)
        {
            counter += Constants.Elapsed;
            if (counter > time)
            {
                counter = time;
            }
            transform.localScale = Misc.SmoothStep(currentScale, Vector3.zero, (counter / time));
            yield return null;
        }
        // IsActivated stays true for the whole shrink and clears only here.
        Visible(false);
        endingCoroutine = null;
        IsActivated = false;

        if(autoDestroy)
        {
            Destroy(_textMesh.GetComponent<Renderer>().material);
            Destroy(gameObject);
        }
    }

    private System.Collections.IEnumerator Scaling()
    {
        Vector3 scale = endScale;
        Vector3 maxScale = endScale + Constants.SpeechBubble.Scaling;
        // Starting at -π/2 makes sin -1 and fraction 0, so the pulse begins exactly at endScale
        // with no jump; wrapping at 2π keeps the counter small.
        float counter = -Mathf.PI / 2;
        while (true)
        {
            counter += Constants.Elapsed*Constants.SpeechBubble.ScalingSpeedMultiplier;
            if (counter > Mathf.PI * 2)
            {
                counter -= Mathf.PI * 2;
            }
            float fraction = (Mathf.Sin(counter) + 1) / 2;
            transform.localScale = Vector3.Lerp(scale, maxScale, fraction);
            yield return null;
        }
    }

    private System.Collections.IEnumerator Bobbing()
    {
        // The rest position is captured once when bobbing starts, and localPosition is overwritten
        // every frame while it runs.
        Vector3 position = transform.localPosition;
        Vector3 maxPosition = position + Constants.SpeechBubble.Bobbing;
        float counter = -Mathf.PI / 2;
        while (true)
        {
            counter += Constants.Elapsed * Constants.SpeechBubble.BobbingSpeedMultiplier;
            if (counter > Mathf.PI * 2)
            {
                counter -= Mathf.PI * 2;
            }
            float fraction = (Mathf.Sin(counter) + 1) / 2;
            transform.localPosition = Vector3.Lerp(position, maxPosition, fraction);
            yield return null;
        }
    }

    private Vector2 MeasureString(Font font, string text)
    {
        guiStyle.font = font;
        return guiStyle.CalcSize(new GUIContent(text));
    }

    private void Visible(bool visible)
    {
        // Toggles the first renderer found under each plane, so every plane must have one.
        for (int i = 0; i < numPlanes; i++)
        {
            Renderer renderer = _planes[i].GetComponentInChildren<Renderer>();
            renderer.enabled = visible;
        }
    }


    // Offset from the first plane
    private static readonly Vector3 tailOffset = new Vector3(6, 1, -1);
}
