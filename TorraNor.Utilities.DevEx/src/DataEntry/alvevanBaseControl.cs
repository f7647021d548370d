/*
 * Abstract data-entry row that places a prefix label, an editor of type T and a suffix label side
 * by side. The subclass supplies the editor through GetControlInstance and configures it through
 * SetControlOptions. The constructor calls these around InitializeComponent, which needs the
 * editor to exist already. BuildPrefix and BuildSuffix turn the label settings into text, and
 * Refresh then sets the editor and suffix positions from the widths. At run time the labels are
 * built on Load, while in design mode the prefix setters and most suffix setters rebuild at once.
 * Focus and mouse handlers give select-all-on-entry, and the error properties forward to an
 * optional DXErrorProvider.
 */
#region USING DIRECTIVES

using System.ComponentModel;
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

#endregion

namespace TorraNor.Utilities.DevEx.DataEntry
{
    /// <summary>
    /// T is constrained to TextEdit so the base can use Properties, SelectAll and the selection
    /// members on any editor. ToolboxItem(false) keeps this abstract base out of the toolbox.
    /// </summary>
    [DefaultProperty("Prefix")]
    [ToolboxItem(false)]
    public abstract class alvevanBaseControl<T> : DevExpress.XtraEditors.XtraUserControl where T : TextEdit 
    {
        #region METHODS

        /// <summary>
        /// Order matters. SetInstance must run first, because InitializeComponent dereferences
        /// _editControl.Properties and adds the editor to Controls. SetOptions runs last, so the
        /// subclass settings override the defaults written there, such as the 141x20 size and white
        /// back color. Both abstract calls run before the subclass constructor body, so they must
        /// not depend on fields set in that body.
        /// </summary>
        protected alvevanBaseControl()
        {
            SetInstance();
            InitializeComponent();
            SetOptions();
            _editControl.GotFocus += new EventHandler(EditControlGotFocus);
            _editControl.MouseUp += new MouseEventHandler(EditControlMouseUp);
            _editControl.Leave += new EventHandler(EditControlLeave);
            // Refreshes on every resize. In design mode userControl_Resize also refreshes, so a
            // design-time resize lays out twice.
            Resize += new EventHandler(alvevanBaseControl_Resize);
        }

        void alvevanBaseControl_Resize(object sender, EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Clearing the flag makes the next click after re-entering the control select all again.
        /// </summary>
        void EditControlLeave(object sender, EventArgs e)
        {
            if (DisableAutoSelect) return;
            _alreadyFocused = false;
        }

        /// <summary>
        /// Selects all only on the first mouse-up after entry, and only if the user did not drag a
        /// selection. For example, clicking into "abc" selects all of it, while a second click
        /// places the caret normally because the flag is now set.
        /// </summary>
        void EditControlMouseUp(object sender, MouseEventArgs e)
        {
            if (DisableAutoSelect)
                return;

            if (!_alreadyFocused && _editControl.SelectionLength == 0)
            {
                _alreadyFocused = true;
                _editControl.SelectAll();
            }
        }

        /// <summary>
        /// Entering by keyboard, with no mouse button down, selects all at once. Entering by mouse
        /// leaves the select-all to EditControlMouseUp, so the click that gave focus does not wipe
        /// the selection.
        /// </summary>
        void EditControlGotFocus(object sender, EventArgs e)
        {
            if (DisableAutoSelect)
            {
                // With auto-select off, the selection is reset and the caret moved to the end of
                // the text.
                _editControl.Reset();
                // The caret goes after the last character, so a text of length 5 gives
                // SelectionStart 5.
                _editControl.SelectionStart = _editControl.Text.Length;
            }
            else
            {
                if (Control.MouseButtons == MouseButtons.None)
                    _editControl.SelectAll();
            }
        }

        #endregion

        #region ABSTRACT PROTECTED METHODS
        public abstract T GetControlInstance();
        public abstract void SetControlOptions(T editControl);
        #endregion

        #region MEMBERS

        /// <summary>
        /// True from the first mouse-up select-all until the editor is left.
        /// </summary>
        private bool _alreadyFocused;
        protected bool _userClick = true;

        
        /// <summary>
        /// The error fields cache the last values set, so an ErrorType chosen before a provider
        /// exists is still applied when ErrorText is later set.
        /// </summary>
        protected DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider _errorProvider;
        protected DevExpress.XtraEditors.DXErrorProvider.ErrorType _errorType;
        protected T _editControl;
        protected string _errorText;
        protected DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider _validationProvider;

        #endregion

        #region PROPERTIES
        [System.ComponentModel.Category("TorraNor Settings")]
        [System.ComponentModel.Description("Do not automatically select the control's content by mouseclick.")]
        [System.ComponentModel.DefaultValue(false)]
        public bool DisableAutoSelect
        {
            get { return _DisableAutoSelect; }
            set { _DisableAutoSelect = value; }
        }
        private bool _DisableAutoSelect;

        /// <summary>
        /// Gives callers the concrete editor; Browsable(false) keeps it out of the property grid.
        /// </summary>
        [Browsable(false)]
        public T EditControl
        {
            get { return _editControl; }
        }

        [Browsable(false)]
        public RepositoryItemTextEdit Properties
        {
            get { return _editControl.Properties; }
        }
        
        [Category("TorraNor Settings")]
        [Description("The dxErrorProvider associated with this control.")]
        [DefaultValue(null)]
		public DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider ErrorProvider
		{
            get{return _errorProvider;}
			set{_errorProvider = value;  }
		}

		[Browsable(false)]
		public string ErrorText
        {
			// The value comes from the provider, not from _errorText, so without a provider this
			// always returns an empty string.
			get
			{
				if( _errorProvider != null)
					return _errorProvider.GetError(_editControl);
				return string.Empty;
			}
			// With no provider, or a null value, only the cached _errorText is reset to empty and
			// the provider is not touched. Otherwise the error is set and the last ErrorType is
			// applied to it.
			set
			{
                
			    if ( (_errorProvider != null) && (value != null))
				{
					_errorText = value;
					_errorProvider.SetError(_editControl,value);
					_errorProvider.SetErrorType(_editControl,_errorType);
				}
				else 
				{
					_errorText = string.Empty;
				}
			}
		}

		[Browsable(false)]
		public ErrorType ErrorType
		{
			// When a provider exists its stored type wins; otherwise the cached _errorType is
			// returned.
			get
			{
				if( _errorProvider != null)
					return _errorProvider.GetErrorType(_editControl);
				return _errorType;
			}
			set
			{
				if( _errorProvider != null)
				{
					_errorType = value;
					_errorProvider.SetErrorType(_editControl,value);
				}
				else _errorType = value;							
			}
		}
		
		/// <summary>
		/// Content serialization makes the designer write out the mask's sub-properties. The
		/// property has no setter, so the editor's own MaskProperties object is always the one
		/// edited.
		/// </summary>
		[Category("TorraNor Settings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("DevExpress.XtraEditors.Design.MaskEditor, DevExpress.XtraEditors.v8.2.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
        [Description("Set an editor Mask.  See http://tinyurl.com/dxmask for format information.")]
        public DevExpress.XtraEditors.Mask.MaskProperties Mask
        {
            get { return _editControl.Properties.Mask; }
        }

        [Category("TorraNor Settings")]
        [Description("Set the controls appearance.")]
        public AppearanceObject Appearance
        {
            get { return _editControl.Properties.Appearance; }
        }

        /// <summary>
        /// Setting this property also restyles the editor and removes it from the tab order.
        /// Reading it returns only the Properties.ReadOnly flag.
        /// </summary>
        [Category("TorraNor Settings")]
        [Description("Set the control read-only.")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return _editControl.Properties.ReadOnly; }
            set 
            {
                _editControl.Properties.ReadOnly = value;
                _editControl.Properties.UseParentBackground = value;
                // Read-only gives WhiteSmoke on DimGray, and editable gives White on Black. Either
                // way, any custom appearance colors set earlier are overwritten.
                _editControl.Properties.Appearance.BackColor = value ? Color.WhiteSmoke : Color.White;
                _editControl.Properties.Appearance.ForeColor = value ? Color.DimGray: Color.Black;
                TabStop = !value;
            }
        }

        /// <summary>
        /// This declaration hides the base Enabled, so code that holds the control as a plain
        /// Control reference skips the restyling below. Setting the current value returns early.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                if (value == base.Enabled)
                    return;

                base.Enabled = value;

                _editControl.Properties.Appearance.BackColor = Color.White;
                // When disabled, UseBackColor is turned off so the editor's own disabled look
                // shows. When enabled, the white back color is applied again.
                _editControl.Properties.Appearance.Options.UseBackColor = value;
            }
        }

        /// <summary>
        /// Default text is "label", so a freshly dropped control shows "label:" because PrefixColon
        /// is on by default.
        /// </summary>
        private string _prefix = "label";
        [Category("TorraNor Settings Label")]
        [DisplayName("Prefix Text")]
        [Description("Label to display before the edit control.")]
        public string Prefix
        {
            get { return _prefix; }
            set
            {
                _prefix = value;

                // Outside design mode the setter only stores the value; the label text is built in
                // userControl_Load. A change made after loading is stored but not shown by this
                // setter.
                if (DesignMode)
                {
                    BuildPrefix();
                    Refresh();
                }
            }
        }

        [Browsable(false)]
        public LabelControl PrefixControl
        {
            get { return lblPrefix; }
        }

        /// <summary>
        /// Backed by _prefixWidth, which defaults to 60. Any value of zero or less switches the
        /// prefix to automatic width.
        /// </summary>
        [Category("TorraNor Settings Label")]
        [DisplayName("Prefix Width (60)")]
        [DefaultValue(60)]
        [Description("Set a fixed Prefix width instead of it being calculated automatically.  Default is 60.")]
        public int PrefixWidth
        {
            get { return _prefixWidth; }
            set
            {
                _prefixWidth = value;

                if (DesignMode)
                {
                    BuildPrefix();
                    Refresh();
                }
            }
        }

        private bool _prefixColon = true;
        [Category("TorraNor Settings Label")]
        [DisplayName("Prefix Colon")]
        [Description("Display a colon automatically after the Prefix.")]
        [DefaultValue(true)]
        public bool PrefixColon
        {
            get { return _prefixColon; }
            set
            {
                _prefixColon = value;

                if (DesignMode)
                {
                    BuildPrefix();
                    Refresh();
                }
            }
        }

        private bool _prefixAlignLeft = false;
        [Category("TorraNor Settings Label")]
        [DisplayName("Prefix Align Left")]
        [DefaultValue(false)]
        [Description("Align the prefix left. Note: default is align right.")]
        public bool PrefixAlignLeft
        {
            get { return _prefixAlignLeft; }
            set
            {
                _prefixAlignLeft = value;

                if (DesignMode)
                {
                    BuildPrefix();
                    Refresh();
                }
            }
        }

        private string _suffix = string.Empty;
        [Category("TorraNor Settings Label")]
        [DisplayName("Suffix Text")]
        [Description("Label to display after the edit control.")]
        public string Suffix
        {
            get { return _suffix; }
            set
            {
                // Unlike the other label setters, this one rebuilds and refreshes in any mode.
                _suffix = value;
                BuildSuffix();
                Refresh();
            }
        }

        [Browsable(false)]
        public LabelControl SuffixControl
        {
            get { return lblSuffix; }
        }

        
        /// <summary>
        /// Zero means the suffix space comes from the label's own width in Refresh.
        /// </summary>
        private int _suffixWidth = 0;
        [Category("TorraNor Settings Label")]
        [DefaultValue(0)]
        [DisplayName("Suffix Width")]
        [Description("Set a fixed Suffix width instead of it being calculated automatically.")]
        public int SuffixWidth
        {
            get { return _suffixWidth; }
            set { _suffixWidth = value; if (DesignMode) Refresh(); }
        }
                

        private bool _suffixParentheses = true;
        [Category("TorraNor Settings Label")]
        [DisplayName("Suffix Parentheses Displayed")]
        [DefaultValue(true)]
        [Description("Display parentheses automatically around the Suffix.")]
        public bool SuffixParentheses
        {
            get { return _suffixParentheses; }
            set
            {
                _suffixParentheses = value;

                if (DesignMode)
                {
                    BuildSuffix();
                    Refresh();
                }
            }
        }

        private bool _suffixAlignRight = false;
        [Category("TorraNor Settings Label")]
        [Description("Align the Suffix right. Note: default is align left.")]
        [DefaultValue(false)]
        [DisplayName("Suffix Align Right")]
        public bool SuffixAlignRight
        {
            get { return _suffixAlignRight; }
            set
            {
                _suffixAlignRight = value;

                if (DesignMode)
                {
                    BuildSuffix();
                    Refresh();
                }
            }
        }

        #endregion

        #region PRIVATE METHODS

        

        /// <summary>
        /// Text first: a Prefix of "Name" with PrefixColon gives "Name:". With a fixed width of 60,
        /// the label becomes 56 wide, which leaves the 4-pixel gap before the editor that Refresh
        /// places at Left 60. HTML markup is allowed only when a fixed width is set.
        /// </summary>
        private void BuildPrefix()
        {
            if (string.IsNullOrEmpty(Prefix)) lblPrefix.Text = string.Empty;
            else if (PrefixColon) lblPrefix.Text = Prefix + ":";
            else lblPrefix.Text = Prefix;

            if (_prefixWidth > 0)
            {
                lblPrefix.AutoSizeMode = LabelAutoSizeMode.None;
                lblPrefix.Width = PrefixWidth - 4;
            }
            else
                lblPrefix.AutoSizeMode = LabelAutoSizeMode.Horizontal;

            lblPrefix.Appearance.TextOptions.HAlignment = (_prefixAlignLeft) ? HorzAlignment.Near : HorzAlignment.Far;
            lblPrefix.AllowHtmlString = (PrefixWidth > 0);
        }

        /// <summary>
        /// A Suffix of "kg" with parentheses gives "(kg)". base.Refresh only repaints and skips the
        /// layout override, so callers run Refresh themselves.
        /// </summary>
        private void BuildSuffix()
        {
            if (string.IsNullOrEmpty(Suffix)) lblSuffix.Text = string.Empty;
            else if (SuffixParentheses) lblSuffix.Text = string.Format("({0})", Suffix);
            else lblSuffix.Text = Suffix;

            base.Refresh();
        }

        /// <summary>
        /// Worked case: Width 251, PrefixWidth 60, SuffixWidth 0, Suffix "kg" with a 20-wide label.
        /// The editor gets Left 60 and Width 251-60-20-4=167, and the suffix goes to Left
        /// 227+2=229.
        /// </summary>
        public override void Refresh()
        {
            if (PrefixWidth > 0)
            {
                _editControl.Left = PrefixWidth;
            }
            else
            {
                if (string.IsNullOrEmpty(Prefix))
                    _editControl.Left = 0;
                else
                    _editControl.Left = lblPrefix.Width + 4;
            }

            // A fixed suffix width is subtracted as is. With Width 251, Left 60 and SuffixWidth
            // 40, the editor is 151 wide and a left-aligned suffix sits at 60+151+4=215. A
            // right-aligned suffix with 25 pixels of measured text sits at 251-25-4=222.
            if (SuffixWidth > 0)
            {
                _editControl.Width = Width - _editControl.Left - SuffixWidth;
                if (SuffixAlignRight)
                {
                    lblSuffix.Left = Width -GetControlTextLength(lblSuffix) - 4;
                }
                else
                {
                    if (PrefixWidth > 0)
                    {
                        lblSuffix.Left = PrefixWidth + _editControl.Width + 4;   
                    }
                    else
                    {
                        lblSuffix.Left = _editControl.Right + 4;
                    }
                }
            }
            else
            {
                if (string.IsNullOrEmpty(Suffix))
                    _editControl.Width = Width - _editControl.Left;
                else
                {
                    _editControl.Width = Width - _editControl.Left - lblSuffix.Width - 4;
                    lblSuffix.Left = _editControl.Right + 2;
                }
            }

            // The row's height follows the editor's height, so the control cannot be taller than
            // its editor.
            Height = _editControl.Height;
            
            base.Refresh();
        }

        /// <summary>
        /// Returns the editor's bindings, so bindings added here attach to the editor. This
        /// declaration hides the user control's own DataBindings, which a Control reference still
        /// reaches.
        /// </summary>
        public ControlBindingsCollection DataBindings
        {
            get { return _editControl.DataBindings; }
        }

        public ControlBindingsCollection PrefixDataBindings
        {
            get { return lblPrefix.DataBindings; }
        }

        public ControlBindingsCollection SuffixDataBindings
        {
            get { return lblSuffix.DataBindings; }
        }

        /// <summary>
        /// Measures the rendered width of the text in the control's font. Convert.ToInt32 rounds
        /// the float to the nearest integer, and the using block disposes the Graphics.
        /// </summary>
        private int GetControlTextLength(Control control)
        {
            int result;
            using (Graphics graphics = CreateGraphics())
            {
                result = Convert.ToInt32(graphics.MeasureString(control.Text,
                    control.Font).Width);
            }
            return result;
        }

        /// <summary>
        /// Fails early with a clear exception if the subclass returns null, before
        /// InitializeComponent would fail on it.
        /// </summary>
        private void SetInstance()
        {
            _editControl = GetControlInstance();

            if (_editControl == null)
                throw new ApplicationException("Unable to create Control");
        }

        private void SetOptions()
        {
            SetControlOptions(_editControl);
        }

        /// <summary>
        /// The run-time path that turns the stored label settings into text and lays out the row
        /// once the control loads.
        /// </summary>
        private void userControl_Load(object sender, EventArgs e)
        {
            BuildPrefix();
            BuildSuffix();
            Refresh();
        }

        /// <summary>
        /// Refreshes only in design mode; at run time the Resize handler added in the constructor
        /// covers this.
        /// </summary>
        private void userControl_Resize(object sender, EventArgs e)
        {
            if (DesignMode) Refresh();
        }
        
        #endregion

        #region Component Designer generated code
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSuffix = new DevExpress.XtraEditors.LabelControl();
            this.lblPrefix = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this._editControl.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSuffix
            // 
            this.lblSuffix.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblSuffix.Location = new System.Drawing.Point(218, 3);
            this.lblSuffix.Margin = new System.Windows.Forms.Padding(0);
            this.lblSuffix.Name = "lblSuffix";
            this.lblSuffix.Size = new System.Drawing.Size(28, 13);
            this.lblSuffix.TabIndex = 0;
            this.lblSuffix.Text = "Suffix";
            // 
            // lblPrefix
            // 
            this.lblPrefix.Appearance.Options.UseTextOptions = true;
            this.lblPrefix.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPrefix.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblPrefix.Location = new System.Drawing.Point(0, 3);
            this.lblPrefix.Name = "lblPrefix";
            this.lblPrefix.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.lblPrefix.Size = new System.Drawing.Size(29, 14);
            this.lblPrefix.TabIndex = 2;
            this.lblPrefix.Text = "Prefix";
            // 
            // _editControl
            // 
            this._editControl.Location = new System.Drawing.Point(69, 0);
            this._editControl.Name = "_editControl";
            this._editControl.Size = new System.Drawing.Size(141, 20);
            this._editControl.TabIndex = 3;
            this._editControl.Properties.Appearance.BackColor = Color.White;
            // 
            // AlvevanBaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(_editControl);
            this.Controls.Add(lblSuffix);
            this.Controls.Add(lblPrefix);
            this.Name = "AlvevanBaseControl";
            this.Size = new System.Drawing.Size(251, 21);
            this.Load += new System.EventHandler(this.userControl_Load);
            this.Resize += new System.EventHandler(this.userControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._editControl.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
		
        #endregion

        #region MEMBERS
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The two labels are created in InitializeComponent; only the Build methods change their
        /// text.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lblSuffix;
        private DevExpress.XtraEditors.LabelControl lblPrefix;

        /// <summary>
        /// Defaults to 60 to match DefaultValue(60) on PrefixWidth. BuildPrefix reads this field
        /// directly.
        /// </summary>
        int _prefixWidth = 60;

        #endregion





    }
}
