/*
 * Placement helpers for a 2D scene, where z only decides what is drawn in front.
 */
using UnityEngine;

namespace Core.Utility
{
    public static class Position2D
    {
        public static void SetDepth(Transform transform, Constants.DepthOrder depth)
        {
            Vector3 position = transform.position;
            position.z = (float)depth;
            transform.position = position;
        }
    }
}
