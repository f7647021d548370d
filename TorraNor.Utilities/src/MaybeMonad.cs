using System;

namespace TorraNor.Utilities {
    public static class MaybeMonad {


        /// <summary>
        /// Returns the value of an object if it is not null, otherwise returns the default value
        /// </summary>
        /// <typeparam name="T">The object type</typeparam>
        /// <param name="obj">The object</param>
        /// <returns>The value of the object or null (or default value definition)</returns>
        public static T GetObjectOrNull<T>(this T obj) {
            // Both branches yield obj, since default(T) is null whenever obj is null.
            return obj == null ? default(T) : obj;
        }


        /// <summary>
        /// Takes a class reference and allows you to safely execute an expression on it
        /// </summary>
        /// <typeparam name="T">Class</typeparam>
        /// <typeparam name="TOut">Output Class. This class can be used in a chain</typeparam>
        /// <param name="obj">Class to evaluate for null</param>
        /// <param name="expression">Expression to use</param>
        /// <returns>Class or NULL</returns>
        public static TOut GetObjectOrNull<T, TOut>(this T obj, Func<T, TOut> expression) where T : class where TOut : class {
            // Same as Return with no default: null input yields null without calling expression.
            return Return(obj, expression);
        }

        /// <summary>
        /// Runs an action when the object is NOT null
        /// </summary>
        /// <typeparam name="T">Object</typeparam>
        /// <param name="obj">Class</param>
        /// <param name="action">Action to perform</param>
        /// <returns>The object</returns>
        public static T DoIfNotNull<T>(this T obj, Action<T> action) {
            // The action only runs for non-null values; for a value type it always runs.
            if (obj != null)
                action(obj);

            // Returns the same object so calls can be chained.
            return obj;
        }

        /// <summary>
        /// Takes a class reference and allows you to safely execute an expression on it
        /// </summary>
        /// <typeparam name="T">Class</typeparam>
        /// <typeparam name="TOut">Output Class. This class can be used in a chain</typeparam>
        /// <param name="obj">Class to evaluate for null</param>
        /// <param name="expression">Expression to use</param>
        /// <returns>Class or NULL</returns>
        public static TOut Return<T, TOut>(this T obj, Func<T, TOut> expression) where T : class where TOut : class {
            // Expression is never invoked on null, so chains like a.Return(x => x.B).Return(y =>
            // y.C) stop at the first null.
            return obj != null ? expression(obj) : default(TOut);
        }

        /// <summary>
        /// Takes a class reference and allows you to safely execute an expression on it
        /// </summary>
        /// <typeparam name="T">Class</typeparam>
        /// <typeparam name="TOut">Output type</typeparam>
        /// <param name="obj">Class to evaluate for null</param>
        /// <param name="expression">Expression to use</param>
        /// <param name="defaultVal">Default value to use if the class is NULL</param>
        /// <returns>expression or default value</returns>
        public static TOut Return<T, TOut>(this T obj, Func<T, TOut> expression, TOut defaultVal) where T : class {
            // Unlike the overload above, TOut may be a value type, so defaultVal lets callers pick
            // a non-null result.
            return obj != null ? expression(obj) : defaultVal;
        }

        /// <summary>
        /// Takes a class reference and allows you to safely execute an expression on it
        /// </summary>
        /// <typeparam name="T">Class</typeparam>
        /// <typeparam name="TOut">Output Type</typeparam>
        /// <param name="obj">Class to evaluate for null</param>
        /// <param name="expression">Expression to use</param>
        /// <param name="defaultExpression">Expression to use if the class is null</param>
        /// <returns>expression or a default expression</returns>
        public static TOut Return<T, TOut>(this T obj, Func<T, TOut> expression, Func<TOut> defaultExpression) where T : class {
            // The default expression is only evaluated when obj is null, so costly defaults are
            // deferred.
            return obj != null ? expression(obj) : defaultExpression();
        }

        /// <summary>
        /// Runs an action when the object IS null
        /// </summary>
        /// <typeparam name="T">Object</typeparam>
        /// <param name="obj">Class</param>
        /// <param name="action">Action to perform</param>
        /// <returns>The object</returns>
        public static T DoIfNull<T>(this T obj, Action<T> action) {
            // The action always receives null here; it is useful only for side effects.
            if (obj == null)
                action(obj);

            return obj;
        }

        /// <summary>
        /// Determines if the object passes the expression
        /// </summary>
        /// <typeparam name="T">Class</typeparam>
        /// <param name="obj">Class to evaluate</param>
        /// <param name="expression">Expression to perform</param>
        /// <returns>obj or NULL</returns>
        public static T If<T>(this T obj, Func<T, bool> expression) {
            // Null input short-circuits without evaluating the predicate.
            if (obj == null)
                return default(T);
            // For value types a failing check returns default(T), e.g. 0, which cannot be told
            // apart from a real 0.
            return expression(obj) ? obj : default(T);
        }

        /// <summary>
        /// Determines if the object does NOT pass the expression
        /// </summary>
        /// <typeparam name="T">Class</typeparam>
        /// <param name="obj">Class to evaluate</param>
        /// <param name="expression">Expression to perform</param>
        /// <returns>obj or NULL</returns>
        public static T Unless<T>(this T obj, Func<T, bool> expression) {
            if (obj == null)
                return default(T);
            // Mirror of If: returns obj only when the predicate is false.
            return expression(obj) ? default(T) : obj;
        }
    }
}
