/*
 * Tests for the vyg2 FODD classes: the descriptions table, device property loading, folder
 * validation, file entries built from card tasks, and the zero-length file repair. Each test gets
 * its own temporary folder, which the constructor creates and Dispose deletes along with
 * everything in it.
 */
using System;
using System.IO;
using System.Linq;
using CNHVoyager2;
using TorraNor.COM.FODM;
using TorraNor.COM.Host;
using TorraNor.FODDs.vyg2FOD;
using Xunit;

namespace TorraNor.Tests.Fod
{
    public class FodJobTests : IDisposable
    {
        /// <summary>
        /// A Guid in the name keeps the folders of parallel or repeated runs apart.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fod-" + Guid.NewGuid().ToString("N"));

        public FodJobTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        [Fact]
        public void DescriptionsListLookUpAndInstantiate()
        {
            IfoFODDDescriptions2 d = new fodDescriptions();
            // Keys come in this order. Lookup by key is case-sensitive, so "asapplied" finds
            // nothing.
            Assert.Equal(new[] { "Harvest", "AsApplied", "VYG2Publisher" }, d.Cast<IfoFODDDescription>().Select(x => x.Key));
            Assert.Equal(3, d.Count);
            Assert.Equal("As Applied", d["AsApplied"].Name);
            Assert.Equal("VYG2Publisher", d[2].Key);
            Assert.Null(d["asapplied"]);

            Assert.IsType<vyg2AsAppliedReader>(d.InstantiateFODD("AsApplied"));
            IfoFODD harvest = d.InstantiateFODD("Harvest");
            Assert.IsType<vyg2GrainReader>(harvest);
            // The harvest reader reports an empty Context, while the publisher reports
            // "Publisher".
            Assert.Equal("", harvest.Context);
            IfoPublisher publisher = d.InstantiatePublisher("VYG2Publisher");
            Assert.IsType<vyg2Writer>(publisher);
            Assert.Equal("Publisher", publisher.Context);

            Assert.Null(d.InstantiateFODD("Nope"));
            Assert.Null(d.InstantiatePublisher("Nope"));
            // Unknown keys give null, but asking for a publisher by a reader's key throws
            // InvalidCastException.
            Assert.Throws<InvalidCastException>(() => d.InstantiatePublisher("AsApplied"));
        }

        [Fact]
        public void LoadDevicePropertiesAddsSixPropertiesAndEightColumns()
        {
            foDeviceLoader loader = new foDeviceLoader();
            Assert.True(new vyg2GrainReader().LoadDeviceProperties(loader));
            // Six device properties whose Name equals their Key, and eight file columns; no files
            // are added.
            Assert.Equal(new[] { "Grower", "Task", "Commodity", "Farm", "Field", "Load" }, loader.DeviceProperties.Select(p => p.Key));
            Assert.All(loader.DeviceProperties, p => Assert.Equal(p.Key, p.Name));
            Assert.Equal(new[] { "Task", "Farm", "Field", "Crop", "StartTime", "Acres", "LogName", "Season" }, loader.FilesProperties.Select(p => p.Key));
            Assert.Equal(0, loader.Device.Files.Count);
        }

        [Fact]
        public void ValidateFolderRefusesTheCardAndListsNoFile()
        {
            vyg2AsAppliedReader reader = new vyg2AsAppliedReader();
            foDeviceLoader loader = new foDeviceLoader();
            foCallBack cb = new foCallBack();
            Assert.False(reader.ValidateFolder(loader, Path.Combine(_dir, "missing"), cb));

            string card = Directory.CreateDirectory(Path.Combine(_dir, "A.cn1")).FullName;
            // A folder whose own name ends in .cn1 is refused, and the callback is expected to
            // record one end.
            Assert.False(reader.ValidateFolder(loader, card, cb));
            Assert.Equal(1, cb.Ends);

            // A parent folder: its .CN1 child is found whatever the case, and its card is refused.
            string parent = Directory.CreateDirectory(Path.Combine(_dir, "parent", "B.CN1")).Parent.FullName;
            Assert.False(reader.ValidateFolder(loader, parent, cb));
            Assert.Equal(0, loader.Device.Files.Count);
        }

        [Fact]
        public void FileEntryFromACardTaskShowsItsProperties()
        {
            // AreaSummary 43560 is expected to show as Acres "1.00" and CropID 1 as Corn. SUID
            // gives both LogName and Key, and Season is the year of the start time.
            CNHV2Task task = new CNHV2Task { Name = "T1", OperationName = "Planting", OperationType = CNHV2OperationType.CNHV2_OpType_Planting,
                TaskStartTime = new DateTime(2021, 5, 3, 8, 30, 0), AreaSummary = 43560, CropID = 1, SUID = "1234" };
            vyg2File file = new vyg2File(new DirectoryInfo(Path.Combine(_dir, "Repository")), new CNHV2Card(), new Grower("Smith", "7"),
                new CNHV2Farm { Name = "North" }, new CNHV2Field { Name = "Back 40" }, task);
            Func<string, object> p = key => file.Properties[key].Value;
            Assert.Equal("Smith", p("Grower"));
            Assert.Equal("North", p("Farm"));
            Assert.Equal("Back 40", p("Field"));
            Assert.Equal("Planting", p("Task"));
            Assert.Equal(task.TaskStartTime.ToString(), p("StartTime"));
            Assert.Equal("1.00", p("Acres"));
            Assert.Equal("Corn", p("Crop"));
            Assert.Equal("1234", p("LogName"));
            Assert.Equal("2021", p("Season"));
            // Name is expected to be the name of the repository folder.
            Assert.Equal("Repository", file.Name);
            Assert.Equal("1234", file.Key);
        }

        [Fact]
        public void RepairRenamesEmptyTsoFilesOnly()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "sub"));
            File.WriteAllText(Path.Combine(_dir, "empty.tso"), "");
            File.WriteAllText(Path.Combine(_dir, "sub", "UPPER.TSO"), "");
            File.WriteAllText(Path.Combine(_dir, "full.tso"), "data");
            File.WriteAllText(Path.Combine(_dir, "other.txt"), "");

            Ivyg2ZeroLengthRepair repair = new vyg2ZeroLengthRepair();
            // Zero-length .tso files are renamed to .xxx, in subfolders too and whatever the
            // extension's case; the non-empty .tso and the .txt stay as they are.
            Assert.True(repair.Repair(_dir));
            Assert.True(File.Exists(Path.Combine(_dir, "empty.xxx")));
            Assert.True(File.Exists(Path.Combine(_dir, "sub", "UPPER.xxx")));
            Assert.True(File.Exists(Path.Combine(_dir, "full.tso")));
            Assert.True(File.Exists(Path.Combine(_dir, "other.txt")));
            // A second run finds nothing to rename and returns false, as does a missing folder.
            Assert.False(repair.Repair(_dir));
            Assert.False(repair.Repair(Path.Combine(_dir, "missing")));
        }
    }
}
