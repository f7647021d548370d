/*
 * Wraps a DevExpress TextEdit in the shared base control as a plain text entry control.
 * SetControlOptions relays the inner editor's TextChanged to this class's own TextChanged event,
 * carrying the inherited _userClick flag. The Text setter clears that flag while it writes
 * EditValue, so subscribers can tell code changes from typing. Text is read from and written to
 * EditValue, and PasswordChar is passed straight through to the editor's properties.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using TorraNor.Utilities.DataEntry;
using TorraNor.Utilities.DevEx.DataEntry.Designers;

namespace TorraNor.Utilities.DevEx.DataEntry
{
    [ToolboxItem(true)]
    [Designer(typeof(alvevanTextBoxDesigner))]
    [DefaultBindingProperty("Text")]
    [ToolboxBitmap(typeof(alvevanTextBox), "Icons.TextEdit.bmp")]
    public class alvevanTextBox : alvevanBaseControl<DevExpress.XtraEditors.TextEdit>
    {
        /// <summary>
        /// Disposes the designer container only on an explicit Dispose, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            //
            // alvevanTextBox
            //
                       this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        // Event handling pattern - http://msdn.microsoft.com/en-gb/library/8627sbea.aspx

        /// <summary>
        /// Additional property - handle TextChanged event
        /// </summary>
        private EventHandler<alvevanTextChangedEventArgs> _textChanged;

        /// <summary>
        /// Additional property - handle TextChanged event
        /// </summary>
        [Browsable(true)]
        public event EventHandler<alvevanTextChangedEventArgs> TextChanged
        {
            // Handlers added here go to _textChanged, not to the inherited Control.TextChanged,
            // since this declaration hides it.
            add
            {
                _textChanged += value;
            }
            remove
            {
                _textChanged -= value;
            }
        }

        /// <summary>
        /// Returns a new TextEdit as the inner editor; its event wiring is done in
        /// SetControlOptions.
        /// </summary>
        public override DevExpress.XtraEditors.TextEdit GetControlInstance()
        {
            return new DevExpress.XtraEditors.TextEdit();
        }

        public override void SetControlOptions(DevExpress.XtraEditors.TextEdit editControl)
        {
            // Only the text-change relay is wired; no editor options are set.
            this._editControl.TextChanged += new EventHandler(editControl_TextChanged);
        }

        /// <summary>
        /// Raises with this control as sender and _userClick: false while the Text setter runs,
        /// true otherwise.
        /// </summary>
        void editControl_TextChanged(object sender, EventArgs e)
        {
            if (_textChanged != null)
                this._textChanged(this, new alvevanTextChangedEventArgs(this._userClick));
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Bindable(true)]
        public override string Text
        {
            get
            {
                // A null EditValue reads as an empty string; any other value uses its ToString,
                // e.g. an int 42 reads as "42".
                return this._editControl.EditValue == null ? string.Empty : this._editControl.EditValue.ToString();
            }
            set
            {
                // Clears the flag around the write so the TextChanged raised by it reports a code
                // change, then restores it for later input.
                this._userClick = false;
                this._editControl.EditValue = value;
                this._userClick = true;
            }
        }

        public char PasswordChar
        {
            get
            {
                // Not stored here; the value lives only on the inner TextEdit's properties.
                return this._editControl.Properties.PasswordChar;
            }
            set
            {
                this._editControl.Properties.PasswordChar = value;
            }
        }

    }

}
