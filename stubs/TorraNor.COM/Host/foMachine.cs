// Stands in for the host program's machine objects (machine, containers, components, sensors) that
// a reader's Factory builds in the summary; written from part 003's callers. XREF keeps whatever the
// plug-in hands in.
using System.Collections.Generic;
using TorraNor.COM.FODM;
using TorraNor.COM.UOM;

namespace TorraNor.COM.Host
{
    public class foContainer : IfoContainer
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public object XREF { get; set; }
    }

    public class foComponent : IfoComponent
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public object XREF { get; set; }
    }

    public class foSensor : IfoSensor
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public object XREF { get; set; }
        public MPS_UOM_Units Numerator { get; set; }
        public MPS_UOM_Units Denominator { get; set; }
        public ImpsUOMValue DefaultValue { get; set; }
    }

    /// <summary>MaxWidth is held in metres.</summary>
    public class foMachine : IfoMachine
    {
        public foMachine(string key, string name)
        {
            Key = key;
            Name = name;
        }

        public string Key { get; private set; }
        public string Name { get; private set; }
        public ImpsUOMValue MaxWidth { get; } = new mpsUOMValue(MPS_UOM_Units.Meter, MPS_UOM_Units.None);
        public List<foContainer> Containers { get; } = new List<foContainer>();
        public List<foComponent> Components { get; } = new List<foComponent>();
        public List<foSensor> Sensors { get; } = new List<foSensor>();

        public IfoContainer AddContainer(string sKey, string sName, object vXREF)
        {
            foContainer c = new foContainer { Key = sKey, Name = sName, XREF = vXREF };
            Containers.Add(c);
            return c;
        }

        public IfoComponent AddComponent(string sKey, string sName, object vXREF)
        {
            foComponent c = new foComponent { Key = sKey, Name = sName, XREF = vXREF };
            Components.Add(c);
            return c;
        }

        public IfoSensor AddSensor(string sKey, string sName, MPS_UOM_Units eNum, MPS_UOM_Units eDen, object vXREF)
        {
            foSensor s = new foSensor { Key = sKey, Name = sName, XREF = vXREF, Numerator = eNum, Denominator = eDen, DefaultValue = new mpsUOMValue(eNum, eDen) };
            Sensors.Add(s);
            return s;
        }
    }
}
