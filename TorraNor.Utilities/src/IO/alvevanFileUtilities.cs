using System.IO;
using System.Linq;
using System.Text;

namespace TorraNor.Utilities.IO
{
    public static class alvevanFileUtilities
    {
        /// <summary>
        /// Characters invalid in Windows file names (control characters and \ / : * ? " &lt; &gt; |),
        /// together with those the running platform reports.
        /// </summary>
        private static readonly char[] _invalidChars = Enumerable.Range(0, 32).Select(i => (char)i)
            .Concat("\\/:*?\"<>|").Concat(Path.GetInvalidFileNameChars()).Distinct().ToArray();

        /// <summary>
        /// Replaces each character that is invalid in a file name with '_'.
        /// </summary>
        public static string MakeValidFilename(string filename)
        {
            StringBuilder sb = new StringBuilder(filename);
            foreach (char c in _invalidChars)
                sb.Replace(c, '_');
            return sb.ToString();
        }
    }
}
