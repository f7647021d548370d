/*
 * Tests for the data-entry controls. Each control is placed on one shared, shown form and is
 * driven either by setting its properties from code or by acting on its inner edit control as a
 * user would. FormTestBase owns that form and the thread culture. Its constructor switches to
 * en-US so that formatted numbers and dates can be compared as fixed strings, and Dispose frees
 * the form and puts the old culture back. Modal dialogs are handled by registering a WhenShown
 * callback before the blocking call, because the callback's timer only fires from inside the
 * dialog's message loop. Protected click and key handlers are reached through reflection, so no
 * real input is needed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Microsoft.Win32;
using TorraNor.Utilities.DevEx.Buttons;
using TorraNor.Utilities.DevEx.DataEntry;
using TorraNor.Utilities.UI;
using Xunit;

namespace TorraNor.Tests.DevEx.DataEntry
{
    /// <summary>A shown form to place controls on (en-US culture), and ways to drive them.</summary>
    public abstract class FormTestBase : IDisposable
    {
        /// <summary>
        /// Created once per test instance; every control placed by Place lands on this form, and
        /// Dispose frees it together with them.
        /// </summary>
        private readonly Form _form = new Form { ClientSize = new Size(400, 300) };
        /// <summary>
        /// Read during field initialization, which runs before the constructor body switches to
        /// en-US, so this is the culture to restore in Dispose.
        /// </summary>
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

        protected FormTestBase()
        {
            // Fixes number and date formatting; for example, 1234.5 with format n2 is expected to
            // read "1,234.50" in the calculator test.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        public void Dispose()
        {
            _form.Dispose();
            // Restored after the form is disposed so that no later test on this thread inherits
            // en-US.
            Thread.CurrentThread.CurrentCulture = _culture;
        }

        /// <summary>
        /// Adds the control and shows the form on the first call only. It then pumps pending
        /// messages so that handles are created and layout has run before the test reads sizes or
        /// positions.
        /// </summary>
        internal T Place<T>(T control) where T : Control
        {
            _form.Controls.Add(control);
            if (!_form.Visible)
                _form.Show();
            Application.DoEvents();
            return control;
        }

        /// <summary>
        /// Depth-first search in child order: a child is tested before its own children, and the
        /// first match wins. With name null, any control of type T matches; returns null when
        /// nothing matches.
        /// </summary>
        internal static T Find<T>(Control root, string name = null) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T && (name == null || child.Name == name))
                    return (T)child;
                T found = Find<T>(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>A mouse click as the control itself receives it.</summary>
        internal static void Click(Control control)
        {
            // Reflection reaches the protected Control.OnClick, which raises Click on this control
            // without any real mouse input.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        internal static void Key(Control control, Keys key)
        {
            // Same approach for OnKeyDown, with a KeyEventArgs built from key alone.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>Runs act on the first open form that matches, once the modal loop shows it.</summary>
        internal static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread and only while a message loop runs, so
            // it fires once the caller has entered ShowDialog or another modal call.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Polls every 100 ms; until a visible form satisfies match, the tick does nothing
                // and the timer keeps running.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null)
                    return;
                // Disposed before act runs, so act is called at most once even if act itself pumps
                // messages.
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }
    }

    /// <summary>One test per job and alvevanFormState: controls on a shown form, driven as a user or caller would.</summary>
    public class DataEntryJobTests : FormTestBase
    {

        [Fact]
        public void TextBox_LaysOutLabels_TellsUserFromCode_ShowsError()
        {
            DXErrorProvider errors = new DXErrorProvider();
            // Width 251 with both labels: the edit is expected to start at 60, the suffix 2 pixels
            // after the edit, and the control's height to follow the edit's.
            alvevanTextBox box = Place(new alvevanTextBox { Prefix = "Name", Suffix = "kg", Width = 251, ErrorProvider = errors });
            Assert.Equal("Name:", box.PrefixControl.Text);
            Assert.Equal("(kg)", box.SuffixControl.Text);
            Assert.Equal(60, box.EditControl.Left);
            Assert.Equal(box.EditControl.Right + 2, box.SuffixControl.Left);
            Assert.Equal(box.EditControl.Height, box.Height);

            List<bool> byUser = new List<bool>();
            box.TextChanged += (s, e) => byUser.Add(e.UserClick);
            box.Text = "abc";
            box.EditControl.Text = "abcd";
            // Setting Text from code is expected to report UserClick false, and typing into
            // EditControl to report true, in that order.
            Assert.Equal(new[] { false, true }, byUser);
            Assert.Equal("abcd", box.Text);

            box.ErrorType = ErrorType.Warning;
            box.ErrorText = "Required";
            // The error is set on the inner edit control, not on the wrapper, so the lookup uses
            // EditControl.
            Assert.Equal("Required", errors.GetError(box.EditControl));
            Assert.Equal(ErrorType.Warning, box.ErrorType);
        }

        [Fact]
        public void ComboBox_SelectsByIndexAndItem_RaisingSelectedIndexChanged()
        {
            alvevanComboBox combo = Place(new alvevanComboBox());
            combo.Items.AddRange(new object[] { "a", "b", "c" });
            int raised = 0;
            combo.SelectedIndexChanged += delegate { raised++; };
            combo.SelectedIndex = 1;
            Assert.Equal("b", combo.SelectedItem);
            combo.SelectedItem = "c";
            Assert.Equal(2, combo.SelectedIndex);
            Assert.Equal("c", combo.Text);
            // The SelectedIndex and the SelectedItem assignments are each expected to raise
            // SelectedIndexChanged once.
            Assert.Equal(2, raised);
            combo.Clear();
            Assert.Equal(-1, combo.SelectedIndex);
            Assert.Empty(combo.Items);
        }

        [Fact]
        public void LookUpEdit_MapsDisplayTextToValue()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name");
            table.Rows.Add(1, "One");
            table.Rows.Add(2, "Two");
            alvevanLookUpEdit lookUp = Place(new alvevanLookUpEdit { DataSource = table, DisplayMember = "Name", ValueMember = "Id" });
            int raised = 0;
            lookUp.EditValueChanged += delegate { raised++; };
            // Value 2 shows its display text; typing the display text "One" maps back to value 1.
            // Both directions raise EditValueChanged, which gives the count of 2.
            lookUp.EditValue = 2;
            Assert.Equal("Two", lookUp.EditControl.Text);
            lookUp.EditControl.Text = "One";
            Assert.Equal(1, lookUp.EditValue);
            Assert.Equal(2, raised);
        }

        [Fact]
        public void SpinControl_KeepsLimits_RoundsInIntegerMode()
        {
            alvevanSpinControl spin = Place(new alvevanSpinControl { MinValue = 1, MaxValue = 10 });
            List<bool> byUser = new List<bool>();
            spin.ValueChanged += (s, e) => byUser.Add(e.UserClick);
            // 15 is above MaxValue 10, so the value is expected to be held at 10.
            spin.Value = 15;
            Assert.Equal(10m, spin.Value);
            spin.EditControl.Text = "3.5";
            Assert.Equal(3.5m, spin.Value);
            spin.AllowIntegersOnly = true;
            // With integers only, 4.6 is expected to round to 5.
            spin.Value = 4.6m;
            Assert.Equal(5m, spin.Value);
            // The first and last entries come from code assignments and read false; the typed
            // "3.5" reads true.
            Assert.Equal(new[] { false, true, true, false }, byUser);
        }

        [Fact]
        public void CalculatorControl_ValueRoundTrip_IntegersOnly_ReturnKey()
        {
            alvevanCalculatorControl calc = Place(new alvevanCalculatorControl { Format = "n2" });
            calc.Value = 1234.5m;
            Assert.Equal("1,234.50", calc.EditControl.Text);
            Assert.Equal(1234.5m, calc.Value);

            calc.AllowIntegersOnly = true;
            calc.Value = 12.7m;
            // Only the display is rounded: 12.7 shows as "13" while Value still returns 12.7.
            Assert.Equal("13", calc.EditControl.Text);
            Assert.Equal(12.7m, calc.Value);

            // Typing opens the calculator; Return finishes the pending sum and closes it. With
            // integers only, the decimal key is dropped.
            foreach (Keys key in new[] { Keys.D2, Keys.Add, Keys.D3, Keys.Decimal, Keys.D5, Keys.Return })
                Key(calc.EditControl, key);
            Assert.False(calc.EditControl.IsPopupOpen);
            // Traced: after 2 and +, the digits 3 and 5 with the dropped decimal key between them
            // make 35, so Return gives 2 + 35 = 37.
            Assert.Equal(37m, calc.Value);
        }

        [Fact]
        public void HyperLinkControl_TellsUserFromCode()
        {
            alvevanHyperLinkControl link = Place(new alvevanHyperLinkControl());
            List<bool> byUser = new List<bool>();
            link.TextChanged += (s, e) => byUser.Add(e.UserClick);
            link.Text = "http://example.com";
            link.EditControl.Text = "http://example.org";
            Assert.Equal("http://example.org", link.Text);
            // The code assignment reports false first, then the edit made in EditControl reports
            // true.
            Assert.Equal(new[] { false, true }, byUser);
        }

        [Fact]
        public void FileFolderBox_ButtonRunsTheDialogOfItsType()
        {
            alvevanFileFolderBox box = Place(new alvevanFileFolderBox { Filter = "Text (*.txt)|*.txt" });
            List<string> shown = new List<string>();
            // Each DialogType gets its own WhenShown registration, because the callback disposes
            // its timer after the first match.
            foreach (FileBoxType type in new[] { FileBoxType.File, FileBoxType.FileSaveAs, FileBoxType.Folder })
            {
                box.DialogType = type;
                // Matches a form whose type is declared inside CommonDialog; that form's
                // non-public owner field holds the dialog object.
                WhenShown(f => f.GetType().DeclaringType == typeof(CommonDialog), f =>
                {
                    object dialog = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                    // Records the dialog type and, for file dialogs, their filter, so the assert
                    // can check that Filter reaches both the open and the save dialog.
                    shown.Add(dialog.GetType().Name + (dialog is FileDialog ? " " + ((FileDialog)dialog).Filter : ""));
                    if (dialog is FolderBrowserDialog)
                        ((FolderBrowserDialog)dialog).SelectedPath = "/tmp";
                    // Setting DialogResult closes the modal dialog, which lets the Click below
                    // return.
                    f.DialogResult = DialogResult.OK;
                });
                // The button is searched for inside EditControl, and Click blocks until the dialog
                // closes.
                Click(Find<Button>(box.EditControl));
            }
            Assert.Equal(new[] { "OpenFileDialog Text (*.txt)|*.txt", "SaveFileDialog Text (*.txt)|*.txt", "FolderBrowserDialog" }, shown);
            Assert.Equal("/tmp", box.Text);
        }

        [Fact]
        public void DateAndDegreeControls_HoldTheirValues()
        {
            alvevanDateControl date = Place(new alvevanDateControl { DateFormat = "yyyy-MM-dd" });
            date.Date = new DateTime(2021, 3, 4);
            Assert.Equal("2021-03-04", date.EditControl.Text);
            Assert.Equal(new DateTime(2021, 3, 4), date.Date);

            // With Format empty, the text given in the initializer is expected back unchanged from
            // both the inner edit and the wrapper.
            alvevanDegreeControl degree = Place(new alvevanDegreeControl { Format = "", Text = "89W 45 30" });
            Assert.Equal("89W 45 30", degree.EditControl.Text);
            Assert.Equal("89W 45 30", degree.Text);
        }

        [Fact]
        public void CheckedGroupControl_DisablesPanelWhenUnchecked()
        {
            alvevanCheckedGroupControl group = Place(new alvevanCheckedGroupControl { Heading = "Options" });
            List<bool> byUser = new List<bool>();
            group.ValueChanged += (s, e) => byUser.Add(e.UserClick);
            Assert.Equal("Options", Find<CheckBox>(group).Text);
            // Unchecking from code disables Panel and reports false; clicking the check box then
            // re-enables it and reports true.
            group.Checked = false;
            Assert.False(group.Panel.Enabled);
            Click(Find<CheckBox>(group));
            Assert.True(group.Checked);
            Assert.True(group.Panel.Enabled);
            Assert.Equal(new[] { false, true }, byUser);
        }

        [Fact]
        public void ContainerControl_PlacesPanelBetweenLabels()
        {
            alvevanContainerControl container = Place(new alvevanContainerControl { Prefix = "Name", Suffix = "kg", Width = 251 });
            LabelControl prefix = Find<LabelControl>(container, "lblPrefix");
            LabelControl suffix = Find<LabelControl>(container, "lblSuffix");
            Assert.Equal("Name:", prefix.Text);
            Assert.Equal("(kg)", suffix.Text);
            Assert.Equal(60, container.Panel.Left);
            // Panel fills what is left after the prefix width of 60, the suffix and 4 pixels of
            // gaps; with a suffix 30 wide, that is 251 - 60 - 30 - 4 = 157.
            Assert.Equal(251 - 60 - suffix.Width - 4, container.Panel.Width);
            Assert.Equal(container.Panel.Right + 2, suffix.Left);
        }

        [Fact]
        public void InputBox_OkReturnsTypedText_CancelReturnsNull()
        {
            // Registered before GetInput, which blocks in its modal loop until the callback clicks
            // a button.
            WhenShown(f => f is alvevanInputBoxDialog, f =>
            {
                Find<alvevanTextBox>(f).EditControl.Text = "typed";
                Find<SimpleButton>(f, "btnOK").PerformClick();
            });
            // OK returns the typed text rather than the default passed as the last argument.
            Assert.Equal("typed", alvevanInputBoxDialog.GetInput(null, "Caption", "Name", "", "", "default"));

            WhenShown(f => f is alvevanInputBoxDialog, f => Find<SimpleButton>(f, "btnCancel").PerformClick());
            // Cancel returns null, not the default text.
            Assert.Null(alvevanInputBoxDialog.GetInput(null, "Caption", "Name", "", "", "default"));
        }

        [Fact]
        public void CommandButtons_CloseTheDialogWithOkOrCancel()
        {
            foreach (string button in new[] { "btnOK", "btnCancel" })
            {
                using (Form dialog = new Form())
                {
                    alvevanCommandButtons buttons = new alvevanCommandButtons();
                    dialog.Controls.Add(buttons);
                    // Each pass uses a new dialog; the callback matches it by reference, so the
                    // form from the other pass cannot be picked.
                    WhenShown(f => f == dialog, f => Find<SimpleButton>(buttons, button).PerformClick());
                    // ShowDialog returns the result set by the clicked button, which shows that
                    // the buttons close the dialog.
                    Assert.Equal(button == "btnOK" ? DialogResult.OK : DialogResult.Cancel, dialog.ShowDialog());
                    // Changed after the dialog has closed; OKEnabled is expected to reach btnOK's
                    // Enabled directly.
                    buttons.OKEnabled = false;
                    Assert.False(Find<SimpleButton>(buttons, "btnOK").Enabled);
                }
            }
        }

        [Fact]
        public void FormState_RestoresBoundsAfterReopen()
        {
            // A path under the current user, shared by both forms so that the second can read what
            // the first stored.
            const string key = @"Software\TorraNor\Tests\alvevanFormState";
            try
            {
                using (Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(10, 10), Size = new Size(300, 200) })
                {
                    // The object is not kept in a variable; the test relies only on its effect on
                    // the form between Show and Close.
                    new alvevanFormState(form, key);
                    form.Show();
                    form.Location = new Point(123, 77);
                    Application.DoEvents();
                    // Closing after the move, with size 300 by 200, should store those bounds
                    // under key.
                    form.Close();
                }
                // No Size is given here, so the expected 300 by 200 can only come from the stored
                // state.
                using (Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(10, 10) })
                {
                    new alvevanFormState(form, key);
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal(new Rectangle(123, 77, 300, 200), form.Bounds);
                    form.Close();
                }
            }
            finally
            {
                // false makes the delete do nothing when the key was never written, so cleanup
                // itself does not fail the test.
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }
    }
}
