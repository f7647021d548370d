/*
 * Wraps a DevExpress ComboBoxEdit in the shared base control. GetControlInstance creates the
 * editor, and SetControlOptions adds its drop-down button, skinned highlighting and non-editable
 * text entry, and hooks up a handler. That handler re-raises the editor's selection changes as
 * this control's own SelectedIndexChanged event. The item, selection and editability properties
 * read and write the wrapped editor's state directly, so this class keeps no copy of the items.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using TorraNor.Utilities.DevEx.DataEntry.Designers;

namespace TorraNor.Utilities.DevEx.DataEntry
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(alvevanComboBox), "Icons.ComboBoxEdit.bmp")]
    [Designer(typeof(alvevanComboBoxDesigner))]
    [DefaultBindingProperty("SelectedItem")]
    public class alvevanComboBox : alvevanBaseControl<ComboBoxEdit>
    {
        /// <summary>
        /// Raised with this control as sender rather than the inner editor, so handlers see the
        /// wrapper.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        #region Constructors
        public alvevanComboBox()
        {
        }
        #endregion

        #region Common Methods
        public override ComboBoxEdit GetControlInstance()
        {
            return new ComboBoxEdit();
        }

        public override void SetControlOptions(ComboBoxEdit editControl)
        {
            // Adds the drop-down arrow button that opens the item list.
            _editControl.Properties.Buttons.AddRange(new[] {
                                                           new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                                                       });
            _editControl.Properties.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Skinned;
            // Starts non-editable, which matches the Editable property's DefaultValue of false.
            this.IsEditable = false;

            _editControl.SelectedIndexChanged += this.editControl_SelectedIndexChanged;
        }

        private void editControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SelectedIndexChanged != null)
            {
                // The event args carry the base class's _userClick flag, so handlers can tell user
                // selections from other changes.
                this.SelectedIndexChanged(this, new TorraNor.Utilities.DataEntry.alvevanTextChangedEventArgs(this._userClick));
            }
        }
        #endregion

        #region Public Properties
        public new string Text
        {
            // The getter reads the selected item, but the setter writes the editor's text. A value
            // that was set may therefore not be read back. A selected item that is not a string
            // makes the cast throw.
            get { return (string) this.SelectedItem; }
            set { _editControl.Text = value; }
        }

        [Description("Gets the collection of items displayed by the combo box editor.")]
        [Category("TorraNor Settings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
        public DevExpress.XtraEditors.Controls.ComboBoxItemCollection Items
        {
            get { return _editControl.Properties.Items; }
        }

        [Description("Gets or sets the the selected item.")]
        [Category("TorraNor Settings")]
        public object SelectedItem
        {
            get { return _editControl.SelectedItem; }
            set { _editControl.SelectedItem = value; }
        }

        [Category("TorraNor Settings")]
        [DefaultValue(-1)]
        [Description("Gets or sets the index of the selected item.")]
        public int SelectedIndex
        {
            get { return _editControl.SelectedIndex; }
            set { _editControl.SelectedIndex = value; }
        }

        [Category("TorraNor Settings")]
        [DefaultValue(false)]
        [Description("Gets or sets if the control is editable.")]
        [DisplayName("Editable")]
        public bool IsEditable
        {
            get { 
                // Reports true only for the Standard style, so any other TextEditStyle reads as
                // not editable.
                return _editControl.Properties.TextEditStyle == TextEditStyles.Standard;
            }
            set
            {
                // False maps to DisableTextEditor, so the user can only pick from the list and
                // cannot type.
                _editControl.Properties.TextEditStyle = value ? TextEditStyles.Standard : TextEditStyles.DisableTextEditor;
            }
        }
        #endregion

        #region Common Methods
        public void Clear()
        {
            // The items are cleared first, so setting the index to -1 leaves the editor with no
            // selection.
            this.Items.Clear();
            this.SelectedIndex = -1;
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose and only if it was
            // created.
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
        #endregion
    }
}
