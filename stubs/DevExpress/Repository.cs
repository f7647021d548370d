// Stand-in for DevExpress (namespace DevExpress.XtraEditors.Repository), written from this
// project's callers only. Not DevExpress code: just the members parts 001 and 002 call.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The settings object behind an editor's Properties. Every change raises PropertiesChanged,
    /// on which the owning editor applies the settings again.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public event EventHandler PropertiesChanged;

        /// <summary>
        /// BeginInit does nothing in this stub, so each setter called between BeginInit and EndInit
        /// still raises PropertiesChanged at once, and EndInit raises it once more; DevExpress's
        /// BeginInit holds change notifications back until EndInit.
        /// </summary>
        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
            OnPropertiesChanged();
        }

        protected internal void OnPropertiesChanged()
        {
            if (PropertiesChanged != null)
                PropertiesChanged(this, EventArgs.Empty);
        }

        protected void OnPropertiesChanged(object sender, EventArgs e)
        {
            OnPropertiesChanged();
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool _readOnly;
        private bool _useParentBackground;
        private char _passwordChar;

        public RepositoryItemTextEdit()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += OnPropertiesChanged;
            Mask = new MaskProperties();
            Mask.Changed += OnPropertiesChanged;
            DisplayFormat = new FormatInfo();
            DisplayFormat.Changed += OnPropertiesChanged;
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; OnPropertiesChanged(); }
        }

        /// <summary>When true and no back colour is set, the editor takes its parent's background.</summary>
        public bool UseParentBackground
        {
            get { return _useParentBackground; }
            set { _useParentBackground = value; OnPropertiesChanged(); }
        }

        public char PasswordChar
        {
            get { return _passwordChar; }
            set { _passwordChar = value; OnPropertiesChanged(); }
        }

        public AppearanceObject Appearance { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MaskProperties Mask { get; private set; }

        public FormatInfo DisplayFormat { get; private set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles _textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.Changed += OnPropertiesChanged;
        }

        public EditorButtonCollection Buttons { get; private set; }

        /// <summary>DisableTextEditor: the text cannot be typed, only picked.</summary>
        public TextEditStyles TextEditStyle
        {
            get { return _textEditStyle; }
            set { _textEditStyle = value; OnPropertiesChanged(); }
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemCalcEdit : RepositoryItemPopupBase
    {
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection();
            Items.Changed += OnPropertiesChanged;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ComboBoxItemCollection Items { get; private set; }

        public HighlightStyle HighlightedItemStyle { get; set; }
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        private object _dataSource;
        private string _displayMember = string.Empty;
        private string _valueMember = string.Empty;
        private string _nullText = string.Empty;

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; OnPropertiesChanged(); }
        }

        public string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        public string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        /// <summary>The text shown while EditValue is null.</summary>
        public string NullText
        {
            get { return _nullText; }
            set { _nullText = value ?? string.Empty; OnPropertiesChanged(); }
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public RepositoryItemLookUpEdit()
        {
            Columns = new LookUpColumnInfoCollection();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LookUpColumnInfoCollection Columns { get; private set; }

        /// <summary>Width of the drop-down list; 0 or less means the editor's width.</summary>
        public int PopupWidth { get; set; }

        public SearchMode SearchMode { get; set; }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private bool _isFloatValue = true;
        private decimal _minValue;
        private decimal _maxValue;

        /// <summary>False: the value is rounded to a whole number.</summary>
        public bool IsFloatValue
        {
            get { return _isFloatValue; }
            set { _isFloatValue = value; OnPropertiesChanged(); }
        }

        /// <summary>With MinValue, the range of the value; 0 and 0 mean no limit.</summary>
        public decimal MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; OnPropertiesChanged(); }
        }

        public decimal MinValue
        {
            get { return _minValue; }
            set { _minValue = value; OnPropertiesChanged(); }
        }

        /// <summary>The value kept within the limits, rounded unless IsFloatValue.</summary>
        public decimal Constrain(decimal value)
        {
            if (!_isFloatValue)
                value = Math.Round(value, MidpointRounding.AwayFromZero);
            if ((_minValue != 0 || _maxValue != 0) && _minValue <= _maxValue)
                value = Math.Max(_minValue, Math.Min(_maxValue, value));
            return value;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption = string.Empty;

        public string Caption
        {
            get { return _caption; }
            set { _caption = value ?? string.Empty; OnPropertiesChanged(); }
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private bool _showTitle;

        /// <summary>Shows the percentage on the bar.</summary>
        public bool ShowTitle
        {
            get { return _showTitle; }
            set { _showTitle = value; OnPropertiesChanged(); }
        }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
    }
}
