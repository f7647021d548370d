using System;

using CNHVoyager2;
using TorraNor.COM.FODM;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// Builds the host summary objects that the readers load into (domains, machines, products).
    /// Placeholder until the reading work (issue 6) writes it: every method throws
    /// NotImplementedException, which ReadAsApplied/ReadAsHarvest catch.
    /// </summary>
    static class Factory
    {
        /// <summary>Finds or creates the grower/farm/field domain in the summary.</summary>
        public static IfoDomain GetDomain(IfoSummaryLoader3 sl, Grower grower, ICNHV2Farm farm, ICNHV2Field field)
        {
            throw new NotImplementedException("Factory.GetDomain");
        }

        /// <summary>Finds or creates the combine with the VYG2Combine/GrainFlow and GrainMoisture sensors.</summary>
        public static IfoMachine GetHarvester(IfoSummaryLoader3 sl)
        {
            throw new NotImplementedException("Factory.GetHarvester");
        }

        /// <summary>Finds or creates the grain product of the crop.</summary>
        public static IfoProduct GetGrain(IfoSummaryLoader3 sl, Crop crop)
        {
            throw new NotImplementedException("Factory.GetGrain");
        }

        /// <summary>Builds the machine with one container per channel and its sections' components and sensors.</summary>
        public static IfoMachine GetMachine(IfoSummaryLoader3 sl, ChannelSet channelSet)
        {
            throw new NotImplementedException("Factory.GetMachine");
        }
    }
}
