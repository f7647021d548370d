// Stand-in for DevExpress (containers, labels, buttons, check edit and enums of
// DevExpress.XtraEditors), written from this project's callers only. Not DevExpress code.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum HighlightStyle
    {
        Default,
        Skinned
    }

    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    /// <summary>A user control with a tooltip.</summary>
    public class XtraUserControl : UserControl
    {
        private ToolTip _toolTip;
        private string _toolTipText = string.Empty;

        public string ToolTip
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value ?? string.Empty;
                if (_toolTip == null)
                    _toolTip = new ToolTip();
                _toolTip.SetToolTip(this, _toolTipText);
            }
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

    public class XtraForm : Form
    {
    }

    /// <summary>A push button (also an IButtonControl for AcceptButton/CancelButton).</summary>
    public class SimpleButton : Button
    {
        /// <summary>
        /// This stub builds on the WinForms Button, so its look and its image, sizing and click
        /// handling are those of Button; DevExpress's SimpleButton is a skin-painted control of its
        /// own, not a Button.
        /// </summary>
        public SimpleButton()
        {
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }
    }

    /// <summary>
    /// A label coloured and aligned by Appearance. AutoSizeMode: Default/Horizontal make the width
    /// follow the text at once, Vertical wraps the text at the set width and grows the height,
    /// None keeps the size. With AllowHtmlString markup tags are stripped from the text.
    /// </summary>
    public class LabelControl : Label
    {
        private static readonly Regex Tags = new Regex("<[^>]*>");
        private LabelAutoSizeMode _autoSizeMode;
        private bool _allowHtmlString;
        private string _rawText = string.Empty;

        public LabelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { ApplyAppearance(); };
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; private set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return _autoSizeMode; }
            set
            {
                _autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        public bool AllowHtmlString
        {
            get { return _allowHtmlString; }
            set
            {
                _allowHtmlString = value;
                Text = _rawText;
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                _rawText = value ?? string.Empty;
                // Tags are removed rather than rendered, so <b>Total</b> shows as plain Total,
                // where DevExpress draws the tags as formatting. Any text from a < up to the next
                // > is dropped.
                base.Text = _allowHtmlString ? Tags.Replace(_rawText, string.Empty) : _rawText;
                FitHeight();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitHeight();
        }

        /// <summary>In Vertical mode, the height of the text wrapped at the current width.</summary>
        private void FitHeight()
        {
            if (_autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0)
                return;
            int textWidth = Math.Max(1, Width - Padding.Horizontal);
            Size size = TextRenderer.MeasureText(base.Text.Length == 0 ? " " : base.Text, Font,
                new Size(textWidth, int.MaxValue), TextFormatFlags.WordBreak);
            int height = size.Height + Padding.Vertical;
            if (Height != height)
                Height = height;
        }

        private void ApplyAppearance()
        {
            if (Appearance.Options.UseBackColor)
                BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor)
                ForeColor = Appearance.ForeColor;
            switch (Appearance.TextOptions.HAlignment)
            {
                case HorzAlignment.Far:
                    TextAlign = ContentAlignment.TopRight;
                    break;
                default:
                    TextAlign = ContentAlignment.TopLeft;
                    break;
            }
        }
    }

    /// <summary>A panel with a border unless BorderStyle is NoBorder.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles _borderStyle;

        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public new BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D
                    : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A panel with a caption strip (its Text) along the top; docked children stay below it.</summary>
    public class GroupControl : PanelControl
    {
        private const int CaptionHeight = 20;

        public GroupControl()
        {
            Padding = new Padding(2, CaptionHeight + 2, 2, 2);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle caption = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, caption);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(4, 0, caption.Width - 4, CaptionHeight),
                ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    /// <summary>
    /// A check box editor: Checked and EditValue (a bool) are kept in step and CheckedChanged is
    /// raised when either changes, by code or by a click. Text is the caption (Properties.Caption).
    /// </summary>
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox _box;

        public CheckEdit()
        {
            _box = new CheckBox();
            _box.Dock = DockStyle.Fill;
            _box.CheckedChanged += delegate { EditValue = _box.Checked; };
            Controls.Add(_box);
            Size = new Size(75, 19);
            EditValue = false;
        }

        public event EventHandler CheckedChanged;

        public new RepositoryItemCheckEdit Properties
        {
            get { return (RepositoryItemCheckEdit)base.Properties; }
        }

        public bool Checked
        {
            get { return EditValue is bool && (bool)EditValue; }
            set { EditValue = value; }
        }

        public override string Text
        {
            get { return Properties.Caption; }
            set { Properties.Caption = value; }
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemCheckEdit();
        }

        protected override object NormalizeEditValue(object value)
        {
            // Every value becomes a bool here: null and DBNull give false, and anything else goes
            // through Convert.ToBoolean, so 1 gives true and a string other than True or False
            // throws; DevExpress's CheckEdit instead compares EditValue with
            // Properties.ValueChecked and ValueUnchecked.
            return value is bool ? value : (object)(value != null && !(value is DBNull) && Convert.ToBoolean(value));
        }

        protected override void OnEditValueSet()
        {
            if (_box != null)
                _box.Checked = Checked;
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            if (CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
        }

        protected override void OnPropertiesChanged()
        {
            if (_box != null && _box.Text != Properties.Caption)
            {
                _box.Text = Properties.Caption;
                OnTextChanged(EventArgs.Empty);
            }
            base.OnPropertiesChanged();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (_box.CanFocus)
                _box.Focus();
        }
    }
}
