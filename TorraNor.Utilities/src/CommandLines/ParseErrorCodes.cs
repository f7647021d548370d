namespace TorraNor.Utilities.CommandLines
{
    /// <summary>
    /// All potential errors in parsing input.
    /// </summary>
    public enum ParseErrorCodes
    {
        /// <summary>
        /// A string on the command-line is missing its closing quote.
        /// </summary>
        MissingClosingQuote = 0,

        /// <summary>
        /// An empty string is used as an option name.
        /// </summary>
        EmptyOptionName = 1,

        /// <summary>
        /// Tried to parse an option that was never registered.
        /// </summary>
        UnknownOption = 2,

        /// <summary>
        /// Specified option was not found in the argument list.
        /// </summary>
        MissingRequiredOption = 3,

        /// <summary>
        /// A value was given for an option that expects no values.
        /// </summary>
        UnexpectedAssignment = 4,

        /// <summary>
        /// An option was specified an illegal number of times.
        /// </summary>
        IllegalCardinality = 5,

        /// <summary>
        /// Option expects a value and none can be resolved.
        /// </summary>
        MissingValue = 6,

        /// <summary>
        /// Used an assignment character with a short-style option that is
        /// not a scalar type.
        /// </summary>
        AssignmentToNonValueOption = 7,

        /// <summary>
        /// Option appears with a prohibited option on the command line.
        /// </summary>
        OptionProhibited = 8,

        /// <summary>
        /// Numeric value overflow in command line parsing.
        /// </summary>
        Overflow = 9,

        /// <summary>
        /// A string value was passed in a format that cannot be used by the system.
        /// </summary>
        InvalidFormat = 10,

        /// <summary>
        /// A file name option refers to a file that does not exist.
        /// </summary>
        FileNotFound = 11,

        /// <summary>
        /// The value assigned to option is not in the specified allowed set of values.
        /// </summary>
        InvalidValue = 12,

        /// <summary>
        /// An unknown parse error occured.
        /// </summary>
        UnknownError = 13
    } // ParseErrorCodes
}
