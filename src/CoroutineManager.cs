/*
 * Runs coroutines for objects that may be switched off: each frame it steps every live coroutine
 * once and drops those that finished or were stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Coroutines
{
    public class CoroutineManager : MonoBehaviour
    {
        internal class Coroutine : ICoroutineID
        {
            private readonly IEnumerator routine;

            public Coroutine(IEnumerator routine)
            {
                this.routine = routine;
            }

            public bool Finished { get; set; }

            public bool Step()
            {
                Finished = Finished || !routine.MoveNext();
                return !Finished;
            }
        }

        private readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// The coroutine takes its first step on the next frame, or when the caller steps it.
        /// </summary>
        public ICoroutineID StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Coroutines started while stepping wait for the next frame.
        /// </summary>
        private void Update()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                coroutine.Step();
            }
            coroutines.RemoveAll(c => c.Finished);
        }
    }
}
