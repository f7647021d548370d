/*
 * Wraps a DevExpress CalcEdit in the shared base control and presents it as a decimal entry
 * control with its own ValueChanged event, display format, edit mask and integers-only switch.
 * SetControlOptions adds a Combo button and hooks the inner editor's EditValueChanged and KeyDown
 * events. The key handler opens the calculator popup on most keys, turns Return into an Add key
 * press and then closes the popup, and drops the decimal key in integers-only mode. The Value
 * setter clears the inherited _userClick flag around its write, so ValueChanged subscribers can
 * tell code-driven changes from edits. Format, AllowIntegersOnly and EditMask all write the
 * display format string, so whichever was set last decides what is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TorraNor.Utilities.DataEntry;
using TorraNor.Utilities.DevEx.DataEntry.Designers;

namespace TorraNor.Utilities.DevEx.DataEntry
{
    [Designer(typeof(alvevanCalculatorControlDesigner))]
    [ToolboxBitmap(typeof(alvevanCalculatorControl), "Icons.CalcEdit.bmp")]
    [ToolboxItem(true)]
    [DefaultBindingProperty("Value")]
    public class alvevanCalculatorControl : alvevanBaseControl<DevExpress.XtraEditors.CalcEdit>
    {
        /// <summary>
        /// Disposes the designer container only on an explicit Dispose, not from a finalizer, then
        /// lets the base class release the rest.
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
            // alvevanCalculatorControl
            //
                       this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion


        // Event handling pattern - http://msdn.microsoft.com/en-gb/library/8627sbea.aspx

        /// <summary>
        /// Additional property - handle ValueChanged event
        /// </summary>
        private EventHandler<alvevanTextChangedEventArgs> _valueChanged;

        /// <summary>
        /// Additional property - handle ValueChanged event
        /// </summary>
        public event EventHandler<alvevanTextChangedEventArgs> ValueChanged
        {
            // Subscribers are kept in the private delegate field, which
            // editControl_EditValueChanged invokes directly.
            add
            {
                _valueChanged += value;
            }
            remove
            {
                _valueChanged -= value;
            }
        }

        /// <summary>
        /// Supplies a fresh CalcEdit as the inner editor; buttons and event wiring are added in
        /// SetControlOptions, not here.
        /// </summary>
        public override DevExpress.XtraEditors.CalcEdit GetControlInstance()
        {
            return new DevExpress.XtraEditors.CalcEdit();
        }

        public override void SetControlOptions(DevExpress.XtraEditors.CalcEdit editControl)
        {
            // Adds a predefined Combo button to the editor's button collection.
            this._editControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            // Changes to EditValue, whether from the Value setter or from input, are relayed to
            // ValueChanged through this handler.
            this._editControl.EditValueChanged += new EventHandler(editControl_EditValueChanged);
            this._editControl.KeyDown += new KeyEventHandler(_editControl_KeyDown);
        }

        void _editControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Return sends an Add key to the calculator and then closes the popup.
            if (e.KeyCode == Keys.Return)
            {
                ((CalcEdit)sender).SendKey(new KeyEventArgs(Keys.Add));
                ((PopupBaseEdit)sender).ClosePopup();
            }
            else if (e.KeyCode == Keys.Decimal)
            {
                // A decimal key with the popup closed, or with decimals allowed, passes through
                // unchanged.
                CalcEdit editSender = sender as CalcEdit;
                if (editSender != null)
                {
                    if (editSender.IsPopupOpen)
                    {
                        // The decimal key is dropped while the popup is open and only integers
                        // are allowed.
                        if (AllowIntegersOnly)
                        {
                            e.SuppressKeyPress = true;
                        }
                    }
                }
            }
            else
            {
                // Any other key, digits included, opens the popup if it is not already open; the
                // key itself is not suppressed.
                CalcEdit editSender = sender as CalcEdit;
                if (editSender != null)
                {
                    if (!editSender.IsPopupOpen)
                        editSender.ShowPopup();
                }
            }
        }
        /// <summary>
        /// Raises ValueChanged with this control as sender, not the inner CalcEdit, passing
        /// _userClick: false while the Value setter runs, true otherwise; the null check skips
        /// raising when nobody subscribed.
        /// </summary>
        void editControl_EditValueChanged(object sender, EventArgs e)
        {
            if (_valueChanged != null)
                this._valueChanged(this, new alvevanTextChangedEventArgs(this._userClick));
        }

        [Category("TorraNor Settings")]
        [Description("Set the controls value.")]
        public decimal Value
        {
            get
            {
                // Read back from EditValue rather than the formatted Text, so decimals the display
                // format hides are kept. No value reads as 0.
                return Convert.ToString(this._editControl.EditValue).ToDecimal();
            }
            set
            {
                // Cleared so the EditValueChanged raised by the assignment reports a code change,
                // and restored afterwards so later edits count as user input.
                this._userClick = false;
                this._editControl.EditValue = value;
                this._userClick = true;
            }
        }

        [Category("TorraNor Settings")]
        [Description("Set the controls display format.")]
        [DefaultValue("n2")]
        public string Format
        {
            get
            {
                return this._numericFormat;
            }
            // Stores the string for the getter and applies it as a numeric display format without
            // touching the mask; a later AllowIntegersOnly or EditMask set overwrites the format
            // string, but the getter keeps returning this stored value.
            set
            {
                this._numericFormat = value;
                this._editControl.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                this._editControl.Properties.DisplayFormat.FormatString = value;
            }
        }

        [Category("TorraNor Settings")]
        [Description("Set if integer values only are accepted.")]
        [DefaultValue(false)]
        [DisplayName("Allow Integers Only")]
        public Boolean AllowIntegersOnly
        {
            get
            {
                // True only when the mask is exactly "N0", so an EditMask set to "N0" also reads
                // as integers-only, while "n0" does not.
                return (this._editControl.Properties.Mask.EditMask == "N0");
            }
            set
            {
                this._editControl.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                this._editControl.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                // True gives mask N0 and false gives N; either way the mask string is then copied
                // into the display format, e.g. false then true leaves mask and format both N0 and
                // the getter reads true.
                if (value)
                {
                    this._editControl.Properties.Mask.EditMask = "N0";
                }
                else
                {
                    this._editControl.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    this._editControl.Properties.Mask.EditMask = "N";
                }
                this._editControl.Properties.DisplayFormat.FormatString = this._editControl.Properties.Mask.EditMask;
            }
        }

        [Category("TorraNor Settings")]
        [Description("Edit Mask For CalcEdit control")]
        [DefaultValue("N2")]
        [DisplayName("EditMask")]
        public string EditMask
        {
            get
            {
                return this._editControl.Properties.Mask.EditMask;
            }
            set
            {
                // Forces a numeric mask and copies the new mask into the display format, so "N2"
                // both restricts input and shows two decimals; it also changes what
                // AllowIntegersOnly reports.
                this._editControl.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                this._editControl.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                this._editControl.Properties.Mask.EditMask = value;
                this._editControl.Properties.DisplayFormat.FormatString = this._editControl.Properties.Mask.EditMask;
            }
        }

        /// <summary>
        /// Only backs the Format getter; it starts at n2 while this class leaves the editor's
        /// display format alone until Format, AllowIntegersOnly or EditMask is set.
        /// </summary>
        private string _numericFormat = DEFAULT_NUMERICFORMAT;
        private const string DEFAULT_NUMERICFORMAT = "n2";

    }

}
