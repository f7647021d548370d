namespace TorraNor.Utilities.CommandLines
{
    /// <summary>
    /// Permitted vertical alignments.
    /// </summary>
    public enum VerticalAlignment
    {
        /// <summary>
        /// Align with the top of the bitmap.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Align with the bottom of the bitmap.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Align with the middle of the bitmap.
        /// </summary>
        Middle = 2
    } // VerticalAlignment
}
