/*
 * Plays the engine's part: starts the game with Startup, then builds the objects that the other
 * scripts need as a scene would, runs frames and prints what the scripts did.
 * Usage: Example [message or text key] [--real] [--gamepad] [--ouya]
 */
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument that does not start with "--" is the message or text key, so "Example
        // Hello --real" shows Hello; with no such argument the key "Greeting" is used.
        string message = args.FirstOrDefault(a => !a.StartsWith("--")) ?? "Greeting";
        // Platform.Current upper-cases deviceModel and looks for "OUYA", so --ouya makes the menu
        // entry further down report Ouya, and any other run reports Android.
        SystemInfo.deviceModel = args.Contains("--ouya") ? "OUYA Console" : "Android phone";

        // Scene.Add turns the object off, adds the script and turns it on again, so Awake and
        // OnEnable run here if the script has them; Start waits for the next RunFrame.
        Scene.Add<Startup>(new GameObject("Startup"));
        Host.RunFrame();

        GameObject intro = new GameObject("Intro");
        intro.AddComponent<Animation>().AddClip("Intro");
        SpeedUpAnimation.AnimEntry entry = new SpeedUpAnimation.AnimEntry { Target = intro, AnimationName = "Intro" };
        Scene.Add<SpeedUpAnimation>(new GameObject("SpeedUp"), "targets", new[] { entry });
        // A button press lasts one frame, because RunFrame clears it after OnGUI, so it has to be
        // set before the frame that should see it.
        Input.PressButton("Attack");
        Host.RunFrame();
        Console.WriteLine("Intro speed after Attack: " + intro.GetComponent<Animation>()["Intro"].speed);

        Scene.Add<SwitchInputController>(new GameObject("InputController"));
        GameObject keyboardHint = new GameObject("KeyboardHint");
        Scene.Add<SwitchInput>(keyboardHint, "DeactivateOn", SwitchInputController.SwitchableInput.In360);
        // Unlike a press, a held key stays until it is released, so without --gamepad the button
        // is set as not held for this frame and every later one.
        Input.SetKey(KeyCode.Joystick1Button0, args.Contains("--gamepad"));
        Host.RunFrame();
        Console.WriteLine("Input: " + SwitchInputController.LatestInput + ", keyboard hint shown: " + keyboardHint.activeSelf);

        SpeechBubble bubble = Scene.Bubble();
        bubble.Activate(message, new Vector3(0, 2, 0), new GameObject("Speaker").transform, args.Contains("--real"));
        int frames = RunUntil(() => bubble.Started);
        TextMesh text = bubble.GetComponentInChildren<TextMesh>();
        Console.WriteLine("Bubble says \"" + text.text + "\" at " + bubble.transform.position
            + ", grown to " + bubble.transform.localScale + " in " + frames + " frames");
        bubble.Deactivate();
        frames = RunUntil(() => bubble.Ended);
        Console.WriteLine("Bubble hidden after " + frames + " frames, activated: " + bubble.IsActivated);

        GameObject menuEntry = new GameObject("MenuEntry");
        Scene.Child(menuEntry, "Sprite").AddComponent<PackedSprite>();
        Scene.Add<PauseMenuSelectable>(menuEntry, "_command", "resume");
        menuEntry.AddComponent<SwitchToBuyButtonInDemo>();
        Host.RunFrame();
        Console.WriteLine(Platform.Current + " menu entry: " + menuEntry.GetComponent<PauseMenuSelectable>()._command);

        Scene.Add<SteamLeaderboards>(new GameObject("Leaderboards"));
        // LeaderboardsImplAndroid reads this key and reports 61.5 × 1000 = 61500 milliseconds.
        PlayerPrefs.SetFloat("BestTimeLevel01", 61.5f);
        SteamLeaderboards.UploadLeaderboardTimes(() => Console.WriteLine("Leaderboard times uploaded"));
        SteamLeaderboards.ShowLeaderboards();
    }

    /// <summary>
    /// Checks the condition before each frame, so it returns 0 when the condition already holds and
    /// never returns if it never comes true; the result is the number of frames run.
    /// </summary>
    private static int RunUntil(Func<bool> done)
    {
        int frames = 0;
        while (!done())
        {
            Host.RunFrame();
            frames++;
        }
        return frames;
    }
}
