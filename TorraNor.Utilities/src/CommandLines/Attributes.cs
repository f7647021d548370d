namespace TorraNor.Utilities.CommandLines
{
    /// <summary>
    /// Supported text alignment styles.
    /// </summary>
    public enum Alignment
    {
        /// <summary>
        /// Left align the text.
        /// </summary>
        Left = 0,

        /// <summary>
        /// Right align the text.
        /// </summary>
        Right = 1,

        /// <summary>
        /// Center the text.
        /// </summary>
        Center = 2,

        /// <summary>
        /// Justify. Center around 'MiddleAnchorIndex'. This option only applies to text blocks.
        /// </summary>
        Justified = 3
    } // Alignment

    /// <summary>
    /// Text block sides that can be cropped using 'CreateBlock()'.
    /// </summary>
    public enum Cropping
    {
        /// <summary>
        /// Crop the left of the word string.
        /// </summary>
        Left = 0,

        /// <summary>
        /// Crop the right of the word string.
        /// </summary>
        Right = 1,

        /// <summary>
        /// Crop both sides of the word string.
        /// </summary>
        Both =2
    } // Cropping


    /// <summary>
    /// The algorithm used to wrap words around when a maximum line width is reached.
    /// </summary>
    public enum WordWrappingMethod
    {
        /// <summary>
        /// Greedy algorithm. Words are added to a line until the optimal line width will be exceeded.
        /// Results in fast execution and efficient memory use with text blocks that are only slightly 
        /// larger than the line widths and where words are one or two lines long. May result in
        /// 'blocky' text rendering in other situations.
        /// </summary>
        Greedy = 0,

        /// <summary>
        /// Optimal algorithm. Text block is summed, lines fecthed that are less the desired optimal
        /// line width, and result placed onscreen. Lines at the end of a text block grow dramatically
        /// smaller than lines near the top. Results in near-linear graph of the lines used, in large
        /// memory usage and, consequently, slower performance.
        /// </summary>
        Optimal = 1
    } // WordWrappingMethod
}
