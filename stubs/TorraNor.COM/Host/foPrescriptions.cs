// Stands in for the host program's prescriptions in the summary, written from part 003's
// ResourcesExport. Kept in memory.
using TorraNor.COM.FODM;

namespace TorraNor.COM.Host
{
    public class foPrescriptions : foCollection<IfoPrescription>, IfoPrescriptions { }

    public class foPrescription : IfoPrescription
    {
        public string Name { get; set; }
        public IfoProduct Product { get; set; }
        public double Rate { get; set; }
    }
}
