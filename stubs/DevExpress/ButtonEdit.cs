// Stand-in for DevExpress (ButtonEdit, SpinEdit and HyperLinkEdit of DevExpress.XtraEditors),
// written from this project's callers only. Not DevExpress code.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A text editor with a strip of buttons at its right, one per Properties.Buttons entry.
    /// A click raises ButtonClick; a spin entry gives an up and a down button.
    /// </summary>
    public class ButtonEdit : TextEdit
    {
        private const int ButtonWidth = 17;
        private readonly Panel _strip;
        private int _builtCount = -1;

        public ButtonEdit()
        {
            _strip = new Panel();
            _strip.Dock = DockStyle.Right;
            _strip.Width = 0;
            _strip.Layout += delegate { LayoutButtons(); };
            Controls.Add(_strip);
            BuildButtons();
        }

        public event ButtonPressedEventHandler ButtonClick;

        public new RepositoryItemButtonEdit Properties
        {
            get { return (RepositoryItemButtonEdit)base.Properties; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemButtonEdit();
        }

        protected override bool IsTextEditorDisabled
        {
            get { return Properties.TextEditStyle == TextEditStyles.DisableTextEditor; }
        }

        /// <summary>Runs the action of an editor button: here, raising ButtonClick.</summary>
        protected virtual void OnEditorButtonClick(EditorButton button)
        {
            if (ButtonClick != null)
                ButtonClick(this, new ButtonPressedEventArgs());
        }

        /// <summary>Up or down button of a spin entry pressed.</summary>
        protected virtual void OnSpin(bool up)
        {
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            BuildButtons();
        }

        private void BuildButtons()
        {
            if (_strip == null || _builtCount == Properties.Buttons.Count)
                return;
            _builtCount = Properties.Buttons.Count;
            while (_strip.Controls.Count > 0)
                _strip.Controls[0].Dispose();
            foreach (EditorButton editorButton in Properties.Buttons)
            {
                EditorButton current = editorButton;
                if (current.IsSpin)
                {
                    Panel pair = new Panel();
                    StripButton up = new StripButton("\u25B2");
                    StripButton down = new StripButton("\u25BC");
                    up.Dock = DockStyle.Top;
                    down.Dock = DockStyle.Fill;
                    up.Click += delegate { OnSpin(true); };
                    down.Click += delegate { OnSpin(false); };
                    pair.Controls.Add(down);
                    pair.Controls.Add(up);
                    pair.Resize += delegate { up.Height = pair.Height / 2; };
                    _strip.Controls.Add(pair);
                }
                else
                {
                    string caption = current.Kind == ButtonPredefines.Combo ? "\u25BC"
                        : current.Kind == ButtonPredefines.Ellipsis ? "..." : string.Empty;
                    StripButton button = new StripButton(caption);
                    button.Click += delegate
                    {
                        if (TextBox.CanFocus)
                            TextBox.Focus();
                        OnEditorButtonClick(current);
                    };
                    _strip.Controls.Add(button);
                }
            }
            _strip.Width = _builtCount * ButtonWidth;
            LayoutButtons();
        }

        private void LayoutButtons()
        {
            for (int i = 0; i < _strip.Controls.Count; i++)
                _strip.Controls[i].SetBounds(i * ButtonWidth, 0, ButtonWidth, _strip.Height);
        }

        /// <summary>A button left out of the tab order; a click gives the focus back to the text box.</summary>
        private class StripButton : Button
        {
            public StripButton(string caption)
            {
                TabStop = false;
                Text = caption;
                Font = new Font(FontFamily.GenericSansSerif, 6f);
                Padding = Padding.Empty;
            }
        }
    }

    /// <summary>
    /// A number editor with spin buttons (and Up/Down keys) stepping by 1. The value is a decimal,
    /// kept within MinValue..MaxValue (both 0: no limit) and rounded unless IsFloatValue.
    /// </summary>
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit()
        {
            EditValue = 0m;
        }

        public new RepositoryItemSpinEdit Properties
        {
            get { return (RepositoryItemSpinEdit)base.Properties; }
        }

        public decimal Value
        {
            get { return EditValue is decimal ? (decimal)EditValue : 0m; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemSpinEdit();
        }

        protected override object NormalizeEditValue(object value)
        {
            decimal number;
            if (value == null || value is DBNull)
                number = 0m;
            else if (value is string)
                number = decimal.TryParse((string)value, NumberStyles.Number, CultureInfo.CurrentCulture, out number) ? number : Value;
            else
                number = Convert.ToDecimal(value, CultureInfo.CurrentCulture);
            return Properties.Constrain(number);
        }

        protected override object ParseEditText(string text)
        {
            decimal number;
            if (text.Trim().Length == 0)
                return 0m;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out number) ? number : Value;
        }

        protected override void OnSpin(bool up)
        {
            // The step here is a fixed 1. In DevExpress, a spin editor steps by
            // Properties.Increment, which is 1 by default.
            EditValue = Value + (up ? 1m : -1m);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down) || Properties.ReadOnly)
                return;
            OnSpin(e.KeyCode == Keys.Up);
            e.Handled = true;
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            // New limits or integer mode apply to the value at once.
            if (!Equals(NormalizeEditValue(EditValue), EditValue))
                EditValue = EditValue;
        }
    }

    /// <summary>A text editor showing its text as a link; Ctrl+click opens it.</summary>
    public class HyperLinkEdit : ButtonEdit
    {
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (!Properties.Appearance.Options.UseForeColor)
                TextBox.ForeColor = Color.Blue;
            TextBox.Font = new Font(Font, FontStyle.Underline);
        }

        protected override void OnBoxClick()
        {
            if (ModifierKeys != Keys.Control || Text.Trim().Length == 0)
                return;
            try
            {
                Process.Start(Text.Trim());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Link", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
