/*
 * Represents one task of a card as a COM-visible file entry. It keeps the card, grower, farm,
 * field, task and crop the task came from, and copies their names into a FODM property bag as each
 * is assigned. Two read methods stream the task's samples into a summary loader: ReadAsHarvest
 * walks harvest datasets sample by sample, while ReadAsApplied steps a ChannelSet built from the
 * task and card. Both get one region keyed by the task SUID and set up its machine, product and
 * container links only when the region has no machine use yet. They then add one classified site
 * per sample, report progress every 1000 records and stop when the callback returns false.
 */
using System;
using System.IO;
using System.Text;
using IO = System.IO;
using System.Runtime.InteropServices;
using CNHVoyager2;
using TorraNor.COM.UOM;
using TorraNor.COM.FODM;


namespace TorraNor.FODDs.vyg2FOD
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
	[Guid("50fd90a8-f773-4d0b-b1c5-8102f4435561")]
    [ProgId( "vyg2FOD.vyg2File")]
    [Serializable]
    public class vyg2File : IfoFile, _vyg2File
    {
        //
        // Private Members
        
        private DirectoryInfo _file = null;
        /// <summary>
        /// Card the task was read from; ReadAsApplied hands it to ChannelSet.LoadProducts.
        /// </summary>
        private ICNHV2Card _card = null;
        private Grower _grower = null;
		private ICNHV2Farm _farm = null;
		private ICNHV2Field _field = null;
		private ICNHV2Task _task = null;
        private Crop _crop = null;
        /// <summary>
        /// Never assigned in this class, so Cartesian always reports false.
        /// </summary>
        private bool _cartesian = false;
        /// <summary>
        /// New entries start selected.
        /// </summary>
        private bool _selected = true;
        /// <summary>
        /// Never assigned in this class, so ProjectionCode stays an empty string.
        /// </summary>
        private string _projectionCode = "";
        private IfoProperties _properties = null;
        private object _tag = null;
        

        //
        // Internal Members

        internal vyg2File(DirectoryInfo file, ICNHV2Card card, Grower grower, ICNHV2Farm farm, ICNHV2Field field, ICNHV2Task task)
        {
            LoadData(file, card, grower, farm, field, task);
        }

        /// <summary>
        /// The constructor routes through here too, so a new entry has its property bag filled
        /// before it is returned.
        /// </summary>
        internal void LoadData(DirectoryInfo file, ICNHV2Card card, Grower grower, ICNHV2Farm farm, ICNHV2Field field, ICNHV2Task task)
        {
            // The bag is created first because every setter below writes into it through
            // AddPropertyValue. Calling LoadData again replaces the bag with a fresh one, which
            // drops the earlier properties.
            _properties = Globals.Instance.CreateObject("FODM.foProperties") as IfoProperties;
            File = file;
            Card = card;
            Grower = grower;
            Farm = farm;
            Field = field;
            // Task is set last and in turn sets Crop from the crop table using the task's CropID.
            Task = task;
        }

        internal DirectoryInfo File
        {
            get
            {
                return _file;
            }
            set
            {
                _file = value;
            }
        }

        internal ICNHV2Card Card
        {
            get 
            { 
                return _card; 
            }
            set 
            { 
                _card = value; 
            }
        }

        internal Grower Grower
        {
            get
            {
                return _grower;
            }
            set
            {
                _grower = value;
                // A null grower is accepted here and recorded as "Undefined Grower", but both read
                // methods read Grower.Name and so need a non-null grower.
                if (_grower != null)
                    AddPropertyValue("Grower", _grower.Name);
                else
                    AddPropertyValue("Grower", "Undefined Grower");
            }
        }

		internal ICNHV2Farm Farm
        {
            get 
            { 
                return _farm; 
            }
            set 
            { 
                _farm = value;
                // Unlike Grower, there is no null check: a null farm throws NullReferenceException
                // here.
                AddPropertyValue("Farm", _farm.Name); 
            }
        }

		internal ICNHV2Field Field
        {
            get 
            { 
                return _field; 
            }
            set 
            {
                _field = value;
        		// A null field throws here as well, since its Name is read.
        		AddPropertyValue("Field", _field.Name);
        	}
        }
        
		internal ICNHV2Task Task
        {
            get 
            { 
                return _task; 
            }
            set 
            { 
                _task = value;
				AddPropertyValue("Task", _task.OperationName);
				AddPropertyValue("StartTime", _task.TaskStartTime.ToString());
                // AreaSummary is taken as square feet and converted to acres, then formatted with
                // two decimals in the current culture; e.g. 87120 square feet gives "2.00".
                AddPropertyValue("Acres", Globals.Instance.UOM.Convert(_task.AreaSummary, Globals.Instance.UOM.GetUOM2(MPS_UOM_Units.SquareFeet), Globals.Instance.UOM.GetUOM2(MPS_UOM_Units.Acres)).ToString("n2"));
                // The Crop setter records an empty crop name when this lookup gives null.
                Crop = Globals.Instance.Crops[_task.CropID];
                AddPropertyValue("LogName", _task.SUID);
                // Season is the calendar year of the task's start time.
                AddPropertyValue("Season", _task.TaskStartTime.Year.ToString());
            }
        }

        internal Crop Crop
        {
            get
            {
                return _crop;
            }
            set
            {
                _crop = value;
                if (_crop != null)
                    AddPropertyValue("Crop", _crop.Name);
                else
                    AddPropertyValue("Crop", "");
            }
        }

        internal bool IsValid
        {
            get
            {
                // Validity depends only on the file being set; card, farm, field and task are not
                // checked.
                return _file != null;
            }
        }

        private void AddPropertyValue(string key, string value)
        {
            IfoProperty property;
            // Updates the existing property when the lookup finds one and creates it under the key
            // otherwise, so setting the same member twice never adds a duplicate.
            property = _properties[key];
            if (property == null)
                _properties.Create(key, key, value);
            else
                property.Value = value;
        }


        //
        // IfoFile

        public bool Cartesian
        {
            get
            {
                return _cartesian;
            }
        }

        public string Extension
        {
            get
            {
				// _file is a DirectoryInfo, so this is the extension of the task folder's name.
				return _file != null ? _file.Extension : "";
			}
        }

        public string Folder
        {
            get
            {
				// Name of the folder that contains the task folder.
				return _file != null ? _file.Parent.Name : "";
			}
        }

        public string FullPath
        {
            get
            {
				return _file != null ? _file.FullName : "";
			}
        }

        public string Key
        {
            get
            {
				// Unlike the path properties, Key has no null guard and needs Task to be set.
				return _task.SUID;
			}
        }

        public string Name
        {
            get
            {
                return _file != null ? Path.GetFileNameWithoutExtension(_file.Name) : "";
			}
        }

        public string ProjectionCode
        {
            get
            {
                return _projectionCode;
            }
        }

        public IfoProperties Properties
        {
            get
            {
                return _properties;
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
            }
        }

        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }


        //
        // Internal Methods

        internal bool ReadAsHarvest(FODMCallbackForwarder cb, IfoSummaryLoader3 sl)
        {
            // Scratch holders, refilled for every sample before AddFCDSite.
            ImpsUOMValue tm = Globals.Instance.UOM.GetUOMValue(MPS_UOM_Units.Second, MPS_UOM_Units.None);
            ImpsUOMValue gm = Globals.Instance.UOM.GetUOMValue(MPS_UOM_Units.Centimeter, MPS_UOM_Units.None);
            ImpsUOMValue wm = Globals.Instance.UOM.GetUOMValue(MPS_UOM_Units.Centimeter, MPS_UOM_Units.None);
            ImpsUOMValue hm = Globals.Instance.UOM.GetUOMValue(MPS_UOM_Units.Decimeter, MPS_UOM_Units.None);
            // gr and mo are reassigned below to the region's sensor values, so the objects created
            // here are not the ones filled.
            ImpsUOMValue gr = Globals.Instance.UOM.GetUOMValue(MPS_UOM_Units.Quintal_Second_Square_Meters, MPS_UOM_Units.Second);
            ImpsUOMValue mo = Globals.Instance.UOM.GetUOMValue(MPS_UOM_Units.PercentWMass, MPS_UOM_Units.None);
            // Shared by the progress callback, the dataset loop and the catch block; once false,
            // it ends all reading and becomes the result.
            bool canContinue = true;
            long record = 0;
            long records = 0;
            DateTime epoch = new DateTime(1970, 1, 1);

            try
            {
                // Progress runs over the samples of all harvest datasets of the task.
                foreach (ICNHV2Dataset d in _task.DatasetCollection)
                    if (d.Type == CNHV2DatasetType.CNHV2DatasetTypeHarvestData)
                        records += d.DatasetSampleCollection.Count;
                // The dataset collection is indexed from 1, so the loop runs 1..Count inclusive,
                // and stops after a dataset whose reading was cancelled.
                for (int i = 1; canContinue && i <= _task.DatasetCollection.Count; i++)
                {
                    ICNHV2Dataset dset = _task.DatasetCollection[i];
                    if (dset.Type == CNHV2DatasetType.CNHV2DatasetTypeHarvestData)
                    {
                        //
                        // Create Default Objects
                        IfoDomain dm = Factory.GetDomain(sl, Grower, Farm, Field);
                        IfoMachine mc = Factory.GetHarvester(sl);
                        IfoProduct pr = Factory.GetGrain(sl, Crop);
                        
                        // Device properties are refreshed for each harvest dataset, with control
                        // characters replaced in all but Grower. Load falls back to the task name
                        // when the tag name is empty.
                        sl.UpdateDeviceProperty("Grower", Grower.Name);
                        sl.UpdateDeviceProperty("Task", Globals.ReplaceBadCharacters(Task.OperationName));
                        sl.UpdateDeviceProperty("Commodity", Globals.ReplaceBadCharacters(Crop.Name));
                        sl.UpdateDeviceProperty("Farm", Globals.ReplaceBadCharacters(Farm.Name));
                        sl.UpdateDeviceProperty("Field", Globals.ReplaceBadCharacters(Field.Name));
                        sl.UpdateDeviceProperty("Load", Globals.ReplaceBadCharacters(Task.TagName.Length > 0 ? Task.TagName : Task.Name));

                        
                        // The region is keyed by the task SUID, so every harvest dataset of one
                        // task feeds the same region. Machine, grain and container setup happens
                        // only on the first pass, while the region has no machine use.
                        IfoRegionLoader rg = sl.GetRegion(_task.SUID, 0, dm, _task.OperationName);
                        if (rg.Region.MachineUses.Count == 0)
                        {
                            rg.AddMachineUse(mc, null, "", true);
                            IfoProductUse pu = rg.AddProductUse(pr);
                            // Links the grain use to the container use at index 1 with factor 1.0,
                            // which needs AddMachineUse to have produced at least one container
                            // use.
                            IfoContainerUse cue = rg.Region.ContainerUses[1];
                            rg.LinkProductToContainer(pu, cue, 1.0);
                        }
                        // From here on, gr and mo name the values held by these two sensor uses of
                        // the region. They are only written through LoadValue below and are not
                        // passed to AddFCDSite.
                        gr = rg.Region.SensorUses["VYG2Combine/GrainFlow"].Value;
                        mo = rg.Region.SensorUses["VYG2Combine/GrainMoisture"].Value;

                        // These counters feed only the debug summary after the loop.
                        int pointCount = 0;
                        int problemCount = 0;
                        int smallAreaCount = 0;
                        int disEngagedCount = 0;

                        foreach (ICNHV2DatasetSample s in dset.DatasetSampleCollection)
                        {
                            record++;
                            if (record % 1000 == 0)
                            {
                                // Integer percent of the task-wide total; e.g. record 3000 of
                                // 12000 gives 25. A false reply breaks this loop, and the dataset
                                // loop's condition then skips the remaining datasets.
                                canContinue = cb.Progress((record * 100) / records);
                                if (canContinue == false) break;
                            }

                            // Samples inside this fixed longitude/latitude box get no site and no
                            // counter, but they still advance record and are included in the total
                            // printed below.
                            if (s.Longitude < -120.4 && s.Longitude > -120.6 && s.Latitude > 25.5 && s.Latitude < 25.6)
                                continue;

                            double flow = 0;
                            double moisture = 0;
                            CNHV2Attribute attr = null;
                            // A missing flow or moisture attribute leaves that value at 0. attr is
                            // reused, but each value is read only after its own lookup succeeds.
                            if (s.AttributeCollection.IsAttributeInColl(CNHV2AttributeType.CNHV2AttributeTypeH_GrainFlow, ref attr))
                                flow = (double)attr.Value;

                            if (s.AttributeCollection.IsAttributeInColl(CNHV2AttributeType.CNHV2AttributeTypeH_Moisture, ref attr))
                                moisture = (double)attr.Value;

                            // Each holder is loaded in the unit named in its call (seconds,
                            // meters, pounds per second, percent by mass), whatever unit it was
                            // created with.
                            tm.LoadValue(s.SamplingInterval, MPS_UOM_Units.Second, MPS_UOM_Units.None);
                            gm.LoadValue(s.Distance, MPS_UOM_Units.Meter, MPS_UOM_Units.None);
                            wm.LoadValue(s.Width, MPS_UOM_Units.Meter, MPS_UOM_Units.None);
                            hm.LoadValue(s.Elevation, MPS_UOM_Units.Meter, MPS_UOM_Units.None);
                            gr.LoadValue(flow, MPS_UOM_Units.Pound, MPS_UOM_Units.Second);
                            mo.LoadValue(moisture, MPS_UOM_Units.PercentWMass, MPS_UOM_Units.None);

                            bool engaged = s.WorkStatus == CNHV2WorkStatusType.CNHV2WorkStatusTypeWorking;

                            // Checks run in priority order: disengaged beats an invalid GPS fix,
                            // which beats small area, so each sample gets exactly one state and
                            // one counter. Small area means distance or width below 12, as Value
                            // reports it.
                            FODM_MappableStates state = FODM_MappableStates.MS_Mappable;
                            if (!engaged)
                            {
                                state = FODM_MappableStates.MS_DisEngaged;
                                disEngagedCount++;
                            }
                            else if (s.GPSFixStatus == CNHV2GPSFixStatus.CNHV2GPSFixStatusInvalid)
                            {
                                state = FODM_MappableStates.MS_Problem;
                                problemCount++;
                            }
                            else if (gm.Value < 12 || wm.Value < 12)
                            {
                                state = FODM_MappableStates.MS_SmallArea;
                                smallAreaCount++;
                            }
                            else
                            {
                                state = FODM_MappableStates.MS_Mappable;
                                pointCount++;
                            }

                            // Seconds since 1970-01-01, fraction included.
                            double seconds = s.Timestamp.Subtract(epoch).TotalSeconds;

                            rg.AddFCDSite(s.Longitude, s.Latitude, seconds, state, engaged, s.Heading, tm, gm, wm, hm);
                            // One site is added and the region updated per sample.
                            rg.Update();
                        }

                        System.Diagnostics.Debug.WriteLine("");
                        System.Diagnostics.Debug.WriteLine("Field: " + Field.Name);
                        System.Diagnostics.Debug.WriteLine(" Load: " + Task.TagName);
                        System.Diagnostics.Debug.WriteLine("   Problem Count: " + problemCount.ToString());
                        System.Diagnostics.Debug.WriteLine("  Mappable Count: " + pointCount.ToString());
                        System.Diagnostics.Debug.WriteLine("DisEngaged Count: " + disEngagedCount.ToString());
                        System.Diagnostics.Debug.WriteLine(" SmallArea Count: " + smallAreaCount.ToString());
                        System.Diagnostics.Debug.WriteLine("                  ==================");
                        // This total also includes samples skipped by the coordinate box and,
                        // after a cancel, samples never reached, so the four counts can add up to
                        // less.
                        System.Diagnostics.Debug.WriteLine("     Total Count: " + dset.DatasetSampleCollection.Count.ToString());
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception ends reading. It goes only to debug output, and the method returns
                // false.
                System.Diagnostics.Debug.WriteLine(ex.Message + "\r\n" + ex.StackTrace);
                canContinue = false;
            }

            return canContinue;
        }

        internal bool ReadAsApplied(FODMCallbackForwarder cb, IfoSummaryLoader3 sl)
        {
            // No flow or moisture holders are needed here, because rates reach the region through
            // its sensor uses inside the loop.
            ImpsUOMValue tm = Globals.Instance.UOM.GetUOMValue(MPS_UOM_Units.Second, MPS_UOM_Units.None);
            ImpsUOMValue gm = Globals.Instance.UOM.GetUOMValue(MPS_UOM_Units.Centimeter, MPS_UOM_Units.None);
            ImpsUOMValue wm = Globals.Instance.UOM.GetUOMValue(MPS_UOM_Units.Centimeter, MPS_UOM_Units.None);
            ImpsUOMValue hm = Globals.Instance.UOM.GetUOMValue(MPS_UOM_Units.Decimeter, MPS_UOM_Units.None);
            bool canContinue = true;
            long record = 0;
            DateTime epoch = new DateTime(1970, 1, 1);

            try
            {
                // The channel set is filled from the card before anything else, because GetMachine
                // and the record loop both read it.
                ChannelSet products = new ChannelSet(_task);
                products.LoadProducts(_card);

                IfoDomain dm = Factory.GetDomain(sl, Grower, Farm, Field);
                IfoMachine mc = Factory.GetMachine(sl, products);

                // Unlike the harvest path, these values are sent without ReplaceBadCharacters.
                sl.UpdateDeviceProperty("Grower", Grower.Name);
                sl.UpdateDeviceProperty("Task", Task.OperationName);
                sl.UpdateDeviceProperty("Commodity", Crop.Name);
                sl.UpdateDeviceProperty("Farm", Farm.Name);
                sl.UpdateDeviceProperty("Field", Field.Name);
                sl.UpdateDeviceProperty("Load", Task.TagName.Length > 0 ? Task.TagName : Task.Name);

                IfoRegionLoader rg = sl.GetRegion(_task.SUID, 0, dm, _task.OperationName);
                if (rg.Region.MachineUses.Count == 0)
                {
                    rg.AddMachineUse(mc, null, "", true);
                    // Each container whose XRef has a silo product is linked to that product,
                    // found in the summary by SUID. A missing product is created only when it is a
                    // seed, so containers with other missing products stay unlinked.
                    foreach (IfoContainerUse cu in rg.Region.ContainerUses)
                    {
                        IfoContainer cn = cu.Container;
                        XRef x = cn.XREF as XRef;
                        if (x != null)
                        {
                            if(x.Silo.Product != null)
                            {
                                IfoProduct pr = sl.Summary.Products[x.Silo.Product.SUID];
                                if (pr == null)
                                {
                                    if (x.Silo.Product.Form == CNHV2ProductForm.CNHV2ProductFormSeed)
                                    {
                                        // New seed products are measured per area in thousandths
                                        // of an ounce and typed as other.
                                        pr = sl.AddProduct(x.Silo.Product.SUID, x.Silo.Product.Name, "", Globals.Instance.UOM.GetUOM2(MPS_UOM_Units.Seed_1000thOunces_PerArea));
                                        pr.ProductForm = FODM_ProductForms.PF_Seed;
                                        pr.ProductType = FODM_ProductTypes.PT_Other;
                                    }
                                }
                                if (pr != null)
                                {
                                    // Product uses are reused by key, so a product shared by two
                                    // containers gets one use linked to both.
                                    IfoProductUse pu = rg.Region.ProductUses[pr.Key];
                                    if (pu == null)
                                    {
                                        pu = rg.AddProductUse(pr);
                                    }
                                    rg.LinkProductToContainer(pu, cu, 1.0);
                                }
                            }
                        }
                    }
                }

                record = 0;
                // Each Increment moves to the next record. The loop ends when every channel has
                // run past its last sample.
                while (products.Increment() > 0 && !products.EOF)
                {
                    record++;
                    if (record % 1000 == 0)
                    {
                        // Integer percent of the channel set's record count, checked every 1000
                        // records; e.g. record 2000 of 8000 gives 25.
                        canContinue = cb.Progress((record * 100) / products.RecordCount);
                        if (canContinue == false) break;
                    }

                    // Engagement for the current record is copied from each component's XRef;
                    // components without an XRef are left untouched.
                    foreach (IfoComponentUse c in rg.Region.ComponentUses)
                    {
                        IfoComponent cc = c.Component;
                        XRef x = cc.XREF as XRef;
                        if (x != null)
                        {
                            rg.SetComponentUseEngaged(c.Key, x.Engaged);
                        }
                    }

                    foreach (IfoSensorUse s in rg.Region.SensorUses)
                    {
                        IfoSensor sn = s.Sensor;
                        XRef x = sn.XREF as XRef;
                        if (x != null)
                        {
                            // If reading AppRate or assigning it throws, the sensor takes its
                            // default value instead of ending the whole read.
                            try
                            {
                                s.Value.Value = x.AppRate;
                            }
                            catch
                            {
                                s.Value.Value = s.Sensor.DefaultValue.Value;
                            }
                        }
                    }

                    tm.LoadValue(products.Seconds, MPS_UOM_Units.Second, MPS_UOM_Units.None);
                    gm.LoadValue(products.Distance, MPS_UOM_Units.Meter, MPS_UOM_Units.None);
                    // Width is the machine's maximum width in its own unit on every record, not a
                    // per-sample width.
                    wm.LoadValue(mc.MaxWidth.Value, mc.MaxWidth.Unit, MPS_UOM_Units.None);
                    hm.LoadValue(products.Elevation, MPS_UOM_Units.Meter, MPS_UOM_Units.None);

                    bool engaged = products.Engaged;

                    // Same priority order as the harvest path, but without counters. The GPS fix
                    // here and the timestamp below come from the first channel's current sample.
                    FODM_MappableStates state = FODM_MappableStates.MS_Mappable;
                    if (!engaged)
                    {
                        state = FODM_MappableStates.MS_DisEngaged;
                    }
                    else if (products[0].Sample.GPSFixStatus == CNHV2GPSFixStatus.CNHV2GPSFixStatusInvalid)
                    {
                        state = FODM_MappableStates.MS_Problem;
                    }
                    else if (gm.Value < 12 || wm.Value < 12)
                    {
                        state = FODM_MappableStates.MS_SmallArea;
                    }
                    else
                    {
                        state = FODM_MappableStates.MS_Mappable;
                    }

                    double seconds = products[0].Sample.Timestamp.Subtract(epoch).TotalSeconds;

                    // Position and heading come from the channel set for the current record.
                    rg.AddFCDSite(products.Longitude, products.Latitude, seconds, state, engaged, products.Heading, tm, gm, wm, hm);
                    rg.Update();
                }
            }
            catch(Exception ex)
            {
                // As in the harvest path, any exception is only logged and the method returns
                // false.
                System.Diagnostics.Debug.WriteLine(ex.Message + "\r\n" + ex.StackTrace);
                canContinue = false;
            }

            return canContinue;
        }
    }
}
