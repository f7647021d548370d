namespace TorraNor.Utilities.CommandLines
{
    /// <summary>
    /// The relationship the options within a group have with each other.
    /// </summary>
    public enum OptionGroupRequirement
    {
        /// <summary>
        /// No relationship between the options in this group.
        /// </summary>
        None = 0,

        /// <summary>
        /// At most one option may be specified on the command line.
        /// </summary>
        AtMostOne = 1,

        /// <summary>
        /// At least one of the options must be specified on the command line.
        /// </summary>
        AtLeastOne = 2,

        /// <summary>
        /// Precisely one of the options must be specified on the command line.
        /// </summary>
        ExactlyOne = 3,

        /// <summary>
        /// All of the options must be specified on the command line.
        /// </summary>
        All = 4
    } // OptionGroupRequirement
}
