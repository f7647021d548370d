/*
 * Tests how products and prescriptions are published to a setup card. The writer's
 * PublishResources is expected to fail with a wrapped DllNotFoundException, so the card-writing
 * tests drive ResourcesExport directly. A publish call fills it from a summary and reports
 * progress, Export then writes the card file into the test directory, and Response holds an XML
 * list of what was published. Each test instance makes and removes its own temporary directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CNHVoyager2;
using TorraNor.COM.FODM;
using TorraNor.COM.Host;
using TorraNor.FODDs.vyg2FOD;
using Xunit;

namespace TorraNor.Tests.Fod.Publishing
{
    public class PublishingTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets a fresh, empty
        /// directory here.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pub-" + Guid.NewGuid().ToString("N"));

        public PublishingTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        /// <summary>
        /// The tab in the first name lets the tests check that it is published as Corn_Seed.
        /// </summary>
        private static foSummary TwoProducts()
        {
            foSummary s = new foSummary();
            ((foProducts)s.Products).Add("1", new foProduct { Key = "1", Name = "Corn\tSeed", ProductForm = FODM_ProductForms.PF_Seed });
            ((foProducts)s.Products).Add("2", new foProduct { Key = "2", Name = "Urea", ProductForm = FODM_ProductForms.PF_Other });
            return s;
        }

        /// <summary>
        /// Fails unless the root element is named kind, then returns its direct item children, or
        /// an empty array when there are none.
        /// </summary>
        private static XElement[] Listed(string xml, string kind, string item)
        {
            XElement root = XDocument.Parse(xml).Root;
            Assert.Equal(kind, root.Name.LocalName);
            return root.Elements(item).ToArray();
        }

        [Fact]
        public void PublishIsRefusedByTheSetupCardLicence()
        {
            vyg2Writer w = new vyg2Writer { OutputPath = _dir };
            // Nothing is written on this failure: ResultXML stays empty and the directory holds no
            // files.
            Exception ex = Assert.Throws<Exception>(() => w.PublishResources(TwoProducts(), default(FODM_PublishFlags)));
            Assert.Equal("Publish failed unexpectedly", ex.Message);
            Assert.IsType<DllNotFoundException>(ex.InnerException);
            Assert.Equal("", w.ResultXML);
            Assert.Empty(Directory.GetFiles(_dir));
        }

        [Fact]
        public void BehindTheLicenceResourcesAreWrittenToTheSetupCard()
        {
            ResourcesExport re = new ResourcesExport(_dir);
            foCallBack cb = new foCallBack();
            Assert.True(re.Publishvyg2Resources(TwoProducts(), default(FODM_PublishFlags), null, new Callback(cb)));
            // One progress value per product, 1 then 2, with a maximum of 2 and a single end call.
            Assert.Equal(new double[] { 1, 2 }, cb.Values);
            Assert.Equal(2, cb.Max);
            Assert.Equal(1, cb.Ends);

            CNHV2SetupCard card = new CNHV2SetupCard();
            Assert.True(re.Export(card));
            Assert.Equal(new[] { "Corn_Seed", "Urea" }, card.ProductCollection.Select(p => p.Name));
            Assert.Equal(new[] { CNHV2ProductForm.CNHV2ProductFormSeed, CNHV2ProductForm.CNHV2ProductFormOther }, card.ProductCollection.Select(p => p.Form).ToArray());
            // Card collections are indexed from 1 here; the two products get distinct SUIDs.
            Assert.NotEqual(card.ProductCollection[1].SUID, card.ProductCollection[2].SUID);
            // Export writes one tab-separated line per product: the word Product, then SUID, name
            // and form.
            Assert.Equal(card.ProductCollection.Select(p => "Product\t" + p.SUID + "\t" + p.Name + "\t" + p.Form),
                File.ReadAllLines(Path.Combine(_dir, CNHV2SetupCard.FileName)));

            XElement[] listed = Listed(re.Response, "Resources", "Product");
            Assert.Equal(new[] { "Corn_Seed", "Urea" }, listed.Select(x => (string)x.Attribute("Name")));
            Assert.Equal(card.ProductCollection.Select(p => p.SUID), listed.Select(x => (string)x.Attribute("SUID")));
        }

        [Fact]
        public void BehindTheLicencePrescriptionsAreWrittenWithTheirProducts()
        {
            // The prescription refers to product 2, so only that product should reach the card.
            foSummary s = TwoProducts();
            ((foPrescriptions)s.Prescriptions).Add("A", new foPrescription { Name = "Zone A", Product = s.Products["2"], Rate = 150.5 });
            ResourcesExport re = new ResourcesExport(_dir);
            Assert.True(re.Publishvyg2Rxs(s, default(FODM_PublishFlags), null, new Callback(null)));

            CNHV2SetupCard card = new CNHV2SetupCard();
            Assert.True(re.Export(card));
            CNHV2Prescription rx = card.PrescriptionCollection.Single();
            Assert.Equal("Zone A", rx.Name);
            Assert.Equal(150.5, rx.Rate);
            // The card holds just the referenced product and the prescription points at that same
            // object; the file has one line for it and one for the prescription.
            Assert.Same(card.ProductCollection.Single(), rx.Product);
            Assert.Equal("Urea", rx.Product.Name);
            Assert.NotEqual(rx.SUID, rx.Product.SUID);
            Assert.Equal(2, File.ReadAllLines(Path.Combine(_dir, CNHV2SetupCard.FileName)).Length);

            XElement listed = Listed(re.Response, "Prescriptions", "Prescription").Single();
            Assert.Equal("Zone A|Urea|150.5", listed.Attribute("Name").Value + "|" + listed.Attribute("Product").Value + "|" + listed.Attribute("Rate").Value);
        }

        [Fact]
        public void NothingToPublishGivesFalseAndAnEmptyList()
        {
            ResourcesExport re = new ResourcesExport(_dir);
            // Both publish calls return false when there is nothing of their kind, yet Response
            // still holds a list under its proper root element.
            Assert.False(re.Publishvyg2Resources(new foSummary(), default(FODM_PublishFlags), null, new Callback(null)));
            Assert.Empty(Listed(re.Response, "Resources", "Product"));
            Assert.False(re.Publishvyg2Rxs(TwoProducts(), default(FODM_PublishFlags), null, new Callback(null)));
            Assert.Empty(Listed(re.Response, "Prescriptions", "Prescription"));
        }

        [Fact]
        public void TheRxMaskBitChoosesPrescriptionsAndResultXmlIsUpdated()
        {
            // Two products and no prescription: the resources path would reach the refused card.
            vyg2Writer w = new vyg2Writer { OutputPath = _dir };
            // With the prescription mask the call returns false and ResultXML now holds an empty
            // prescriptions list.
            Assert.False(w.Publish(TwoProducts(), FODM_PublishMasks.FODM_PUBLISHMASK_RX, default(FODM_PublishFlags)));
            Assert.Empty(Listed(w.ResultXML, "Prescriptions", "Prescription"));
        }
    }
}
