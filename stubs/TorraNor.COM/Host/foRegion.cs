// Stands in for the host program's region loader and region (one per task), with the machine,
// container, component, sensor and product uses and the sites a reader adds; written from part 003's
// callers. A site keeps the values of the moment it was added: its measures in seconds and metres,
// each sensor use's value and each component use's engagement.
using System.Collections.Generic;
using TorraNor.COM.FODM;
using TorraNor.COM.UOM;

namespace TorraNor.COM.Host
{
    public class foMachineUse : IfoMachineUse
    {
        public IfoMachine Machine { get; set; }
        public IfoMachineUse Parent { get; set; }
        public string Name { get; set; }
        public bool Primary { get; set; }
    }

    public class foContainerUse : IfoContainerUse
    {
        public string Key { get; set; }
        public IfoContainer Container { get; set; }
        public IfoProductUse ProductUse { get; set; }
        public double Share { get; set; }
    }

    public class foComponentUse : IfoComponentUse
    {
        public string Key { get; set; }
        public IfoComponent Component { get; set; }
        public bool Engaged { get; set; } = true;
    }

    public class foSensorUse : IfoSensorUse
    {
        public string Key { get; set; }
        public IfoSensor Sensor { get; set; }
        public ImpsUOMValue Value { get; set; }
    }

    public class foProductUse : IfoProductUse
    {
        public IfoProduct Product { get; set; }
    }

    public class foMachineUses : foCollection<IfoMachineUse>, IfoMachineUses { }
    public class foContainerUses : foCollection<IfoContainerUse>, IfoContainerUses { }
    public class foComponentUses : foCollection<IfoComponentUse>, IfoComponentUses { }
    public class foSensorUses : foCollection<IfoSensorUse>, IfoSensorUses { }
    public class foProductUses : foCollection<IfoProductUse>, IfoProductUses { }

    public class foRegion : IfoRegion
    {
        public IfoMachineUses MachineUses { get; } = new foMachineUses();
        public IfoContainerUses ContainerUses { get; } = new foContainerUses();
        public IfoComponentUses ComponentUses { get; } = new foComponentUses();
        public IfoSensorUses SensorUses { get; } = new foSensorUses();
        public IfoProductUses ProductUses { get; } = new foProductUses();
    }

    public class foSite
    {
        public double Longitude, Latitude, Seconds, Heading;
        public FODM_MappableStates State;
        public bool Engaged;
        public double Duration, Distance, Width, Elevation;
        public Dictionary<string, double> SensorValues = new Dictionary<string, double>();
        public Dictionary<string, bool> ComponentsEngaged = new Dictionary<string, bool>();
    }

    public class foRegionLoader : IfoRegionLoader
    {
        private readonly List<foSite> _pending = new List<foSite>();

        public string Key { get; set; }
        public int Type { get; set; }
        public IfoDomain Domain { get; set; }
        public string Name { get; set; }
        public IfoRegion Region { get; } = new foRegion();
        /// <summary>The sites committed by Update.</summary>
        public List<foSite> Sites { get; } = new List<foSite>();

        /// <summary>Uses the machine's containers, components and sensors under "machine key/item key".</summary>
        public IfoMachineUse AddMachineUse(IfoMachine oMachine, IfoMachineUse oParent, string sName, bool bPrimary)
        {
            foMachine m = (foMachine)oMachine;
            foMachineUse mu = new foMachineUse { Machine = m, Parent = oParent, Name = sName, Primary = bPrimary };
            ((foMachineUses)Region.MachineUses).Add(m.Key, mu);
            foreach (foContainer c in m.Containers)
                ((foContainerUses)Region.ContainerUses).Add(m.Key + "/" + c.Key, new foContainerUse { Key = m.Key + "/" + c.Key, Container = c });
            foreach (foComponent c in m.Components)
                ((foComponentUses)Region.ComponentUses).Add(m.Key + "/" + c.Key, new foComponentUse { Key = m.Key + "/" + c.Key, Component = c });
            foreach (foSensor s in m.Sensors)
            {
                mpsUOMValue v = new mpsUOMValue(s.Numerator, s.Denominator) { Value = s.DefaultValue.Value };
                ((foSensorUses)Region.SensorUses).Add(m.Key + "/" + s.Key, new foSensorUse { Key = m.Key + "/" + s.Key, Sensor = s, Value = v });
            }
            return mu;
        }

        public IfoProductUse AddProductUse(IfoProduct oProduct)
        {
            return ((foProductUses)Region.ProductUses).Add(oProduct.Key, new foProductUse { Product = oProduct });
        }

        public void LinkProductToContainer(IfoProductUse oProductUse, IfoContainerUse oContainerUse, double dShare)
        {
            foContainerUse cu = (foContainerUse)oContainerUse;
            cu.ProductUse = oProductUse;
            cu.Share = dShare;
        }

        public void SetComponentUseEngaged(string sKey, bool bEngaged)
        {
            ((foComponentUse)Region.ComponentUses[sKey]).Engaged = bEngaged;
        }

        public void AddFCDSite(double dLongitude, double dLatitude, double dSeconds, FODM_MappableStates eState, bool bEngaged, double dHeading,
            ImpsUOMValue oDuration, ImpsUOMValue oDistance, ImpsUOMValue oWidth, ImpsUOMValue oElevation)
        {
            foSite site = new foSite
            {
                Longitude = dLongitude, Latitude = dLatitude, Seconds = dSeconds, State = eState, Engaged = bEngaged, Heading = dHeading,
                Duration = In(oDuration, MPS_UOM_Units.Second), Distance = In(oDistance, MPS_UOM_Units.Meter),
                Width = In(oWidth, MPS_UOM_Units.Meter), Elevation = In(oElevation, MPS_UOM_Units.Meter)
            };
            foreach (foSensorUse s in Region.SensorUses)
                site.SensorValues[s.Key] = s.Value.Value;
            foreach (foComponentUse c in Region.ComponentUses)
                site.ComponentsEngaged[c.Key] = c.Engaged;
            _pending.Add(site);
        }

        /// <summary>Commits the sites added since the last Update.</summary>
        public void Update()
        {
            Sites.AddRange(_pending);
            _pending.Clear();
        }

        private static double In(ImpsUOMValue v, MPS_UOM_Units unit)
        {
            return mpsUOMFactory.Convert(v.Value, v.Unit, ((mpsUOMValue)v).DenominatorUnit, unit, MPS_UOM_Units.None);
        }
    }
}
