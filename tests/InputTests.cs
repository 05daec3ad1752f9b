/*
 * Exercises three input pieces: SwitchInputController, which watches key state each frame and sets
 * the static LatestInput while raising OnRefresh; SwitchInput, which shows or hides its object to
 * follow that value; and SpeedUpAnimation, which changes clip speeds on a mouse press. Each test
 * builds its objects in the fresh scene from SceneTest, then drives them with Input calls and Host
 * frames.
 */
using UnityEngine;
using Xunit;
using Device = SwitchInputController.SwitchableInput;

public class InputTests : SceneTest
{
    [Fact]
    public void ControllerSwitchesToGamepadOnAHeldButtonAndBackOnAKeyboardKey()
    {
        Scene.Add<SwitchInputController>(new GameObject("Input"));
        int refreshes = 0;
        // OnRefresh is static, so this counter is unsubscribed before the asserts; left attached,
        // it would keep counting in later tests.
        SwitchInputController.RefreshTime count = () => refreshes++;
        SwitchInputController.OnRefresh += count;
        // The button is held across two frames, yet the switch to In360 must raise only one
        // refresh, not one per frame.
        Input.SetKey(KeyCode.Joystick2Button9, true);
        RunFrames(2);
        Assert.Equal(Device.In360, SwitchInputController.LatestInput);
        Assert.Equal(1, refreshes);

        Input.SetKey(KeyCode.Joystick2Button9, false);
        // After the button is released, one queued keyboard key-down switches back within a single
        // frame and raises the second refresh.
        Input.QueueKeyDown(KeyCode.A);
        Host.RunFrame();
        SwitchInputController.OnRefresh -= count;
        Assert.Equal(Device.InKeyboard, SwitchInputController.LatestInput);
        Assert.Equal(2, refreshes);
    }

    [Fact]
    public void AJoystickKeyDownInGamepadModeDoesNotSwitchBack()
    {
        Scene.Add<SwitchInputController>(new GameObject("Input"));
        SwitchInputController.LatestInput = Device.In360;
        // A key-down on a joystick button code does not count as keyboard input, so gamepad mode
        // stays.
        Input.QueueKeyDown(KeyCode.Joystick1Button0);
        Host.RunFrame();
        Assert.Equal(Device.In360, SwitchInputController.LatestInput);
    }

    [Fact]
    public void SwitchInputFollowsTheDeviceAndSyncsOnEnable()
    {
        GameObject hint = new GameObject("KeyboardHint");
        GameObject child = Scene.Child(hint, "Label");
        SwitchInputController.LatestInput = Device.In360;
        // LatestInput is already In360, so adding a SwitchInput that deactivates on In360 hides
        // the object and its child at once.
        Scene.Add<SwitchInput>(hint, "DeactivateOn", Device.In360);
        Assert.False(hint.activeSelf);
        Assert.False(child.activeSelf);

        // Setting LatestInput updates listeners without running a frame, and the child shows again
        // once the device moves away from In360.
        SwitchInputController.LatestInput = Device.InKeyboard;
        Assert.True(child.activeSelf);

        SwitchInputController.LatestInput = Device.In360;
        // Activating the object by hand while In360 is current is undone, so the object stays
        // hidden.
        hint.SetActive(true);
        Assert.False(hint.activeSelf);
    }

    [Fact]
    public void ManuallyRefreshedSwitchInputWaitsForRefresh()
    {
        GameObject hint = new GameObject("KeyboardHint");
        // With refreshedManually set, a change of LatestInput leaves the object alone until
        // Refresh is called.
        SwitchInput switchInput = Scene.Add<SwitchInput>(hint, "DeactivateOn", Device.In360, "refreshedManually", true);
        SwitchInputController.LatestInput = Device.In360;
        Assert.True(hint.activeSelf);
        switchInput.Refresh();
        Assert.False(hint.activeSelf);
    }

    [Fact]
    public void SpeedUpSetsEveryListedClipOnAPress()
    {
        GameObject intro = new GameObject("Intro");
        Animation animation = intro.AddComponent<Animation>();
        animation.AddClip("Walk");
        animation.AddClip("Wave");
        SpeedUpAnimation.AnimEntry[] targets =
        {
            new SpeedUpAnimation.AnimEntry { Target = intro, AnimationName = "Walk" },
            new SpeedUpAnimation.AnimEntry { Target = intro, AnimationName = "Wave" }
        };
        Scene.Add<SpeedUpAnimation>(new GameObject("SpeedUp"), "targets", targets, "speed", 4f);

        // Before any press the clips keep their default speed of 1.
        Host.RunFrame();
        Assert.Equal(1, animation["Walk"].speed);

        // One press sets the speed of 4 on every listed entry, including two clips on the same
        // Animation.
        Input.PressMouseButton(0);
        Host.RunFrame();
        Assert.Equal(4, animation["Walk"].speed);
        Assert.Equal(4, animation["Wave"].speed);
    }
}
