using System;

namespace TorraNor.Utilities.CommandLines
{
    /// <summary>
    /// Indicates which option styles are used on the command line.
    /// </summary>
    [Flags]
    public enum OptionStyles
    {
        /// <summary>
        /// No option prefix or name styles.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// Windows style. Options characters are prefixed with a slash (
        /// '/') character and arguments are separated from option names by
        /// a colon (':') character.
        /// </summary>
        Windows = 0x1,

        /// <summary>
        /// GNU-style. Options are prefixed with either one dash ('-') character
        /// for single character option name or two dashes ("--") for longer names.
        /// The arguments for an option can be separated from the option name
        /// using either an equals ('=') character or by whitespace. The user can
        /// also force an argument to be associated with a short style option
        /// without preceding it with an equals sign or whitespace by using
        /// unabbreviated mode. If unabbreviated x is enabled then this form
        /// is valid: '-zbob' where 'z' is a flag option and 'b' is a scalar
        /// option.
        /// </summary>
        LongUnix = 0x2,

        /// <summary>
        /// Options that begin with a file symbol ('@') are read using 'StreamReader'
        /// and each line is processed as an option. Option values are separated using
        /// linebreaks. This style is implicitly enabled by the system whenever it sees
        /// a value on the command line that begins with an '@' symbol.
        /// </summary>
        File = 0x4,

        /// <summary>
        /// Unix-Style options are prefixed with the minus/hyphen/dash '-' character.
        /// Short options may have their values assigned them immediately, or have
        /// short options concatenated onto the same line code, without the use of
        /// assignment characters.
        /// </summary>
        ShortUnix = 0x8,

        /// <summary>
        /// Options that begin with a plus symbol ('+') are processed in 'URL' style.
        /// </summary>
        Plus = ShortUnix | 0x10,

        /// <summary>
        /// Options that begin with a percent symbol ('%') are processed in 'FileGroup' 
        /// style.
        /// </summary>
        Group = ShortUnix | 0x20,

        /// <summary>
        /// Both the short and the long Unix option styles.
        /// </summary>
        Unix = ShortUnix | LongUnix,

        /// <summary>
        /// All of the above.
        /// </summary>
        All = 0x3F
    } // OptionStyles
}
