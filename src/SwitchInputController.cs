/*
 * Tracks whether the player last used the keyboard or a gamepad and raises OnRefresh only when
 * that choice changes. Update watches gamepad buttons only while in keyboard mode, and OnGUI
 * watches key-down events only while in gamepad mode, so each side only looks for a switch to the
 * other.
 */
using Core;
using UnityEngine;

internal class SwitchInputController : MonoBehaviour
{
    public enum SwitchableInput
    {
        InKeyboard,
        In360
    }
    public delegate void RefreshTime();
    public static event RefreshTime OnRefresh;

    /// <summary>
    /// Static, so the chosen device is shared by every SwitchInput and lasts across scenes; it
    /// starts as keyboard.
    /// </summary>
    private static SwitchableInput _latestInput = SwitchableInput.InKeyboard;
    public static SwitchableInput LatestInput
    {
        get { return _latestInput; }

        // Assigning the current value never raises OnRefresh; only a real change does.
        set
        {
            if (value != _latestInput)
            {
                _latestInput = value;
                if (OnRefresh != null)
                {
                    OnRefresh();
                }
            }
        }
    }

    public SwitchableInput DeactivateOn;

    private void Update()
    {
        if (LatestInput == SwitchableInput.InKeyboard)
        {

            // Polls buttons 0 to 9 on the first two joysticks; any held one switches to gamepad
            // mode.
            if (Input.GetKey(KeyCode.Joystick1Button0) ||
               Input.GetKey(KeyCode.Joystick1Button1) ||
               Input.GetKey(KeyCode.Joystick1Button2) ||
               Input.GetKey(KeyCode.Joystick1Button3) ||
               Input.GetKey(KeyCode.Joystick1Button4) ||
               Input.GetKey(KeyCode.Joystick1Button5) ||
               Input.GetKey(KeyCode.Joystick1Button6) ||
               Input.GetKey(KeyCode.Joystick1Button7) ||
               Input.GetKey(KeyCode.Joystick1Button8) ||
               Input.GetKey(KeyCode.Joystick1Button9) ||
               Input.GetKey(KeyCode.Joystick2Button0) ||
               Input.GetKey(KeyCode.Joystick2Button1) ||
               Input.GetKey(KeyCode.Joystick2Button2) ||
               Input.GetKey(KeyCode.Joystick2Button3) ||
               Input.GetKey(KeyCode.Joystick2Button4) ||
               Input.GetKey(KeyCode.Joystick2Button5) ||
               Input.GetKey(KeyCode.Joystick2Button6) ||
               Input.GetKey(KeyCode.Joystick2Button7) ||
               Input.GetKey(KeyCode.Joystick2Button8) ||
               Input.GetKey(KeyCode.Joystick2Button9))
            {
                LatestInput = SwitchableInput.In360;
            }
        }
    }

    private void OnGUI()
    {
        // Key-down events arrive through OnGUI, which can run more than once per frame; the mode
        // check makes repeats harmless.
        if (LatestInput == SwitchableInput.In360 && Event.current.type == EventType.KeyDown)
        {
            KeyCode key = Event.current.keyCode;
            if (key <= KeyCode.Break) // AKA the others are joystickbuttons which need mapping.
            {
                LatestInput = SwitchableInput.InKeyboard;
            }
        }
    }
}
