using System;
using System.ComponentModel;
namespace TorraNor.Utilities.DevEx.DataEntry
{
  /// <summary>
  /// This is a DevEx group control with a check box.  If the CheckBox is unchecked all child controls are disabled.
  /// </summary>
  [Designer(typeof(Designers.alvevanCheckedGroupControlDesigner)),
  DefaultBindingProperty("Heading")]
  public partial class alvevanCheckedGroupControl
  {
    #region Events

    /// <summary>
    /// Event raised when the value changes.
    /// </summary>
    public event EventHandler<TorraNor.Utilities.DataEntry.alvevanTextChangedEventArgs> ValueChanged;

    #endregion

    #region Properties

    [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public DevExpress.XtraEditors.PanelControl Panel
    {
      get { return controlContainerPanel; }
      set { controlContainerPanel = value; }
    }

    [Description("Specifies the group control title."),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
    Category("TorraNor Settings")]
    public string Heading
    {
      get
      {
        return _heading;
      }
      set
      {
        _heading = value;
        this.cbxEnabled.Text = value;
      }
    }

    [DefaultValue(true),
    Description("Specifies if the group control is checked or unchecked."),
    Category("TorraNor Settings")]
    public bool Checked
    {
      get
      {
        return this.cbxEnabled.Checked;
      }
      set
      {
        // Setting the check box triggers the cbxEnabled_CheckedChanged method.  The flag marks
        // the change as not made by the user while the value changed event is raised.
        _userClick = false;
        this.cbxEnabled.Checked = value;
        _userClick = true;
        SetChildControls(value);
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Sets our child controls to enable or disable.
    /// </summary>
    /// <param name="isEnabled">True to enable otherwise false.</param>
    private void SetChildControls(bool isEnabled)
    {
      this.controlContainerPanel.Enabled = isEnabled;
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Fired when the check box control changes.
    /// </summary>
    /// <param name="sender">Check Box.</param>
    /// <param name="e">Event args.</param>
    private void cbxEnabled_CheckedChanged(object sender, EventArgs e)
    {
      SetChildControls(this.cbxEnabled.Checked);
      // Send a value changed event so the app can refresh values as needed.
      if (ValueChanged != null)
        ValueChanged(this, new TorraNor.Utilities.DataEntry.alvevanTextChangedEventArgs(_userClick));
    }

    #endregion

    #region Component Designer generated code

    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraEditors.GroupControl groupControl1;
    protected DevExpress.XtraEditors.PanelControl controlContainerPanel;
    internal DevExpress.XtraEditors.CheckEdit cbxEnabled;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
      this.controlContainerPanel = new DevExpress.XtraEditors.PanelControl();
      this.cbxEnabled = new DevExpress.XtraEditors.CheckEdit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
      this.groupControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.controlContainerPanel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxEnabled.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // groupControl1
      // 
      this.groupControl1.Controls.Add(this.controlContainerPanel);
      this.groupControl1.Controls.Add(this.cbxEnabled);
      this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupControl1.Location = new System.Drawing.Point(0, 0);
      this.groupControl1.Name = "groupControl1";
      this.groupControl1.Size = new System.Drawing.Size(205, 227);
      this.groupControl1.TabIndex = 0;
      // 
      // controlContainerPanel
      // 
      this.controlContainerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.controlContainerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.controlContainerPanel.Location = new System.Drawing.Point(2, 22);
      this.controlContainerPanel.Name = "controlContainerPanel";
      this.controlContainerPanel.Size = new System.Drawing.Size(201, 203);
      this.controlContainerPanel.TabIndex = 1;
      // 
      // cbxEnabled
      // 
      this.cbxEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.cbxEnabled.EditValue = true;
      this.cbxEnabled.Location = new System.Drawing.Point(5, 2);
      this.cbxEnabled.Name = "cbxEnabled";
      this.cbxEnabled.Properties.Caption = "Title";
      this.cbxEnabled.Size = new System.Drawing.Size(195, 18);
      this.cbxEnabled.TabIndex = 0;
      this.cbxEnabled.ToolTip = "Enable or Disable Panel";
      this.cbxEnabled.CheckedChanged += new System.EventHandler(this.cbxEnabled_CheckedChanged);
      // 
      // alvevanCheckedGroupControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupControl1);
      this.Name = "alvevanCheckedGroupControl";
      this.Size = new System.Drawing.Size(205, 227);
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
      this.groupControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.controlContainerPanel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxEnabled.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
