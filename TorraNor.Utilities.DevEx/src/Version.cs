/*
 * Holds the file version string as a compile-time constant.
 */
namespace TorraNor.Utilities.DevEx {

  public static class Version
  {
    public const string File = "1.11.0.49";
  }
}
