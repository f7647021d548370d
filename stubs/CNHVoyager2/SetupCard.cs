// Stands in for the Voyager 2 card SDK (CNHVoyager2): the writable setup card that part 003's
// ResourcesExport fills with products and prescriptions, written from that caller. Saving writes
// a plain listing file into the folder, not the real card format.
using System.Globalization;
using System.IO;

namespace CNHVoyager2
{
    public interface ICNHV2SetupCard
    {
        CNHV2ProductCollection ProductCollection { get; }
        CNHV2Collection<CNHV2Prescription> PrescriptionCollection { get; }
        bool SaveToFolder(string folderFullName);
    }

    public class CNHV2SetupCard : ICNHV2SetupCard
    {
        public const string FileName = "setup.txt";

        public CNHV2ProductCollection ProductCollection { get; } = new CNHV2ProductCollection();
        public CNHV2Collection<CNHV2Prescription> PrescriptionCollection { get; } = new CNHV2Collection<CNHV2Prescription>();

        /// <summary>Writes one tab-separated line per product and prescription into folder/setup.txt.</summary>
        public bool SaveToFolder(string folderFullName)
        {
            using (StreamWriter w = new StreamWriter(Path.Combine(folderFullName, FileName)))
            {
                foreach (CNHV2Product p in ProductCollection)
                    w.WriteLine("Product\t{0}\t{1}\t{2}", p.SUID, p.Name, p.Form);
                foreach (CNHV2Prescription rx in PrescriptionCollection)
                    w.WriteLine("Prescription\t{0}\t{1}\t{2}\t{3}", rx.SUID, rx.Name, rx.Product.SUID, rx.Rate.ToString(CultureInfo.InvariantCulture));
            }
            return true;
        }
    }

    /// <summary>A rate of one product, in the product's application unit.</summary>
    public class CNHV2Prescription
    {
        public string SUID { get; set; }
        public string Name { get; set; }
        public CNHV2Product Product { get; set; }
        public double Rate { get; set; }
    }
}
