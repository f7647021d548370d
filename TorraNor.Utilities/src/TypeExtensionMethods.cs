using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace TorraNor.Utilities
{
    public static class TypeExtensionMethods
    {
        /// <summary>
        /// Lists each public static property of the described type as "Name: value" lines; a Type
        /// holds no instance, so instance properties have no value to list. Written as
        /// t.ToString(), the instance method wins, so this runs only when called as
        /// TypeExtensionMethods.ToString(t).
        /// </summary>
        public static string ToString(this Type source) {

            var props = source.GetProperties(BindingFlags.Public | BindingFlags.Static);
            var sb = new StringBuilder();
            foreach (var p in props) {
                sb.Append(p.Name);
                sb.Append(": ");
                sb.Append(p.GetValue(source, null));
                sb.Append("\r\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// True only for the eleven listed primitive numeric types. Nullable forms like int?, char
        /// and other types return false.
        /// </summary>
        public static bool IsNumeric(this Type source) {
            if (source == typeof(Int32)) { return true; } else if (source == typeof(double)) { return true; } else if (source == typeof(float)) { return true; } else if (source == typeof(decimal)) { return true; } else if (source == typeof(Int16)) { return true; } else if (source == typeof(Int64)) { return true; } else if (source == typeof(UInt16)) { return true; } else if (source == typeof(UInt32)) { return true; } else if (source == typeof(UInt64)) { return true; } else if (source == typeof(byte)) { return true; } else if (source == typeof(sbyte)) { return true; } else {
                return false;
            }
        }
    }
}
