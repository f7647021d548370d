/*
 * Extension that runs an action on every element of a sequence in order.
 */
using System;
using System.Collections.Generic;

namespace TorraNor.Utilities
{
    public static class ForeachExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> sequence, Action<T> action)
        {
            // A null action throws before any element is read.
            if (action == null)
                throw new ArgumentException("The action specified should not be null", "action");

            foreach (var item in sequence)
                action(item);
        }
    }
}
