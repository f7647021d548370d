/*
 * Tests for the look-and-feel helpers, their settings dialog and registry store, the data-set
 * viewer, point-based grid lookups, cross-thread data-source calls and the designer action lists.
 * Look-and-feel state is process-wide through UserLookAndFeel.Default, so the constructor copies
 * it, and Dispose assigns it back and disposes every form still open. Grids are shown on real
 * forms through ShowGrid. Modal dialogs are driven by Modal, which runs a check on the dialog from
 * a timer while the blocking call waits. ParentChild supplies the shared data: two parent rows and
 * three child rows linked by one relation.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using TorraNor.Utilities.DevEx;
using TorraNor.Utilities.DevEx.Data;
using TorraNor.Utilities.DevEx.DataEntry;
using TorraNor.Utilities.DevEx.LookAndFeel;
using TorraNor.Utilities.Registry;
using Xunit;

namespace TorraNor.Tests.DevEx.Grid
{
    public class GridLookAndFeelTests : IDisposable
    {
        private const string DataSetKey = @"Software\TorraNor\Fabrikam\McLoad\frmDataSet";
        /// <summary>
        /// Not attached to any control; it only holds a copy of the default settings for Dispose to
        /// restore.
        /// </summary>
        private readonly UserLookAndFeel _saved = new UserLookAndFeel(null);

        public GridLookAndFeelTests() { _saved.Assign(UserLookAndFeel.Default); }

        public void Dispose()
        {
            UserLookAndFeel.Default.Assign(_saved);
            // ToList copies the collection first, because disposing a form removes it from
            // OpenForms during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
        }

        private static DataSet ParentChild()
        {
            // Two parents and three children: the first parent owns the children with Qty 3 and 4,
            // and the second owns Qty 5. The Ids are new Guids on each call.
            DataSet ds = new DataSet();
            DataTable parent = ds.Tables.Add("Parent");
            parent.Columns.Add("Id", typeof(Guid));
            parent.Columns.Add("Name");
            DataTable child = ds.Tables.Add("Child");
            child.Columns.Add("Id", typeof(Guid));
            child.Columns.Add("ParentId", typeof(Guid));
            child.Columns.Add("Qty", typeof(int));
            Guid a = Guid.NewGuid(), b = Guid.NewGuid();
            parent.Rows.Add(a, "Field A");
            parent.Rows.Add(b, "Field B");
            child.Rows.Add(Guid.NewGuid(), a, 3);
            child.Rows.Add(Guid.NewGuid(), a, 4);
            child.Rows.Add(Guid.NewGuid(), b, 5);
            ds.Relations.Add("ParentChild", parent.Columns["Id"], child.Columns["ParentId"]);
            return ds;
        }

        /// <summary>
        /// Any extra controls sit on the same form as the grid. The data source is set before Show,
        /// and DoEvents lets the grid build its rows before the caller reads cells.
        /// </summary>
        private static Form ShowGrid(object dataSource, out GridControl grid, out GridView view, params Control[] more)
        {
            Form form = new Form { ClientSize = new Size(500, 300) };
            grid = new GridControl { Dock = DockStyle.Fill };
            view = new GridView();
            grid.MainView = view;
            form.Controls.Add(grid);
            form.Controls.AddRange(more);
            grid.DataSource = dataSource;
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>Runs a modal call; once its dialog is up, check closes it.</summary>
        private static T Modal<T>(Func<T> show, Action<Form> check)
        {
            Exception failure = null;
            // Ticks every 300 ms on the UI thread and keeps running while show blocks in its modal
            // loop.
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // LastOrDefault picks the most recently opened modal form when more than one is
                // open.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                // Stopped before check runs, so a check that pumps messages is not entered a
                // second time.
                timer.Stop();
                try { check(dialog); }
                catch (Exception ex) { failure = ex; dialog.Close(); }
            };
            timer.Start();
            T result = show();
            timer.Dispose();
            if (failure != null)
                throw new Exception("check failed", failure);
            return result;
        }

        private static TControl Find<TControl>(Control parent, string name) where TControl : Control
        {
            // Searches all descendants; Single throws when the name is missing or is used more
            // than once.
            return (TControl)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void StylesSkinsAndReadOnlyColumnColour()
        {
            // Every style in the list is expected to be accepted and read back unchanged.
            foreach (string style in alvevanDXLookAndFeel.GetStylesList())
            {
                alvevanDXLookAndFeel.Style = style;
                Assert.Equal(style, alvevanDXLookAndFeel.Style);
            }
            var skins = alvevanDXLookAndFeel.GetSkinsList().ToList();
            Assert.DoesNotContain("Black", skins);
            Assert.Contains("Money Twins", skins);
            alvevanDXLookAndFeel.Skin = "Money Twins";
            Assert.Equal("Money Twins", alvevanDXLookAndFeel.Skin);

            GridControl grid;
            GridView view;
            using (ShowGrid(ParentChild().Tables["Child"], out grid, out view))
            {
                alvevanDXLookAndFeel.Style = "Flat";
                // Outside skins, the read-only colour is expected to be SystemColors.Control;
                // under skins it follows the current skin, so two skins give two different
                // colours.
                Assert.Equal(SystemColors.Control, alvevanDXLookAndFeel.ReadOnlyColumnColor(grid));
                alvevanDXLookAndFeel.Style = "Skins";
                Color money = alvevanDXLookAndFeel.ReadOnlyColumnColor(grid);
                alvevanDXLookAndFeel.Skin = "Coffee";
                Color coffee = alvevanDXLookAndFeel.ReadOnlyColumnColor(grid);
                Assert.NotEqual(money, coffee);
                Assert.NotEqual(SystemColors.Control, coffee);

                view.Columns["Qty"].OptionsColumn.ReadOnly = true;
                // Only columns marked ReadOnly are expected to lose edit and focus and to take the
                // skin colour; Id stays editable and does not use a back colour.
                alvevanDXLookAndFeel.SetReadOnlyColumnsColor(grid);
                Assert.False(view.Columns["Qty"].OptionsColumn.AllowEdit);
                Assert.False(view.Columns["Qty"].OptionsColumn.AllowFocus);
                Assert.Equal(coffee, view.Columns["Qty"].AppearanceCell.BackColor);
                Assert.True(view.Columns["Id"].OptionsColumn.AllowEdit);
                Assert.False(view.Columns["Id"].AppearanceCell.Options.UseBackColor);
            }
        }

        [Fact]
        public void DialogAppliesChoicesAtOnceAndCancelRestores()
        {
            alvevanDXLookAndFeel.Style = "Flat";
            alvevanDXLookAndFeel.Skin = "Blue";
            // Opens the dialog and checks that it starts on the current style with skins disabled.
            // It then picks a style and a skin and clicks the named button; the bool is
            // EditLookAndFeel's result.
            Func<string, string, string, bool> run = (style, skin, button) => Modal(() => alvevanDXLookAndFeel.EditLookAndFeel(null), dialog =>
            {
                ComboBoxEdit styles = Find<ComboBoxEdit>(dialog, "dxcStyles"), skins = Find<ComboBoxEdit>(dialog, "dxcSkins");
                Assert.Equal(alvevanDXLookAndFeel.GetStylesList(), styles.Properties.Items.Cast<string>());
                Assert.Equal(alvevanDXLookAndFeel.Style, styles.EditValue);
                Assert.False(skins.Enabled);
                styles.SelectedItem = style;
                Assert.True(skins.Enabled);
                skins.SelectedItem = skin;
                // Choices are expected to apply as soon as they are picked, before any button is
                // pressed.
                Assert.Equal(style, alvevanDXLookAndFeel.Style);
                Assert.Equal(skin, alvevanDXLookAndFeel.Skin);
                Find<SimpleButton>(dialog, button).PerformClick();
            });

            // Cancel returns false and puts back Flat and Blue, the values from before the dialog
            // opened.
            Assert.False(run("Skins", "Coffee", "dxbCancel"));
            Assert.Equal("Flat", alvevanDXLookAndFeel.Style);
            Assert.Equal("Blue", alvevanDXLookAndFeel.Skin);

            alvevanDXLookAndFeel.Style = "UltraFlat";
            // OK returns true and keeps the picked values, here starting from UltraFlat.
            Assert.True(run("Skins", "Money Twins", "dxbOk"));
            Assert.Equal("Skins", alvevanDXLookAndFeel.Style);
            Assert.Equal("Money Twins", alvevanDXLookAndFeel.Skin);
        }

        [Fact]
        public void RegistryRepositorySavesAndLoadsStyleAndSkin()
        {
            const string key = "TorraNorTestsDevExGrid";
            var repository = new alvevanDXRegistryRepository(key);
            try
            {
                // With nothing yet saved under the key, loading is expected to succeed and apply
                // the Office 2003 style with that skin.
                Assert.True(repository.LoadLookAndFeelFromRepository());
                Assert.Equal("Office 2003", alvevanDXLookAndFeel.Style);
                Assert.Equal("Money Twins", alvevanDXLookAndFeel.Skin);

                alvevanDXLookAndFeel.Style = "Skins";
                alvevanDXLookAndFeel.Skin = "Coffee";
                Assert.True(repository.SaveLookAndFeelToRepository());
                // Read back through the registry helper to show that the skin is stored under
                // section LookAndFeel.
                Assert.Equal("Coffee", alvevanRegistry.GetSetting(key, "LookAndFeel", "Skin", null));
                alvevanDXLookAndFeel.Style = "Flat";
                alvevanDXLookAndFeel.Skin = "Blue";
                // The values set just before are replaced by the saved pair.
                Assert.True(repository.LoadLookAndFeelFromRepository());
                Assert.Equal("Skins", alvevanDXLookAndFeel.Style);
                Assert.Equal("Coffee", alvevanDXLookAndFeel.Skin);
            }
            finally
            {
                // Removes the settings written under the test key so that later runs start with
                // nothing saved.
                alvevanRegistry.DeleteSettingTree(@"Software\VB and VBA Program Settings", key);
            }
        }

        [Fact]
        public void DataSetViewerListsTablesCountsRowsAndClimbsToParent()
        {
            try
            {
                // ShowData returns nothing, so the lambda returns 0 to fit Modal's Func<T>.
                Modal(() => { frmDataSet.ShowData(null, ParentChild()); return 0; }, form =>
                {
                    ComboBoxEdit tables = Find<ComboBoxEdit>(form, "cboMember");
                    GridControl grid = Find<GridControl>(form, "grdFieldOps");
                    GridView view = (GridView)grid.MainView;
                    SimpleButton climb = Find<SimpleButton>(form, "btnClimb");
                    // Tables are listed in DataSet order and the first one is selected, showing 2
                    // records.
                    Assert.Equal(new[] { "Parent", "Child" }, tables.Properties.Items.Cast<string>());
                    Assert.Equal("Parent", tables.EditValue);
                    Assert.Equal("2", Find<LabelControl>(form, "lblRecordCount").Text);
                    // Switching to Child shows its 3 rows and its columns in table order; row 1
                    // holds Qty 4.
                    tables.SelectedItem = "Child";
                    Assert.Equal("3", Find<LabelControl>(form, "lblRecordCount").Text);
                    Assert.Equal(new[] { "Id", "ParentId", "Qty" }, view.Columns.Select(c => c.FieldName));
                    Assert.Equal(4, view.GetRowCellValue(1, "Qty"));
                    Assert.Equal("Climb to Parent", climb.Text);
                    Assert.True(climb.Enabled);

                    // Row handle 2 is the child with Qty 5, which belongs to the second parent.
                    view.FocusedRowHandle = 2;
                    Assert.Equal(5, view.GetFocusedDataRow()["Qty"]);
                    climb.PerformClick();
                    // Climbing is expected to switch to the Parent table, with 2 records and Field
                    // A first, and to disable the button there.
                    Assert.Equal("Parent", tables.EditValue);
                    Assert.Equal("2", Find<LabelControl>(form, "lblRecordCount").Text);
                    Assert.Equal("Field A", view.GetRowCellValue(0, "Name"));
                    Assert.False(climb.Enabled);
                    // Closing the form ends ShowData and lets Modal return.
                    form.Close();
                });
            }
            finally
            {
                // Removes DataSetKey from the current user's hive; false avoids an error when the
                // key is absent.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(DataSetKey, false);
            }
        }

        [Fact]
        public void GridExtensionsReadTheCellRowAndHitTypeUnderAPoint()
        {
            DataTable table = ParentChild().Tables["Child"];
            GridControl grid;
            GridView view;
            using (ShowGrid(table, out grid, out view))
            {
                DataGridView inner = grid.Controls.OfType<DataGridView>().Single();
                // Rectangle of the Qty cell on row 1, taken from the inner DataGridView; the point
                // lies 3 pixels inside its corner.
                Rectangle cell = inner.GetCellDisplayRectangle(inner.Columns["Qty"].Index, 1, false);
                // below is 5 pixels in from the grid's bottom-left corner, beneath the three data
                // rows.
                Point onCell = new Point(cell.X + 3, cell.Y + 3), below = new Point(5, grid.Height - 5);

                // Row 1 holds Qty 4; the same point also gives row 1's Id, its DataRowView and hit
                // type RowCell.
                Assert.Equal(4, onCell.GetXtraGridCellContent(view));
                Assert.Equal(table.Rows[1]["Id"], onCell.GetXtraGridCellContentByColumnName(view, "Id"));
                Assert.Same(table.Rows[1], ((DataRowView)onCell.GetXtraGridRowContent(view)).Row);
                Assert.Equal("RowCell", onCell.GetXtraGridHitType(view));

                // Where no row is hit, each lookup returns null and the hit type is something
                // other than RowCell.
                Assert.Null(below.GetXtraGridCellContent(view));
                Assert.Null(below.GetXtraGridCellContentByColumnName(view, "Id"));
                Assert.Null(below.GetXtraGridRowContent(view));
                Assert.NotEqual("RowCell", below.GetXtraGridHitType(view));
                // An empty column name and a null view are both rejected with
                // ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => onCell.GetXtraGridCellContentByColumnName(view, ""));
                Assert.Throws<ArgumentNullException>(() => onCell.GetXtraGridHitType(null));
            }
        }

        [Fact]
        public void MarshalledDataSourceAndReloadLockFromAnyThread()
        {
            DataSet ds = ParentChild();
            TreeList tree = new TreeList();
            GridControl grid;
            GridView view;
            using (ShowGrid(null, out grid, out view, tree))
            {
                // Runs work on a thread-pool thread while this UI thread pumps messages, so any
                // call that the work marshals back to the UI thread can complete instead of
                // waiting forever.
                Func<Func<object>, object> onWorker = work =>
                {
                    Task<object> task = Task.Run(work);
                    while (!task.IsCompleted)
                        Application.DoEvents();
                    return task.Result;
                };
                // Set and read from the worker thread; the same table object comes back, and row 2
                // shows Qty 5.
                Assert.Same(ds.Tables["Child"], onWorker(() =>
                {
                    alvevanDevExMarshalledControl.SetDataSource(grid, ds.Tables["Child"]);
                    return alvevanDevExMarshalledControl.GetDataSource(grid);
                }));
                Assert.Equal(5, view.GetRowCellValue(2, "Qty"));

                // The same calls are expected to work from the UI thread itself.
                alvevanDevExMarshalledControl.SetDataSource(grid, ds.Tables["Parent"]);
                Assert.Same(ds.Tables["Parent"], alvevanDevExMarshalledControl.GetDataSource(grid));
                Assert.Equal("Field B", view.GetRowCellValue(1, "Name"));

                // While the lock is set, assigning a data source builds no nodes. Releasing the
                // lock from the worker produces one node per Child row, 3 in all.
                onWorker(() => { alvevanDevExMarshalledControl.SetReloadNodeLock(tree, true); return null; });
                tree.DataSource = ds.Tables["Child"];
                Assert.Empty(tree.Nodes);
                onWorker(() => { alvevanDevExMarshalledControl.SetReloadNodeLock(tree, false); return null; });
                Assert.Equal(3, tree.Nodes.Count);
            }
        }

        [Fact]
        public void DesignerActionListsSetTheControlsPropertiesThroughTypeDescriptor()
        {
            // Every DesignerActionList type in the assembly that holds alvevanSpinControl is
            // checked.
            var lists = typeof(alvevanSpinControl).Assembly.GetTypes().Where(t => typeof(DesignerActionList).IsAssignableFrom(t)).ToList();
            Assert.NotEmpty(lists);
            foreach (Type type in lists)
            {
                // Each list's non-public UserControl property gives the control type, so a
                // matching control can be created and passed to the list's constructor.
                Type controlType = type.GetProperty("UserControl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).PropertyType;
                var list = (DesignerActionList)Activator.CreateInstance(type, Activator.CreateInstance(controlType));
                foreach (DesignerActionPropertyItem item in list.GetSortedActionItems().OfType<DesignerActionPropertyItem>())
                {
                    PropertyDescriptor property = TypeDescriptor.GetProperties(list)[item.MemberName];
                    Assert.True(property != null, type.Name + "." + item.MemberName);
                    // Each property item must exist as a property descriptor of the list, and
                    // writing back the value just read must not throw.
                    property.SetValue(list, property.GetValue(list));
                }
            }

            var spin = new alvevanSpinControl();
            var spinList = (DesignerActionList)Activator.CreateInstance(lists.Single(t => t.Name == "alvevanSpinControlList"), spin);
            // Setting a property through TypeDescriptor on the list is expected to change the
            // control itself.
            TypeDescriptor.GetProperties(spinList)["Prefix"].SetValue(spinList, "Rate");
            TypeDescriptor.GetProperties(spinList)["Value"].SetValue(spinList, 12m);
            Assert.Equal("Rate", spin.Prefix);
            Assert.Equal(12m, spin.Value);

            var group = new alvevanCheckedGroupControl();
            var groupList = (DesignerActionList)Activator.CreateInstance(lists.Single(t => t.Name == "alvevanCheckedGroupControlList"), group);
            TypeDescriptor.GetProperties(groupList)["Heading"].SetValue(groupList, "Irrigated");
            Assert.Equal("Irrigated", group.Heading);
        }
    }
}
