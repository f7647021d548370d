using System.Collections.Generic;

namespace TorraNor.Utilities.UI
{
    /// <summary>
    /// Snapshot of a (nested) progress callback: one item per nesting level and a caption.
    /// </summary>
    public class alvevanCallbackContents : List<alvevanCallbackContent>
    {
        public string Caption { get; set; }
    }

    /// <summary>
    /// One level of a progress callback. Level 0 is the main task, whose kind (marquee, percent bar
    /// or comment) picks the indicator; level 1 is the subtask line, Text being a format string with
    /// {0} = Value and {1} = Max.
    /// </summary>
    public class alvevanCallbackContent
    {
        public int Level { get; set; }
        public string Text { get; set; }
        public double Value { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public bool IsMarquee { get; set; }
        public bool IsProgress { get; set; }
        public bool IsComment { get; set; }
        public string Comment { get; set; }
    }
}
