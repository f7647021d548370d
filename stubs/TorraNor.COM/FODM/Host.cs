// Stands in for the host program's plug-in contract (FODM): the objects the host hands to a reader
// (device loader, device, file list) and the property bag, written from part 003's callers.
using System.Collections;

namespace TorraNor.COM.FODM
{
    public interface IfoProperty
    {
        object Value { get; set; }
    }

    /// <summary>The indexer gives null for a key that is not there.</summary>
    public interface IfoProperties
    {
        IfoProperty this[string sKey] { get; }
        IfoProperty Create(string sKey, string sName, object vValue);
    }

    public interface IfoFiles : IEnumerable
    {
        int Count { get; }
        void Add(IfoFile oFile);
    }

    public interface IfoDevice
    {
        IfoFiles Files { get; }
    }

    public interface IfoDeviceLoader
    {
        IfoDevice Device { get; }
        void AddDeviceProperty(string sKey, string sName, string sValue);
        void AddFilesProperty(string sKey, string sName, int iWidth, FODM_ColumnAlignments eAlignment, bool bVisible);
    }
}
