namespace System
{
    public static class alvevanEnumExtensionMethods
    {
        /// <summary>
        /// True when every bit of flag is set in value.
        /// </summary>
        public static bool Has(this Enum value, Enum flag)
        {
            return value.HasFlag(flag);
        }
    }
}
