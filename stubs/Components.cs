/*
 * Stand-in for the game engine's built-in components (the engine itself cannot be had here):
 * nothing is drawn or heard; each keeps the state that the scripts set and read.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Behaviour
    {
        private Material _material;

        // Each renderer gets its own material.
        public Material material
        {
            get { return _material ?? (_material = new Material()); }
        }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Collider : Component
    {
    }

    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public TextAnchor anchor;
        public Font font = new Font();
    }

    // A fixed-width font.
    public class Font : Object
    {
        public float characterWidth = 24;
        public float lineHeight = 48;
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public class GUIStyle
    {
        public Font font;

        public Vector2 CalcSize(GUIContent content)
        {
            string[] lines = content.text.Split('\n');
            return new Vector2(lines.Max(l => l.Length) * font.characterWidth, lines.Length * font.lineHeight);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // Null for a clip that the scene did not give.
        public AnimationState this[string clipName]
        {
            get { return states.GetValueOrDefault(clipName); }
        }

        // Host call: the scene gives the animation a clip.
        public void AddClip(string clipName)
        {
            states[clipName] = new AnimationState();
        }
    }
}
