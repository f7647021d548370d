// Stands in for the host program's summary loader and summary, which the host hands to a reader's
// ReadFiles; written from part 003's callers (vyg2File.ReadAs*, Factory). Domains, machines,
// products and regions are kept in memory.
using System.Collections;
using System.Collections.Generic;
using TorraNor.COM.FODM;
using TorraNor.COM.UOM;

namespace TorraNor.COM.Host
{
    /// <summary>Items kept in the order added: 1-based by int, by key otherwise; a missing one gives null.</summary>
    public class foCollection<T> : IEnumerable where T : class
    {
        private readonly List<string> _keys = new List<string>();
        private readonly List<T> _items = new List<T>();

        public int Count { get { return _items.Count; } }

        public T this[object vKey]
        {
            get
            {
                int i = vKey is int ? (int)vKey - 1 : _keys.IndexOf(vKey as string);
                return i >= 0 && i < _items.Count ? _items[i] : null;
            }
        }

        /// <summary>An item with the key of one already there replaces it.</summary>
        public T Add(string key, T item)
        {
            int i = _keys.IndexOf(key);
            if (i >= 0)
                _items[i] = item;
            else
            {
                _keys.Add(key);
                _items.Add(item);
            }
            return item;
        }

        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }

    public class foProducts : foCollection<IfoProduct>, IfoProducts { }

    public class foMachines : foCollection<IfoMachine>, IfoMachines { }

    public class foProduct : IfoProduct
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ImpsUOM AppUOM { get; set; }
        public FODM_ProductForms ProductForm { get; set; }
        public FODM_ProductTypes ProductType { get; set; }
    }

    public class foDomain : IfoDomain
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public IfoDomain Parent { get; set; }
    }

    public class foSummary : IfoSummary3
    {
        public IfoProducts Products { get; } = new foProducts();
        public IfoPrescriptions Prescriptions { get; } = new foPrescriptions();
        public IfoMachines Machines { get; } = new foMachines();
    }

    public class foSummaryLoader : IfoSummaryLoader3
    {
        public IfoSummary3 Summary { get; } = new foSummary();
        public Dictionary<string, string> DeviceProperties { get; } = new Dictionary<string, string>();
        public foCollection<foDomain> Domains { get; } = new foCollection<foDomain>();
        public foCollection<foRegionLoader> Regions { get; } = new foCollection<foRegionLoader>();

        public void UpdateDeviceProperty(string sKey, string sValue)
        {
            DeviceProperties[sKey] = sValue;
        }

        public IfoRegionLoader GetRegion(string sKey, int eType, IfoDomain oDomain, string sName)
        {
            return Regions[sKey] ?? Regions.Add(sKey, new foRegionLoader { Key = sKey, Type = eType, Domain = oDomain, Name = sName });
        }

        public IfoProduct AddProduct(string sKey, string sName, string sDescription, ImpsUOM oAppUOM)
        {
            return ((foProducts)Summary.Products).Add(sKey, new foProduct { Key = sKey, Name = sName, Description = sDescription, AppUOM = oAppUOM });
        }

        public IfoDomain GetDomain(string sKey, string sName, IfoDomain oParent)
        {
            return Domains[sKey] ?? Domains.Add(sKey, new foDomain { Key = sKey, Name = sName, Parent = oParent });
        }

        public IfoMachine AddMachine(string sKey, string sName)
        {
            return ((foMachines)Summary.Machines).Add(sKey, new foMachine(sKey, sName));
        }
    }
}
