using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace TorraNor.Utilities.DevEx.DataEntry
{
    /// <summary>
    /// Represents an input box for data control.
    /// </summary>
    public class alvevanInputBoxDialog : DevExpress.XtraEditors.XtraForm
    {
        private alvevanTextBox mtbPrompt;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl lblNote;

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value;

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.mtbPrompt = new alvevanTextBox();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lblNote = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // mtbPrompt
            // 
            this.mtbPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mtbPrompt.Appearance.BackColor = System.Drawing.Color.White;
            this.mtbPrompt.Appearance.Options.UseBackColor = true;
            this.mtbPrompt.ErrorText = "";
            this.mtbPrompt.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.None;
            this.mtbPrompt.Location = new System.Drawing.Point(14, 28);
            this.mtbPrompt.Name = "mtbPrompt";
            this.mtbPrompt.Prefix = "";
            this.mtbPrompt.PrefixWidth = 0;
            this.mtbPrompt.Size = new System.Drawing.Size(294, 20);
            this.mtbPrompt.Suffix = "";
            this.mtbPrompt.TabIndex = 0;
            this.mtbPrompt.ToolTip = "";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(170, 54);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(66, 20);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Ok";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(242, 54);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(66, 20);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // lblNote
            // 
            this.lblNote.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblNote.Location = new System.Drawing.Point(14, 9);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(296, 13);
            this.lblNote.TabIndex = 3;
            this.lblNote.Text = "Now is the time for al of their country";
            // 
            // alvevanInputBoxDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 85);
            this.ControlBox = false;
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.mtbPrompt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "alvevanInputBoxDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "alvevanInputBox";
            this.Shown += new System.EventHandler(this.alvevanInputBoxDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Show box calls

        /// <summary>
        /// Executes modally and displays an input box dialog to prompt for data.
        /// </summary>
        /// <param name="parent">The window that owns this dialog.</param>
        /// <param name="caption">The dialog window caption.</param>
        /// <param name="prefix">The text preceeding the dialog input.</param>
        /// <param name="suffix">The text following the dialog input.</param>
        /// <param name="mask">The display mask for the input.  Example: (###) ###-####</param>
        /// <param name="defaultValue">The values displayed by default in the input.</param>
        /// <returns>The value returned by the dialog or null if the dialog is cancelled.</returns>
        public static string GetInput(IWin32Window parent, string caption, string prefix, string suffix, string mask, string defaultValue)
        {
            // Uses no note and the default width of 330, which is also the minimum the constructor
            // allows.
            return GetInput(parent, caption, prefix, suffix, mask, defaultValue, "", 330);
        }

        /// <summary>
        /// Executes modally and displays an input box dialog to prompt for data.
        /// </summary>
        /// <param name="parent">The window that owns this dialog.</param>
        /// <param name="caption">The dialog window caption.</param>
        /// <param name="prefix">The text preceeding the dialog input.</param>
        /// <param name="suffix">The text following the dialog input.</param>
        /// <param name="mask">The display mask for the input.  Example: (###) ###-####</param>
        /// <param name="defaultValue">The values displayed by default in the input.</param>
        /// <param name="note">Note displayed at top</param>
        /// <returns>The value returned by the dialog or null if the dialog is cancelled.</returns>
        public static string GetInput(IWin32Window parent, string caption, string prefix, string suffix, string mask, string defaultValue, string note)
        {
            // Uses the default width of 330, which is also the minimum the constructor allows.
            return GetInput(parent, caption, prefix, suffix, mask, defaultValue, note, 330);
        }

        /// <summary>
        /// Executes modally and displays an input box dialog to prompt for data.
        /// </summary>
        /// <param name="parent">The window that owns this dialog.</param>
        /// <param name="caption">The dialog window caption.</param>
        /// <param name="prefix">The text preceeding the dialog input.</param>
        /// <param name="suffix">The text following the dialog input.</param>
        /// <param name="mask">The display mask for the input.  Example: (###) ###-####</param>
        /// <param name="defaultValue">The values displayed by default in the input.</param>
        /// <param name="note">Note displayed at top</param>
        /// <param name="width">The width of the dialog.</param>
        /// <returns>The value returned by the dialog or null if the dialog is cancelled.</returns>
        public static string GetInput(IWin32Window parent, string caption, string prefix, string suffix, string mask, string defaultValue, string note, int width)
        {
            // The using block disposes the dialog after Value has been read from it.
            using (alvevanInputBoxDialog dlg = new alvevanInputBoxDialog(caption, prefix, suffix, mask, defaultValue, note, width))
            {
                // Only OK returns the entry. Cancel and Esc return null, so null means cancelled
                // while an empty string means an empty entry was accepted.
                if (dlg.ShowDialog(parent) == DialogResult.OK)
                    return dlg.Value;
                else
                    return null;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="alvevanInputBoxDialog"/> class.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="prefix">The prefix.</param>
        /// <param name="suffix">The suffix.</param>
        /// <param name="mask">The mask.</param>
        /// <param name="defaultValue">The default value.</param>
        public  alvevanInputBoxDialog(string caption, string prefix, string suffix, string mask, string defaultValue) : this(caption, prefix, suffix, mask, defaultValue, "", 330)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="alvevanInputBoxDialog"/> class.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="prefix">The prefix.</param>
        /// <param name="suffix">The suffix.</param>
        /// <param name="mask">The mask.</param>
        /// <param name="defaultValue">The default value.</param>
        public alvevanInputBoxDialog(string caption, string prefix, string suffix, string mask, string defaultValue, string note) : this(caption, prefix, suffix, mask, defaultValue, note,330)
        {

        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="alvevanInputBoxDialog"/> class.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="prefix">The prefix.</param>
        /// <param name="suffix">The suffix.</param>
        /// <param name="mask">The mask.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="note">The note displayed at the top.</param>
        /// <param name="width">The width of the dialog.</param>
        public alvevanInputBoxDialog(string caption, string prefix, string suffix, string mask, string defaultValue, string note, int width)
        {
            InitializeComponent();
            // Set after InitializeComponent so the caption replaces the designer text.
            this.Text = caption;

            // Widths below 330 are raised to it. For example, 200 becomes 330 and 500 stays 500.
            if (width < 330) width = 330;
            // The note label sizes vertically, so a longer note wraps onto more lines and is
            // accounted for when the form is shown.
            lblNote.Text = note;

            //--  set up the display mask for running keystrokes
            mtbPrompt.Prefix = prefix;
            mtbPrompt.Suffix = suffix;

            //--  initialize with default values
            mtbPrompt.Text = defaultValue;
            // Value is set directly because the TextChanged handler is attached only after the
            // default text is assigned. Without this, OK pressed without typing would return null
            // rather than the default.
            Value = defaultValue;
            // Selects the default text so the first keystroke replaces it.
            mtbPrompt.EditControl.SelectAll();

            // Attached after the default is set so that only user edits reach the handler.
            mtbPrompt.TextChanged += new EventHandler<TorraNor.Utilities.DataEntry.alvevanTextChangedEventArgs>(mtbPrompt_TextChanged);

            // Width is applied last. The entry box, anchored left and right, stretches, and the
            // right-anchored buttons keep their distance from the right edge.
            this.Width = width;
        }

        /// <summary>
        /// Handles the TextChanged event of the mtbPrompt control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TorraNor.Utilities.DataEntry.alvevanTextChangedEventArgs"/> instance containing the event data.</param>
        private void mtbPrompt_TextChanged(object sender, TorraNor.Utilities.DataEntry.alvevanTextChangedEventArgs e)
        {
            // Keeps Value in step with every edit so it holds the latest text when OK closes the
            // dialog.
            Value = mtbPrompt.Text;
        }

        /// <summary>
        /// Handles the Shown event of the alvevanInputBoxDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void alvevanInputBoxDialog_Shown(object sender, EventArgs e)
        {
            // The form grows by the note label's height; a single 13-pixel line gives 113. The
            // entry box and buttons are anchored to the bottom, so they stay below the note.
            this.Height = 100 + this.lblNote.Size.Height;
        }


    }
}
