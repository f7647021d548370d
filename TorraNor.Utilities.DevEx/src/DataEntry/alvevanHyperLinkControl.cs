/*
 * Wraps a DevExpress HyperLinkEdit in the shared base control, exposing its EditValue as the
 * string Text and re-raising the inner editor's text changes through this control's own
 * TextChanged event. The Text setter lowers _userClick around the assignment, so a change caused
 * by code reports false, and a later edit in the editor reports the true left behind by the
 * setter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TorraNor.Utilities.DataEntry;
using TorraNor.Utilities.DevEx.DataEntry.Designers;

namespace TorraNor.Utilities.DevEx.DataEntry
{
    [ToolboxItem(true), Designer(typeof(alvevanHyperLinkControlDesigner)), ToolboxBitmap(typeof(alvevanHyperLinkControl), "Icons.HyperLinkEdit.bmp"), DefaultBindingProperty("Text")]
    public class alvevanHyperLinkControl : alvevanBaseControl<HyperLinkEdit>
    {
         #region initialize

        protected override void Dispose(bool disposing)
        {
            // components is only non-null once InitializeComponent has created the container, so
            // the null check lets disposal run without it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region on user changed methods/events/properties

        event EventHandler<alvevanTextChangedEventArgs> textChangedHandler; //not to confuse with Control.onChangedText/TextChanged
        /// <summary>
        /// Exposed under the name TextChanged but with alvevanTextChangedEventArgs, so subscribers
        /// attach to textChangedHandler, not to Control.TextChanged.
        /// </summary>
        public event EventHandler<alvevanTextChangedEventArgs> TextChanged { add { textChangedHandler += value; } remove { textChangedHandler -= value; } }

        #endregion

        #region control properties


        public override HyperLinkEdit GetControlInstance()
        {
            return new HyperLinkEdit(); 
        }

        public override void SetControlOptions(HyperLinkEdit editControl)
        {
            _editControl.TextChanged += editControl_TextChanged;
        }

        private void editControl_TextChanged(object sender, EventArgs e)
        {
            // The null check avoids a call on an empty delegate, and the sender passed on is this
            // wrapper, not the inner HyperLinkEdit.
            if (textChangedHandler != null) textChangedHandler(this, new alvevanTextChangedEventArgs(_userClick));
        }



        [Bindable(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override String Text
        {
            get
            {
                // A null EditValue maps to String.Empty, so the getter never returns null, and
                // non-string values come back through ToString.
                return _editControl.EditValue == null ? String.Empty : _editControl.EditValue.ToString();
            }
            set
            {
                // Lowered before the assignment so any TextChanged the editor raises during it
                // reports a change made by code.
                _userClick = false;
                _editControl.EditValue = value;
                _userClick = true;
            }
        }
        #endregion
    }
}
