/*
 * Read-only view of summary statistics over a set of values: count, extremes, sums, plain and
 * weighted averages, weights, and a standard-deviation range query.
 */
namespace TorraNor.Utilities.Data
{
    public interface ImpnStatsReadOnly
    {
        int Count { get; }
        double Min { get; }
        double MinNonZero { get; }
        double Max { get; }
        double StdDev { get; }
        double Average { get; }
        double WeightedAverage { get; }
        double NonZeroWeightedAverage { get; }
        double Weight { get; }
        double NonZeroWeight { get; }
        double Sum { get; }
        double WeightedSum { get; }
        double Sum2 { get; }

        bool StdDevRange(int numStdDevs, out double min, out double max);
    }
}
