/*
 * Wraps an OK and a Cancel button in a fixed 138 by 20 control and exposes only whether each
 * button is enabled; each button's DialogResult can close a host form.
 */
namespace TorraNor.Utilities.DevEx.Buttons
{
    public partial class alvevanCommandButtons : DevExpress.XtraEditors.XtraUserControl
    {
        public alvevanCommandButtons()
        {
            InitializeComponent();
        }

        public bool OKEnabled
        {
            get { return btnOK.Enabled; }
            set { btnOK.Enabled = value; }
        }

        public bool CancelEnabled
        {
            get { return btnCancel.Enabled; }
            set { btnCancel.Enabled = value; }
        }

    }
}
