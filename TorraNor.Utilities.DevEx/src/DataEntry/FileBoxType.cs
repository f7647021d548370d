/*
 * Enum naming the three path kinds a file box can select.
 */
using System.Windows.Forms;

namespace TorraNor.Utilities.DevEx.DataEntry
{
  public enum FileBoxType { File, Folder, FileSaveAs }
}
