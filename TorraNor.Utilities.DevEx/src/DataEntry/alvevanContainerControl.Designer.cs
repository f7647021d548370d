namespace TorraNor.Utilities.DevEx.DataEntry
{
    partial class alvevanContainerControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblSuffix = new DevExpress.XtraEditors.LabelControl();
            this.lblPrefix = new DevExpress.XtraEditors.LabelControl();
            this.controlContainerPanel = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.controlContainerPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSuffix
            // 
            this.lblSuffix.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblSuffix.Location = new System.Drawing.Point(218, 3);
            this.lblSuffix.Margin = new System.Windows.Forms.Padding(0);
            this.lblSuffix.Name = "lblSuffix";
            this.lblSuffix.Size = new System.Drawing.Size(28, 13);
            this.lblSuffix.TabIndex = 1;
            this.lblSuffix.Text = "Suffix";
            // 
            // lblPrefix
            // 
            this.lblPrefix.Appearance.Options.UseTextOptions = true;
            this.lblPrefix.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPrefix.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrefix.Location = new System.Drawing.Point(0, 3);
            this.lblPrefix.Name = "lblPrefix";
            this.lblPrefix.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.lblPrefix.Size = new System.Drawing.Size(29, 14);
            this.lblPrefix.TabIndex = 2;
            this.lblPrefix.Text = "Prefix";
            // 
            // controlContainerPanel
            // 
            this.controlContainerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.controlContainerPanel.Location = new System.Drawing.Point(69, 0);
            this.controlContainerPanel.Name = "controlContainerPanel";
            this.controlContainerPanel.Size = new System.Drawing.Size(141, 21);
            this.controlContainerPanel.TabIndex = 0;
            // 
            // alvevanContainerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlContainerPanel);
            this.Controls.Add(this.lblSuffix);
            this.Controls.Add(this.lblPrefix);
            this.Name = "alvevanContainerControl";
            this.Size = new System.Drawing.Size(251, 21);
            this.Load += new System.EventHandler(this.userControl_Load);
            this.Resize += new System.EventHandler(this.userControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.controlContainerPanel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblSuffix;
        private DevExpress.XtraEditors.LabelControl lblPrefix;
        protected DevExpress.XtraEditors.PanelControl controlContainerPanel;
    }
}
