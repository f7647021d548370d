/*
 * Publishes a COM-visible catalog of three component descriptions, two readers and one publisher,
 * and creates the described component on request. fodDescriptions holds the list and finds an
 * entry by key string or numeric position. It passes the entry's ProgID to
 * Globals.Instance.CreateObject and copies the entry's Context onto the new object. fodDescription
 * is the per-entry record; its IsFODD and IsPublisher flags are exposed as object, so their
 * setters expect a boxed bool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Runtime.InteropServices;
using System.Diagnostics;

using TorraNor.COM.FODM;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// This class is .NET/COM object that implements the IfoFODDDescriptions interface.
    /// </summary>
    [ProgId("vyg2FOD.fodDescriptions"), ClassInterface(ClassInterfaceType.AutoDispatch), Guid("d1381e61-026b-4a2e-87f2-512627908376")]
    [Serializable()]
    public class fodDescriptions:
        IfoFODDDescriptions,
        IfoFODDDescriptions2,
        _fodDescriptions


    {
        private List<fodDescription> _items = new List<fodDescription>();

        string _progID = "vyg2FOD.fodDescriptions";
        string _name = "CNH Voyager 2";
        string _description = "CNH Voyager 2 readers and publishers";
        string _version = "";
        string _language = "EN";
        bool _canAbout = false;
        bool _canConfigure = false;
        object _isInitialized = false;

        public fodDescriptions()
        {
            _version = Globals.Instance.Version();

            // Reader entry: FODD only, not a publisher, with a filter combining the harvested mass
            // and harvested area flags.
            fodDescription desc = new fodDescription("Harvest", "Harvest", "Voyager 2 harvest data", true, false, FODM_DataFilters.fdfHarvestedMass | FODM_DataFilters.fdfHarvestedArea);
            desc.ProgID = "vyg2FOD.vyg2GrainReader";
            this._items.Add(desc);

            desc = new fodDescription("AsApplied", "As Applied", "Voyager 2 as-applied data", true, false, FODM_DataFilters.fdfAppliedRate);
            desc.ProgID = "vyg2FOD.vyg2AsAppliedReader";
            this._items.Add(desc);

            // Only the publisher entry sets a Context; the two reader entries keep an empty
            // Context.
            desc = new fodDescription("VYG2Publisher", "Voyager 2 Publisher", "Voyager 2 setup files", false, true, FODM_DataFilters.fdfProduct);
            desc.ProgID = "vyg2FOD.vyg2Writer";
            desc.Context = "Publisher";
            this._items.Add(desc);
        }

        /// <summary>
        /// Both interface indexers go through Item, so string and numeric keys behave the same
        /// through either interface.
        /// </summary>
        IfoFODDDescription IfoFODDDescriptions.this[object vKey] { get { return this.Item(vKey); } }

        IfoFODDDescription2 IfoFODDDescriptions2.this[object vKey] { get { return this.Item(vKey);  } }

        /// <summary>
        /// A string key is matched against Key by case-sensitive ordinal equality and yields null
        /// when nothing matches. Any other key goes through Convert.ToInt32 and is used as a
        /// zero-based position, so Item(2) returns the publisher entry and Item(3) throws
        /// ArgumentOutOfRangeException. A null key throws at GetType.
        /// </summary>
        private fodDescription Item(object vKey) 
        {
            // Comparing Type objects by reference works because the runtime keeps a single Type
            // instance per type.
            if ( ReferenceEquals(vKey.GetType(), "anyString".GetType()) )
            {
                string key = vKey.ToString();
                foreach (fodDescription desc in _items)
                {
                    if (desc.Key.Equals(key))
                        return desc;
                }

                return null;
            }

            return this._items[ Convert.ToInt32(vKey) ];
        }


        public System.Collections.IEnumerator GetEnumerator()  { return this._items.GetEnumerator();  }

        public int Count 
        {
            get { return _items.Count; } 
        }

        private bool Add(fodDescription oItem) 
        {
            this._items.Add(oItem);
            return true; 
        }

        public string ProgID
        {
            get { return _progID; }
            set { _progID = value; }
        }

        public string Version { get { return _version; } }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Language 
        { 
            get { return _language; }
            set { _language = value; }
        }

        public bool CanAbout
        {
            get { return _canAbout; }
            set { _canAbout = value; }
        }

        public bool About() { return false; }

        public bool CanConfigure
        {
            get { return _canConfigure; }
            set { _canConfigure = value; }
        }

        public bool Configure(string sKey) { return false; }

        public object IsInitialized
        { 
            get { return _isInitialized; }
            set { _isInitialized = true; }
        }

        public bool Initialize() { return true; }

        /// <summary>
        /// An unknown string key returns null, but unlike InstantiateFODD, exceptions from lookup,
        /// creation or the cast reach the caller.
        /// </summary>
        public IfoPublisher InstantiatePublisher(object vKey) 
        { 
            fodDescription desc = Item(vKey);
            if ( desc != null)
            { 
                IfoPublisher publisher = (IfoPublisher)Globals.Instance.CreateObject(desc.ProgID);
                publisher.Context = desc.Context;
                return publisher;
            }

            return null;
        }

        /// <summary>
        /// Any failure, such as a bad position or a created object that does not implement IfoFODD,
        /// is written to the debug output and the method returns null.
        /// </summary>
        public IfoFODD InstantiateFODD(object vKey) 
        {
            IfoFODD fodd = null;

            try
            {
                fodDescription desc = Item(vKey);
                if (desc != null)
                {
                    fodd = (IfoFODD)Globals.Instance.CreateObject(desc.ProgID);
                    fodd.Context = desc.Context;
                }
            }
            catch (Exception e) { Debug.WriteLine(e.Message); }

            return fodd;
        }

    }

    /// <summary>
    /// This class is .NET/COM object that implements the IfoFODDDescription interface.
    /// </summary>
    [ProgId("vyg2FOD.fodDescription"), Guid("3142402B-74E7-4a8b-94C1-3674C8A585FF"), ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Serializable()]
    public class fodDescription :
        IfoFODDDescription,
        IfoFODDDescription2,
        _fodDescription
    {

        /// <summary>
        /// Flag set naming the kinds of data the component handles; values are combined with
        /// bitwise OR.
        /// </summary>
        private FODM_DataFilters _dataFilter;

        private string _key = "";
        private string _name = "";
        private string _description = "";
        private string _sContext = "";
        private string _progID = "";
        private bool _canConfigure = false;
        private bool _isFODD = false;
        private bool _isPublisher = false;

        /// <summary>
        /// The public parameterless constructor lets COM create the class; it leaves empty strings,
        /// false flags and the default filter value.
        /// </summary>
        public fodDescription() { }

        public fodDescription(string key, string name, string description, bool isFODD, bool isPublisher, FODM_DataFilters dataFilter)
        {
            _key = key;
            _name = name;
            _description = description;
            _isFODD = isFODD;
            _isPublisher = isPublisher;
            _dataFilter = dataFilter;
        }

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public FODM_DataFilters DataFilter
        {
            get { return _dataFilter; }
            set { _dataFilter = value; }
        }

        public string ProgID
        {
            get { return _progID; }
            set { _progID = value; }
        }

        public string Context
        {
            get { return _sContext; }
            set { _sContext = value; }
        }

        public bool CanConfigure
        {
            get { return _canConfigure; }
            set { _canConfigure = value; }
        }

        /// <summary>
        /// The getter returns a boxed bool; the setter casts, so assigning anything other than a
        /// boxed bool throws InvalidCastException.
        /// </summary>
        public object IsFODD  
        {
            get { return _isFODD; }
            set { _isFODD = (bool)value; }
        }
        public object IsPublisher
        { 
            get { return _isPublisher; }
            set { _isPublisher = (bool)value; }
        }
    }

}
