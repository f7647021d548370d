/*
 * Lays out a labelled host for an edit control, with a prefix label on the left, a panel for the
 * editor in the middle and a suffix label on the right. Property setters store their values. Only
 * in design mode do they rebuild the affected label and call Refresh, so the design surface
 * updates at once. At run time the Load handler builds both labels and then lays them out.
 * BuildPrefix and BuildSuffix set label text, sizing and alignment, and Refresh then positions the
 * panel and suffix from the resulting label widths, so it must run after them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using TorraNor.Utilities.DevEx.DataEntry.Designers;

namespace TorraNor.Utilities.DevEx.DataEntry
{
    [ToolboxItemAttribute(true)]
    [Designer(typeof(alvevanContainerControlDesigner))]
    [ToolboxBitmap(typeof(alvevanContainerControl), "Icons.PanelControl.bmp")]
    public partial class alvevanContainerControl : XtraUserControl
    {
        /// <summary>
        /// Initial values match the DefaultValue attributes where one is given, so the designer
        /// does not serialize a property left at its default.
        /// </summary>
        private string _prefix = "label";
        private int _prefixWidth = 60;
        private bool _prefixColon = true;
        private bool _prefixAlignLeft = false;
        private string _suffix = string.Empty;
        private int _suffixWidth = 0;
        private bool _suffixParentheses = true;
        private bool _suffixAlignRight = false;


        #region Properties



        /// <summary>
        /// Content serialization makes the designer write the panel's own properties and children
        /// into the host's code rather than assign a new panel.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PanelControl Panel
        {
            get
            {
                return controlContainerPanel;
            }
            set
            {
                controlContainerPanel = value;
            }
        }






        [DisplayName("Prefix Text")]
        [Category("TorraNor Settings")]
        [Description("Label to display before the edit control.")]
        public string Prefix
        {
            get
            {
                return _prefix;
            }
            set
            {
                _prefix = value;

                // At run time no layout happens here. A value set before Load is applied when
                // userControl_Load builds the labels.
                if (DesignMode)
                {
                    BuildPrefix();
                    Refresh();
                }
            }
        }

        [Category("TorraNor Settings")]
        [DisplayName("Prefix Width (60)")]
        [Description("Set a fixed Prefix width instead of it being calculated automatically.  Default is 60.")]
        [DefaultValue(60)]
        public int PrefixWidth
        {
            get
            {
                return _prefixWidth;
            }
            set
            {
                // A value of 0 or less switches the prefix label to horizontal auto-size. See
                // BuildPrefix and Refresh.
                _prefixWidth = value;

                if (DesignMode)
                {
                    BuildPrefix();
                    Refresh();
                }
            }
        }

        [Description("Display a colon automatically after the Prefix.")]
        [DefaultValue(true)]
        [Category("TorraNor Settings")]
        [DisplayName("Prefix Colon")]
        public bool PrefixColon
        {
            get
            {
                return _prefixColon;
            }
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

        [Category("TorraNor Settings")]
        [DisplayName("Prefix Align Left")]
        [DefaultValue(false)]
        [Description("Align the prefix left. Note: default is align right.")]
        public bool PrefixAlignLeft
        {
            get
            {
                return _prefixAlignLeft;
            }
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





        [Description("Label to display after the date.")]
        [DisplayName("Suffix Text")]
        [Category("TorraNor Settings")]
        public string Suffix 
        {
            get
            {
                return _suffix;
            }
            set
            {
                _suffix = value;

                if (DesignMode)
                {
                    BuildSuffix();
                    Refresh();
                }
            }
        }

        [Category("TorraNor Settings")]
        [Description("Set a fixed Suffix width instead of it being calculated automatically.")]
        [DefaultValue(0)]
        [DisplayName("Suffix Width")]
        public int SuffixWidth
        {
            get
            {
                return _suffixWidth;
            }
            set
            {
                _suffixWidth = value;
                // Width affects only layout, not label text, so no Build call is needed.
                if (DesignMode) Refresh();
            }
        }

        [DefaultValue(true)]
        [DisplayName("Suffix Parentheses Displayed")]
        [Category("TorraNor Settings")]
        [Description("Display parentheses automatically around the Suffix.")]
        public bool SuffixParentheses
        {
            get
            {
                return _suffixParentheses;
            }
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

        [DisplayName("Suffix Align Right")]
        [Description("Align the Suffix right. Note: default is align left.")]
        [Category("TorraNor Settings")]
        [DefaultValue(false)]
        public bool SuffixAlignRight
        {
            get
            {
                return _suffixAlignRight;
            }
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




        public alvevanContainerControl()
        {
            InitializeComponent();
        }


        #region Methods
        private void BuildPrefix()
        {
            // A null or empty Prefix clears the label whatever PrefixColon says. Otherwise "Name"
            // becomes "Name:" when the colon is on.
            if (string.IsNullOrEmpty(Prefix))
                lblPrefix.Text = string.Empty;
            else
            {
                if (PrefixColon)
                    lblPrefix.Text = Prefix + ":";
                else
                    lblPrefix.Text = Prefix;
            }

            // A fixed width keeps 4 pixels of the prefix column as a gap. With the default of 60,
            // the label is 56 wide and Refresh puts the panel at 60.
            if (_prefixWidth > 0)
            {
                lblPrefix.AutoSizeMode = LabelAutoSizeMode.None;
                lblPrefix.Width = PrefixWidth - 4;
            }
            else
                lblPrefix.AutoSizeMode = LabelAutoSizeMode.Horizontal;

            lblPrefix.Appearance.TextOptions.HAlignment = _prefixAlignLeft ? HorzAlignment.Near : HorzAlignment.Far;
            // HTML markup in the prefix is rendered only when a fixed prefix width is set.
            lblPrefix.AllowHtmlString = PrefixWidth > 0;
        }

        private void BuildSuffix()
        {
            // For example, Suffix "kg" shows as "(kg)" with SuffixParentheses on and as "kg" with
            // it off. Null or empty clears the label.
            if (string.IsNullOrEmpty(Suffix))
                lblSuffix.Text = string.Empty;
            else
            {
                if (SuffixParentheses)
                    lblSuffix.Text = string.Format("({0})", Suffix);
                else
                    lblSuffix.Text = Suffix;
            }
            // base.Refresh only repaints. The layout override below is not run from here.
            base.Refresh();
        }

        public override void Refresh()
        {
            // The panel's left edge is the fixed prefix width if one is set, 0 when there is no
            // prefix, or else the auto-sized label width plus 4.
            if (PrefixWidth > 0)
                controlContainerPanel.Left = PrefixWidth;
            else if (string.IsNullOrEmpty(Prefix))
                controlContainerPanel.Left = 0;
            else
                controlContainerPanel.Left = lblPrefix.Width + 4;

            // Fixed suffix width example: control width 251, panel left 60 and SuffixWidth 40 give
            // a panel 151 wide, and a left-aligned suffix starts at 60 + 151 + 4 = 215.
            if (SuffixWidth > 0)
            {
                controlContainerPanel.Width = Width - controlContainerPanel.Left - SuffixWidth;
                // Right alignment measures the suffix text and places it 4 pixels in from the
                // control's right edge.
                if (SuffixAlignRight)
                    lblSuffix.Left = Width - GetControlTextLength(lblSuffix) - 4;
                else
                {
                    if (PrefixWidth > 0)
                        lblSuffix.Left = PrefixWidth + controlContainerPanel.Width  + 4;
                    else
                        lblSuffix.Left = controlContainerPanel.Right + 4;
                }
            }
            else if (string.IsNullOrEmpty(Suffix))
                controlContainerPanel.Width = Width - controlContainerPanel.Left;
            else
            {
                // Without a fixed suffix width, the panel leaves room for the label's current
                // width plus 4, and the label sits 2 pixels after the panel.
                controlContainerPanel.Width = Width - controlContainerPanel.Left - lblSuffix.Width - 4;
                lblSuffix.Left = controlContainerPanel.Right + 2  ;
            }

            // The control's height follows the panel, so the embedded editor decides the row
            // height.
            Height = controlContainerPanel.Height;
            base.Refresh();
        }

        /// <summary>
        /// Measures the control's text width in pixels with this control's graphics and rounds the
        /// float result. The Graphics object is disposed on each call.
        /// </summary>
        private int GetControlTextLength(Control control)
        {
            int w;
            using (Graphics graphics = CreateGraphics())
            {
                w = Convert.ToInt32(graphics.MeasureString(control.Text, control.Font).Width);
            }
            return w;
        }
        #endregion

        
        #region Events

        private void userControl_Load(object sender, EventArgs e)
        {
            // The labels' text and sizing must be set before Refresh reads their widths.
            BuildPrefix();
            BuildSuffix();
            Refresh();
        }

        private void userControl_Resize(object sender, EventArgs e)
        {
            // At run time a resize does not re-lay out the panel or labels.
            if (DesignMode) Refresh();
        }

        #endregion

    }
}
