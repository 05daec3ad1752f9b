/*
 * A handle on a coroutine that the CoroutineManager runs.
 */
namespace Coroutines
{
    public interface ICoroutineID
    {
        /// <summary>
        /// Advances the coroutine once now; true while work remains.
        /// </summary>
        bool Step();
    }

    public static class CoroutineIDExtensions
    {
        /// <summary>
        /// Ends the coroutine where it stands; does nothing on a null ID.
        /// </summary>
        public static void Stop(this ICoroutineID id)
        {
            CoroutineManager.Coroutine coroutine = id as CoroutineManager.Coroutine;
            if (coroutine != null)
            {
                coroutine.Finished = true;
            }
        }
    }
}
