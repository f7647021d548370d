// Stand-in for DevExpress (PopupBaseEdit, CalcEdit, ComboBoxEdit, LookUpEdit and DateEdit of
// DevExpress.XtraEditors), written from this project's callers only. Not DevExpress code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A button editor with a drop-down window under it, opened by its Combo button, F4 or
    /// Alt+Down (or a click on the text when typing is disabled) and closed by Escape, by a pick,
    /// or when the focus leaves both.
    /// </summary>
    public class PopupBaseEdit : ButtonEdit
    {
        private Form _popup;

        public PopupBaseEdit()
        {
            TextBox.LostFocus += delegate
            {
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(CloseIfFocusGone));
            };
        }

        public bool IsPopupOpen
        {
            get { return _popup != null && !_popup.IsDisposed && _popup.Visible; }
        }

        /// <summary>
        /// Opening the drop-down here raises none of the QueryPopUp or Popup events, and closing it
        /// in ClosePopup raises no QueryCloseUp, CloseUp or Closed event, unlike DevExpress
        /// PopupBaseEdit, which raises them around these steps.
        /// </summary>
        public void ShowPopup()
        {
            if (IsPopupOpen || !Enabled || Properties.ReadOnly)
                return;
            Control content = CreatePopupControl();
            if (content == null)
                return;
            _popup = new PopupForm();
            _popup.ClientSize = new Size(Math.Max(content.Width, PopupWidth), content.Height);
            content.Dock = DockStyle.Fill;
            _popup.Controls.Add(content);
            _popup.Location = PointToScreen(new Point(0, Height));
            _popup.Show(FindForm());
            if (TextBox.CanFocus)
                TextBox.Focus();
        }

        /// <summary>Closes the drop-down, taking what was picked or calculated in it.</summary>
        public void ClosePopup()
        {
            ClosePopup(true);
        }

        /// <summary>Width of the drop-down; the editor's width unless a subclass says otherwise.</summary>
        protected virtual int PopupWidth
        {
            get { return Width; }
        }

        protected void ClosePopup(bool accept)
        {
            if (_popup == null)
                return;
            Form popup = _popup;
            _popup = null;
            if (accept)
                OnPopupAccept();
            popup.Close();
            popup.Dispose();
        }

        /// <summary>The control shown in the drop-down, sized as wanted (at least the editor's width).</summary>
        protected virtual Control CreatePopupControl()
        {
            return null;
        }

        protected virtual void OnPopupAccept()
        {
        }

        /// <summary>A list of texts for a drop-down; clicking a line calls picked with its index.</summary>
        protected ListBox CreatePopupList(IList<string> texts, int selected, Action<int> picked)
        {
            ListBox list = new ListBox();
            list.IntegralHeight = false;
            list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            foreach (string text in texts)
                list.Items.Add(text);
            list.Size = new Size(Width, Math.Max(1, Math.Min(texts.Count, 8)) * list.ItemHeight + 4);
            if (selected >= 0 && selected < texts.Count)
                list.SelectedIndex = selected;
            list.MouseClick += delegate(object sender, MouseEventArgs e)
            {
                int index = list.IndexFromPoint(e.Location);
                if (index < 0)
                    return;
                ClosePopup(false);
                picked(index);
                if (TextBox.CanFocus)
                    TextBox.Focus();
            };
            return list;
        }

        protected override void OnEditorButtonClick(EditorButton button)
        {
            if (button.Kind != ButtonPredefines.Combo)
            {
                base.OnEditorButtonClick(button);
                return;
            }
            if (IsPopupOpen)
                ClosePopup();
            else
                ShowPopup();
        }

        protected override void OnBoxClick()
        {
            if (IsTextEditorDisabled && !IsPopupOpen)
                ShowPopup();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            if (e.KeyCode == Keys.Escape && IsPopupOpen)
                ClosePopup(false);
            else if (e.KeyCode == Keys.F4 || (e.KeyCode == Keys.Down && e.Alt))
            {
                if (IsPopupOpen)
                    ClosePopup();
                else
                    ShowPopup();
            }
            else
                return;
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ClosePopup(false);
            base.Dispose(disposing);
        }

        private void CloseIfFocusGone()
        {
            if (_popup != null && !ContainsFocus && !_popup.ContainsFocus)
                ClosePopup();
        }

        private class PopupForm : Form
        {
            public PopupForm()
            {
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                TopMost = true;
            }

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }
        }
    }

    /// <summary>
    /// A decimal editor with a drop-down calculator. While the calculator is open the digit and
    /// operator keys (or its buttons) work it; closing it puts the result into EditValue.
    /// </summary>
    public class CalcEdit : PopupBaseEdit
    {
        private const string Keypad = "789/456*123-0.=+C";
        private decimal _accumulator;
        private char _operator;
        private string _entry;
        private Label _display;

        public CalcEdit()
        {
            EditValue = 0m;
        }

        public new RepositoryItemCalcEdit Properties
        {
            get { return (RepositoryItemCalcEdit)base.Properties; }
        }

        /// <summary>Passes a key to the open calculator, without raising KeyDown.</summary>
        public void SendKey(KeyEventArgs e)
        {
            if (!IsPopupOpen)
                return;
            char c = KeyToChar(e);
            if (c != '\0')
                Press(c);
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemCalcEdit();
        }

        protected override object NormalizeEditValue(object value)
        {
            if (value == null || value is DBNull || value is decimal)
                return value;
            if (value is string)
                return ParseEditText((string)value);
            return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
        }

        protected override object ParseEditText(string text)
        {
            decimal number;
            if (text.Trim().Length == 0)
                return 0m;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out number) ? number : EditValue;
        }

        protected override Control CreatePopupControl()
        {
            _accumulator = EditValue is decimal ? (decimal)EditValue : 0m;
            _operator = '\0';
            _entry = null;
            TableLayoutPanel pad = new TableLayoutPanel();
            pad.ColumnCount = 4;
            pad.RowCount = 6;
            pad.Size = new Size(Math.Max(Width, 120), 6 * 24);
            _display = new Label();
            _display.TextAlign = ContentAlignment.MiddleRight;
            _display.Dock = DockStyle.Fill;
            _display.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pad.Controls.Add(_display, 0, 0);
            pad.SetColumnSpan(_display, 4);
            for (int i = 0; i < 4; i++)
                pad.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
            foreach (char key in Keypad)
            {
                char c = key;
                Button button = new Button();
                button.Text = c.ToString();
                button.Dock = DockStyle.Fill;
                button.TabStop = false;
                button.Click += delegate
                {
                    Press(c);
                    if (TextBox.CanFocus)
                        TextBox.Focus();
                };
                pad.Controls.Add(button);
            }
            ShowDisplay();
            return pad;
        }

        protected override void OnPopupAccept()
        {
            Evaluate();
            _operator = '\0';
            EditValue = _accumulator;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || e.SuppressKeyPress || !IsPopupOpen)
                return;
            if (e.KeyCode == Keys.Return)
            {
                ClosePopup();
            }
            else
            {
                char c = KeyToChar(e);
                if (c == '\0')
                    return;
                Press(c);
            }
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        private static char KeyToChar(KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            if (key >= Keys.D0 && key <= Keys.D9 && !e.Shift)
                return (char)('0' + (key - Keys.D0));
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                return (char)('0' + (key - Keys.NumPad0));
            switch (key)
            {
                case Keys.Decimal:
                case Keys.OemPeriod:
                    return '.';
                case Keys.Add:
                    return '+';
                case Keys.Oemplus:
                    return e.Shift ? '+' : '=';
                case Keys.Subtract:
                case Keys.OemMinus:
                    return '-';
                case Keys.Multiply:
                    return '*';
                case Keys.Divide:
                case Keys.OemQuestion:
                    return '/';
                case Keys.Back:
                    return '\b';
                case Keys.Delete:
                    return 'C';
                default:
                    return '\0';
            }
        }

        /// <summary>One calculator key: a digit or point extends the entry, an operator applies the pending one.</summary>
        private void Press(char c)
        {
            if (char.IsDigit(c) || c == '.')
            {
                string entry = _entry ?? string.Empty;
                if (c != '.' || entry.IndexOf('.') < 0)
                    _entry = entry + c;
            }
            else if (c == '\b')
            {
                if (!string.IsNullOrEmpty(_entry))
                    _entry = _entry.Substring(0, _entry.Length - 1);
            }
            else if (c == 'C')
            {
                _accumulator = 0m;
                _operator = '\0';
                _entry = null;
            }
            else
            {
                Evaluate();
                _operator = c == '=' ? '\0' : c;
            }
            ShowDisplay();
        }

        private void Evaluate()
        {
            if (_entry == null)
                return;
            decimal operand;
            decimal.TryParse(_entry.Length == 0 || _entry == "." ? "0" : _entry, NumberStyles.Number, CultureInfo.InvariantCulture, out operand);
            _entry = null;
            switch (_operator)
            {
                case '+':
                    _accumulator += operand;
                    break;
                case '-':
                    _accumulator -= operand;
                    break;
                case '*':
                    _accumulator *= operand;
                    break;
                case '/':
                    if (operand != 0m)
                        _accumulator /= operand;
                    break;
                default:
                    _accumulator = operand;
                    break;
            }
        }

        private void ShowDisplay()
        {
            if (_display != null && !_display.IsDisposed)
                _display.Text = _entry ?? _accumulator.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A combo box: EditValue is the picked item of Properties.Items (or the typed text with the
    /// Standard style). SelectedIndexChanged is raised whenever the index of EditValue among the
    /// items changes, by code or by the user.
    /// </summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        private int _lastIndex = -1;

        public event EventHandler SelectedIndexChanged;

        public new RepositoryItemComboBox Properties
        {
            get { return (RepositoryItemComboBox)base.Properties; }
        }

        /// <summary>The index of EditValue among the items; -1 for none.</summary>
        public int SelectedIndex
        {
            get { return EditValue == null ? -1 : Properties.Items.IndexOf(EditValue); }
            set
            {
                if (value < -1 || value >= Properties.Items.Count)
                    throw new ArgumentOutOfRangeException("value");
                EditValue = value < 0 ? null : Properties.Items[value];
            }
        }

        public object SelectedItem
        {
            get { return SelectedIndex < 0 ? null : Properties.Items[SelectedIndex]; }
            set { SelectedIndex = Properties.Items.IndexOf(value); }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemComboBox();
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            int index = SelectedIndex;
            if (index == _lastIndex)
                return;
            _lastIndex = index;
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, EventArgs.Empty);
        }

        protected override Control CreatePopupControl()
        {
            List<string> texts = new List<string>();
            foreach (object item in Properties.Items)
                texts.Add(GetDisplayText(item));
            return CreatePopupList(texts, SelectedIndex, delegate(int index) { SelectedIndex = index; });
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || e.Alt || Properties.ReadOnly || Properties.Items.Count == 0)
                return;
            if (e.KeyCode == Keys.Return && IsPopupOpen)
                ClosePopup();
            else if (e.KeyCode == Keys.Down)
                SelectedIndex = Math.Min(SelectedIndex + 1, Properties.Items.Count - 1);
            else if (e.KeyCode == Keys.Up)
                SelectedIndex = Math.Max(SelectedIndex - 1, 0);
            else
                return;
            e.Handled = true;
        }
    }

    /// <summary>
    /// Base of the look-up editors: lists the rows of Properties.DataSource showing DisplayMember
    /// and keeps the ValueMember of the picked row as EditValue (NullText shows while it is null).
    /// </summary>
    public class LookUpEditBase : PopupBaseEdit
    {
        public new RepositoryItemLookUpEditBase Properties
        {
            get { return (RepositoryItemLookUpEditBase)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemLookUpEditBase();
        }

        /// <summary>The rows of the data source (DataTable, DataView, IList or IListSource).</summary>
        protected IList GetRows()
        {
            object source = Properties.DataSource;
            return source == null ? new object[0] : (ListBindingHelper.GetList(source) as IList ?? new object[0]);
        }

        protected object GetField(IList rows, object row, string member)
        {
            if (string.IsNullOrEmpty(member))
                return row;
            PropertyDescriptor property = ListBindingHelper.GetListItemProperties(rows).Find(member, true);
            return property == null ? null : property.GetValue(row);
        }

        /// <summary>The index of the row whose value member equals the value; -1 if none.</summary>
        protected int FindRow(object value)
        {
            if (value == null || value is DBNull)
                return -1;
            IList rows = GetRows();
            for (int i = 0; i < rows.Count; i++)
            {
                object rowValue = GetField(rows, rows[i], Properties.ValueMember);
                if (Equals(rowValue, value) || (rowValue != null && Convert.ToString(rowValue, CultureInfo.InvariantCulture) == Convert.ToString(value, CultureInfo.InvariantCulture)))
                    return i;
            }
            return -1;
        }

        protected virtual string GetRowText(IList rows, object row)
        {
            return Convert.ToString(GetField(rows, row, Properties.DisplayMember), CultureInfo.CurrentCulture);
        }

        protected override string GetDisplayText(object value)
        {
            if (value == null || value is DBNull)
                return Properties.NullText;
            int index = FindRow(value);
            if (index < 0)
                return string.Empty;
            IList rows = GetRows();
            return GetRowText(rows, rows[index]);
        }

        /// <summary>Typed text that is a row's display text picks that row.</summary>
        protected override object ParseEditText(string text)
        {
            IList rows = GetRows();
            foreach (object row in rows)
            {
                if (string.Equals(GetRowText(rows, row), text, StringComparison.CurrentCultureIgnoreCase))
                    return GetField(rows, row, Properties.ValueMember);
            }
            return EditValue;
        }

        protected override Control CreatePopupControl()
        {
            IList rows = GetRows();
            List<string> texts = new List<string>();
            foreach (object row in rows)
                texts.Add(GetRowText(rows, row));
            return CreatePopupList(texts, FindRow(EditValue), PickRow);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            IList rows = GetRows();
            if (e.Handled || e.Alt || Properties.ReadOnly || rows.Count == 0)
                return;
            if (e.KeyCode == Keys.Return && IsPopupOpen)
                ClosePopup();
            else if (e.KeyCode == Keys.Down)
                PickRow(Math.Min(FindRow(EditValue) + 1, rows.Count - 1));
            else if (e.KeyCode == Keys.Up)
                PickRow(Math.Max(FindRow(EditValue) - 1, 0));
            else
                return;
            e.Handled = true;
        }

        protected void PickRow(int index)
        {
            IList rows = GetRows();
            EditValue = GetField(rows, rows[index], Properties.ValueMember);
        }
    }

    /// <summary>A look-up editor; with Properties.Columns set, a list line shows those fields.</summary>
    public class LookUpEdit : LookUpEditBase
    {
        public new RepositoryItemLookUpEdit Properties
        {
            get { return (RepositoryItemLookUpEdit)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemLookUpEdit();
        }

        protected override int PopupWidth
        {
            get { return Properties.PopupWidth > 0 ? Properties.PopupWidth : Width; }
        }

        /// <summary>
        /// Each line of this list is the row's column values joined by " | " in a plain ListBox,
        /// with no headers, unlike DevExpress LookUpEdit, which lays the columns out side by side
        /// under column headers.
        /// </summary>
        protected override Control CreatePopupControl()
        {
            if (Properties.Columns.Count == 0)
                return base.CreatePopupControl();
            IList rows = GetRows();
            List<string> texts = new List<string>();
            foreach (object row in rows)
            {
                List<string> fields = new List<string>();
                foreach (LookUpColumnInfo column in Properties.Columns)
                    fields.Add(Convert.ToString(GetField(rows, row, column.FieldName), CultureInfo.CurrentCulture));
                texts.Add(string.Join(" | ", fields.ToArray()));
            }
            return CreatePopupList(texts, FindRow(EditValue), PickRow);
        }
    }

    /// <summary>A date editor with a drop-down month calendar.</summary>
    public class DateEdit : PopupBaseEdit
    {
        public new RepositoryItemDateEdit Properties
        {
            get { return (RepositoryItemDateEdit)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemDateEdit();
        }

        protected override object ParseEditText(string text)
        {
            DateTime date;
            if (text.Trim().Length == 0)
                return null;
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ? (object)date : EditValue;
        }

        protected override Control CreatePopupControl()
        {
            MonthCalendar calendar = new MonthCalendar();
            calendar.MaxSelectionCount = 1;
            if (EditValue is DateTime)
                calendar.SetDate((DateTime)EditValue);
            calendar.DateSelected += delegate(object sender, DateRangeEventArgs e)
            {
                ClosePopup(false);
                EditValue = e.Start;
            };
            return calendar;
        }
    }
}
