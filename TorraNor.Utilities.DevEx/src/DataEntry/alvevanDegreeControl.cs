/*
 * A text field for degree values whose editor is a TextEdit; Text maps straight to the editor's
 * value, and Format sets the editor's display format string.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using TorraNor.Utilities.DevEx.DataEntry.Designers;

namespace TorraNor.Utilities.DevEx.DataEntry
{
    /// <summary>
    /// Latitude/longitude entry field that wraps a TextEdit and binds through Text.
    /// </summary>
    [ToolboxItem(true)]
    [Designer(typeof(alvevanDegreeControlDesigner))]
    [DefaultBindingProperty("Text")]
    public class alvevanDegreeControl : alvevanBaseControl<TextEdit>
    {
        private string _format = string.Empty;

        public override TextEdit GetControlInstance()
        {
            return new TextEdit();
        }

        /// <summary>
        /// No editor options are set here; the display format is left to the Format property.
        /// </summary>
        public override void SetControlOptions(TextEdit editControl)
        {
        }

        [Bindable(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            // A null editor value reads as the empty string; any other value is returned through
            // its ToString.
            get { return _editControl.EditValue == null ? string.Empty : _editControl.EditValue.ToString(); }
            set
            {
                // The flag is false only during the assignment, so a change raised by it reads as
                // made by code.
                _userClick = false;
                _editControl.EditValue = value;
                _userClick = true;
            }
        }

        [Category("TorraNor Settings")]
        [Description("Set the display format.")]
        [DefaultValue("")]
        public string Format
        {
            get { return _format; }
            set
            {
                _format = value;
                _editControl.Properties.DisplayFormat.FormatString = value;
            }
        }
    }
}
