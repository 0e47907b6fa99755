/*
 * Runs an action only when a value is present, for both reference types and nullable value types,
 * with an optional fallback for null.
 */
using System;

namespace DeepL.Utilities.Extensions
{
    public static class ApplyExtensions
    {
        /// <summary>
        /// Hands a present value to the action; for null, runs onNull if given.
        /// </summary>
        public static void Apply<T>(this T? value, Action<T> action, Action? onNull = null)
            where T : class
        {
            if (value is not null)
            {
                action(value);
            }
            else
            {
                onNull?.Invoke();
            }
        }

        /// <summary>
        /// Here T? is Nullable&lt;T&gt;, so the signature differs from the class overload and both
        /// can share a name; the action gets the unwrapped value.
        /// </summary>
        public static void Apply<T>(this T? value, Action<T> action, Action? onNull = null)
            where T : struct
        {
            if (value.HasValue)
            {
                action(value.Value);
            }
            else
            {
                onNull?.Invoke();
            }
        }
    }
}
