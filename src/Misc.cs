/*
 * Small helpers shared by the game's scripts.
 */
using UnityEngine;

namespace Core.Utility
{
    public static class Misc
    {
        /// <summary>
        /// Eases from one vector to the other, slow at both ends; t runs from 0 to 1.
        /// </summary>
        public static Vector3 SmoothStep(Vector3 from, Vector3 to, float t)
        {
            return Vector3.Lerp(from, to, t * t * (3 - 2 * t));
        }

        /// <summary>
        /// Turns the object and everything below it on or off.
        /// </summary>
        public static void SetActiveRecursively(GameObject gameObject, bool active)
        {
            gameObject.SetActive(active);
            foreach (Transform child in gameObject.transform)
            {
                SetActiveRecursively(child.gameObject, active);
            }
        }
    }
}
