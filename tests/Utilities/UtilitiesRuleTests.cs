/*
 * Exercises the rules and failure paths of the utility helpers: command-line token grouping, XML
 * parsing with default fallbacks, registry reads of absent keys, log capture, path and string
 * helpers, sorted and null-padded binding lists, property queries, data-reader conversions and the
 * progress display. Each test calls the helpers directly and asserts either the returned value or
 * the exception type. Tests that touch the disk delete their temporary files in finally blocks.
 * The list test borrows the Crop type from UtilitiesJobTests, and the log tests read events
 * through alvevanLogCatcher.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using log4net;
using log4net.Core;
using TorraNor.Utilities;
using TorraNor.Utilities.CommandLines;
using TorraNor.Utilities.Data;
using TorraNor.Utilities.IO;
using TorraNor.Utilities.Lists;
using TorraNor.Utilities.Logging;
using TorraNor.Utilities.Queries;
using TorraNor.Utilities.Registry;
using TorraNor.Utilities.UI;
using TorraNor.Utilities.Xml;
using Xunit;

namespace TorraNor.Tests.Utilities
{
    /// <summary>The rules, branches and error paths that part 001's jobs rest on.</summary>
    public class UtilitiesRuleTests
    {
        /// <summary>
        /// Shared log4net logger that the threshold test writes through, so alvevanLogCatcher can
        /// pick up its events.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(UtilitiesRuleTests));

        [Theory]
        [InlineData(new[] { "-list", "a", "b", "\"c", "d\"", "e" }, "list=a b \"c d\" e")]
        [InlineData(new[] { "\"one\"", "two" }, "~0=one|~1=two")]
        public void CommandLine_TokenRules(string[] args, string expected)
        {
            // In the first case, quoted tokens "c and d" are joined into one value with their
            // quotes kept, giving list=a b "c d" e. In the second case, unnamed arguments get the
            // names ~0 and ~1 and their surrounding quotes are stripped.
            Assert.Equal(expected, string.Join("|", alvevanCommandLineParser.GetParameters(args).Select(p => p.Name + "=" + p.Value)));
        }

        [Fact]
        public void CommandLine_MissingAtFileThrows()
        {
            Assert.Throws<FileNotFoundException>(() => alvevanCommandLineParser.GetParameters("@" + Path.Combine(Path.GetTempPath(), "missing001.args")));
        }

        [Fact]
        public void Xml_ParseFallbacksAndErrors()
        {
            Assert.Null(alvevanXmlDocUtils.GetXmlDocument("<broken"));
            // Each attribute holds text that cannot be parsed as the type asked for, so every
            // typed read below must return its default.
            XmlElement e = alvevanXmlDocUtils.GetXmlDocument("<e g=\"nope\" f=\"Hidden | System\" n=\"x\" s=\"\"><c>t</c></e>").DocumentElement;
            Guid g = Guid.NewGuid();
            // A fresh Guid is used so the default can't match anything parsed from the attribute.
            Assert.Equal(g, alvevanXmlDocUtils.GetAttributeValue(e, "g", g));
            Assert.Equal(FileAttributes.Normal, alvevanXmlDocUtils.GetAttributeValue(e, "f", FileAttributes.Normal));
            Assert.Equal(7, alvevanXmlDocUtils.GetAttributeValue(e, "n", 7));
            Assert.Equal(7, alvevanXmlDocUtils.GetAttributeValue(e, "missing", 7));
            Assert.Equal("d", alvevanXmlDocUtils.GetAttributeValue(e, "missing", "d"));
            Assert.Equal(8, alvevanXmlDocUtils.GetChildTextValue(e, "none", 8));
            Assert.Equal("d", alvevanXmlDocUtils.GetChildTextValue(e, "none", "d"));
            // With an empty value and false as the last argument, no attribute is created and null
            // is returned.
            Assert.Null(alvevanXmlDocUtils.InsertNewAttribute(e, "empty", "", false));
            Assert.False(e.HasAttribute("empty"));
            // e.FirstChild.FirstChild is the text node "t" inside c, and asking a non-element for
            // child text must throw.
            Assert.Throws<InvalidOperationException>(() => alvevanXmlDocUtils.GetChildTextValue(e.FirstChild.FirstChild, "c", "d"));
            Assert.Throws<ArgumentNullException>(() => alvevanXmlDocUtils.InsertNewElement(null, "x"));
            // e holds no CDATA section, so the call reports false.
            Assert.False(alvevanXmlDocUtils.GetCDataSectionAsFile(e, Path.GetTempPath() + "never.bin"));
        }

        [Fact]
        public void Xml_ErrorResponseCDataFileAndFormatting()
        {
            // The response text is parsed back in so its attributes can be checked: the root
            // carries the uri, and the Error child carries the exception's full type name.
            XmlDocument resp = alvevanXmlDocUtils.GetXmlDocument(alvevanXmlDocUtils.CreateErrorResponse(new InvalidOperationException("bad"), "urn:x"));
            Assert.Equal("urn:x", resp.DocumentElement.GetAttribute("uri"));
            var inner = (XmlElement)resp.DocumentElement.SelectSingleNode("Error");
            Assert.Equal("System.InvalidOperationException", inner.GetAttribute("Exception"));
            // The exception is never thrown, so it has no stack trace, and no StackTrace attribute
            // is expected.
            Assert.False(inner.HasAttribute("StackTrace"));
            // Without a uri argument, the root must not get a uri attribute.
            Assert.False(alvevanXmlDocUtils.GetXmlDocument(alvevanXmlDocUtils.CreateErrorResponse(new Exception())).DocumentElement.HasAttribute("uri"));

            string src = Path.GetTempFileName(), dst = src + ".out";
            try
            {
                File.WriteAllBytes(src, new byte[] { 9, 8, 7 });
                XmlDocument doc = alvevanXmlDocUtils.GetXmlDocument("<f/>");
                alvevanXmlDocUtils.InsertCDataSection(doc.DocumentElement, new FileInfo(src));
                Assert.True(alvevanXmlDocUtils.GetCDataSectionAsFile(doc.DocumentElement, dst));
                Assert.Equal(new byte[] { 9, 8, 7 }, File.ReadAllBytes(dst));
                // The expected string pins the exact single-line output for these two flags,
                // including the encoded text of the three file bytes.
                Assert.Equal("<f><![CDATA[CQgH]]></f>", alvevanXmlDocUtils.XmlDocAsFormattedString(doc, true, true));
            }
            finally { File.Delete(src); File.Delete(dst); }
        }

        [Fact]
        public void Registry_MissingValuesAndBadArguments()
        {
            // These keys are assumed not to exist, so each read falls back: the default is
            // returned for a setting, and null for a value or key list.
            Assert.Equal("d", alvevanRegistry.GetSetting("TorraNorTests001None", "s", "v", "d"));
            Assert.Equal(5, alvevanRegistry.GetSettingLM(@"Software\TorraNorTests001None", "v", 5));
            Assert.Null(alvevanRegistry.GetValuesLM(@"Software\TorraNorTests001None"));
            Assert.Null(alvevanRegistry.GetKeysLM(@"Software\TorraNorTests001None"));
            // An empty first argument is rejected before any key is deleted.
            Assert.Throws<ArgumentException>(() => alvevanRegistry.DeleteSettingTree("", "x"));
        }

        [Fact]
        public void Registry_ReadFailureIsLoggedAsSystemError()
        {
            using (var catcher = new alvevanLogCatcher())
            {
                // A null key path makes the read fail, and the failure must show up as exactly one
                // Error event of the System type with its exception attached.
                Assert.Null(alvevanRegistry.GetValuesLM(null));
                LoggingEvent ev = Assert.Single(catcher.GetEvents());
                Assert.Equal(Level.Error, ev.Level);
                Assert.Equal(alvevanLogMsgType.System, ((alvevanLogMsg)ev.MessageObject).MsgType);
                Assert.NotNull(ev.ExceptionObject);
            }
        }

        [Fact]
        public void LogCatcher_ThresholdAndDispose()
        {
            alvevanLogCatcher catcher;
            // catcher is declared outside the using block so its events can still be read after it
            // is disposed.
            using (catcher = new alvevanLogCatcher(Level.Error))
            {
                Logger.Warn("minor", alvevanLogMsgType.User);
                Logger.Fatal("major", alvevanLogMsgType.User, new Exception("x"));
            }
            // This is logged after disposal, so it must not be captured, even though it is at
            // Error level.
            Logger.Error("after", alvevanLogMsgType.User);
            // Only Fatal passes the Error threshold: the Warn call is dropped and the post-dispose
            // call is never seen.
            Assert.Equal(new[] { "major" }, catcher.GetAllEvents().Select(e => e.RenderedMessage));
        }

        /// <summary>
        /// Trailing dots on the path and a leading dot on the extension collapse to one dot: map..
        /// plus shp gives map.shp.
        /// </summary>
        [Theory]
        [InlineData("map..", "shp", "map.shp")]
        [InlineData("map.", ".shp", "map.shp")]
        public void AppendExtension_OneDotBeforeExtension(string path, string ext, string expected)
        {
            Assert.Equal(expected, alvevanPathUtilities.AppendExtension(path, ext));
        }

        [Fact]
        public void Strings_EdgeCases()
        {
            Assert.Null(((string)null).SplitCsv());
            Assert.Null("not-a-guid".AsGuid());
            // Thirty-six characters is the length of a hyphenated Guid, but z is not a hex digit,
            // so the check must fail.
            Assert.False(new string('z', 36).IsGuid());
            Assert.Throws<ArgumentException>(() => new[] { 1 }.ForEach(null));
            Assert.Throws<FileNotFoundException>(() => new alvevanMD5HashCalculator().GetMD5HashFromFile(Path.Combine(Path.GetTempPath(), "missing001.bin")));
        }

        [Fact]
        public void Lists_EmptyValuesSourceResetAndUnknownSortProperty()
        {
            // The years include an empty string, a number and a letter, so the sort must place all
            // three kinds.
            var sorted = new alvevanCropYearSortList<UtilitiesJobTests.Crop>(new[] { "b", "", "2020" }.Select(y => new UtilitiesJobTests.Crop(y)));
            sorted.Sort();
            Assert.Equal(new[] { "", "2020", "b" }, sorted.Select(c => c.Year));
            // Sorting by a property name that doesn't exist throws MissingMethodException.
            Assert.Throws<MissingMethodException>(() => sorted.Sort("Nope"));

            var a = new UtilitiesJobTests.Crop("a");
            var source = new BindingList<UtilitiesJobTests.Crop> { a };
            // The mirror shows the source's items behind a leading null entry.
            var mirror = new alvevanBindingListWithNull<UtilitiesJobTests.Crop>(source);
            source.ResetBindings();
            // After the source resets, the mirror is rebuilt and the leading null is still in
            // front of a.
            Assert.Equal(new[] { null, a }, mirror);
        }

        [Fact]
        public void Query_DuplicateNameThrows()
        {
            var q = new alvevanPropertyQuery();
            q.Add("a", "1");
            // Cloning with a name that is already in the query throws.
            Assert.Throws<ArgumentException>(() => q.Clone("a", "2"));
            // An empty query has no last member.
            Assert.Null(new alvevanPropertyQuery().LastMember);
        }

        [Fact]
        public void DataReaders_UnsupportedTypesAndBadGuidText()
        {
            var t = new DataTable();
            t.Columns.Add("d", typeof(double));
            t.Columns.Add("dt", typeof(DateTime));
            t.Columns.Add("gs", typeof(string));
            t.Rows.Add(1.5, DateTime.Today, "nope");
            // NewRow gives a detached row for ReadValue to write into; it is never added to the
            // table.
            DataRow row = t.NewRow();
            using (DataTableReader r = t.CreateDataReader())
            {
                r.Read();
                // The double and DateTime columns are expected to be refused with DataException.
                Assert.Throws<DataException>(() => alvevanDataReaders.ReadValue(r, "d", row));
                Assert.Throws<DataException>(() => alvevanDataReaders.ReadValue(r, "dt", row));
                // The text "nope" can't be parsed as a Guid, so FormatException passes through.
                Assert.Throws<FormatException>(() => alvevanDataReaders.ReadGuidFromString(r, "gs"));
            }
        }

        [Fact]
        public void ProgressDisplay_CaptionRulesAndClampedBar()
        {
            using (var form = new Form())
            {
                var display = new alvevanProgressBarDisplay();
                form.Controls.Add(display);
                // The form is shown so the display and its child controls exist on screen before
                // the display is shown with the form as its owner.
                form.Show();
                display.Show(form);
                display.Text = "kept";
                // Value 25 is past Max 10, and the bar is expected to stop at 100.
                var over = new alvevanCallbackContents { new alvevanCallbackContent { Level = 0, IsProgress = true, Min = 0, Max = 10, Value = 25 } };
                display.SetCallbackContents(over);
                // The contents have no caption, so the text set earlier is kept.
                Assert.Equal("kept", display.Text);
                Assert.Equal(100, ((DevExpress.XtraEditors.ProgressBarControl)display.Controls["progressControl"]).Position);
                over.Caption = "Step";
                // Once a caption is set and the entry is no longer progress, the caption replaces
                // the text and the bar is hidden.
                over[0].IsProgress = false;
                display.SetCallbackContents(over);
                Assert.Equal("Step", display.Text);
                Assert.False(display.Controls["progressControl"].Visible);
            }
        }
    }
}
