/*
 * Contract for loading and saving look-and-feel settings, each returning bool.
 */
using DevExpress.LookAndFeel;

namespace TorraNor.Utilities.DevEx.LookAndFeel
{
  interface ImpnDXLookAndFeelRepoitory
  {
    bool LoadFromRepository();
    bool SaveToRepository();
  }
}
