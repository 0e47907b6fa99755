using System;
using System.Collections.Generic;

namespace DeepL.Utilities.Extensions
{
    public static class ForEachExtensions
    {
        /// <summary>
        /// Runs the action for each item and the separator action between two items, e.g. a, b
        /// runs action(a), separator(), action(b).
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action, Action separatorAction)
        {
            bool first = true;
            foreach (var item in source)
            {
                if (!first)
                {
                    separatorAction();
                }
                first = false;
                action(item);
            }
        }
    }
}
