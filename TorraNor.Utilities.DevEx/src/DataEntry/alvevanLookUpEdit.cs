/*
 * Wraps a DevExpress LookUpEdit for data entry. DataSource, DisplayMember and ValueMember each
 * store the value in a field and push the same value into the editor's Properties, and their
 * getters return the stored field. Columns and PopupWidth read and write the lookup repository
 * item directly. SetControlOptions styles the editor, adds its dropdown button and subscribes to
 * its EditValueChanged, which is re-raised as this control's EditValueChanged with _userClick
 * attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using TorraNor.Utilities.DataEntry;
using DevExpress.XtraEditors.Controls;
using System.Drawing.Design;
using DevExpress.Data;
using TorraNor.Utilities.DevEx.DataEntry.Designers;


namespace TorraNor.Utilities.DevEx.DataEntry
{
    [ToolboxItem(true), Designer(typeof(alvevanLookUpEditDesigner)), ToolboxBitmap(typeof(alvevanLookUpEdit), "Icons.LookUpEdit.bmp"), LookupBindingProperties("DataSource", "DisplayMember", "ValueMember", "EditValue")]
    public class alvevanLookUpEdit : alvevanBaseControl<LookUpEdit>
    {
        #region initialize
        /// <summary>
        /// These fields back the getters below, so a change made straight on
        /// _editControl.Properties is not seen through them.
        /// </summary>
        private object _dataSource;
        private string _displayMember;
        public string _valueMember;

        /// <summary>
        /// Passes straight through to the editor with no field. Unlike the hyperlink Text setter it
        /// leaves _userClick as it is, so the resulting event carries whatever the flag holds.
        /// </summary>
        public object EditValue
        {
            get { return  _editControl.EditValue; }
            set{ _editControl.EditValue = value; }
        }


        [Category("TorraNor Settings Data"), Description("Gets or sets the source of data displayed in the dropdown window."), AttributeProvider(typeof(IListSource)), DefaultValue(null)]
        public Object DataSource
        {
            get { return this._dataSource; }

            set {
                // The chained assignment stores the value in the field first, then gives the same
                // reference to the editor.
                _editControl.Properties.DataSource = this._dataSource = value;
            }
        }

        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
        [Category("TorraNor Settings Data"), Description("Gets or sets the field whose values are displayed in the edit box."), DefaultValue(null)]
        public string DisplayMember
        {
            get
            {
                return this._displayMember;
            }

            set
            {
                _editControl.Properties.DisplayMember = this._displayMember = value;
            }
        }

        [TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [Category("TorraNor Settings Data"), Description("Gets or sets the field name whose values identify dropdown rows."), DefaultValue(null)]
        public string ValueMember
        {
            get
            {
                return this._valueMember;
            }

            set
            {
                _editControl.Properties.ValueMember = this._valueMember = value;
            }
        }

        [Category("TorraNor Settings Data"), Description("Gets a collection of columns displayed in the dropdown window."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), MergableProperty(false)]
        public LookUpColumnInfoCollection Columns
        {
            get
            {
                // Returns the editor's own collection, so columns added to it take effect at once.
                return ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit)this.Properties).Columns;
            }

            set
            {
                // Adds to the existing columns instead of replacing them, and a null value throws
                // at the foreach.
                foreach (LookUpColumnInfo col in value)
                    _editControl.Properties.Columns.Add(col);
            }
        }

        /// <summary>
        /// Hidden from the property grid, so it is set only from code.
        /// </summary>
        [Browsable(false)]
        public Int32 PopupWidth
        {
            get
            {
                return ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit)this.Properties).PopupWidth;
            }

            set
            {
                ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit)this.Properties).PopupWidth = value;
            }
        }
        #endregion

        #region controlProperties

        event EventHandler editValueChangedHandler;//not to confuse with Control.onTextChanged
        /// <summary>
        /// The new modifier hides any inherited member of this name, so subscribers reached through
        /// this type get the wrapper's event and its alvevanTextChangedEventArgs.
        /// </summary>
        public new event EventHandler EditValueChanged { add { editValueChangedHandler += value; } remove { editValueChangedHandler -= value; } }

        public override LookUpEdit GetControlInstance()
        {
            return new LookUpEdit();
        }

        public override void SetControlOptions(LookUpEdit editControl)
        {
            _editControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _editControl.BackColor = Color.WhiteSmoke;  

            // Shown in the edit box while EditValue is null.
            _editControl.Properties.NullText = "<None>";

            //to be disabled auto completed
            _editControl.Properties.SearchMode = SearchMode.AutoFilter;


            // Each call adds another combo button and another subscription, so running
            // SetControlOptions twice would show two buttons and raise the event twice.
            _editControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                    new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});

            _editControl.EditValueChanged += alvevanLookUpEditControl_EditValueChanged;
        }

        private void alvevanLookUpEditControl_EditValueChanged(object sender, EventArgs e)
        {
            // The handler type is plain EventHandler, but the arguments passed are
            // alvevanTextChangedEventArgs carrying _userClick, so subscribers can cast e to tell user
            // edits from program edits.
            if (editValueChangedHandler != null) editValueChangedHandler(this, new alvevanTextChangedEventArgs(_userClick));
        }
        #endregion

        /// <summary>
        /// components is only non-null once InitializeComponent has created the container, so the
        /// null check lets disposal run without it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
    }
}
