/*
 * Turns the host summary's products or prescriptions into setup-card items in two steps. A
 * Publishvyg2* call builds a card product for each summary item, plus a card prescription tied to
 * it for prescriptions. It adds the items to the instance's lists, writes a matching XML element
 * into Response and steps the callback once per item. Export then adds every listed item to a
 * setup card and saves the card to the output folder given at construction, so it must follow the
 * Publish calls. The lists and the SUID counter last as long as the instance, while Response holds
 * only the last call's XML.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using CNHVoyager2;
using TorraNor.COM.FODM;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// Publishes the host summary's products (resources) or prescriptions to a Voyager 2 setup
    /// card saved in the output folder. Publishvyg2* prepares the card items and the Response XML;
    /// Export writes the prepared items to the licensed setup card.
    /// </summary>
    internal class ResourcesExport
    {
        private string _outputPath = "";
        private string _response = "";
        /// <summary>
        /// Items prepared by Publishvyg2Resources; nothing clears this list or the prescription
        /// list, so repeated Publish calls keep adding to what Export will write.
        /// </summary>
        private List<CNHV2Product> _products = new List<CNHV2Product>();
        private List<CNHV2Prescription> _prescriptions = new List<CNHV2Prescription>();
        private int _suids = 0;

        public ResourcesExport(string outputPath)
        {
            _outputPath = outputPath;
        }

        /// <summary>
        /// The XML list of what the last Publishvyg2* call prepared, returned to the host as
        /// ResultXML.
        /// </summary>
        public string Response
        {
            get
            {
                return _response;
            }
        }

        public bool Publishvyg2Rxs(IfoSummary3 summary, FODM_PublishFlags flags, IfoSyncFactory syncFactory, Callback callback)
        {
            StringBuilder builder = new StringBuilder();
            XmlWriter writer = StartResponse(builder, "Prescriptions");
            // One progress step per prescription: the range 0..Count is matched by one Increment
            // per loop pass and closed in EndResponse.
            callback.StartProgress(FODM_ProgressTypes.ProgressType_Step, 0, summary.Prescriptions.Count);
            foreach (IfoPrescription rx in summary.Prescriptions)
            {
                // Each prescription gets its own new card product with its own SUID, even when
                // several prescriptions name the same host product.
                CNHV2Product product = NewProduct(rx.Product);
                CNHV2Prescription cardRx = new CNHV2Prescription();
                cardRx.Name = Globals.ReplaceBadCharacters(rx.Name);
                cardRx.SUID = NewSUID();
                cardRx.Product = product;
                cardRx.Rate = rx.Rate;
                _prescriptions.Add(cardRx);

                writer.WriteStartElement("Prescription");
                writer.WriteAttributeString("Name", cardRx.Name);
                writer.WriteAttributeString("SUID", cardRx.SUID);
                writer.WriteAttributeString("Product", product.Name);
                // Invariant culture keeps '.' as the decimal separator whatever the machine's
                // locale, so 12.5 is written as 12.5 and never as 12,5.
                writer.WriteAttributeString("Rate", rx.Rate.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteEndElement();
                callback.Increment();
            }
            // Returns true when the prescription list holds any item, including items added by
            // earlier calls on this instance.
            return EndResponse(writer, builder, callback, _prescriptions.Count);
        }

        public bool Publishvyg2Resources(IfoSummary3 summary, FODM_PublishFlags flags, IfoSyncFactory syncFactory, Callback callback)
        {
            StringBuilder builder = new StringBuilder();
            XmlWriter writer = StartResponse(builder, "Resources");
            callback.StartProgress(FODM_ProgressTypes.ProgressType_Step, 0, summary.Products.Count);
            foreach (IfoProduct p in summary.Products)
            {
                CNHV2Product product = NewProduct(p);
                _products.Add(product);

                writer.WriteStartElement("Product");
                writer.WriteAttributeString("Name", product.Name);
                writer.WriteAttributeString("SUID", product.SUID);
                writer.WriteAttributeString("Form", product.Form.ToString());
                writer.WriteEndElement();
                callback.Increment();
            }
            return EndResponse(writer, builder, callback, _products.Count);
        }

        /// <summary>
        /// Creates the setup card through the licensed class factory and writes the prepared items
        /// to it.
        /// </summary>
        public bool Export()
        {
            return Export(COMInterop.Utils.CreateSetupCardObject());
        }

        internal bool Export(ICNHV2SetupCard card)
        {
            foreach (CNHV2Product product in _products)
                card.ProductCollection.Add(product);
            foreach (CNHV2Prescription rx in _prescriptions)
            {
                // A prescription's product is added alongside it because the prescription refers
                // to it; products from Publishvyg2Resources were added by the loop above.
                card.ProductCollection.Add(rx.Product);
                card.PrescriptionCollection.Add(rx);
            }
            return card.SaveToFolder(_outputPath);
        }

        private CNHV2Product NewProduct(IfoProduct p)
        {
            CNHV2Product product = new CNHV2Product();
            product.Name = Globals.ReplaceBadCharacters(p.Name);
            product.SUID = NewSUID();
            // Only the seed form maps to the card's seed form; every other host product form
            // becomes Other.
            product.Form = p.ProductForm == FODM_ProductForms.PF_Seed ? CNHV2ProductForm.CNHV2ProductFormSeed : CNHV2ProductForm.CNHV2ProductFormOther;
            return product;
        }

        /// <summary>
        /// GenerateSUID counts milliseconds, so the SUIDs made within one millisecond are told
        /// apart by the number of SUIDs made before them.
        /// </summary>
        private string NewSUID()
        {
            // Example: if GenerateSUID returns "5000" and two SUIDs were made before, this returns
            // "5002" and the counter becomes 3.
            return (long.Parse(Globals.Instance.GenerateSUID()) + _suids++).ToString();
        }

        private static XmlWriter StartResponse(StringBuilder builder, string kind)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // Indent = true puts each element on its own line in the Response text.
            XmlWriter writer = XmlWriter.Create(builder, settings);
            writer.WriteStartElement(kind);
            return writer;
        }

        private bool EndResponse(XmlWriter writer, StringBuilder builder, Callback callback, int count)
        {
            // Closes the root element opened in StartResponse; Close flushes the writer into the
            // builder before the builder is read.
            writer.WriteEndElement();
            writer.Close();
            _response = builder.ToString();
            callback.EndProgress();
            return count > 0;
        }
    }
}
