/*
 * Holds the state shared with the designer half: the user-click flag read by the check-box
 * handler, and the heading text.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace TorraNor.Utilities.DevEx.DataEntry
{
  public partial class alvevanCheckedGroupControl : XtraUserControl
  {
    protected bool _userClick = true;
    private string _heading = "Heading";

    public alvevanCheckedGroupControl()
    {
      InitializeComponent();
    }
  }
}
