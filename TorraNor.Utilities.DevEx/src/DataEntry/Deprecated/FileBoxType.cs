/*
 * Two-value enum listing the kinds of path a file box selects.
 */
using System.Windows.Forms;

namespace TorraNor.Utilities.DevEx.DataEntry.Deprecated
{
  public enum FileBoxType { File, Folder }
}
