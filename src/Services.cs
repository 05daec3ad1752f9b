/*
 * The one live instance of each game-wide service: the scene's own, else one made on a new object
 * the first time it is asked for.
 */
using Coroutines;
using UnityEngine;

namespace Core
{
    public static class Services
    {
        private static HUD hud;
        private static CoroutineManager coroutineManager;
        private static AudioManager audioManager;

        public static HUD HUD
        {
            get { return Live(ref hud); }
        }

        public static CoroutineManager CoroutineManager
        {
            get { return Live(ref coroutineManager); }
        }

        public static AudioManager AudioManager
        {
            get { return Live(ref audioManager); }
        }

        private static T Live<T>(ref T instance) where T : MonoBehaviour, new()
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
