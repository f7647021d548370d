using System;

using TorraNor.COM.FODM;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// A Callback whose progress values are moved by Offset, so that each file or folder reports
    /// 0..100 inside its own 100-unit band of the whole range.
    /// </summary>
    class FODMCallbackForwarder : Callback
    {
        double _offset = 0;

        public FODMCallbackForwarder(IfoCallBack callback)
            : base(callback)
        {
        }

        public double Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        public override bool Progress(double dValue)
        {
            return base.Progress(_offset + dValue);
        }
    }
}
