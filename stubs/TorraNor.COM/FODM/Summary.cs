// Stands in for the host program's plug-in contract (FODM): the summary a reader loads into
// (domains, machines, products, regions with their uses and sites), written from part 003's callers.
using System.Collections;
using TorraNor.COM.UOM;

namespace TorraNor.COM.FODM
{
    public interface IfoSummaryLoader
    {
    }

    public interface IfoSummaryLoader3 : IfoSummaryLoader
    {
        IfoSummary3 Summary { get; }
        void UpdateDeviceProperty(string sKey, string sValue);
        /// <summary>The same key gives back the same region.</summary>
        IfoRegionLoader GetRegion(string sKey, int eType, IfoDomain oDomain, string sName);
        IfoProduct AddProduct(string sKey, string sName, string sDescription, ImpsUOM oAppUOM);
        /// <summary>The same key gives back the same domain.</summary>
        IfoDomain GetDomain(string sKey, string sName, IfoDomain oParent);
        /// <summary>A machine with the key of one already there replaces it.</summary>
        IfoMachine AddMachine(string sKey, string sName);
    }

    public interface IfoSummary3
    {
        IfoProducts Products { get; }
        IfoPrescriptions Prescriptions { get; }
        IfoMachines Machines { get; }
    }

    public interface IfoDomain
    {
    }

    public interface IfoMachine
    {
        ImpsUOMValue MaxWidth { get; }
        IfoContainer AddContainer(string sKey, string sName, object vXREF);
        IfoComponent AddComponent(string sKey, string sName, object vXREF);
        /// <summary>The sensor's values (DefaultValue and its uses' Value) are held in eNum/eDen.</summary>
        IfoSensor AddSensor(string sKey, string sName, MPS_UOM_Units eNum, MPS_UOM_Units eDen, object vXREF);
    }

    /// <summary>A key that is not there gives null.</summary>
    public interface IfoMachines
    {
        IfoMachine this[object vKey] { get; }
    }

    public interface IfoProduct
    {
        string Key { get; }
        string Name { get; }
        FODM_ProductForms ProductForm { get; set; }
        FODM_ProductTypes ProductType { get; set; }
    }

    /// <summary>A key that is not there gives null.</summary>
    public interface IfoProducts : IEnumerable
    {
        int Count { get; }
        IfoProduct this[object vKey] { get; }
    }

    public interface IfoRegionLoader
    {
        IfoRegion Region { get; }
        IfoMachineUse AddMachineUse(IfoMachine oMachine, IfoMachineUse oParent, string sName, bool bPrimary);
        IfoProductUse AddProductUse(IfoProduct oProduct);
        void LinkProductToContainer(IfoProductUse oProductUse, IfoContainerUse oContainerUse, double dShare);
        void SetComponentUseEngaged(string sKey, bool bEngaged);
        /// <summary>Records one site with the current values of the region's sensor uses.</summary>
        void AddFCDSite(double dLongitude, double dLatitude, double dSeconds, FODM_MappableStates eState, bool bEngaged, double dHeading,
            ImpsUOMValue oDuration, ImpsUOMValue oDistance, ImpsUOMValue oWidth, ImpsUOMValue oElevation);
        void Update();
    }

    /// <summary>The use collections are 1-based by int and keyed by string; a missing key gives null.</summary>
    public interface IfoRegion
    {
        IfoMachineUses MachineUses { get; }
        IfoContainerUses ContainerUses { get; }
        IfoComponentUses ComponentUses { get; }
        IfoSensorUses SensorUses { get; }
        IfoProductUses ProductUses { get; }
    }

    public interface IfoMachineUse
    {
    }

    public interface IfoMachineUses
    {
        int Count { get; }
    }

    public interface IfoContainer
    {
        object XREF { get; }
    }

    public interface IfoContainerUse
    {
        IfoContainer Container { get; }
    }

    public interface IfoContainerUses : IEnumerable
    {
        IfoContainerUse this[object vKey] { get; }
    }

    public interface IfoComponent
    {
        object XREF { get; }
    }

    public interface IfoComponentUse
    {
        string Key { get; }
        IfoComponent Component { get; }
    }

    public interface IfoComponentUses : IEnumerable
    {
        IfoComponentUse this[object vKey] { get; }
    }

    public interface IfoSensor
    {
        object XREF { get; }
        ImpsUOMValue DefaultValue { get; }
    }

    /// <summary>Value is the live value for the next site.</summary>
    public interface IfoSensorUse
    {
        IfoSensor Sensor { get; }
        ImpsUOMValue Value { get; }
    }

    public interface IfoSensorUses : IEnumerable
    {
        IfoSensorUse this[object vKey] { get; }
    }

    public interface IfoProductUse
    {
    }

    public interface IfoProductUses
    {
        IfoProductUse this[object vKey] { get; }
    }
}
