using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using TorraNor.COM.FODM;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// The harvest reader: the as-applied reader's folder scan and properties, with a ReadFiles
    /// that reads each selected file as harvest data.
    /// </summary>
    [Guid("5B0C3E0E-6C1F-4B7B-9C3A-2F7D9E4A6B21"), ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ProgId("vyg2FOD.vyg2GrainReader")]
    [Serializable]
    public class vyg2GrainReader : vyg2AsAppliedReader, IfoFODD, _vyg2GrainReader
    {
        public vyg2GrainReader()
        {}

        /// <summary>
        /// Each selected file reports in its own 100-unit band; reading stops after the first
        /// file that returns false.
        /// </summary>
        public new bool ReadFiles(IfoSummaryLoader sl, IfoFiles files, IfoCallBack callBack)
        {
            FODMCallbackForwarder cb = new FODMCallbackForwarder(callBack);

            bool bRet = true;
            try
            {
                int idx = 0;
                foreach (vyg2File vyg in files)
                {
                    if (vyg.Selected)
                        idx++;
                }
                cb.StartProgress(FODM_ProgressTypes.ProgressType_Step, 0, idx * 100);
                foreach (vyg2File file in files)
                {
                    if (file.Selected)
                    {
                        bRet = file.ReadAsHarvest(cb, (IfoSummaryLoader3)sl);
                        cb.Offset = cb.Offset + 100;
                    }

                    if (!bRet)
                        break;
                }
            }
            catch (Exception exp)
            {
                Debug.WriteLine(exp.Message + "\r\n" + exp.StackTrace);
            }
            cb.EndProgress();
            return bRet;
        }
    }
}
