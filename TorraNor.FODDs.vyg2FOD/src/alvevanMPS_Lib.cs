using System;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// Position helpers on the WGS84 ellipsoid.
    /// </summary>
    static class alvevanMPS_Lib
    {
        const double SemiMajorAxis = 6378137.0;
        const double Flattening = 1.0 / 298.257223563;

        /// <summary>
        /// Moves a WGS84 position (degrees) by lateral metres to the right of the heading and
        /// inline metres along it. The heading is in degrees clockwise from north. The move is
        /// taken as flat over the ellipsoid's local radii, which holds for machine-sized offsets.
        /// </summary>
        public static bool MPSL_OffsetLocation(double lon, double lat, double heading, double lateral, double inline, ref double outLon, ref double outLat)
        {
            double h = heading * Math.PI / 180.0;
            double phi = lat * Math.PI / 180.0;
            double east = inline * Math.Sin(h) + lateral * Math.Cos(h);
            double north = inline * Math.Cos(h) - lateral * Math.Sin(h);

            double e2 = Flattening * (2 - Flattening);
            double w = 1 - e2 * Math.Sin(phi) * Math.Sin(phi);
            double meridianRadius = SemiMajorAxis * (1 - e2) / (w * Math.Sqrt(w));
            double primeVerticalRadius = SemiMajorAxis / Math.Sqrt(w);

            outLat = lat + north / meridianRadius * 180.0 / Math.PI;
            outLon = lon + east / (primeVerticalRadius * Math.Cos(phi)) * 180.0 / Math.PI;
            return true;
        }
    }
}
