/*
 * Lets the user pick an application-wide DevExpress style and skin. On load it copies the current
 * default look and feel into a snapshot, then fills both combo boxes from alvevanDXLookAndFeel and
 * selects the current values. Each selection is applied at once through alvevanDXLookAndFeel.
 * Cancel copies the snapshot back into the default, while Ok closes with DialogResult.OK and keeps
 * what was applied.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace TorraNor.Utilities.DevEx.LookAndFeel
{
  internal class alvevanDXLookAndFeelDialog : DevExpress.XtraEditors.XtraForm
  {
    private Label lblHelp;
    private DevExpress.XtraEditors.ComboBoxEdit dxcSkins;
    private Label lblSkin;
    private DevExpress.XtraEditors.SimpleButton dxbOk;
    private DevExpress.XtraEditors.SimpleButton dxbCancel;
    private DevExpress.XtraEditors.ComboBoxEdit dxcStyles;
    private Label lblStyle;

    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Snapshot of the default look and feel taken on load; Cancel restores from it.
    /// </summary>
    private DevExpress.LookAndFeel.UserLookAndFeel _savedLookAndFeel = null;

    public alvevanDXLookAndFeelDialog()
    {
      InitializeComponent();
    }

    protected  override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.lblHelp = new System.Windows.Forms.Label();
      this.dxcSkins = new DevExpress.XtraEditors.ComboBoxEdit();
      this.lblSkin = new System.Windows.Forms.Label();
      this.dxcStyles = new DevExpress.XtraEditors.ComboBoxEdit();
      this.lblStyle = new System.Windows.Forms.Label();
      this.dxbOk = new DevExpress.XtraEditors.SimpleButton();
      this.dxbCancel = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.dxcSkins.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dxcStyles.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // lblHelp
      // 
      this.lblHelp.Location = new System.Drawing.Point(12, 9);
      this.lblHelp.Name = "lblHelp";
      this.lblHelp.Size = new System.Drawing.Size(311, 124);
      this.lblHelp.TabIndex = 0;
      this.lblHelp.Text = "This dialog...";
        // 
        // dxcSkins
        // 
        this.dxcSkins.EditValue = "";
        this.dxcSkins.Location = new System.Drawing.Point(97, 180);
        this.dxcSkins.Name = "dxcSkins";
        this.dxcSkins.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.dxcSkins.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.dxcSkins.Size = new System.Drawing.Size(226, 20);
        this.dxcSkins.TabIndex = 5;
        this.dxcSkins.SelectedIndexChanged += new System.EventHandler(this.dxcSkins_SelectedIndexChanged);
        // 
        // lblSkin
        // 
        this.lblSkin.Location = new System.Drawing.Point(7, 181);
        this.lblSkin.Name = "lblSkin";
        this.lblSkin.Size = new System.Drawing.Size(84, 16);
        this.lblSkin.TabIndex = 4;
        this.lblSkin.Text = "Skin Name:";
        this.lblSkin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // dxcStyles
        // 
        this.dxcStyles.EditValue = "";
        this.dxcStyles.Location = new System.Drawing.Point(97, 154);
        this.dxcStyles.Name = "dxcStyles";
        this.dxcStyles.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.dxcStyles.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.dxcStyles.Size = new System.Drawing.Size(226, 20);
        this.dxcStyles.TabIndex = 9;
        this.dxcStyles.SelectedIndexChanged += new System.EventHandler(this.dxcStyles_SelectedIndexChanged);
        // 
        // lblStyle
        // 
        this.lblStyle.Location = new System.Drawing.Point(25, 155);
        this.lblStyle.Name = "lblStyle";
        this.lblStyle.Size = new System.Drawing.Size(66, 16);
        this.lblStyle.TabIndex = 8;
        this.lblStyle.Text = "Style:";
        this.lblStyle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // dxbOk
        // 
        this.dxbOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.dxbOk.Image = global::TorraNor.Utilities.DevEx.Properties.Resources.ok1;
        this.dxbOk.Location = new System.Drawing.Point(167, 215);
        this.dxbOk.Name = "dxbOk";
        this.dxbOk.Size = new System.Drawing.Size(75, 23);
        this.dxbOk.TabIndex = 7;
        this.dxbOk.Text = "Ok";
        // 
        // dxbCancel
        // 
        this.dxbCancel.Image = global::TorraNor.Utilities.DevEx.Properties.Resources.Cancel;
        this.dxbCancel.Location = new System.Drawing.Point(248, 215);
        this.dxbCancel.Name = "dxbCancel";
        this.dxbCancel.Size = new System.Drawing.Size(75, 23);
        this.dxbCancel.TabIndex = 6;
        this.dxbCancel.Text = "Cancel";
        this.dxbCancel.Click += new System.EventHandler(this.dxbCancel_Click);
        // 
        // alvevanDXLookAndFeelDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(335, 252);
        this.ControlBox = false;
        this.Controls.Add(this.dxcStyles);
        this.Controls.Add(this.lblStyle);
        this.Controls.Add(this.dxbOk);
        this.Controls.Add(this.dxbCancel);
        this.Controls.Add(this.dxcSkins);
        this.Controls.Add(this.lblSkin);
        this.Controls.Add(this.lblHelp);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = "alvevanDXLookAndFeelDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Look And Feel";
        this.Load += new System.EventHandler(this.alvevanDXLookAndFeel_Load);
        ((System.ComponentModel.ISupportInitialize)(this.dxcSkins.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dxcStyles.Properties)).EndInit();
        this.ResumeLayout(false);

    }

    private void alvevanDXLookAndFeel_Load(object sender, EventArgs e)
    {
      // Replaces the short placeholder text set in InitializeComponent.
      lblHelp.Text = "This dialog is used to set the look and feel of all of the .Net dialogs associated with this application.  You can choose from predefined styles that are operating system specific, or you can pick from a set of available skins.\r\n\r\nYour selection is reflected immediately within this form and the underlying forms.  Click Ok to accept your changes, or Cancel to restore your original settings.";

      // Taken before the combo boxes are filled and selected, so it records the settings as they
      // were when the dialog opened.
      _savedLookAndFeel = new UserLookAndFeel(this);
      _savedLookAndFeel.Assign(UserLookAndFeel.Default);

      InitSkinNames();
      InitStyleNames();
    }

    private void InitSkinNames()
    {
      foreach (string skin in alvevanDXLookAndFeel.GetSkinsList())
        dxcSkins.Properties.Items.Add(skin);
      dxcSkins.EditValue = alvevanDXLookAndFeel.Skin;
    }

    private void dxcSkins_SelectedIndexChanged(object sender, EventArgs e)
    {
      DevExpress.XtraEditors.ComboBoxEdit cbx = sender as DevExpress.XtraEditors.ComboBoxEdit;
      // Applies the chosen skin immediately instead of waiting for Ok.
      alvevanDXLookAndFeel.Skin = cbx.EditValue.ToString();
    }

    private void InitStyleNames()
    {
      foreach (string style in alvevanDXLookAndFeel.GetStylesList())
        dxcStyles.Properties.Items.Add(style);
      dxcStyles.EditValue = alvevanDXLookAndFeel.Style;
    }

    private void dxcStyles_SelectedIndexChanged(object sender, EventArgs e)
    {
      DevExpress.XtraEditors.ComboBoxEdit cbx = sender as DevExpress.XtraEditors.ComboBoxEdit;
      string newStyle = cbx.EditValue.ToString();

      // The style is set first, so the ActiveStyle test below sees whatever this assignment
      // changed.
      alvevanDXLookAndFeel.Style = newStyle;

      // disable the skin combo box as applicable
      lblSkin.Enabled = DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveStyle == DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Skin;
      dxcSkins.Enabled = lblSkin.Enabled;

    }

    private void dxbCancel_Click(object sender, EventArgs e)
    {
      // Copies the saved settings back into the shared default, undoing every change made while
      // the dialog was open.
      DevExpress.LookAndFeel.UserLookAndFeel.Default.Assign(_savedLookAndFeel);

      // Setting DialogResult lets a caller using ShowDialog see Cancel.
      DialogResult = DialogResult.Cancel;
      Close();
    }

  }
}
