// Replacement of the maker's Gallenia.SimpleCoroutines package, own code written from the kit's calls.
using System;
using System.Collections;
using UnityEngine;

namespace Gallenia.SimpleCoroutines
{
    public enum MappingFunctionType
    {
        LINEAR,
        EASE_OUT,
        QuadraticIn
    }

    public static class Coroutines
    {
        /// <summary>
        /// Each frame sets the value mapped by the elapsed share of duration, ending on to exactly; runs on
        /// unscaled time, so it also runs while time is paused.
        /// </summary>
        public static IEnumerator AsynchronousLerpValue(Action<float> setter, float from, float to, float duration,
            MappingFunctionType type = MappingFunctionType.LINEAR)
        {
            for (var elapsed = 0f; elapsed < duration; elapsed += Time.unscaledDeltaTime)
            {
                setter(Mathf.Lerp(from, to, Map(type, elapsed / duration)));
                yield return null;
            }

            setter(to);
        }

        /// <summary>Waits delay seconds of real time, then runs the action.</summary>
        public static IEnumerator InvokeAction(Action action, float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            action();
        }

        private static float Map(MappingFunctionType type, float t)
        {
            return type switch
            {
                MappingFunctionType.EASE_OUT => 1f - (1f - t) * (1f - t),
                MappingFunctionType.QuadraticIn => t * t,
                _ => t
            };
        }
    }
}
