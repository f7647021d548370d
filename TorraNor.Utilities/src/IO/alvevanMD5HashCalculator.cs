/*
 * Returns a file's MD5 digest as lowercase hex. The file is opened read-only and hashed in one
 * ComputeHash call, and the stream is closed and the hash object cleared in a finally block even
 * if hashing throws.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;
using log4net;

namespace TorraNor.Utilities.IO {
    public class alvevanMD5HashCalculator {
      #region Public Methods
      public string GetMD5HashFromFile(string fullPath) {
            FileStream fileStream = new FileStream(fullPath, FileMode.Open, FileAccess.Read);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] retVal = null;

            if (fileStream != null) {
                try {
                    retVal = md5.ComputeHash(fileStream);
                } finally {
                    fileStream.Close();
                    md5.Clear();
                }
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++) {
                // The "x2" format gives two lowercase hex digits per byte, so the 16-byte digest
                // becomes a 32-character string.
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
        #endregion
    }
}
