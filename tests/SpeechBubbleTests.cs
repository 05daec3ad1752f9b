/*
 * Drives SpeechBubble through its life. Activate sets the text, sizes the plane parts around it,
 * places the bubble and aims its tail at a target. The bubble then grows from zero scale to
 * endScale with a sound, and afterwards pulses and bobs. Deactivate shrinks it with a sound and
 * turns off its renderers. The private fields _planes, _appearSound and _disappearSound are read
 * by reflection through Field, and the tests wait on Started and Ended with RunUntil.
 */
using UnityEngine;
using Xunit;

public class SpeechBubbleTests : SceneTest
{
    /// <summary>
    /// Scale the bubble reaches when its growth finishes; the later pulsing takes it above this.
    /// </summary>
    private static readonly Vector3 endScale = new Vector3(0.05f, 0.05f, 0.05f);

    private static Transform[] Planes(SpeechBubble bubble)
    {
        // Index 0 is the part SetTail moves; the other parts are checked only through their sizes
        // and mirrored positions.
        return Field<Transform[]>(bubble, "_planes");
    }

    /// <summary>
    /// Tail targets are plain transforms placed in the z = 0 plane.
    /// </summary>
    private static Transform Target(float x, float y)
    {
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(x, y, 0);
        return target.transform;
    }

    [Fact]
    public void ActivateShowsTableTextCentredThenGrowsWithSoundThenPulsesAndBobs()
    {
        SpeechBubble bubble = Scene.Bubble();
        bubble.Activate("Greeting", new Vector3(0, 2, 0), Target(3, -2));
        Transform[] parts = Planes(bubble);

        // The key "Greeting" is looked up in the text table, and its entry is shown in place of
        // the key.
        Assert.Equal("Hello there!", bubble.GetComponentInChildren<TextMesh>().text);
        Assert.Equal(new Vector3(2.5f, 1, 1), parts[5].localScale);
        // Opposite parts mirror each other on x and on y, so the layout is centred on the bubble's
        // origin.
        Assert.Equal(-parts[9].localPosition.x, parts[7].localPosition.x);
        Assert.Equal(-parts[1].localPosition.y, parts[7].localPosition.y);
        // The bubble is given z 0 but ends up at z -10.
        Assert.Equal(-10, bubble.transform.position.z);
        Assert.Null(parts[4].GetComponent<Collider>());
        // Right after Activate the scale is zero; the growth happens over later frames.
        Assert.Equal(Vector3.zero, bubble.transform.localScale);

        RunUntil(() => bubble.Started);
        Assert.Equal(endScale, bubble.transform.localScale);
        AudioSource appear = Field<AudioSource[]>(bubble, "_appearSound")[0];
        Assert.True(appear.isPlaying);
        // The appear sound plays at the bubble's given y of 2.
        Assert.Equal(2, appear.transform.position.y);
        Assert.True(parts[0].GetComponent<Renderer>().enabled);

        // Ten frames after growth ends, the pulse has taken the scale above endScale and the bob
        // has lifted y above 2.
        RunFrames(10);
        Assert.True(bubble.transform.localScale.x > endScale.x);
        Assert.True(bubble.transform.position.y > 2);

        // Activating again with a new position moves the bubble there. After ten frames x is still
        // 5, so the bobbing changes only y.
        bubble.Activate("Greeting", new Vector3(5, 0, 0), Target(3, -2));
        RunUntil(() => bubble.Started);
        RunFrames(10);
        Assert.Equal(5, bubble.transform.position.x);
    }

    [Fact]
    public void TextIsShownAsGivenWithRealStringOrWhenTheTableLacksTheKey()
    {
        SpeechBubble bubble = Scene.Bubble();
        TextMesh text = bubble.GetComponentInChildren<TextMesh>();
        // The true flag shows the key itself as the text, and a key that is missing from the table
        // is also shown unchanged.
        bubble.Activate("Greeting", true);
        Assert.Equal("Greeting", text.text);
        bubble.Activate("No such key");
        Assert.Equal("No such key", text.text);
    }

    [Fact]
    public void BubbleTouchingTheHudMovesOneUnitLeft()
    {
        // The HUD rect starts at x 0.5, y 1.8 and is 10 by 10. The bubble at y 2 touches it and
        // moves from x 0 to -1, while the bubble at y 0 stays at x 0.
        Scene.Add<HUD>(new GameObject("HUD"), "_worldRect", new Rect(0.5f, 1.8f, 10, 10));
        SpeechBubble touching = Scene.Bubble();
        touching.Activate("Greeting", new Vector3(0, 2, 0), Target(0, -5));
        SpeechBubble clear = Scene.Bubble();
        clear.Activate("Greeting", new Vector3(0, 0, 0), Target(0, -5));

        Assert.Equal(-1, touching.transform.position.x);
        Assert.Equal(0, clear.transform.position.x);
    }

    [Fact]
    public void EachLiveBubbleSitsTenUnitsFurtherUntilItIsDeactivated()
    {
        SpeechBubble first = Scene.Bubble();
        SpeechBubble second = Scene.Bubble();
        first.Activate("Greeting");
        second.Activate("Greeting");
        // Each live bubble's part 7 sits 10 lower in z than the one before it, and the second
        // bubble's text is at local z -11.
        Assert.Equal(Planes(first)[7].localPosition.z - 10, Planes(second)[7].localPosition.z);
        Assert.Equal(-11, second.GetComponentInChildren<TextMesh>().transform.localPosition.z);

        // Once the first bubble is deactivated, the third takes the same depth the second has.
        first.Deactivate(true);
        SpeechBubble third = Scene.Bubble();
        third.Activate("Greeting");
        Assert.Equal(Planes(second)[7].localPosition.z, Planes(third)[7].localPosition.z);
    }

    [Fact]
    public void TailSlidesTowardTheTargetWithinTheCorners()
    {
        SpeechBubble bubble = Scene.Bubble();
        bubble.Activate("Greeting", Vector3.zero, Target(3, -4));
        Transform[] parts = Planes(bubble);
        // A target at (3, -4) from a bubble at the origin puts the tail at local x 7.5, checked to
        // four decimal places.
        Assert.Equal(7.5f, parts[0].localPosition.x, 4);

        // A far-off target clamps the tail to 5 inside part 3's x on one side and 5 inside part
        // 1's x on the other.
        bubble.SetTail(Target(100, -1));
        Assert.Equal(parts[3].localPosition.x - 5, parts[0].localPosition.x);
        bubble.SetTail(Target(-100, -1));
        Assert.Equal(parts[1].localPosition.x + 5, parts[0].localPosition.x);
    }

    [Fact]
    public void DeactivateShrinksWithSoundThenHides()
    {
        SpeechBubble bubble = Scene.Bubble();
        bubble.Activate("Greeting", Vector3.zero, Target(0, -5));
        RunUntil(() => bubble.Started);
        // Deactivate only starts the shrink, so the bubble still counts as activated until it has
        // Ended.
        bubble.Deactivate();
        Assert.True(bubble.IsActivated);

        RunUntil(() => bubble.Ended);
        Transform[] parts = Planes(bubble);
        Assert.False(bubble.IsActivated);
        Assert.Equal(Vector3.zero, bubble.transform.localScale);
        Assert.True(Field<AudioSource[]>(bubble, "_disappearSound")[0].isPlaying);
        // At the end the scale is zero, the disappear sound is playing and every part's renderer
        // is off.
        Assert.All(parts, p => Assert.False(p.GetComponent<Renderer>().enabled));
    }

    [Fact]
    public void DeactivateSkippingAnimationsCanDestroyTheBubble()
    {
        SpeechBubble bubble = Scene.Bubble();
        bubble.Activate("Greeting");
        RunFrames(3);
        // The first true skips the shrink, so IsActivated drops at once. The second true destroys
        // the bubble, and comparing it with null is true straight after the call.
        bubble.Deactivate(true, true);

        Assert.False(bubble.IsActivated);
        Assert.True(bubble == null);
    }

    [Fact]
    public void ActivatingMidShrinkFirstFinishesTheShrink()
    {
        SpeechBubble bubble = Scene.Bubble();
        bubble.Activate("Greeting");
        RunUntil(() => bubble.Started);
        bubble.Deactivate();
        RunFrames(3);

        // Activating during a shrink completes the shrink first, so the bubble is both Ended and
        // activated; it then grows to endScale.
        bubble.Activate("Farewell");
        Assert.True(bubble.Ended);
        Assert.True(bubble.IsActivated);
        RunUntil(() => bubble.Started);
        Assert.Equal(endScale, bubble.transform.localScale);
    }

    [Fact]
    public void NeverActivatedBubbleIgnoresDeactivateAndDestroys()
    {
        SpeechBubble bubble = Scene.Bubble();
        // On a bubble that was never activated, Deactivate leaves it Ended, and the object can
        // still be destroyed.
        bubble.Deactivate();
        Assert.True(bubble.Ended);
        Object.Destroy(bubble.gameObject);
        Assert.True(bubble == null);
    }
}
