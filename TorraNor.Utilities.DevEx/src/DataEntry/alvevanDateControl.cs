/*
 * A date field whose editor is a DateEdit; Date reads and writes the editor's value, and
 * DateFormat sets how that value is displayed.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using TorraNor.Utilities.DevEx.DataEntry.Designers;

namespace TorraNor.Utilities.DevEx.DataEntry
{
    /// <summary>
    /// Date entry field that wraps a DateEdit and binds through Date.
    /// </summary>
    [ToolboxItem(true)]
    [Designer(typeof(alvevanDateControlDesigner))]
    [DefaultBindingProperty("Date")]
    public class alvevanDateControl : alvevanBaseControl<DateEdit>
    {
        /// <summary>
        /// "d" is the standard short date pattern.
        /// </summary>
        private string _dateFormat = "d";

        public override DateEdit GetControlInstance()
        {
            return new DateEdit();
        }

        public override void SetControlOptions(DateEdit editControl)
        {
            // Reapplies the stored format through the DateFormat setter, so the editor gets both
            // the DateTime format type and the format string.
            DateFormat = _dateFormat;
        }

        [Category("TorraNor Settings")]
        [Description("The date to display.")]
        public DateTime Date
        {
            // Any value that is not a DateTime, such as null for an empty editor, reads as
            // DateTime.MinValue.
            get { return _editControl.EditValue is DateTime ? (DateTime)_editControl.EditValue : DateTime.MinValue; }
            set
            {
                // The flag is cleared only while the value is assigned, so change events raised by
                // that assignment can report a change made by code rather than by the user.
                _userClick = false;
                _editControl.EditValue = value;
                _userClick = true;
            }
        }

        [Category("TorraNor Settings")]
        [Description("The date format specifier used to format the date.")]
        [DefaultValue("d")]
        public string DateFormat
        {
            get { return _dateFormat; }
            set
            {
                _dateFormat = value;
                _editControl.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                _editControl.Properties.DisplayFormat.FormatString = value;
            }
        }
    }
}
