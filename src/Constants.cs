/*
 * Tuning values shared by the game's scripts.
 */
using UnityEngine;

namespace Core
{
    public static class Constants
    {
        /// <summary>
        /// Z depth of each kind of object; lower is nearer the camera.
        /// </summary>
        public enum DepthOrder
        {
            SpeechBubble = -10
        }

        /// <summary>
        /// The time the current frame took.
        /// </summary>
        public static float Elapsed
        {
            get { return Time.deltaTime; }
        }

        public static class SpeechBubble
        {
            public const float StartingTime = 0.25f;
            public static readonly Vector3 Scaling = new Vector3(0.005f, 0.005f, 0.005f);
            public const float ScalingSpeedMultiplier = 4;
            public static readonly Vector3 Bobbing = new Vector3(0, 0.1f, 0);
            public const float BobbingSpeedMultiplier = 3;
        }
    }
}
