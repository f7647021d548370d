/*
 * Tests of the rules the data-entry controls keep, each building a control through the base
 * class's Place and asserting on the properties that result. They cover calculator text reading,
 * prefix, edit and suffix layout, error type and read-only state, select-all on click, and the
 * input dialog's result and width.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using TorraNor.Utilities.DevEx.DataEntry;
using Xunit;

namespace TorraNor.Tests.DevEx.DataEntry
{
    /// <summary>The rules the data-entry jobs rest on.</summary>
    public class DataEntryRuleTests : FormTestBase
    {
        [Fact]
        public void Calculator_EmptyOrUnreadableTextReadsAsZero()
        {
            alvevanCalculatorControl calc = Place(new alvevanCalculatorControl { Format = "n2", Value = 7m });
            // Both texts give 0 even though Value was set to 7 first, so typed text overrides the
            // earlier value.
            foreach (string text in new[] { "", "n/a" })
            {
                calc.EditControl.Text = text;
                Assert.Equal(0m, calc.Value);
            }
        }

        [Fact]
        public void Layout_AutomaticPrefixWidth_FixedSuffixWidth_EmptyPrefix()
        {
            // PrefixWidth 0 lets the prefix size itself, and the edit starts 4 px after it.
            // SuffixWidth 40 on a 251 px control puts the edit's right edge at 211, with the
            // suffix starting at 215.
            alvevanTextBox box = Place(new alvevanTextBox { Prefix = "Name", PrefixWidth = 0, Suffix = "kg", SuffixWidth = 40, Width = 251 });
            Assert.Equal(box.PrefixControl.Width + 4, box.EditControl.Left);
            Assert.Equal(251 - 40, box.EditControl.Right);
            Assert.Equal(box.EditControl.Right + 4, box.SuffixControl.Left);

            alvevanContainerControl container = Place(new alvevanContainerControl { Prefix = "Name", PrefixWidth = 0, Suffix = "kg", SuffixWidth = 40, Width = 251 });
            Assert.Equal(251 - 40, container.Panel.Right);
            Assert.Equal(container.Panel.Right + 4, Find<LabelControl>(container, "lblSuffix").Left);

            // With an empty prefix and no suffix, the edit fills the whole 200 px from x 0.
            alvevanTextBox bare = Place(new alvevanTextBox { Prefix = "", PrefixWidth = 0, Width = 200 });
            Assert.Equal(new Rectangle(0, 0, 200, bare.Height), bare.EditControl.Bounds);
        }

        [Fact]
        public void ErrorTypeSetBeforeProvider_AppliesWithNextText_ReadOnlyGreysAndLeavesTabOrder()
        {
            // ErrorType is set before any provider exists, yet it is applied once a provider and
            // ErrorText are given.
            alvevanTextBox box = Place(new alvevanTextBox { ErrorType = ErrorType.Information });
            DXErrorProvider errors = new DXErrorProvider();
            box.ErrorProvider = errors;
            box.ErrorText = "Check";
            Assert.Equal(ErrorType.Information, errors.GetErrorType(box.EditControl));

            box.ReadOnly = true;
            Assert.True(box.EditControl.Properties.ReadOnly);
            Assert.Equal(Color.WhiteSmoke, box.Appearance.BackColor);
            Assert.False(box.TabStop);
            box.ReadOnly = false;
            Assert.Equal(Color.White, box.Appearance.BackColor);
            Assert.True(box.TabStop);
        }

        [Fact]
        public void Entry_FirstMouseUpSelectsAll_UnlessAutoSelectDisabled()
        {
            alvevanTextBox box = Place(new alvevanTextBox { Text = "hello" });
            alvevanTextBox plain = Place(new alvevanTextBox { Text = "world", DisableAutoSelect = true });
            box.EditControl.Focus();
            foreach (int selected in new[] { 5, 0 })
            {
                box.EditControl.SelectionLength = 0;
                // OnMouseUp is protected, so it is invoked by reflection on the inner TextBox.
                // Only the first mouse-up selects all 5 characters; the second leaves 0.
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Find<TextBox>(box.EditControl), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                Assert.Equal(selected, box.EditControl.SelectionLength);
            }
            plain.EditControl.Focus();
            // DoEvents lets pending focus messages run first, so the caret sits at the end (start
            // 5) with nothing selected.
            Application.DoEvents();
            Assert.Equal(0, plain.EditControl.SelectionLength);
            Assert.Equal(5, plain.EditControl.SelectionStart);
        }

        [Fact]
        public void InputBox_OkUntouchedReturnsDefault_WidthAtLeast330()
        {
            int width = 0;
            // The handler records the dialog's width and clicks OK without editing, so GetInput
            // returns its default. The requested width of 200 opens at 330.
            WhenShown(f => f is alvevanInputBoxDialog, f =>
            {
                width = f.Width;
                Find<SimpleButton>(f, "btnOK").PerformClick();
            });
            Assert.Equal("default", alvevanInputBoxDialog.GetInput(null, "Caption", "Name", "", "", "default", "note", 200));
            Assert.Equal(330, width);
        }
    }
}
