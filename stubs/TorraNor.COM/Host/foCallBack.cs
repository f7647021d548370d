// Stands in for the host program's progress callback, handed to a reader or the publisher;
// written from part 003's callers. It records the calls and answers Progress with Continue.
using System.Collections.Generic;
using TorraNor.COM.FODM;

namespace TorraNor.COM.Host
{
    public class foCallBack : IfoCallBack
    {
        public bool Continue { get; set; } = true;
        public double Max { get; private set; }
        public int Ends { get; private set; }
        public List<double> Values { get; } = new List<double>();

        public void StartProgress(FODM_ProgressTypes eType, double dMin, double dMax)
        {
            Max = dMax;
        }

        public bool Progress(double dValue)
        {
            Values.Add(dValue);
            return Continue;
        }

        public void EndProgress()
        {
            Ends++;
        }
    }
}
