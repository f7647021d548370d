/*
 * Builds a demo window of labelled data-entry controls and a progress display, then runs it. Four
 * controls are stacked in one column and a checked group holds a spin control. Buttons on the
 * right open an input box, the look-and-feel editor and a data set viewer, and start a background
 * task. The task's worker reports 1..100 percent, each report becomes a two-level callback
 * snapshot for the progress display, and completion closes the display. An optional -title switch
 * sets the caption.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TorraNor.Utilities.CommandLines;
using TorraNor.Utilities.DevEx.Data;
using TorraNor.Utilities.DevEx.DataEntry;
using TorraNor.Utilities.DevEx.LookAndFeel;
using TorraNor.Utilities.UI;

namespace DevExDemo
{
    /// <summary>
    /// A form with a few data-entry controls of part 002, the progress display of part 001 driven by
    /// a BackgroundWorker, and buttons for the input box, the look-and-feel dialog and the data set
    /// viewer. Usage: DevExDemo.exe [-title:caption]
    /// </summary>
    internal class DemoForm : Form
    {
        private readonly alvevanTextBox _field = new alvevanTextBox { Prefix = "Field", Suffix = "acres", Text = "North 40" };
        private readonly alvevanProgressBarDisplay _progress = new alvevanProgressBarDisplay { Location = new Point(10, 290), Width = 460 };
        private readonly BackgroundWorker _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        public DemoForm(string title)
        {
            Text = title;
            ClientSize = new Size(480, 330);
            StartPosition = FormStartPosition.CenterScreen;
            alvevanComboBox crop = new alvevanComboBox { Prefix = "Crop" };
            crop.Items.Add("Corn");
            crop.Items.Add("Soybeans");
            crop.Items.Add("Wheat");
            crop.SelectedIndex = 0;
            alvevanLookUpEdit grower = new alvevanLookUpEdit { Prefix = "Grower", DataSource = Growers(), DisplayMember = "Name", ValueMember = "Id", EditValue = 1 };
            alvevanCheckedGroupControl irrigated = new alvevanCheckedGroupControl { Heading = "Irrigated", Location = new Point(10, 150), Size = new Size(300, 70) };
            irrigated.Panel.Controls.Add(new alvevanSpinControl { Prefix = "Inches", Value = 2, Location = new Point(5, 8), Width = 280 });
            // The controls are placed 35 pixels apart from y = 10, so index 0 sits at 10 and index
            // 3 at 115.
            Control[] column = { _field, crop, new alvevanSpinControl { Prefix = "Rate", Suffix = "lb/ac", Value = 150 }, grower };
            for (int i = 0; i < column.Length; i++)
            {
                column[i].Location = new Point(10, 10 + 35 * i);
                column[i].Width = 300;
            }
            Controls.AddRange(column);
            Controls.Add(irrigated);
            // When GetInput returns null, the field keeps its current text.
            AddButton("Input box...", 10, (s, e) => _field.Text = alvevanInputBoxDialog.GetInput(this, "Field", "Name", "", "", _field.Text) ?? _field.Text);
            AddButton("Look and feel...", 50, (s, e) => alvevanDXLookAndFeel.EditLookAndFeel(this));
            AddButton("Data set...", 90, (s, e) => frmDataSet.ShowData(this, FieldOperations()));
            // IsBusy blocks a second start while a run is going, which BackgroundWorker would
            // reject with an InvalidOperationException.
            AddButton("Run task", 130, (s, e) => { if (!_worker.IsBusy) { _progress.Show(this); _worker.RunWorkerAsync(); } });
            _progress.Task = _worker;
            _progress.Visible = false;
            Controls.Add(_progress);
            _worker.DoWork += (s, e) =>
            {
                // Up to 100 steps of 50 ms, about five seconds in all; the loop stops early once
                // cancellation is requested.
                for (int i = 1; i <= 100 && !_worker.CancellationPending; i++)
                {
                    Thread.Sleep(50);
                    _worker.ReportProgress(i);
                }
            };
            // The worker was started from the UI thread, so this handler runs there and can update
            // the display.
            _worker.ProgressChanged += (s, e) =>
            {
                alvevanCallbackContents contents = new alvevanCallbackContents { Caption = "Working" };
                // Level 0 is a percent bar from 0 to 100; level 1 formats its text with Value and
                // Max, so a report of 37 shows "step 37 of 100".
                contents.Add(new alvevanCallbackContent { Level = 0, IsProgress = true, Min = 0, Max = 100, Value = e.ProgressPercentage });
                contents.Add(new alvevanCallbackContent { Level = 1, Text = "step {0} of {1}", Value = e.ProgressPercentage, Max = 100 });
                _progress.SetCallbackContents(contents);
            };
            // Runs after the loop ends, whether it ran to 100 or was cancelled, and closes the
            // display.
            _worker.RunWorkerCompleted += (s, e) => _progress.Close();
        }

        private void AddButton(string text, int top, EventHandler click)
        {
            // The y position works out to top itself: 10 + 50 - 10 = 50, so the first button lines
            // up with the first field at 10.
            Button button = new Button { Text = text, Location = new Point(340, 10 + top - 10), Size = new Size(130, 28) };
            button.Click += click;
            Controls.Add(button);
        }

        private static DataTable Growers()
        {
            DataTable growers = new DataTable("Grower");
            growers.Columns.Add("Id", typeof(int));
            growers.Columns.Add("Name");
            growers.Rows.Add(1, "Hansen Farms");
            growers.Rows.Add(2, "Olsen & Sons");
            return growers;
        }

        /// <summary>Two related tables: fields and the operations done on them.</summary>
        private static DataSet FieldOperations()
        {
            DataSet ds = new DataSet("FieldOps");
            DataTable fields = ds.Tables.Add("Field");
            fields.Columns.Add("FieldId", typeof(Guid));
            fields.Columns.Add("Name");
            fields.Columns.Add("Acres", typeof(double));
            DataTable ops = ds.Tables.Add("Operation");
            ops.Columns.Add("OperationId", typeof(Guid));
            ops.Columns.Add("FieldId", typeof(Guid));
            ops.Columns.Add("Task");
            ops.Columns.Add("Date", typeof(DateTime));
            Guid north = Guid.NewGuid(), south = Guid.NewGuid();
            fields.Rows.Add(north, "North 40", 40.0);
            fields.Rows.Add(south, "South 80", 80.5);
            ops.Rows.Add(Guid.NewGuid(), north, "Planting", new DateTime(2024, 5, 2));
            ops.Rows.Add(Guid.NewGuid(), north, "Harvest", new DateTime(2024, 10, 7));
            ops.Rows.Add(Guid.NewGuid(), south, "Spraying", new DateTime(2024, 6, 15));
            // Links each operation to its field by FieldId, so the first field has two child
            // operations and the second has one.
            ds.Relations.Add("FieldOperation", fields.Columns["FieldId"], ops.Columns["FieldId"]);
            return ds;
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for the UI thread.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // If -title is given several times, the last one wins; without it, the default caption
            // is used.
            alvevanCommandLineParameter title = alvevanCommandLineParser.GetParameters(args).LastOrDefault(p => p.Name == "title");
            Application.EnableVisualStyles();
            Application.Run(new DemoForm(title != null ? title.Value : "TorraNor DevEx demo"));
        }
    }
}
