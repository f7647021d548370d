// Stands in for the host program's plug-in contract (FODM): the summary's prescriptions that a
// publisher writes, written from part 003's ResourcesExport.
using System.Collections;

namespace TorraNor.COM.FODM
{
    /// <summary>A rate of one product, in the product's application unit.</summary>
    public interface IfoPrescription
    {
        string Name { get; }
        IfoProduct Product { get; }
        double Rate { get; }
    }

    public interface IfoPrescriptions : IEnumerable
    {
        int Count { get; }
    }
}
