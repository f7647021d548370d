using System;
using System.Collections.Generic;
using System.Linq;

namespace System {
    /// <summary>
    /// Class that contains various extension methods, which identify empty values, or makes
    /// them null when empty.
    /// </summary>
    public static class CheckForNullEmptyExtensionMethods {
        /// <summary>
        /// Determines whether or not a generic IEnumerable has any items, or is null / empty
        /// </summary>
        /// <typeparam name="T">The ienumerable type.</typeparam>
        /// <param name="items">Enumerable to check.</param>
        /// <returns>True, if null or no items</returns>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items) {
            bool retVal = false;
            // Any() consumes at most one element, but still starts enumerating lazy sequences.
            if (items == null || !items.Any()) retVal = true;

            return retVal;
        }

        /// <summary>
        /// Determines whether a generic IEnumerable contains items.
        /// </summary>
        /// <typeparam name="T">IEnumerable type.</typeparam>
        /// <param name="items">Items to check.</param>
        /// <returns>True, if it has items in the collection.</returns>
        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> items) {
            bool retVal = false;
            if (items != null && items.Any()) retVal = true;

            return retVal;
        }

        /// <summary>
        /// Converts a string as itself, unless it's an empty string, and then it returns null.
        /// </summary>
        /// <param name="item">String to check.</param>
        /// <returns>A string, or a null value.</returns>
        public static string AsNullIfEmpty(this string item) {
            if (string.IsNullOrEmpty(item)) {
                return null;
            }

            return item;
        }

        public static string AsNullIfWhiteSpace(this string item) {
            // Null, empty or all-whitespace strings all map to null, e.g. "  " becomes null.
            if (string.IsNullOrEmpty(item) || item.Trim().Length == 0) {
                return null;
            }

            return item;
        }

        /// <summary>
        /// Converts an enumeration as itself, unless it contains no items, or it's null - then it returns null.
        /// </summary>
        /// <typeparam name="T">Enumeration type.</typeparam>
        /// <param name="items">Enumeration to check.</param>
        /// <returns>An enumeration, or a null value.</returns>
        public static IEnumerable<T> AsNullIfEmpty<T>(this IEnumerable<T> items) {
            // Returns the original sequence, not a copy; a lazy sequence will be enumerated again
            // by the caller.
            if (items == null || !items.Any()) {
                return null;
            }

            return items;
        }

        public static T AsValueIfNull<T>(this T item, T value) {
            // Boxed value types are never null, so they are returned unchanged; only null
            // references are replaced.
            if (!(item is ValueType) && item == null) {
                item = value;
            }
            return item;
        }

    }
}
