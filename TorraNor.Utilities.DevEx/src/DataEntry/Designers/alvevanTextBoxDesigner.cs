using System.Windows.Forms.Design;

namespace TorraNor.Utilities.DevEx.DataEntry.Designers
{
    /// <summary>
    /// Designer for alvevanTextBox; it has no smart-tag action list of its own.
    /// </summary>
    internal class alvevanTextBoxDesigner : ControlDesigner
    {
    }
}
