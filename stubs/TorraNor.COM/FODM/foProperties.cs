// Stands in for the host program's property bag, the class the plug-in creates by ProgID
// "FODM.foProperties"; written from part 003's callers.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TorraNor.COM.FODM
{
    public class foProperty : IfoProperty
    {
        public foProperty(string key, string name, object value)
        {
            Key = key;
            Name = name;
            Value = value;
        }

        public string Key { get; private set; }
        public string Name { get; private set; }
        public object Value { get; set; }
    }

    /// <summary>Keeps the properties in the order they were created.</summary>
    [ProgId("FODM.foProperties"), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class foProperties : IfoProperties
    {
        private readonly List<foProperty> _items = new List<foProperty>();

        public IfoProperty this[string sKey]
        {
            get { return _items.Find(p => p.Key == sKey); }
        }

        public IfoProperty Create(string sKey, string sName, object vValue)
        {
            foProperty p = new foProperty(sKey, sName, vValue);
            _items.Add(p);
            return p;
        }
    }
}
