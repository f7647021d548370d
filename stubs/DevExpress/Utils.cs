// Stand-in for DevExpress (namespace DevExpress.Utils), written from this project's callers only.
// Not DevExpress code: just the members parts 001 and 002 call.
using System;
using System.Drawing;
using System.Globalization;

namespace DevExpress.Utils
{
    public enum HorzAlignment
    {
        Default,
        Near,
        Far
    }

    public enum WordWrap
    {
        Default,
        Wrap
    }

    public enum FormatType
    {
        None,
        Numeric,
        DateTime
    }

    /// <summary>Which appearance settings are in force.</summary>
    public class AppearanceOptions
    {
        private readonly AppearanceObject _owner;
        private bool _useBackColor;
        private bool _useForeColor;
        private bool _useTextOptions;

        internal AppearanceOptions(AppearanceObject owner)
        {
            _owner = owner;
        }

        public bool UseBackColor
        {
            get { return _useBackColor; }
            set { _useBackColor = value; _owner.OnChanged(); }
        }

        public bool UseForeColor
        {
            get { return _useForeColor; }
            set { _useForeColor = value; _owner.OnChanged(); }
        }

        public bool UseTextOptions
        {
            get { return _useTextOptions; }
            set { _useTextOptions = value; _owner.OnChanged(); }
        }
    }

    /// <summary>Text alignment and wrapping of an appearance.</summary>
    public class TextOptions
    {
        private readonly AppearanceObject _owner;
        private HorzAlignment _hAlignment;
        private WordWrap _wordWrap;

        internal TextOptions(AppearanceObject owner)
        {
            _owner = owner;
        }

        public HorzAlignment HAlignment
        {
            get { return _hAlignment; }
            set { _hAlignment = value; _owner.OnChanged(); }
        }

        public WordWrap WordWrap
        {
            get { return _wordWrap; }
            set { _wordWrap = value; _owner.OnChanged(); }
        }
    }

    /// <summary>
    /// Colours and text options of a control or grid part. Setting a colour switches its Use flag
    /// on; Changed tells the owner to repaint.
    /// </summary>
    public class AppearanceObject
    {
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
            TextOptions = new TextOptions(this);
        }

        public event EventHandler Changed;

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }

        public Color BackColor
        {
            get { return _backColor; }
            set
            {
                _backColor = value;
                Options.UseBackColor = !value.IsEmpty;
            }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set
            {
                _foreColor = value;
                Options.UseForeColor = !value.IsEmpty;
            }
        }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>The display format of an editor: the shown text is value.ToString(FormatString).</summary>
    public class FormatInfo
    {
        private FormatType _formatType;
        private string _formatString = string.Empty;

        public event EventHandler Changed;

        public FormatType FormatType
        {
            get { return _formatType; }
            set { _formatType = value; OnChanged(); }
        }

        public string FormatString
        {
            get { return _formatString; }
            set { _formatString = value ?? string.Empty; OnChanged(); }
        }

        /// <summary>
        /// This stub uses only FormatType and FormatString: a non-empty FormatString goes straight
        /// to IFormattable.ToString with the current culture. A plain string such as n2 works as in
        /// DevExpress, but a composite string such as {0:n2}, which DevExpress also accepts, is
        /// read here as a custom format.
        /// </summary>
        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            IFormattable formattable = value as IFormattable;
            if (_formatType != FormatType.None && _formatString.Length > 0 && formattable != null)
                return formattable.ToString(_formatString, CultureInfo.CurrentCulture);
            return value.ToString();
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
