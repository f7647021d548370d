using System;
using System.Runtime.InteropServices;

using TorraNor.COM.FODM;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// The harvest reader: the as-applied reader's folder scan and properties, reading each
    /// selected file as harvest data.
    /// </summary>
    [Guid("5B0C3E0E-6C1F-4B7B-9C3A-2F7D9E4A6B21"), ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ProgId("vyg2FOD.vyg2GrainReader")]
    [Serializable]
    public class vyg2GrainReader : vyg2AsAppliedReader, _vyg2GrainReader
    {
        public vyg2GrainReader()
        {}

        /// <summary>
        /// Reads a selected file as harvest data.
        /// </summary>
        internal override bool ReadFile(vyg2File file, FODMCallbackForwarder cb, IfoSummaryLoader3 sl)
        {
            return file.ReadAsHarvest(cb, sl);
        }
    }
}
