namespace TorraNor.Utilities.CommandLines
{
    /// <summary>
    /// The facility provided by the parser to determine if an option should return TRUE
    /// or FALSE when the option appears on the command line. Must be implemented when
    /// an option is to be used as a function call.
    /// </summary>
    public enum BoolFunction
    {
        /// <summary>
        /// No boolean function. This option value must be specified on the command line.
        /// </summary>
        Value = 0,

        /// <summary>
        /// Boolean function that returns true if the option is present on the command line.
        /// </summary>
        TrueIfPresent = 1,

        /// <summary>
        /// Boolean function that returns false if the option is present on the command line.
        /// </summary>
        FalseIfPresent = 2,

        /// <summary>
        /// Boolean function that checks if an option is preceeded by a prefix character ('-' or '/')
        /// and returns true or false depending on the result.
        /// </summary>
        UsePrefix = 3
    }
}
