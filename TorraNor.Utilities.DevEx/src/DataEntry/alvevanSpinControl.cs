using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;

using DevExpress.XtraEditors.Controls;
using TorraNor.Utilities.DataEntry;
using System.Drawing;
using System.Windows.Forms.Design;
using System.ComponentModel;
using TorraNor.Utilities.DevEx.DataEntry.Designers;

namespace TorraNor.Utilities.DevEx.DataEntry
{
    /// <summary>
    /// Provides a DevEx Spin Control.
    /// </summary>
    [ToolboxBitmap(typeof(alvevanSpinControl), "Icons.SpinEdit.bmp")]
    [ToolboxItem(true)]
    [DefaultBindingProperty("Value")]
    [Designer(typeof(alvevanSpinControlDesigner))]
    public class alvevanSpinControl : alvevanBaseControl<SpinEdit>
    {
        /// <summary>
        /// Triggered when the value is changed.
        /// </summary>
        public event EventHandler<alvevanTextChangedEventArgs> ValueChanged;

        /// <summary>
        /// Creates a new instance of a DevEx SpinEdit form.
        /// </summary>
        /// <returns>An instance of DevEx.XtraEditors.SpinEdit</returns>
        public override SpinEdit GetControlInstance()
        {
            return new SpinEdit();
        }

        /// <summary>
        /// Sets the controls options for a DevEx SpinEdit form.
        /// </summary>
        /// <param name="editControl">An instance of DevEx.XtraEditors.SpinEdit</param>
        public override void SetControlOptions(SpinEdit editControl)
        {
            _editControl.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            // Each call adds another subscription, so calling this more than once for the same
            // editor raises ValueChanged more than once per change.
            _editControl.EditValueChanged += new EventHandler(editControl_EditValueChanged);
        }

        /// <summary>
        /// Triggered with the EditValue of the spin edit changed. Passes UserClick event to ValueChanged.
        /// </summary>
        /// <param name="sender">EditBox where value changed.</param>
        /// <param name="e">Arguments of the value changed.</param>
        private void editControl_EditValueChanged(object sender, EventArgs e)
        {
            // Without subscribers there is nothing to raise; the flag passed tells listeners
            // whether the user or code made the change.
            if (ValueChanged != null)
                ValueChanged(this, new alvevanTextChangedEventArgs(_userClick));
        }

        /// <summary>
        /// Sets or gets the value of the SpinEdit.
        /// </summary>
        [Category("TorraNor Settings")]
        [Description("Set the controls value.")]
        public decimal Value
        {
            get
            {
                return _editControl.Value;
            }

            set
            {
                // Clears the flag so that the EditValueChanged handler, which runs during the
                // assignment below, reports this as a change made by code and not by the user.
                _userClick = false;
                _editControl.EditValue = value;
                // Restores the default so later edits made in the editor are reported as user
                // changes.
                _userClick = true;
            }
        }

        /// <summary>
        /// Sets or gets if to allow integer values only.
        /// </summary>
        [DefaultValue(false)]
        [Category("TorraNor Settings")]
        [DisplayName("Allow Integers Only")]
        [Description("Set if integer values only are accepted.")]
        public bool AllowIntegersOnly
        {
            get
            {
                // The editor stores the opposite setting, so the value is inverted both ways.
                return !_editControl.Properties.IsFloatValue;
            }

            set
            {
                _editControl.Properties.IsFloatValue = !value;
            }
        }

        /// <summary>
        /// Sets or gets the maximum value of the Spin Edit.
        /// </summary>
        [DefaultValue(0)]
        [Category("TorraNor Settings")]
        [DisplayName("Maximum Value")]
        [Description("Set maximum value allowed.")]
        public decimal MaxValue
        {
            get
            {
                return _editControl.Properties.MaxValue;
            }

            set
            {
                // In DevExpress, leaving both MinValue and MaxValue at 0 means the value is not
                // limited.
                _editControl.Properties.MaxValue = value;
            }
        }

        /// <summary>
        /// Sets or gets the minimum value of the spin edit.
        /// </summary>
        [DefaultValue(0)]
        [Category("TorraNor Settings")]
        [DisplayName("Minimum Value")]
        [Description("Set minimum value allowed.")]
        public decimal MinValue
        {
            get
            {
                return _editControl.Properties.MinValue;
            }

            set
            {
                _editControl.Properties.MinValue = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from the finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
