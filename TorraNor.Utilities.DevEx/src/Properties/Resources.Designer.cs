using System.Drawing;
using System.IO;

namespace TorraNor.Utilities.DevEx.Properties
{
    /// <summary>
    /// The button images, embedded as Properties/*.png (blank placeholders).
    /// </summary>
    internal class Resources
    {
        internal static Bitmap ok1
        {
            get { return GetBitmap("ok1.png"); }
        }

        internal static Bitmap Cancel
        {
            get { return GetBitmap("Cancel.png"); }
        }

        private static Bitmap GetBitmap(string name)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(typeof(Resources).Namespace + "." + name))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
