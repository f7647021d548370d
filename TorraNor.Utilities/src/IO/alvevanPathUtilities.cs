using System;
using System.Management;
using System.Xml.XPath;
using System.IO;

namespace TorraNor.Utilities.IO
{
    public static class alvevanPathUtilities 
    {
        public static string AppendExtension(string path, string extension)
        {
            // It is valid for the path to already end with the . (['cube'].[] ..) or the extension to start with the .  (['cube']..[.full])

            string tmpPath = path;
            // All trailing dots are removed, then exactly one dot is placed before the extension:
            // ("map..", "shp") and ("map", ".shp") both give "map.shp".
            if (tmpPath.EndsWith(".")) tmpPath = tmpPath.TrimEnd('.');
            if (!extension.StartsWith(".")) tmpPath = tmpPath + '.';

            tmpPath += extension;
            return tmpPath;
        }

        #region Removeable Media

        public static DriveInfo FindFirstDriveWithRemovableMedia()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                // IsReady skips drives with no media inserted. Returns null if none qualifies.
                if (drive.IsReady && drive.DriveType == DriveType.Removable)
                {
                    return drive;
                }
            }
            return null;
        }

        #endregion


    }

}
