using System;
using System.Diagnostics;
using System.IO;
using System.Drawing.Printing;

namespace TorraNor.Utilities.Printing
{
    public static class alvevanPDFPrinter
    {
        public static bool PrintPDFFile(string filename)
        {
            try
            {
                string exe = FindPDFReader();
                // Returns false only when no reader is found. Every other failure is rethrown with
                // the file name.
                if (string.IsNullOrEmpty(exe)) return false;

                Process p = new Process();
                p.EnableRaisingEvents = false;
                p.StartInfo.FileName = exe;
                // /p /h is the reader's print switch, the one its shell "print" verb passes: it opens
                // the print dialog for the file, minimized. The quotes keep a path with spaces whole.
                p.StartInfo.Arguments = "/p /h \"" + filename + "\"";
                // This does not wait for the reader. True only means the process started.
                p.Start();
                p.Dispose();

                return true;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                throw new Exception("Failed printing PDF file: " + filename, e);
            }
        }
        
        /// <summary>
        /// Finds the system path to the Adobe acrord32.exe file
        /// </summary>
        private static string FindPDFReader()
        {
            string adobeDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Adobe");
            if (!Directory.Exists(adobeDir)) return null;
            // Every folder under Program Files\Adobe is searched, and the first match wins.
            string[] readerFiles = Directory.GetFiles(adobeDir, "acrord32.exe", SearchOption.AllDirectories);
            if (readerFiles.Length > 0) return readerFiles[0];
            return null;   
        }
    }
}
