/*
 * Renames every empty .tso file under a folder, including its subfolders, so it ends in .xxx
 * instead, and reports whether any file was renamed.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace TorraNor.FODDs.vyg2FOD
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ProgId( "vyg2FOD.vyg2ZeroLengthRepair")]
    [Guid("8771e112-5e9b-41f4-98ae-a47bb83a79e3")]
    [Serializable]
    public class vyg2ZeroLengthRepair : Ivyg2ZeroLengthRepair
    {
        public vyg2ZeroLengthRepair()
        {

        }

        public bool Repair(string fullPath)
        {
            int fixedCount = 0;
            if (Directory.Exists(fullPath))
            {
                // Searches all subfolders for .tso files, the extension's case ignored.
                string[] files = Array.FindAll(Directory.GetFiles(fullPath, "*", SearchOption.AllDirectories), f => f.EndsWith(".tso", StringComparison.OrdinalIgnoreCase));
                foreach (string file in files)
                {
                    FileInfo info = new FileInfo(file);
                    if (info.Length == 0)
                    {
                        // Keeps the name and folder and changes only the extension, e.g. a.tso
                        // becomes a.xxx. File.Move throws if that name already exists, and nothing
                        // here catches it.
                        File.Move(file, Path.ChangeExtension(file, ".xxx"));
                        fixedCount++;
                    }
                }
                return fixedCount > 0;
            }
            else
            {
                // A missing folder reports false, the same as a folder with no empty .tso file.
                return false;
            }
        }
    }
}
