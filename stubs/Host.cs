/*
 * Stand-in for the game engine's main loop, input and GUI events (the engine itself cannot be had
 * here). The host (the example or a test) builds the objects, sets the input and runs frames.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Start once, Update, then OnGUI for each queued GUI event (else a non-key one), on enabled
        /// scripts of active objects; then the frame's presses clear.
        /// </summary>
        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in Live())
            {
                behaviour.Send("Update");
            }
            if (Input.events.Count == 0)
            {
                Input.events.Add(new Event());
            }
            foreach (Event guiEvent in Input.events)
            {
                Event.current = guiEvent;
                foreach (MonoBehaviour behaviour in Live())
                {
                    behaviour.Send("OnGUI");
                }
            }
            Input.buttonsDown.Clear();
            Input.mouseButtonsDown.Clear();
            Input.events.Clear();
        }

        // Destroys every object and releases the keys.
        public static void NewScene()
        {
            foreach (GameObject gameObject in GameObject.all.ToList())
            {
                Object.Destroy(gameObject);
            }
            Input.keysHeld.Clear();
        }

        private static List<MonoBehaviour> Live()
        {
            return GameObject.all
                .Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => b.enabled)
                .ToList();
        }
    }

    public static class Time
    {
        public static float deltaTime = 1 / 60f;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        internal static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        internal static readonly List<Event> events = new List<Event>();

        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }

        // Host calls: a key stays held until released; presses and GUI events last one frame.
        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                keysHeld.Add(key);
            }
            else
            {
                keysHeld.Remove(key);
            }
        }

        public static void PressButton(string buttonName) { buttonsDown.Add(buttonName); }
        public static void PressMouseButton(int button) { mouseButtonsDown.Add(button); }
        public static void QueueKeyDown(KeyCode key) { events.Add(new Event { type = EventType.KeyDown, keyCode = key }); }
    }

    public enum EventType
    {
        Repaint,
        KeyDown
    }

    public class Event
    {
        public static Event current;
        public EventType type;
        public KeyCode keyCode;
    }

    /// <summary>
    /// The engine's values: keyboard keys end with Break; joystick buttons come later.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        A = 97,
        Break = 318,
        Joystick1Button0 = 350,
        Joystick1Button1,
        Joystick1Button2,
        Joystick1Button3,
        Joystick1Button4,
        Joystick1Button5,
        Joystick1Button6,
        Joystick1Button7,
        Joystick1Button8,
        Joystick1Button9,
        Joystick2Button0 = 370,
        Joystick2Button1,
        Joystick2Button2,
        Joystick2Button3,
        Joystick2Button4,
        Joystick2Button5,
        Joystick2Button6,
        Joystick2Button7,
        Joystick2Button8,
        Joystick2Button9
    }
}
