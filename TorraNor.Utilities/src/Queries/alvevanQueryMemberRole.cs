using System;

namespace TorraNor.Utilities.Queries
{
    /// <summary>
    /// Roles in a query.  Each query element can be played in multiple roles
    /// in a single query string.
    /// </summary>
    [Flags]
    public enum alvevanQueryMemberRole
    {
        None = 0x0000,

        Not = 0x0001,
   
        And = 0x0010,
        /// <summary>
        /// Not is bit 0x0001, so NotAnd is And with Not set, which gives 0x0011.
        /// </summary>
        NotAnd = And | Not,

        Or = 0x0020,
        NotOr = Or | Not,

        Stats = 0x0100,

    }
}
