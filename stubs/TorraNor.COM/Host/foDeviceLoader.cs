// Stands in for the host program's device loader and device, which the host hands to a reader's
// LoadDeviceProperties and ValidateFolder; written from part 003's callers. It records what the
// reader adds.
using System.Collections.Generic;
using TorraNor.COM.FODM;

namespace TorraNor.COM.Host
{
    public class foDeviceProperty
    {
        public string Key;
        public string Name;
        public string Value;
    }

    public class foFilesProperty
    {
        public string Key;
        public string Name;
        public int Width;
        public FODM_ColumnAlignments Alignment;
        public bool Visible;
    }

    public class foDevice : IfoDevice
    {
        public IfoFiles Files { get; } = new foFiles();
    }

    public class foDeviceLoader : IfoDeviceLoader
    {
        public IfoDevice Device { get; } = new foDevice();
        public List<foDeviceProperty> DeviceProperties { get; } = new List<foDeviceProperty>();
        public List<foFilesProperty> FilesProperties { get; } = new List<foFilesProperty>();

        public void AddDeviceProperty(string sKey, string sName, string sValue)
        {
            DeviceProperties.Add(new foDeviceProperty { Key = sKey, Name = sName, Value = sValue });
        }

        public void AddFilesProperty(string sKey, string sName, int iWidth, FODM_ColumnAlignments eAlignment, bool bVisible)
        {
            FilesProperties.Add(new foFilesProperty { Key = sKey, Name = sName, Width = iWidth, Alignment = eAlignment, Visible = bVisible });
        }
    }
}
