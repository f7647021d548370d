/*
 * Shows a DataSet in a DevExpress grid one table at a time, with the table picked from a combo box
 * filled with the table names. Picking a table rebinds the grid, rebuilds its columns, shows the
 * table's row count and looks for a parent relation to another table. The climb button is enabled
 * only when a row is focused and such a relation exists; clicking it switches the combo to the
 * parent table. The grid's column layout is read from the registry in the constructor and written
 * back to the same key when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraGrid.Views.Base;

namespace TorraNor.Utilities.DevEx.Data
{
    /// <summary>
    /// Represents a form for viewing a dataset.
    /// </summary>
    public class frmDataSet : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraGrid.GridControl grdFieldOps;
        private DevExpress.XtraGrid.Views.Grid.GridView gvwFieldOps;
        private DevExpress.XtraEditors.ComboBoxEdit cboMember;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private DevExpress.XtraEditors.LabelControl lblRecordCountLabel;
        private DevExpress.XtraEditors.LabelControl lblRecordCount;
        private DevExpress.XtraEditors.SimpleButton btnClimb;
        /// <summary>
        /// Layout options shared by the restore in the constructor and the save in FormClosing;
        /// StoreLayout on Columns makes column settings part of what is stored.
        /// </summary>
        private DevExpress.Utils.OptionsLayoutGrid _layout;

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container holds the look-and-feel component that InitializeComponent creates
                // with it, so disposing the container releases that component too.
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
            this.components = new System.ComponentModel.Container();
            this.grdFieldOps = new DevExpress.XtraGrid.GridControl();
            this.gvwFieldOps = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cboMember = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.lblRecordCountLabel = new DevExpress.XtraEditors.LabelControl();
            this.lblRecordCount = new DevExpress.XtraEditors.LabelControl();
            this.btnClimb = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grdFieldOps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvwFieldOps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboMember.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grdFieldOps
            // 
            this.grdFieldOps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdFieldOps.EmbeddedNavigator.Name = "";
            this.grdFieldOps.Location = new System.Drawing.Point(0, 38);
            this.grdFieldOps.MainView = this.gvwFieldOps;
            this.grdFieldOps.Name = "grdFieldOps";
            this.grdFieldOps.Size = new System.Drawing.Size(876, 512);
            this.grdFieldOps.TabIndex = 1;
            this.grdFieldOps.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvwFieldOps});
            // 
            // gvwFieldOps
            // 
            this.gvwFieldOps.GridControl = this.grdFieldOps;
            this.gvwFieldOps.Name = "gvwFieldOps";
            this.gvwFieldOps.OptionsBehavior.AutoExpandAllGroups = true;
            this.gvwFieldOps.OptionsView.ShowChildrenInGroupPanel = true;
            this.gvwFieldOps.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvwFieldOps_FocusedRowChanged);
            // 
            // cboMember
            // 
            this.cboMember.Location = new System.Drawing.Point(83, 12);
            this.cboMember.Name = "cboMember";
            this.cboMember.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboMember.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboMember.Size = new System.Drawing.Size(306, 20);
            this.cboMember.TabIndex = 2;
            this.cboMember.SelectedIndexChanged += new System.EventHandler(this.cboMember_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(0, 15);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(77, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "Table:";
            // 
            // lblRecordCountLabel
            // 
            this.lblRecordCountLabel.Appearance.Options.UseTextOptions = true;
            this.lblRecordCountLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRecordCountLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRecordCountLabel.Location = new System.Drawing.Point(414, 15);
            this.lblRecordCountLabel.Name = "lblRecordCountLabel";
            this.lblRecordCountLabel.Size = new System.Drawing.Size(77, 13);
            this.lblRecordCountLabel.TabIndex = 4;
            this.lblRecordCountLabel.Text = "Record Count:";
            // 
            // lblRecordCount
            // 
            this.lblRecordCount.Location = new System.Drawing.Point(497, 15);
            this.lblRecordCount.Name = "lblRecordCount";
            this.lblRecordCount.Size = new System.Drawing.Size(6, 13);
            this.lblRecordCount.TabIndex = 5;
            this.lblRecordCount.Text = "0";
            // 
            // btnClimb
            // 
            this.btnClimb.Location = new System.Drawing.Point(527, 9);
            this.btnClimb.Name = "btnClimb";
            this.btnClimb.Size = new System.Drawing.Size(231, 23);
            this.btnClimb.TabIndex = 6;
            this.btnClimb.Text = "Climb up to...";
            this.btnClimb.Click += new System.EventHandler(this.btnClimb_Click);
            // 
            // frmDataSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(876, 550);
            this.Controls.Add(this.btnClimb);
            this.Controls.Add(this.lblRecordCount);
            this.Controls.Add(this.lblRecordCountLabel);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cboMember);
            this.Controls.Add(this.grdFieldOps);
            this.Name = "frmDataSet";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DataSet Viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDataSet_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.grdFieldOps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvwFieldOps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboMember.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Displays the specified data.
        /// </summary>
        /// <param name="owner">The window that owns this dialog.</param>
        /// <param name="dataSet">Dataset to display.</param>
        public static void ShowData(IWin32Window owner, DataSet dataSet)
        {
            frmDataSet f = new frmDataSet(dataSet);
            f.ShowDialog(owner);
            // ShowDialog blocks until the user closes the form, so Close and Dispose run only
            // after the dialog has ended.
            f.Close();
            f.Dispose();
        }

        private System.ComponentModel.IContainer components = null;
        private TorraNor.Utilities.UI.alvevanFormState _alvevanFormState = null;
        private DataSet _dataSet = null;
        /// <summary>
        /// The parent relation the climb button follows for the current table, or null when the
        /// table has no parent relation to a different table.
        /// </summary>
        private DataRelation _relation = null;
        private DataRow _focusedRow = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="frmDataSet"/> class.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        public frmDataSet(DataSet dataSet)
        {
            // Must run first, because the grid, view and combo used below are created here.
            InitializeComponent();
            _dataSet = dataSet;
            _alvevanFormState = new TorraNor.Utilities.UI.alvevanFormState(this, "Software\\TorraNor\\Fabrikam\\McLoad\\frmDataSet");
            grdFieldOps.DataSource = dataSet;
            gvwFieldOps.OptionsView.ColumnAutoWidth = false;
            gvwFieldOps.OptionsView.ShowHorzLines = false;
            gvwFieldOps.OptionsView.ShowGroupedColumns = false;
            gvwFieldOps.OptionsView.ShowIndicator = false;
            _layout = new DevExpress.Utils.OptionsLayoutGrid();
            _layout.Columns.StoreLayout = true;
            gvwFieldOps.RestoreLayoutFromRegistry("Software\\TorraNor\\Fabrikam\\McLoad\\frmDataSet", _layout);
            this.cboMember.Properties.Items.Clear();
            // Adds one item per table in collection order, so index 0 is the first table.
            foreach (DataTable dt in dataSet.Tables)
            {
                this.cboMember.Properties.Items.Add(dt.TableName);
            }
            // Selects the first table, which raises SelectedIndexChanged and binds the grid. With
            // no tables nothing is selected and the grid stays empty.
            cboMember.SelectedIndex = dataSet.Tables.Count > 0 ? 0 : -1;
        }
        private void frmDataSet_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, so the current column layout always overwrites the one restored
            // at construction.
            gvwFieldOps.SaveLayoutToRegistry("Software\\TorraNor\\Fabrikam\\McLoad\\frmDataSet", _layout);
        }
        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboMember control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cboMember_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared before rebinding so that a row from the previous table is never used with
            // the new table's relation.
            _focusedRow = null;
            this.btnClimb.Enabled = false;

            // Clearing the source before assigning the same DataSet again makes the grid rebind
            // even though the object is unchanged.
            grdFieldOps.DataSource = null;
            grdFieldOps.DataSource = _dataSet;
            grdFieldOps.DataMember = cboMember.EditValue.ToString();
            this.gvwFieldOps.ClearColumnsFilter();
            this.gvwFieldOps.PopulateColumns(this._dataSet.Tables[cboMember.EditValue.ToString()]);
            this.gvwFieldOps.BestFitColumns();
            this.gvwFieldOps.ClearColumnsFilter();
            gvwFieldOps.RefreshData();

            // After rebinding, this is null when the new table has no rows, which keeps the climb
            // button disabled.
            _focusedRow = gvwFieldOps.GetFocusedDataRow();
            DataTable dt = _dataSet.Tables[cboMember.EditValue.ToString()];

            //  Display the number of records in this table
            lblRecordCount.Text = dt.Rows.Count.ToString();

            _relation = null;
            // Relations whose parent is this same table are skipped. When several qualify, the
            // last one wins. For example, a table with parent relations to Customers and to itself
            // gets "Climb to Customers".
            foreach (DataRelation dr in dt.ParentRelations)
            {
                if( !dr.ParentTable.TableName.Equals(cboMember.EditValue.ToString()))
                {
                    this.btnClimb.Text = "Climb to " + dr.ParentTable.TableName;
                    _relation = dr;
                }
            }
            // Recomputed here because FocusedRowChanged can fire during rebinding while _relation
            // still belongs to the previous table.
            this.btnClimb.Enabled = ((_focusedRow != null) && (_relation != null));
        }

        /// <summary>
        /// Handles the FocusedRowChanged event of the gvwFieldOps control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs"/> instance containing the event data.</param>
        private void gvwFieldOps_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Runs on every focus move, so the button tracks whether a data row is focused.
            _focusedRow = this.gvwFieldOps.GetFocusedDataRow();
            this.btnClimb.Enabled = ((_focusedRow != null) && (_relation != null));
        }

        /// <summary>
        /// Handles the Click event of the btnClimb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnClimb_Click(object sender, EventArgs e)
        {
            // The cast requires the relation's first child column to hold a Guid in the focused
            // row; DBNull or any other type throws.
            Guid guidToFind = (Guid) _focusedRow[_relation.ChildColumns[0]];
            // Setting the item raises SelectedIndexChanged, which rebinds the grid to the parent
            // table and recomputes the relation and the button.
            this.cboMember.SelectedItem = this._relation.ParentTable.TableName;
        }
    }
}
