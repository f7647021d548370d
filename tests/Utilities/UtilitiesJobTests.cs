/*
 * Runs one test per helper area of the utilities library through its public calls: command-line
 * parsing, exception serialization, XML and JSON helpers, wildcard matching, config and registry
 * settings, compression and hashing, string and list extensions, queries, timers, log capture,
 * data readers, process and PDF launching, and WinForms progress and form helpers. Several tests
 * touch the real environment, such as temp files, registry keys, a second AppDomain, child
 * processes and the current directory, and they undo those changes in finally blocks or using
 * statements.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using log4net;
using log4net.Core;
using TorraNor.Utilities;
using TorraNor.Utilities.Collections;
using TorraNor.Utilities.CommandLines;
using TorraNor.Utilities.Compression;
using TorraNor.Utilities.Data;
using TorraNor.Utilities.Diagnostics;
using TorraNor.Utilities.IO;
using TorraNor.Utilities.Lists;
using TorraNor.Utilities.Logging;
using TorraNor.Utilities.Printing;
using TorraNor.Utilities.Processes;
using TorraNor.Utilities.Queries;
using TorraNor.Utilities.Registry;
using TorraNor.Utilities.UI;
using TorraNor.Utilities.Xml;
using Xunit;

namespace TorraNor.Tests.Utilities
{
    /// <summary>One test per job of part 001, through the library's own code.</summary>
    public class UtilitiesJobTests
    {
        /// <summary>
        /// Logger used by the log-capture test.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(UtilitiesJobTests));

        /// <summary>
        /// Serializes obj with BinaryFormatter into memory and reads it back as a new object, which
        /// fails unless the type and its fields serialize.
        /// </summary>
        internal static T RoundTrip<T>(T obj)
        {
            var formatter = new BinaryFormatter();
            using (var ms = new MemoryStream())
            {
                formatter.Serialize(ms, obj);
                // Serialize leaves the stream at its end; without rewinding, Deserialize would
                // find nothing to read.
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }

        [Fact]
        public void CommandLine_SwitchesPositionalsQuotesAndAtFile()
        {
            string file = Path.GetTempFileName();
            // The response file holds two lines of further arguments, read through the @ argument
            // below.
            File.WriteAllLines(file, new[] { "z -a:1 b", "/v" });
            try
            {
                // Trace: the quoted pair joins into positional ~0 "my file.txt", rest becomes ~1,
                // the blank argument is dropped, -out:C:\x splits at its first colon only, and -n
                // takes the next argument 5 as its value. The @ file's arguments follow with
                // positional numbering restarting at ~0, -a:1 b keeping its space and /v getting
                // an empty value.
                var ps = alvevanCommandLineParser.GetParameters("\"my", "file.txt\"", "rest", " ", "-out:C:\\x", "-n", "5", "@" + file);
                Assert.Equal(new[] { "~0=my file.txt", "~1=rest", "out=C:\\x", "n=5", "~0=z", "a=1 b", "v=" },
                    ps.Select(p => p.Name + "=" + p.Value));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void Exceptions_RoundTripThroughSerialization()
        {
            // The message, the InlcudeDefaultMessage flag and the inner exception's type survive
            // the round trip.
            var e = RoundTrip(new InvalidOptionValueException("bad value", false));
            Assert.Equal("bad value", e.Message);
            Assert.False(e.InlcudeDefaultMessage);
            var l = RoundTrip(new LogicException("skip", new IOException("inner")));
            Assert.Equal("skip", l.Message);
            Assert.IsType<IOException>(l.InnerException);
        }

        [Fact]
        public void Xml_BuildReadAndFormat()
        {
            var g = Guid.NewGuid();
            XmlDocument doc = alvevanXmlDocUtils.GetXmlDocument("<root/>");
            // Setting n twice leaves the last value, 43; the CDATA section holds the three bytes
            // read back below.
            XmlElement item = alvevanXmlDocUtils.InsertNewElement(doc.DocumentElement, "item", "text");
            alvevanXmlDocUtils.SetAttribute(item, "id", g.ToString());
            alvevanXmlDocUtils.InsertNewAttribute(item, "kind", "Hidden");
            alvevanXmlDocUtils.SetAttribute(item, "n", "42");
            alvevanXmlDocUtils.SetAttribute(item, "n", "43");
            alvevanXmlDocUtils.InsertCDataSection(item, new byte[] { 1, 2, 3 });
            alvevanXmlDocUtils.InsertNewErrorElement(doc.DocumentElement, "boom");
            alvevanXmlDocUtils.InsertNewWarningElement(doc.DocumentElement, "careful");

            // GetAttributeValue converts to the type of its default: a Guid, an enum value by
            // name, and an int.
            Assert.Equal(g, alvevanXmlDocUtils.GetAttributeValue(item, "id", Guid.Empty));
            Assert.Equal(FileAttributes.Hidden, alvevanXmlDocUtils.GetAttributeValue(item, "kind", FileAttributes.Normal));
            Assert.Equal(43, alvevanXmlDocUtils.GetAttributeValue(item, "n", 0));
            Assert.Equal("text", alvevanXmlDocUtils.GetChildTextValue(doc.DocumentElement, "item", "none"));
            Assert.Equal(new byte[] { 1, 2, 3 }, alvevanXmlDocUtils.GetCDataSectionAsByteArray(item));
            // The error helper adds an Error child whose Message attribute holds the text.
            Assert.Equal("boom", alvevanXmlDocUtils.GetAttributeValue(doc.DocumentElement.SelectSingleNode("Error"), "Message", null));
            // The formatted text starts with a UTF-8 declaration and indents child elements by two
            // spaces.
            string s = alvevanXmlDocUtils.XmlDocAsFormattedString(doc);
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", s);
            Assert.Contains("  <Warning Message=\"careful\" />", s);
        }

        public class JsonItem
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void Json_SerializeAndDeserialize()
        {
            // Members come out in name order, Count before Name, and the non-ASCII letter is
            // written as is rather than escaped.
            string json = new JsonItem { Name = "Grün", Count = 2 }.ToJson();
            Assert.Equal("{\"Count\":2,\"Name\":\"Grün\"}", json);
            JsonItem back = JsonHelper.Deserialize<JsonItem>(json);
            Assert.Equal("Grün", back.Name);
            Assert.Equal(2, back.Count);
        }

        [Fact]
        public void Regex_WildcardsAndRawPattern()
        {
            // Wildcard matching ignores case here; ? stands for exactly one character, and a
            // leading @ makes the rest a raw regular expression.
            Assert.True(alvevanRegex.IsMatch("Report.TXT", "*.txt"));
            Assert.True(alvevanRegex.IsMatch("abc", "a?c"));
            Assert.False(alvevanRegex.IsMatch("ac", "a?c"));
            Assert.True(alvevanRegex.IsMatch("123", @"@^\d+$"));
            Assert.False(alvevanRegex.IsMatch("12a", @"@^\d+$"));
        }

        [Fact]
        public void AppSettings_ReadFromCallersConfigFile()
        {
            string cfg = Path.GetTempFileName();
            // One key with a value and one with an empty value; a third name is left out.
            File.WriteAllText(cfg, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"k\" value=\"v\"/>"
                + "<add key=\"empty\" value=\"\"/></appSettings></configuration>");
            // The settings are read inside a second AppDomain whose configuration file is the temp
            // file, so the library's config reads see these keys; the result comes back through
            // SetData and GetData.
            var domain = AppDomain.CreateDomain("cfg001", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = cfg });
            try
            {
                domain.DoCallBack(ReadSettingsInDomain);
                // v|d|d|v: the empty value is treated like the missing one, and both give the
                // default.
                Assert.Equal("v|d|d|v", domain.GetData("result"));
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(cfg);
            }
        }

        private static void ReadSettingsInDomain()
        {
#pragma warning disable 618
            AppDomain.CurrentDomain.SetData("result", string.Join("|", alvevanAppSettings.GetConfigValueOrDefault("k", "d"),
                alvevanAppSettings.GetConfigValueOrDefault("empty", "d"), alvevanAppSettings.GetConfigValueOrDefault("missing", "d"),
                alvevanAppSettings.GetSetting("k", "d")));
#pragma warning restore 618
        }

        [Fact]
        public void Registry_SaveGetAndDeleteSettings()
        {
            // Per-user settings go under a key named after app, in the tree the cleanup below
            // deletes; the LM calls use a local machine key under lm.
            const string app = "TorraNorTests001";
            string lm = @"Software\" + app;
            try
            {
                alvevanRegistry.SaveSetting(app, "Form", "Width", "640");
                Assert.Equal("640", alvevanRegistry.GetSetting(app, "Form", "Width", "0"));
                alvevanRegistry.SaveSettingLM(lm + @"\Look", "Skin", 7);
                // The integer 7 reads back as the string 7, both as a single value and through the
                // name-to-value map.
                Assert.Equal("7", alvevanRegistry.GetSettingLM(lm + @"\Look", "Skin", null));
                Assert.Equal("7", alvevanRegistry.GetValuesLM(lm + @"\Look")["Skin"]);
                // The single subkey is compared in lower case, as registry key names are not
                // case-sensitive.
                Assert.Equal("look", alvevanRegistry.GetKeysLM(lm).Keys.Single().ToLowerInvariant());
                alvevanRegistry.DeleteSettingTree(@"Software\VB and VBA Program Settings", app);
                // After the tree is deleted, reading falls back to the default.
                Assert.Equal("0", alvevanRegistry.GetSetting(app, "Form", "Width", "0"));
            }
            finally
            {
                // Both trees are removed even when an assertion fails; false stops
                // DeleteSubKeyTree from throwing when a key is already gone.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\VB and VBA Program Settings\" + app, false);
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(lm, false);
            }
        }

        [Fact]
        public void Deflate_CompressesAndRestores()
        {
            // 5000 bytes cycling through 0 to 6 repeat heavily, so they must pack to under 500
            // bytes and restore exactly.
            byte[] data = Enumerable.Range(0, 5000).Select(i => (byte)(i % 7)).ToArray();
            byte[] packed = alvevanNetDeflate.CompressBytes(data);
            Assert.True(packed.Length < data.Length / 10);
            Assert.Equal(data, alvevanNetDeflate.DeCompressBytes(packed));
        }

        [Fact]
        public void MD5_OfFile()
        {
            string file = Path.GetTempFileName();
            // The expected hex is the MD5 digest of the three bytes abc, as WriteAllText writes
            // UTF-8 without a byte order mark.
            File.WriteAllText(file, "abc");
            try
            {
                // Another reader holding the file open for reading only must not stop the hash.
                using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                    Assert.Equal("900150983cd24fb0d6963f7d28e17f72", new alvevanMD5HashCalculator().GetMD5HashFromFile(file));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void PathsAndStrings()
        {
            // AppendExtension supplies the dot between name and extension.
            Assert.Equal("map.shp", alvevanPathUtilities.AppendExtension("map", "shp"));
            DriveInfo drive = alvevanPathUtilities.FindFirstDriveWithRemovableMedia();
            // Machines without removable media return null, so both outcomes pass.
            Assert.True(drive == null || drive.DriveType == DriveType.Removable);
            // SplitCsv trims the spaces around each entry and keeps case; the two variants below
            // also change case.
            Assert.Equal(new[] { "a", "B", "c" }, " a, B ,c".SplitCsv());
            Assert.Equal(new[] { "a", "b" }, alvevanStringUtils.SplitCsvToLower("A,b"));
            Assert.Equal(new[] { "A", "B" }, alvevanStringUtils.SplitCsvToUpper("a, b"));
            // From abcdef, RemoveFirstAndLast(1, 2) drops a and ef; RemoveLast(2), Left(2) and
            // Right(2) work on the same string.
            Assert.Equal("bcd", "abcdef".RemoveFirstAndLast(1, 2));
            Assert.Equal("abcd", "abcdef".RemoveLast(2));
            Assert.Equal("ab", "abcdef".Left(2));
            Assert.Equal("ef", "abcdef".Right(2));
            var g = Guid.NewGuid();
            // AsGuid parses the braced form, and IsGuid accepts the 32-digit form without hyphens.
            Assert.Equal(g, g.ToString("B").AsGuid());
            Assert.True(g.ToString("N").IsGuid());
            // Each of the nine characters not allowed in a file name becomes an underscore; the
            // dot and extension stay.
            Assert.Equal("a_b_c_d_e_f_g_h_i_.txt", "a<b>c:d\"e/f\\g|h?i*.txt".AsValidFilename());
        }

        /// <summary>
        /// TypeExtensionMethods.ToString lists only static properties as Name: value lines, so C is
        /// left out of the expected text.
        /// </summary>
        public class StaticProps
        {
            public static int A { get { return 1; } }
            public static string B { get { return "x"; } }
            public int C { get; set; }
        }

        [Fact]
        public void SmallHelpers()
        {
            // Empty collections and strings count as empty, and the AsNullIf helpers turn empty or
            // whitespace into null.
            Assert.True(new int[0].IsNullOrEmpty());
            Assert.True(new[] { 1 }.IsNotNullOrEmpty());
            Assert.Null("".AsNullIfEmpty());
            Assert.Null(" \t".AsNullIfWhiteSpace());
            Assert.Null(new string[0].AsNullIfEmpty());
            Assert.Equal("d", ((string)null).AsValueIfNull("d"));

            var info = new alvevanMsgInfoEventArgs("lbl", "msg");
            // Return chains null-safely: lbl gives length 3, and for a null source the fallback -1
            // comes through the chain.
            Assert.Equal(3, info.Return(i => i.Label).Return(l => l.Length, -1));
            Assert.Equal(-1, ((alvevanMsgInfoEventArgs)null).Return(i => i.Label).Return(l => l.Length, -1));
            // If with a true test and Unless with a false one both pass the value on.
            Assert.Equal("x", "x".If(s => s.Length == 1).Unless(s => s == "y"));
            int seen = 0;
            new[] { 1, 2, 3 }.ForEach(i => seen += i);
            Assert.Equal(6, seen);
            Assert.True(typeof(decimal).IsNumeric());
            // decimal counts as numeric, but a nullable int does not.
            Assert.False(typeof(int?).IsNumeric());
            Assert.Equal("A: 1\r\nB: x\r\n", TypeExtensionMethods.ToString(typeof(StaticProps)));
            info.AddAttribute("k", "first");
            // AddAttribute leaves an existing key alone, so the first value stays.
            info.AddAttribute("k", "second");
            Assert.Equal("first", info.Attributes["k"]);
            // The builder joins entries with |, turns the empty one into a space and ends with |,
            // giving a| |b|.
            Assert.Equal("a| |b|", alvevanC1FlexGridUtilities.DropDownListBuilder(new System.Collections.Generic.List<string> { "a", "", "b" }));
        }

        /// <summary>
        /// Minimal bound item whose ToString returns Year.
        /// </summary>
        public class Crop : INotifyPropertyChanged
        {
            public Crop(string year) { Year = year; }
            public string Year { get; private set; }
            public event PropertyChangedEventHandler PropertyChanged;
            public override string ToString() { return Year; }
        }

        [Fact]
        public void Lists()
        {
            var sorted = new alvevanCropYearSortList<Crop>(new[] { "2019", "Wheat", "2021", "Barley" }.Select(y => new Crop(y)));
            // Sorting by Year puts numeric years first, newest first, then the other names in
            // ascending order.
            sorted.Sort("Year");
            Assert.Equal(new[] { "2021", "2019", "Barley", "Wheat" }, sorted.Select(c => c.Year));

            Crop a = new Crop("a"), b = new Crop("b"), c = new Crop("c"), d = new Crop("d");
            var source = new BindingList<Crop> { a, b };
            // The mirror starts with a null entry and tracks the source: after adding c, inserting
            // d at the front and removing b, it reads null, d, a, c.
            var mirror = new alvevanBindingListWithNull<Crop>(source);
            source.Add(c);
            source.Insert(0, d);
            source.Remove(b);
            Assert.Equal(new[] { null, d, a, c }, mirror);

            var g = Guid.NewGuid();
            var keys = new alvevanKeyList(null);
            // A null key is not added; Reset then replaces the contents with g alone.
            keys.Add((Guid?)null);
            Assert.Empty(keys);
            keys.Reset(g);
            Assert.Equal(new[] { g }, keys);

            var pick = new alvevanEnumPickList<DayOfWeek>();
            pick.Add(DayOfWeek.Monday, "Start");
            pick.Add(DayOfWeek.Friday);
            // Text lookups ignore case, a value added without a description uses its name, and an
            // unknown text returns null.
            Assert.Equal(DayOfWeek.Monday, pick.FindByText("monday").Value);
            Assert.Equal(DayOfWeek.Monday, pick.FindByDescription("START").Value);
            Assert.Equal("Friday", pick.FindByValue(DayOfWeek.Friday).Description);
            Assert.Null(pick.FindByText("Sunday"));
        }

        [Fact]
        public void QueriesAndBags()
        {
            var q = new alvevanPropertyQuery();
            q.Add("a", "1");
            q.Add("b", "2", alvevanQueryMemberRole.NotOr);
            // Clone copies each member into a new query with c added last, leaving q with its two
            // members and keeping b's role in the copy.
            alvevanPropertyQuery copy = q.Clone("c", "3");
            Assert.Equal(2, q.Count);
            Assert.Equal("c", copy.LastMember.Name);
            Assert.Equal(alvevanQueryMemberRole.NotOr, copy["b"].Role);
            Assert.NotSame(q["a"], copy["a"]);
            var obs = q["a"].Observations;
            // Add returns the running count: 1, 2, then 2 plus 3 gives 5.
            Assert.Equal(new[] { 1, 2, 5 }, new[] { obs.Add("x"), obs.Add("x"), obs.Add("x", 3) });

            var bag = new alvevanExtendedProperties();
            // The indexer and Set both overwrite; after Remove, Get returns null.
            bag["k"] = 1;
            bag.Set("k", 2);
            Assert.Equal(2, bag["k"]);
            bag.Remove("k");
            Assert.Null(bag.Get("k"));

            // Keys come from the lambdas' parameter names and are looked up ignoring case, so Two
            // is found as two and x as X.
            var hash = new Hash<int>(one => 1, Two => 2);
            Assert.Equal(2, hash["two"]);
            Assert.Equal(1, new Hash(x => 1)["X"]);
        }

        [Fact]
        public void Timers()
        {
            var timers = new alvevanDurationTimers();
            // The load timer is shown as Loading; ChangeTimer switches the running timer and makes
            // save on first use, with its own name as label.
            timers.Add("load", "Loading");
            timers.ChangeTimer("load");
            Thread.Sleep(30);
            timers.ChangeTimer("save");
            Thread.Sleep(30);
            string report = timers.ToString();
            // Each line is a label followed by its elapsed time as hours, minutes and seconds with
            // a fraction.
            Assert.Matches(@"^Loading: \d\d:\d\d:\d\d\.\d+\r?\nsave: \d\d:\d\d:\d\d\.\d+\r?\n$", report);
            TimeSpan load = timers["load"].Elapsed, save = timers["save"].Elapsed;
            Assert.True(load.TotalMilliseconds >= 25 && save.TotalMilliseconds >= 25);
            Thread.Sleep(20);
            // Save's time no longer grows, so no timer runs at this point; Reset then zeroes them.
            Assert.Equal(save, timers["save"].Elapsed);
            timers.Reset();
            Assert.Equal(TimeSpan.Zero, timers["load"].Elapsed);

            string message = null;
            // The timer reports through the callback when it is disposed at the end of the using
            // block.
            using (new QuickTimer("work", s => message = s)) Thread.Sleep(5);
            Assert.Matches(@"^QuickTimer: work \d\d:\d\d:\d\d\.\d+ elapsed$", message);
        }

        [Fact]
        public void LogCatcher_CatchesTypedMessagesOfThisThread()
        {
            LoggingEvent[] events, all;
            // GetEvents returns only this thread's event, while GetAllEvents also holds the
            // message logged on the other thread, in logging order.
            using (var catcher = new alvevanLogCatcher())
            {
                Logger.Warn("hello", alvevanLogMsgType.User);
                var other = new Thread(() => Logger.Info("elsewhere", alvevanLogMsgType.System));
                other.Start();
                other.Join();
                events = catcher.GetEvents();
                all = catcher.GetAllEvents();
            }
            LoggingEvent ev = Assert.Single(events);
            Assert.Equal(Level.Warn, ev.Level);
            Assert.Equal("hello", ev.RenderedMessage);
            // The message object carries the text together with its message type.
            Assert.Equal(alvevanLogMsgType.User, ((alvevanLogMsg)ev.MessageObject).MsgType);
            Assert.Equal(new[] { "hello", "elsewhere" }, all.Select(e => e.RenderedMessage));
        }

        [Fact]
        public void SafeReaders_ReadValuesAndNulls()
        {
            var g = Guid.NewGuid();
            var t = new DataTable();
            foreach (var col in new[] { Tuple.Create("s", typeof(string)), Tuple.Create("i", typeof(int)), Tuple.Create("h", typeof(short)),
                Tuple.Create("g", typeof(Guid)), Tuple.Create("gs", typeof(string)), Tuple.Create("d", typeof(double)),
                Tuple.Create("m", typeof(decimal)), Tuple.Create("f", typeof(float)), Tuple.Create("dt", typeof(DateTime)) })
                t.Columns.Add(col.Item1, col.Item2);
            // The first row holds a value in every column, and the second is all DBNull.
            t.Rows.Add("x", 5, (short)2, g, g.ToString(), 1.5, 2.25m, 0.5f, new DateTime(2020, 1, 2));
            t.Rows.Add(t.Columns.Cast<DataColumn>().Select(c => (object)DBNull.Value).ToArray());
            var target = new DataTable();
            target.Columns.Add("s", typeof(string));
            target.Columns.Add("i", typeof(int));
            target.Columns.Add("g", typeof(Guid));
            // A row of a second table that ReadValue fills column by column from the reader.
            DataRow row = target.NewRow();
            using (DataTableReader r = t.CreateDataReader())
            {
                r.Read();
                Assert.Equal("x", alvevanDataReaders.ReadString(r, "s"));
                Assert.Equal(5, alvevanDataReaders.ReadInt32(r, "i"));
                Assert.Equal(2, alvevanDataReaders.ReadInt16(r, "h"));
                Assert.Equal(g, alvevanDataReaders.ReadGuid(r, "g"));
                Assert.Equal(g, alvevanDataReaders.ReadGuidFromString(r, "gs"));
                Assert.Equal(1.5, alvevanDataReaders.ReadDouble(r, "d"));
                Assert.Equal(2.25, alvevanDataReaders.ReadDecimal(r, "m"));
                Assert.Equal(0.5, alvevanDataReaders.ReadFloat(r, "f"));
                Assert.Equal(new DateTime(2020, 1, 2), alvevanDataReaders.ReadDate(r, "dt"));
                // ReadValue copies the named column into the matching column of row.
                foreach (string col in new[] { "s", "i", "g" }) alvevanDataReaders.ReadValue(r, col, row);
                Assert.Equal(new object[] { "x", 5, g }, row.ItemArray);

                r.Read();
                Assert.True(alvevanDataReaders.IsDBNull(r, "s"));
                // On DBNull, strings read as empty, numbers as 0, and Guids and dates as null.
                Assert.Equal("", alvevanDataReaders.ReadString(r, "s"));
                Assert.Equal(0, alvevanDataReaders.ReadInt32(r, "i") + alvevanDataReaders.ReadInt16(r, "h"));
                Assert.Null(alvevanDataReaders.ReadGuid(r, "g") ?? alvevanDataReaders.ReadGuidFromString(r, "gs"));
                Assert.Equal(0d, alvevanDataReaders.ReadDouble(r, "d") + alvevanDataReaders.ReadDecimal(r, "m") + alvevanDataReaders.ReadFloat(r, "f"));
                Assert.Null(alvevanDataReaders.ReadDate(r, "dt"));
                // ReadValue leaves the row unchanged on DBNull, so x from the first row stays.
                alvevanDataReaders.ReadValue(r, "s", row);
                Assert.Equal("x", row["s"]);
            }
        }

        [Fact]
        public void ShellAndWaitAndPdfPrinting()
        {
            // ShellAndWait returns the process exit code, and PrintPDFFile returns false when no
            // reader program is found.
            Assert.Equal(3, alvevanProcesses.ShellAndWait("/bin/sh", "-c \"exit 3\""));
            Assert.False(alvevanPDFPrinter.PrintPDFFile("report.pdf"));

            // Under Mono Program Files is "", so the reader is looked up in .\Adobe: a script there
            // records the arguments the reader gets.
            string args = Path.GetTempFileName();
            // The folder is made relative to the current directory, where the lookup expects it.
            Directory.CreateDirectory("Adobe");
            try
            {
                // The script writes the arguments it gets to the temp file, and chmod makes it
                // executable.
                File.WriteAllText(@"Adobe/acrord32.exe", "#!/bin/sh\necho \"$@\" > " + args + "\n");
                Assert.Equal(0, alvevanProcesses.ShellAndWait("/bin/chmod", "+x Adobe/acrord32.exe"));
                Assert.True(alvevanPDFPrinter.PrintPDFFile("my report.pdf"));
                // Waits up to 50 × 100 ms for the script to write, since the print call can return
                // first.
                for (int i = 0; i < 50 && new FileInfo(args).Length == 0; i++) Thread.Sleep(100);
                // The reader is given /p and /h before the file name.
                Assert.Equal("/p /h my report.pdf", File.ReadAllText(args).Trim());
            }
            finally { Directory.Delete("Adobe", true); File.Delete(args); }
        }

        [Fact]
        public void ProgressDisplay_ShowsProgressAndCancels()
        {
            using (var form = new Form { ClientSize = new Size(500, 100) })
            {
                var display = new alvevanProgressBarDisplay { Width = 448 };
                form.Controls.Add(display);
                form.Show();
                display.Show(form);
                // Inner controls are looked up by name to check which one is showing.
                var bar = (ProgressBarControl)display.Controls["progressControl"];
                var marquee = (MarqueeProgressBarControl)display.Controls["marqueeControl"];
                var comment = (TextEdit)display.Controls["commentControl"];
                Func<string> shown = () => (bar.Visible ? "bar" : "") + (marquee.Visible ? "marquee" : "") + (comment.Visible ? "comment" : "");

                var contents = new alvevanCallbackContents { Caption = "Reading" };
                // Level 0 drives the bar: 30 on a 10 to 60 range is (30 − 10) / (60 − 10) = 40
                // percent. Level 1 text is filled with Value and Max and added to the caption.
                contents.Add(new alvevanCallbackContent { Level = 0, IsProgress = true, Min = 10, Max = 60, Value = 30 });
                contents.Add(new alvevanCallbackContent { Level = 1, Text = "file {0} of {1}", Value = 3, Max = 7 });
                display.SetCallbackContents(contents);
                Application.DoEvents();
                Assert.Equal("Reading: file 3 of 7", display.Text);
                Assert.Equal(40, bar.Position);
                Assert.Equal("bar", shown());

                // Switching level 0 to marquee hides the bar.
                contents[0].IsProgress = false;
                contents[0].IsMarquee = true;
                display.SetCallbackContents(contents);
                Assert.Equal("marquee", shown());

                // A comment entry shows only the comment box, and the caption alone becomes the
                // text.
                var note = new alvevanCallbackContents { new alvevanCallbackContent { Level = 0, IsComment = true, Comment = "3 files read" } };
                note.Caption = "Done";
                display.SetCallbackContents(note);
                Assert.Equal("Done", display.Text);
                Assert.Equal("3 files read", comment.Text);
                Assert.Equal("comment", shown());

                var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
                // The cancel button asks the assigned worker to cancel and shows a waiting
                // message.
                display.Task = worker;
                ((SimpleButton)display.Controls["btnCancel"]).PerformClick();
                Assert.True(worker.CancellationPending);
                Assert.Equal("Cancelling, please wait ...", display.Text);

                // Null contents clear the text and hide every part; Close hides the display.
                display.SetCallbackContents(null);
                Assert.Equal("", display.Text + shown());
                display.Close();
                Assert.False(display.Visible);
            }
        }

        [Fact]
        public void FormHelpers()
        {
            alvevanHelpParentForm help = alvevanHelpParentForm.Instance;
            Assert.Same(help, alvevanHelpParentForm.Instance);
            alvevanHelpParentForm fromOther = null;
            // Another thread gets the same instance, so Instance is one shared object.
            var thread = new Thread(() => fromOther = alvevanHelpParentForm.Instance);
            thread.Start();
            thread.Join();
            Assert.Same(help, fromOther);
            using (var parent = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(100, 50), Size = new Size(400, 300) })
            using (var child = new Form { Size = new Size(200, 100) })
            {
                // The parent at (100, 50), sized 400 × 300, has its centre at (300, 200), so the
                // 200 × 100 child's corner goes to (200, 150). A null parent centres the child on
                // the primary screen.
                Assert.Equal(new Point(200, 150), alvevanWin32Window.GetCenteredFormLocation(child, parent));
                Rectangle screen = Screen.PrimaryScreen.Bounds;
                Assert.Equal(new Point(screen.Left + screen.Width / 2 - 100, screen.Top + screen.Height / 2 - 50),
                    alvevanWin32Window.GetCenteredFormLocation(child, null));
            }
        }
    }
}
