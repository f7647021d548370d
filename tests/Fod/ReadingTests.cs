/*
 * Tests reading recorded task data into the summary loader. Helpers build samples, datasets and a
 * task wrapped in a vyg2File, and Read hands the files to a reader's ReadFiles. The as-applied
 * reader turns each selected task into a region of sites with per-section engagement and rates,
 * and the grain reader does the same for harvest data with flow and moisture. The later tests
 * check the parts the readers rest on: ChannelSet steps a task's datasets together, XRef reads
 * engagement and rate, and MPSL_OffsetLocation moves a point along and across a heading.
 */
using System;
using System.IO;
using System.Linq;
using CNHVoyager2;
using TorraNor.COM.FODM;
using TorraNor.COM.Host;
using TorraNor.FODDs.vyg2FOD;
using Xunit;

namespace TorraNor.Tests.Fod.Reading
{
    public class ReadingTests
    {
        /// <summary>
        /// A fixed start time; sample i is stamped i seconds after it.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2020, 5, 1, 12, 0, 0);

        /// <summary>
        /// Each sample lies 1e-4 degrees further east than the one before, so the index sets the
        /// position; defaults are working, valid fix, distance 2 and width 9.
        /// </summary>
        static CNHV2DatasetSample Sample(int i, bool working = true, bool fix = true, double distance = 2, double width = 9, double lon = -97, double lat = 40)
        {
            return new CNHV2DatasetSample
            {
                Longitude = lon + i * 1e-4, Latitude = lat, Heading = 0, Elevation = 250, Distance = distance, Width = width,
                SamplingInterval = 1, Timestamp = T0.AddSeconds(i),
                WorkStatus = working ? CNHV2WorkStatusType.cnhV2WorkStatusWorking : CNHV2WorkStatusType.cnhV2WorkStatusNotWorking,
                GPSFixStatus = fix ? CNHV2GPSFixStatus.CNHV2GPSFixStatusValid : CNHV2GPSFixStatus.CNHV2GPSFixStatusInvalid
            };
        }

        /// <summary>
        /// Attributes come as pairs read two at a time: a type, then its value.
        /// </summary>
        static CNHV2DatasetSample With(CNHV2DatasetSample s, params object[] attributes)
        {
            for (int i = 0; i < attributes.Length; i += 2)
                s.AttributeCollection.Add(new CNHV2Attribute { Type = (CNHV2AttributeType)attributes[i], Value = attributes[i + 1] });
            return s;
        }

        /// <summary>Section 1 on at rate 32 with subsections on (rate 3) and off; section 2 off.</summary>
        static CNHV2DatasetSample Sectioned(CNHV2DatasetSample s)
        {
            CNHV2SampleSection on = new CNHV2SampleSection { SectionStatus = CNHV2SectionStatus.cnhV2SectionOn };
            on.AttributeCollection.Add(new CNHV2Attribute { Type = CNHV2AttributeType.cnhV2AttrApplicationRate, Value = 32.0 });
            CNHV2SampleSubSection sub = new CNHV2SampleSubSection { SectionStatus = CNHV2SectionStatus.cnhV2SectionOn };
            sub.AttributeCollection.Add(new CNHV2Attribute { Type = CNHV2AttributeType.cnhV2AttrApplicationRate, Value = 3.0 });
            on.SampleSubSectionCollection.Add(sub);
            on.SampleSubSectionCollection.Add(new CNHV2SampleSubSection { SectionStatus = CNHV2SectionStatus.cnhV2SectionOff });
            s.SampleSectionCollection.Add(on);
            s.SampleSectionCollection.Add(new CNHV2SampleSection { SectionStatus = CNHV2SectionStatus.cnhV2SectionOff });
            return s;
        }

        static CNHV2Dataset Dataset(CNHV2DatasetType type, string product, params CNHV2DatasetSample[] samples)
        {
            CNHV2Dataset ds = new CNHV2Dataset { Type = type };
            // The product name property is added only when a name is given; datasets built with
            // null carry no product.
            if (product != null)
                ds.PropertyCollection.Add(new CNHV2Property { Type = CNHV2PropertyType.cnhV2PropProductIdName, Value = product });
            foreach (CNHV2DatasetSample s in samples)
                ds.DatasetSampleCollection.Add(s);
            return ds;
        }

        static CNHV2DatasetSample[] Many(int n)
        {
            // Samples are numbered from 1, so positions and timestamps start one step after the
            // base.
            return Enumerable.Range(1, n).Select(i => Sample(i)).ToArray();
        }

        static vyg2File File(CNHV2Card card, CNHV2OperationType op, string suid, params CNHV2Dataset[] datasets)
        {
            // The harvest operation name and the tag carry a tab and a newline, which the harvest
            // test expects back as underscores; crop ID 1 gives the grain product its name.
            CNHV2Task task = new CNHV2Task { Name = "T" + suid, OperationName = op == CNHV2OperationType.CNHV2_OpType_Harvesting ? "Harvest\tCorn" : "Planting",
                OperationType = op, TaskStartTime = T0, CropID = 1, SUID = suid, TagName = "Load\n7" };
            foreach (CNHV2Dataset ds in datasets)
                task.DatasetCollection.Add(ds);
            return new vyg2File(new DirectoryInfo("/tmp/card.cn1"), card, new Grower("Grower", "G1"),
                new CNHV2Farm { Name = "North\tFarm" }, new CNHV2Field { Name = "Field 9" }, task);
        }

        static bool Read(IfoFODD reader, IfoSummaryLoader sl, foCallBack cb, params vyg2File[] files)
        {
            foFiles list = new foFiles();
            foreach (vyg2File f in files)
                list.Add(f);
            // Returns the reader's own result, so callers see false when reading fails or is
            // stopped.
            return reader.ReadFiles(sl, list, cb);
        }

        static FODM_MappableStates[] States(foRegionLoader rg)
        {
            return rg.Sites.Select(s => s.State).ToArray();
        }

        /// <summary>
        /// Site states expected for the usual four-sample pattern: a normal sample, one not
        /// working, one without a valid fix, and one covering a tiny distance or width.
        /// </summary>
        static readonly FODM_MappableStates[] FourStates =
        {
            FODM_MappableStates.MS_Mappable, FODM_MappableStates.MS_DisEngaged, FODM_MappableStates.MS_Problem, FODM_MappableStates.MS_SmallArea
        };

        [Fact]
        public void AsAppliedReadsSelectedTaskIntoSitesSectionsAndProducts()
        {
            CNHV2Card card = new CNHV2Card();
            card.ProductCollection.Add(new CNHV2Product { SUID = "P1", Name = "Corn Seed", Form = CNHV2ProductForm.CNHV2ProductFormSeed });
            card.ProductCollection.Add(new CNHV2Product { SUID = "P2", Name = "Starter", Form = CNHV2ProductForm.CNHV2ProductFormOther });
            // The seed samples follow the FourStates pattern, each with section 1 on and section 2
            // off.
            CNHV2Dataset seed = Dataset(CNHV2DatasetType.CNHV2DatasetTypeAsAppliedData, "Corn Seed",
                Sectioned(Sample(1)), Sectioned(Sample(2, working: false)), Sectioned(Sample(3, fix: false)), Sectioned(Sample(4, distance: 0.05)));
            // Antenna offsets of 2 inline, 1 lateral and 3.5 up; the site checks below show each
            // one applied.
            seed.PropertyCollection.Add(new CNHV2Property { Type = CNHV2PropertyType.cnhV2PropGPSAntInline, Value = 2.0 });
            seed.PropertyCollection.Add(new CNHV2Property { Type = CNHV2PropertyType.cnhV2PropGPSAntLateral, Value = 1.0 });
            seed.PropertyCollection.Add(new CNHV2Property { Type = CNHV2PropertyType.cnhV2PropGPSAntElev, Value = 3.5 });
            CNHV2Dataset starter = Dataset(CNHV2DatasetType.CNHV2DatasetTypeAsAppliedData, "Starter", Sample(1), Sample(2));
            vyg2File a = File(card, CNHV2OperationType.CNHV2_OpType_Planting, "A", seed, starter);
            vyg2File b = File(card, CNHV2OperationType.CNHV2_OpType_Planting, "B", Dataset(CNHV2DatasetType.CNHV2DatasetTypeAsAppliedData, null, Sample(1)));
            // An unselected file is skipped, so no region B appears.
            b.Selected = false;
            foSummaryLoader sl = new foSummaryLoader();

            Assert.True(Read(new vyg2AsAppliedReader(), sl, new foCallBack(), a, b));

            Assert.Null(sl.Regions["B"]);
            foRegionLoader rg = sl.Regions["A"];
            Assert.Equal(FourStates, States(rg));
            foSite site = rg.Sites[0];
            double lon = 0, lat = 0;
            // Expected position: the first raw point moved 1 m left of and 2 m behind a northward
            // heading, which puts it south-west of that point.
            alvevanMPS_Lib.MPSL_OffsetLocation(-97 + 1e-4, 40, 0, -1.0, -2.0, ref lon, ref lat);
            Assert.Equal(lon, site.Longitude, 9);
            Assert.Equal(lat, site.Latitude, 9);
            Assert.True(site.Latitude < 40 && site.Longitude < -97 + 1e-4);
            // The raw elevation of 250 minus the 3.5 antenna height gives 246.5.
            Assert.Equal(246.5, site.Elevation, 6);
            Assert.Equal(9, site.Width, 6);
            // Site time is the first sample's timestamp in seconds since the Unix epoch.
            Assert.Equal((T0.AddSeconds(1) - new DateTime(1970, 1, 1)).TotalSeconds, site.Seconds);
            // Section 1 and its first subsection are on; its second subsection and section 2 are
            // off and their rates read 0, while the on parts keep 32 and 3.
            Assert.Equal(new[] { true, true, false, false },
                new[] { "Section1.1", "Section1.1.1", "Section1.1.2", "Section1.2" }.Select(k => site.ComponentsEngaged["VYG2MachineA/" + k]));
            Assert.Equal(new[] { 32.0, 3.0, 0.0, 0.0 },
                new[] { "Rate1.1", "Rate1.1.1", "Rate1.1.2", "Rate1.2" }.Select(k => site.SensorValues["VYG2MachineA/" + k]));
            // The second site comes from a sample not working, so nothing on it is engaged.
            Assert.DoesNotContain(true, rg.Sites[1].ComponentsEngaged.Values);

            // Only the seed product enters the summary, and the second tank has no product use.
            IfoProduct seedProduct = sl.Summary.Products["P1"];
            Assert.Equal(FODM_ProductForms.PF_Seed, seedProduct.ProductForm);
            Assert.Null(sl.Summary.Products["P2"]);
            Assert.Same(seedProduct, ((foProductUse)((foContainerUse)rg.Region.ContainerUses["VYG2MachineA/Tank1"]).ProductUse).Product);
            Assert.Null(((foContainerUse)rg.Region.ContainerUses["VYG2MachineA/Tank2"]).ProductUse);
        }

        [Fact]
        public void ProgressEveryThousandRecordsInsideEachFilesBandAndFalseStops()
        {
            CNHV2Card card = new CNHV2Card();
            // Two files, each one dataset of 2000 samples.
            Func<string, vyg2File> file = suid => File(card, CNHV2OperationType.CNHV2_OpType_Spraying, suid,
                Dataset(CNHV2DatasetType.CNHV2DatasetTypeAsAppliedData, null, Many(2000)));
            foSummaryLoader sl = new foSummaryLoader();
            foCallBack cb = new foCallBack();

            Assert.True(Read(new vyg2AsAppliedReader(), sl, cb, file("A"), file("B")));
            // Each file fills a band of 100 on a 200 scale and reports every 1000 records: A at
            // 1000 and 2000 gives 50 and 100, and B gives 150 and 200.
            Assert.Equal(new double[] { 50, 100, 150, 200 }, cb.Values);
            Assert.Equal(200, cb.Max);
            Assert.Equal(2000, sl.Regions["B"].Sites.Count);

            sl = new foSummaryLoader();
            // A false return from the first report stops the read: A keeps the 999 sites read
            // before it, B is never reached and the call returns false.
            cb = new foCallBack { Continue = false };
            Assert.False(Read(new vyg2AsAppliedReader(), sl, cb, file("A"), file("B")));
            Assert.Equal(new double[] { 50 }, cb.Values);
            Assert.Equal(999, sl.Regions["A"].Sites.Count);
            Assert.Null(sl.Regions["B"]);

            // A read that fails is reported as failed: a loader without IfoSummaryLoader3, and a
            // task whose first channel recorded nothing (its empty sample throws).
            Assert.False(Read(new vyg2AsAppliedReader(), new BareLoader(), new foCallBack(), file("A")));
            Assert.False(Read(new vyg2AsAppliedReader(), new foSummaryLoader(), new foCallBack(), File(card, CNHV2OperationType.CNHV2_OpType_Spraying, "E",
                Dataset(CNHV2DatasetType.CNHV2DatasetTypeAsAppliedData, null), Dataset(CNHV2DatasetType.CNHV2DatasetTypeAsAppliedData, null, Many(2)))));
        }

        /// <summary>
        /// Implements only the base loader interface.
        /// </summary>
        class BareLoader : IfoSummaryLoader { }

        [Fact]
        public void HarvestReadsFlowMoistureStatesAndDropsTheExcludedBox()
        {
            CNHV2AttributeType flow = CNHV2AttributeType.CNHV2AttributeTypeH_GrainFlow, moisture = CNHV2AttributeType.CNHV2AttributeTypeH_Moisture;
            // Samples 1 to 4 follow the FourStates pattern, here with width 0.1 as the small one;
            // sample 5 lies far from the rest and yields no site, since the region holds just
            // four.
            CNHV2Dataset harvest = Dataset(CNHV2DatasetType.CNHV2DatasetTypeHarvestData, null,
                With(Sample(1), flow, 10.0, moisture, 18.0), Sample(2, working: false), Sample(3, fix: false), Sample(4, width: 0.1),
                With(Sample(5, lon: -120.5, lat: 25.55), flow, 5.0));
            vyg2File h = File(new CNHV2Card(), CNHV2OperationType.CNHV2_OpType_Harvesting, "H",
                harvest, Dataset(CNHV2DatasetType.CNHV2DatasetTypeAsAppliedData, null, Sample(9)));
            foSummaryLoader sl = new foSummaryLoader();

            Assert.True(Read(new vyg2GrainReader(), sl, new foCallBack(), h));

            foRegionLoader rg = sl.Regions["H"];
            Assert.Equal(FourStates, States(rg));
            // Flow 10 is multiplied by 0.45359237 and divided by 100, about 0.04536; moisture 18
            // passes through unchanged.
            Assert.Equal(10 * 0.45359237 / 100, rg.Sites[0].SensorValues["VYG2Combine/GrainFlow"], 9);
            Assert.Equal(18, rg.Sites[0].SensorValues["VYG2Combine/GrainMoisture"], 9);
            // The sample not working gets a flow of 0.
            Assert.Equal(0, rg.Sites[1].SensorValues["VYG2Combine/GrainFlow"]);
            // The grain product's key and name come from the task's crop ID 1.
            IfoProduct grain = sl.Summary.Products["VYG2Crop1"];
            Assert.Equal("Corn", ((foProduct)grain).Name);
            Assert.Same(grain, ((foProductUse)((foContainerUse)rg.Region.ContainerUses[1]).ProductUse).Product);
            // Device properties carry the task, farm and load names with tabs and newlines
            // replaced by underscores.
            Assert.Equal("Harvest_Corn", sl.DeviceProperties["Task"]);
            Assert.Equal("North_Farm", sl.DeviceProperties["Farm"]);
            Assert.Equal("Load_7", sl.DeviceProperties["Load"]);
            Assert.Equal("Corn", sl.DeviceProperties["Commodity"]);

            // A harvest read that fails is reported as failed: the task's region was already set
            // up by the as-applied reader, so the combine's sensors are missing.
            vyg2File both = File(new CNHV2Card(), CNHV2OperationType.CNHV2_OpType_Harvesting, "B", Dataset(CNHV2DatasetType.CNHV2DatasetTypeHarvestData, null, Sample(1)));
            Assert.True(Read(new vyg2AsAppliedReader(), sl, new foCallBack(), both));
            Assert.False(Read(new vyg2GrainReader(), sl, new foCallBack(), both));
        }

        [Fact]
        public void ChannelSetStepsDatasetsOfDifferentLengthsUntilAllAreAtEof()
        {
            CNHV2Task task = new CNHV2Task();
            // Datasets of 3 and 1 samples; RecordCount follows the longer one.
            task.DatasetCollection.Add(Dataset(CNHV2DatasetType.CNHV2DatasetTypeAsAppliedData, null, Many(3)));
            task.DatasetCollection.Add(Dataset(CNHV2DatasetType.CNHV2DatasetTypeAsAppliedData, null, Many(1)));
            ChannelSet set = new ChannelSet(task);
            Assert.Equal(3, set.RecordCount);

            // Counts run 2, 2, 1, 1, 0: a channel still counts on the step that takes it to EOF,
            // and it keeps its last sample once there.
            Assert.Equal(2, set.Increment());
            Assert.Equal(2, set.Increment());
            Assert.True(set[1].EOF);
            Assert.False(set.EOF);
            Assert.Same(task.DatasetCollection[2].DatasetSampleCollection[1], set[1].Sample);
            Assert.Equal(1, set.Increment());
            Assert.Equal(1, set.Increment());
            Assert.True(set.EOF);
            Assert.Same(task.DatasetCollection[1].DatasetSampleCollection[3], set[0].Sample);
            Assert.Equal(0, set.Increment());

            // Reset clears EOF and puts channel 0 back on sample index 1, as sample collections
            // are indexed from 1.
            set.Reset();
            Assert.False(set.EOF);
            Assert.Equal(1, set[0].SampleIdx);
        }

        [Fact]
        public void XRefEngagementAndRateForMachineSectionAndSubsection()
        {
            CNHV2Task task = new CNHV2Task();
            task.DatasetCollection.Add(Dataset(CNHV2DatasetType.CNHV2DatasetTypeAsAppliedData, null, Sectioned(Sample(1)), Sectioned(Sample(2, working: false))));
            ChannelSet set = new ChannelSet(task);
            set.Reset();
            // In order: the machine, section 1, its subsections 1 and 2, and section 2.
            XRef[] refs = { new XRef(set[0]), new XRef(set[0], 1), new XRef(set[0], 1, 1), new XRef(set[0], 1, 2), new XRef(set[0], 2) };

            Assert.Equal(new[] { true, true, true, false, false }, refs.Select(x => x.Engaged));
            // The machine-level reference reads a rate of 0, and so does every part that is off.
            Assert.Equal(new[] { 0.0, 32.0, 3.0, 0.0, 0.0 }, refs.Select(x => x.AppRate));
            // Section 3 does not exist on the sample: Engaged still reads true, while AppRate
            // throws.
            Assert.True(new XRef(set[0], 3).Engaged);
            Assert.Throws<ArgumentOutOfRangeException>(() => new XRef(set[0], 3).AppRate);

            // After stepping to the sample not working, every reference reads disengaged, so an
            // XRef follows the channel's current sample.
            set.Increment();
            Assert.DoesNotContain(true, refs.Select(x => x.Engaged));
            Assert.False(set.Engaged);
        }

        [Fact]
        public void OffsetLocationMovesAlongAndAcrossTheHeading()
        {
            double lon = 0, lat = 0;
            // Zero offsets return the input point.
            alvevanMPS_Lib.MPSL_OffsetLocation(10, 0, 0, 0, 0, ref lon, ref lat);
            Assert.Equal(new[] { 10.0, 0.0 }, new[] { lon, lat });

            // At the equator one degree is 110574.2727 m north-south and 111319.4908 m east-west.
            alvevanMPS_Lib.MPSL_OffsetLocation(10, 0, 0, 111319.4908, 110574.2727, ref lon, ref lat);
            Assert.Equal(11, lon, 6);
            Assert.Equal(1, lat, 6);

            // At heading 90 the fifth, forward, argument moves east and the fourth, to the right,
            // moves south, giving latitude −1.
            alvevanMPS_Lib.MPSL_OffsetLocation(10, 0, 90, 110574.2727, 111319.4908, ref lon, ref lat);
            Assert.Equal(11, lon, 6);
            Assert.Equal(-1, lat, 6);
        }
    }
}
