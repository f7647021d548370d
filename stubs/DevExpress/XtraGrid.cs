// Stand-in for DevExpress (namespaces DevExpress.XtraGrid.*, DevExpress.Utils.OptionsLayoutGrid), written
// from this project's callers only. Not DevExpress code: the grid shows its rows in a WinForms DataGridView.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Microsoft.Win32;

namespace DevExpress.Utils
{
    /// <summary>What a saved grid layout holds.</summary>
    public class OptionsLayoutGrid
    {
        public OptionsLayoutGrid()
        {
            Columns = new OptionsColumnLayout();
        }

        public OptionsColumnLayout Columns { get; private set; }
    }

    public class OptionsColumnLayout
    {
        public OptionsColumnLayout()
        {
            StoreLayout = true;
        }

        /// <summary>Whether column order and widths are saved and restored.</summary>
        public bool StoreLayout { get; set; }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Shows the rows of DataSource (a list, a table, or a DataSet with DataMember naming the table)
    /// through its MainView. The rows are drawn by an inner DataGridView filling the control.
    /// </summary>
    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;

        private BaseView _mainView;
        private object _dataSource;
        private string _dataMember = string.Empty;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                MultiSelect = false
            };
            Controls.Add(Grid);
            EmbeddedNavigator = new Control();
            ViewCollection = new List<BaseView>();
            LookAndFeel = new UserLookAndFeel(this);
        }

        internal DataGridView Grid { get; private set; }

        internal bool Binding { get; private set; }

        public Control EmbeddedNavigator { get; private set; }

        public List<BaseView> ViewCollection { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public BaseView MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                if (value != null)
                    value.GridControl = this;
                Bind();
            }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; Bind(); }
        }

        public string DataMember
        {
            get { return _dataMember; }
            set { _dataMember = value ?? string.Empty; Bind(); }
        }

        /// <summary>The list shown: none for a DataSet until DataMember names its table.</summary>
        internal object BoundList
        {
            get
            {
                if (_dataSource == null || (_dataSource is DataSet && _dataMember.Length == 0))
                    return null;
                return ListBindingHelper.GetList(_dataSource, _dataMember);
            }
        }

        /// <summary>Reads the data source again.</summary>
        public void RefreshDataSource()
        {
            Bind();
        }

        /// <summary>Rebuilds the inner grid's columns from the view's columns and binds it to the list.</summary>
        internal void Bind()
        {
            ColumnView view = _mainView as ColumnView;
            Binding = true;
            try
            {
                if (view != null)
                    foreach (GridColumn column in view.Columns)
                        column.Unbind();
                Grid.DataSource = null;
                Grid.Columns.Clear();
                object list = BoundList;
                if (view == null || list == null)
                    return;
                if (view.Columns.Count == 0)
                    view.AddColumnsOf(list);
                // Added in visible order, so each column's display index is its VisibleIndex (the
                // inner grid's own reordering is not used).
                foreach (GridColumn column in view.Columns.OrderBy(c => c.VisibleIndex).ToList())
                    Grid.Columns.Add(column.CreateGridColumn());
                Grid.DataSource = list;
                view.ApplyOptions();
                if (Grid.CurrentCell == null && Grid.Rows.Count > 0 && Grid.Columns.Count > 0)
                    Grid.CurrentCell = Grid.Rows[0].Cells[Grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index];
            }
            finally
            {
                Binding = false;
                if (view != null)
                    view.CheckFocusedRow();
            }
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public OptionsColumn()
        {
            AllowEdit = true;
            AllowFocus = true;
        }

        public bool ReadOnly { get; set; }

        public bool AllowEdit { get; set; }

        /// <summary>Kept for the callers; the inner grid still lets the cell take focus.</summary>
        public bool AllowFocus { get; set; }
    }

    /// <summary>A column of a view, showing the FieldName property of each row.</summary>
    public class GridColumn
    {
        private int _visibleIndex;
        private int _width = 75;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn();
            AppearanceCell = new AppearanceObject();
            AppearanceCell.Changed += (s, e) => { if (Bound != null) Bound.DataGridView.Invalidate(); };
        }

        public string FieldName { get; set; }

        public string Caption { get; set; }

        public OptionsColumn OptionsColumn { get; private set; }

        public AppearanceObject AppearanceCell { get; private set; }

        /// <summary>The inner grid's column while the view's grid shows it.</summary>
        internal DataGridViewColumn Bound { get; private set; }

        /// <summary>The column's position; setting it moves the others along.</summary>
        public int VisibleIndex
        {
            get { return _visibleIndex; }
            set
            {
                _visibleIndex = value;
                if (View != null)
                    View.MoveColumn(this, value);
            }
        }

        internal ColumnView View { get; set; }

        public int Width
        {
            get { return Bound != null ? Bound.Width : _width; }
            set
            {
                _width = value;
                if (Bound != null)
                    Bound.Width = value;
            }
        }

        internal DataGridViewColumn CreateGridColumn()
        {
            DataGridViewColumn column = new DataGridViewTextBoxColumn
            {
                Name = FieldName,
                DataPropertyName = FieldName,
                HeaderText = Caption ?? FieldName,
                Width = _width,
                Tag = this
            };
            Bound = column;
            return column;
        }

        /// <summary>Keeps the width the inner grid's column has before it is removed.</summary>
        internal void Unbind()
        {
            if (Bound != null)
                _width = Bound.Width;
            Bound = null;
        }

        internal void SetVisibleIndex(int visibleIndex)
        {
            _visibleIndex = visibleIndex;
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView _view;

        internal GridColumnCollection(ColumnView view)
        {
            _view = view;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = _view;
        }

        /// <summary>The column showing a field, or null.</summary>
        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }

        public string Name { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>A view of rows and columns. A row handle is the row's index in the grid.</summary>
    public class ColumnView : BaseView
    {
        private const string LayoutValuePrefix = "Column:";
        private GridControl _hookedGrid;
        private int _lastFocusedRow = GridControl.InvalidRowHandle;

        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public GridColumnCollection Columns { get; private set; }

        internal DataGridView Grid
        {
            get
            {
                if (GridControl == null)
                    return null;
                if (_hookedGrid != GridControl)
                {
                    _hookedGrid = GridControl;
                    GridControl.Grid.CurrentCellChanged += (s, e) => CheckFocusedRow();
                    GridControl.Grid.CellBeginEdit += (s, e) =>
                    {
                        GridColumn column = ColumnAt(e.ColumnIndex);
                        e.Cancel = column != null && (column.OptionsColumn.ReadOnly || !column.OptionsColumn.AllowEdit);
                    };
                    GridControl.Grid.CellFormatting += (s, e) =>
                    {
                        GridColumn column = ColumnAt(e.ColumnIndex);
                        if (column != null && column.AppearanceCell.Options.UseBackColor)
                            e.CellStyle.BackColor = column.AppearanceCell.BackColor;
                    };
                }
                return GridControl.Grid;
            }
        }

        public int FocusedRowHandle
        {
            get
            {
                DataGridView grid = Grid;
                return grid != null && grid.CurrentCell != null ? grid.CurrentCell.RowIndex : GridControl.InvalidRowHandle;
            }
            set
            {
                DataGridView grid = Grid;
                if (IsValidRowHandle(value))
                    grid.CurrentCell = grid.Rows[value].Cells[grid.CurrentCell != null ? grid.CurrentCell.ColumnIndex : grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index];
            }
        }

        /// <summary>The row's data item (a DataRowView for a table), or null for an invalid handle.</summary>
        public object GetRow(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? Grid.Rows[rowHandle].DataBoundItem : null;
        }

        public DataRow GetFocusedDataRow()
        {
            DataRowView row = GetRow(FocusedRowHandle) as DataRowView;
            return row != null ? row.Row : null;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return column != null ? GetRowCellValue(rowHandle, column.FieldName) : null;
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            object row = GetRow(rowHandle);
            PropertyDescriptor property = row != null ? TypeDescriptor.GetProperties(row).Find(fieldName, true) : null;
            return property != null ? property.GetValue(row) : null;
        }

        /// <summary>This grid has no column filters, so there is never one to clear.</summary>
        public void ClearColumnsFilter() { }

        /// <summary>Replaces the columns by one per field of the data source's rows.</summary>
        public void PopulateColumns(object dataSource)
        {
            Columns.Clear();
            AddColumnsOf(dataSource);
            if (GridControl != null)
                GridControl.Bind();
        }

        /// <summary>Reads the rows of the data source again.</summary>
        public void RefreshData()
        {
            DataGridView grid = Grid;
            if (grid != null && grid.DataSource != null && grid.BindingContext != null)
                ((CurrencyManager)grid.BindingContext[grid.DataSource]).Refresh();
        }

        /// <summary>Saves each column's position and width as a value of the HKCU key.</summary>
        public void SaveLayoutToRegistry(string path, OptionsLayoutGrid options)
        {
            if (!options.Columns.StoreLayout)
                return;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
            {
                foreach (string name in key.GetValueNames().Where(n => n.StartsWith(LayoutValuePrefix)))
                    key.DeleteValue(name);
                foreach (GridColumn column in Columns)
                    key.SetValue(LayoutValuePrefix + column.FieldName, column.VisibleIndex + "," + column.Width);
            }
        }

        /// <summary>Gives the columns the positions and widths saved under the HKCU key.</summary>
        public void RestoreLayoutFromRegistry(string path, OptionsLayoutGrid options)
        {
            if (!options.Columns.StoreLayout)
                return;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
            {
                if (key == null)
                    return;
                var saved = Columns.Select(c => new { Column = c, Layout = (key.GetValue(LayoutValuePrefix + c.FieldName) as string ?? "").Split(',') })
                    .Where(c => c.Layout.Length == 2).OrderBy(c => int.Parse(c.Layout[0])).ToList();
                foreach (var column in saved)
                {
                    column.Column.Width = int.Parse(column.Layout[1]);
                    column.Column.VisibleIndex = int.Parse(column.Layout[0]);
                }
            }
        }

        /// <summary>Puts a column at a position, numbers all columns in order and shows them so.</summary>
        internal void MoveColumn(GridColumn column, int visibleIndex)
        {
            var order = Columns.Where(c => c != column).OrderBy(c => c.VisibleIndex).ToList();
            order.Insert(Math.Max(0, Math.Min(visibleIndex, order.Count)), column);
            for (int i = 0; i < order.Count; i++)
                order[i].SetVisibleIndex(i);
            if (GridControl != null && GridControl.Grid.Columns.Count > 0)
                GridControl.Bind();
        }

        internal void AddColumnsOf(object dataSource)
        {
            if (dataSource == null)
                return;
            foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(ListBindingHelper.GetList(dataSource)))
                Columns.Add(new GridColumn { FieldName = property.Name, Caption = property.DisplayName, VisibleIndex = Columns.Count });
        }

        internal virtual void ApplyOptions() { }

        /// <summary>Raises FocusedRowChanged when the focused row differs from the last one seen.</summary>
        internal void CheckFocusedRow()
        {
            if (GridControl == null || GridControl.Binding)
                return;
            int previous = _lastFocusedRow;
            _lastFocusedRow = FocusedRowHandle;
            if (previous != _lastFocusedRow && FocusedRowChanged != null)
                FocusedRowChanged(this, new FocusedRowChangedEventArgs());
        }

        private GridColumn ColumnAt(int columnIndex)
        {
            return columnIndex >= 0 ? Grid.Columns[columnIndex].Tag as GridColumn : null;
        }

        private bool IsValidRowHandle(int rowHandle)
        {
            DataGridView grid = Grid;
            return grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior
    {
        /// <summary>Kept for the callers; this grid does not group rows.</summary>
        public bool AutoExpandAllGroups { get; set; }
    }

    public class GridOptionsView
    {
        public GridOptionsView()
        {
            ColumnAutoWidth = true;
            ShowHorzLines = true;
            ShowIndicator = true;
        }

        /// <summary>Kept for the callers; this grid does not group rows.</summary>
        public bool ShowChildrenInGroupPanel { get; set; }

        /// <summary>Kept for the callers; this grid does not group rows.</summary>
        public bool ShowGroupedColumns { get; set; }

        /// <summary>Columns share the grid's width rather than keeping their own.</summary>
        public bool ColumnAutoWidth { get; set; }

        public bool ShowHorzLines { get; set; }

        /// <summary>Shows the row indicator column at the left.</summary>
        public bool ShowIndicator { get; set; }
    }

    public enum GridHitTest
    {
        None,
        RowCell,
        Column,
        RowIndicator,
        EmptyRow
    }

    public class GridHitInfo
    {
        public GridHitTest HitTest { get; internal set; }

        public int RowHandle { get; internal set; }

        public GridColumn Column { get; internal set; }

        public bool InRowCell
        {
            get { return HitTest == GridHitTest.RowCell; }
        }
    }

    public class GridView : ColumnView
    {
        public GridView()
        {
            OptionsBehavior = new GridOptionsBehavior();
            OptionsView = new GridOptionsView();
        }

        public GridOptionsBehavior OptionsBehavior { get; private set; }

        public GridOptionsView OptionsView { get; private set; }

        /// <summary>Sizes each column to its content.</summary>
        public void BestFitColumns()
        {
            if (Grid != null)
                Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>What lies under a point given in the grid control's coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            GridHitInfo info = new GridHitInfo { HitTest = GridHitTest.None, RowHandle = GridControl.InvalidRowHandle };
            DataGridView grid = Grid;
            if (grid == null)
                return info;
            DataGridView.HitTestInfo hit = grid.HitTest(point.X, point.Y);
            if (hit.RowIndex >= 0)
                info.RowHandle = hit.RowIndex;
            if (hit.ColumnIndex >= 0)
                info.Column = grid.Columns[hit.ColumnIndex].Tag as GridColumn;
            if (hit.Type == DataGridViewHitTestType.Cell)
                info.HitTest = GridHitTest.RowCell;
            else if (hit.Type == DataGridViewHitTestType.ColumnHeader)
                info.HitTest = GridHitTest.Column;
            else if (hit.Type == DataGridViewHitTestType.RowHeader)
                info.HitTest = GridHitTest.RowIndicator;
            else if (hit.Type == DataGridViewHitTestType.None && grid.ClientRectangle.Contains(point))
                info.HitTest = GridHitTest.EmptyRow;
            return info;
        }

        internal override void ApplyOptions()
        {
            Grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            Grid.CellBorderStyle = OptionsView.ShowHorzLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleVertical;
            Grid.RowHeadersVisible = OptionsView.ShowIndicator;
        }
    }
}
