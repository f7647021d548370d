// Stand-in for DevExpress (BaseEdit and TextEdit of DevExpress.XtraEditors), written from this
// project's callers only. Not DevExpress code: just the members parts 001 and 002 call.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Base of the editors: a Control holding an EditValue. Properties is one settings object per
    /// editor, made by CreateRepositoryItem; subclasses re-declare it under their narrower type.
    /// Setting EditValue raises EditValueChanged at once, after the value is stored.
    /// </summary>
    public class BaseEdit : Control
    {
        private readonly RepositoryItem _properties;
        private object _editValue;
        private BorderStyles _borderStyle;
        private ToolTip _toolTip;
        private string _toolTipText = string.Empty;

        public BaseEdit()
        {
            _properties = CreateRepositoryItem();
            _properties.PropertiesChanged += delegate { OnPropertiesChanged(); };
        }

        public event EventHandler EditValueChanged;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties
        {
            get { return _properties; }
        }

        [Bindable(true)]
        public virtual object EditValue
        {
            get { return _editValue; }
            set
            {
                value = NormalizeEditValue(value);
                if (Equals(_editValue, value))
                    return;
                _editValue = value;
                OnEditValueSet();
                OnEditValueChanged(EventArgs.Empty);
            }
        }

        public BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; OnPropertiesChanged(); }
        }

        public string ToolTip
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value ?? string.Empty;
                if (_toolTip == null)
                    _toolTip = new ToolTip();
                _toolTip.SetToolTip(this, _toolTipText);
                foreach (Control child in Controls)
                    _toolTip.SetToolTip(child, _toolTipText);
            }
        }

        /// <summary>Ends the current edit state: the selection is cleared.</summary>
        public virtual void Reset()
        {
        }

        protected virtual RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItem();
        }

        /// <summary>Converts a value given to EditValue into the editor's own form.</summary>
        protected virtual object NormalizeEditValue(object value)
        {
            return value;
        }

        /// <summary>Shows a new EditValue; runs before EditValueChanged is raised.</summary>
        protected virtual void OnEditValueSet()
        {
            Invalidate();
        }

        /// <summary>Stores a value that came from the user's text; the caller raises the events.</summary>
        protected void SetEditValueFromUser(object value)
        {
            _editValue = NormalizeEditValue(value);
        }

        protected virtual void OnEditValueChanged(EventArgs e)
        {
            if (EditValueChanged != null)
                EditValueChanged(this, e);
        }

        protected virtual void OnPropertiesChanged()
        {
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _toolTip != null)
            {
                _toolTip.Dispose();
                _toolTip = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A one-line text editor: an inner TextBox (with room at the right for the buttons of the
    /// editors built on it). Text and EditValue are kept in step both ways. Focus, keys and mouse-up
    /// of the inner box are raised from the editor itself. Properties.DisplayFormat formats the
    /// shown value, a Numeric Properties.Mask keeps typed input numeric, ReadOnly, PasswordChar and
    /// Appearance are applied to the box.
    /// </summary>
    public class TextEdit : BaseEdit
    {
        private readonly TextBox _box;
        private bool _syncing;

        public TextEdit()
        {
            _box = new TextBox();
            _box.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _box.Dock = DockStyle.Fill;
            _box.TextChanged += BoxTextChanged;
            _box.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
            _box.KeyUp += delegate(object sender, KeyEventArgs e) { OnKeyUp(e); };
            _box.KeyPress += BoxKeyPress;
            _box.GotFocus += delegate(object sender, EventArgs e) { base.OnGotFocus(e); };
            _box.LostFocus += delegate(object sender, EventArgs e) { RefreshDisplayText(); };
            _box.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + _box.Left, e.Y + _box.Top, e.Delta));
            };
            _box.Click += delegate(object sender, EventArgs e) { OnBoxClick(); };
            Controls.Add(_box);
            Size = new Size(100, 20);
            ApplyProperties();
        }

        public new RepositoryItemTextEdit Properties
        {
            get { return (RepositoryItemTextEdit)base.Properties; }
        }

        public override string Text
        {
            get { return _box == null ? base.Text : _box.Text; }
            set
            {
                if (_box == null)
                    base.Text = value;
                else
                    _box.Text = value ?? string.Empty;
            }
        }

        public int SelectionStart
        {
            get { return _box.SelectionStart; }
            set { _box.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return _box.SelectionLength; }
            set { _box.SelectionLength = value; }
        }

        /// <summary>The inner text box, for the editors built on this one.</summary>
        protected TextBox TextBox
        {
            get { return _box; }
        }

        public void SelectAll()
        {
            _box.SelectAll();
        }

        public override void Reset()
        {
            _box.SelectionLength = 0;
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemTextEdit();
        }

        /// <summary>The value the typed text stands for.</summary>
        protected virtual object ParseEditText(string text)
        {
            return text;
        }

        /// <summary>The text shown for a value.</summary>
        protected virtual string GetDisplayText(object value)
        {
            return Properties.DisplayFormat.GetDisplayText(value);
        }

        /// <summary>True when the text may only be picked, not typed.</summary>
        protected virtual bool IsTextEditorDisabled
        {
            get { return false; }
        }

        protected virtual void OnBoxClick()
        {
        }

        protected override void OnEditValueSet()
        {
            RefreshDisplayText();
        }

        /// <summary>Shows the display text of EditValue without taking it back as typed text.</summary>
        protected void RefreshDisplayText()
        {
            if (_box == null)
                return;
            string text = GetDisplayText(EditValue);
            if (_box.Text == text)
                return;
            _syncing = true;
            try
            {
                _box.Text = text;
            }
            finally
            {
                _syncing = false;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus given to the editor goes on to its text box, whose GotFocus is raised from here.
            if (_box.CanFocus)
                _box.Focus();
        }

        protected override void OnPropertiesChanged()
        {
            ApplyProperties();
            base.OnPropertiesChanged();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            ApplyProperties();
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            ApplyProperties();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            ApplyProperties();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (_box != null)
                _box.Font = Font;
        }

        protected virtual void ApplyProperties()
        {
            if (_box == null)
                return;
            RepositoryItemTextEdit p = Properties;
            _box.ReadOnly = p.ReadOnly || IsTextEditorDisabled;
            _box.PasswordChar = p.PasswordChar;
            _box.BorderStyle = BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                : BorderStyle == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D
                : System.Windows.Forms.BorderStyle.FixedSingle;
            Color back;
            if (p.Appearance.Options.UseBackColor)
                back = p.Appearance.BackColor;
            else if (p.UseParentBackground && Parent != null)
                back = Parent.BackColor;
            else if (!Enabled || p.ReadOnly)
                back = SystemColors.Control;
            else if (IsBackColorSet)
                back = BackColor;
            else
                back = SystemColors.Window;
            _box.BackColor = back;
            _box.ForeColor = p.Appearance.Options.UseForeColor ? p.Appearance.ForeColor : ForeColor;
            switch (p.Appearance.TextOptions.HAlignment)
            {
                case DevExpress.Utils.HorzAlignment.Far:
                    _box.TextAlign = HorizontalAlignment.Right;
                    break;
                default:
                    _box.TextAlign = HorizontalAlignment.Left;
                    break;
            }
            if (!_box.Focused)
                RefreshDisplayText();
        }

        private bool IsBackColorSet
        {
            get { return Parent == null ? BackColor != DefaultBackColor : BackColor != Parent.BackColor; }
        }

        private void BoxTextChanged(object sender, EventArgs e)
        {
            if (_syncing)
            {
                OnTextChanged(e);
                return;
            }
            object old = EditValue;
            SetEditValueFromUser(ParseEditText(_box.Text));
            OnTextChanged(e);
            if (!Equals(old, EditValue))
                OnEditValueChanged(EventArgs.Empty);
        }

        private void BoxKeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || Properties.Mask.MaskType != MaskType.Numeric)
                return;
            int start = _box.SelectionStart;
            string text = _box.Text.Remove(start, _box.SelectionLength).Insert(start, e.KeyChar.ToString());
            if (!Properties.Mask.IsValidInput(text))
                e.Handled = true;
        }
    }
}
