/*
 * Holds one Channel per dataset of a task and steps them together. Position, heading, distance,
 * elevation and engagement come from the first channel, so the task needs at least one dataset.
 */
using System;
using System.Collections.Generic;

using CNHVoyager2;

namespace TorraNor.FODDs.vyg2FOD
{
    class ChannelSet : List<Channel>
    {
        ICNHV2Task _task = null;
        int _recordCount = 0;

        public ChannelSet(ICNHV2Task task)
        {
            _task = task;

            foreach (ICNHV2Dataset ds in task.DatasetCollection)
            {
                Add(new Channel(ds));
                // RecordCount ends up as the sample count of the longest dataset.
                _recordCount = System.Math.Max(_recordCount, ds.DatasetSampleCollection.Count);
            }
        }

        public ICNHV2Task Task { get { return _task; } set { _task = value; } }

        public void LoadProducts(ICNHV2Card card)
        {
            foreach (Channel chnl in this)
                chnl.LoadProducts(card);
        }

        public int RecordCount { get { return _recordCount;} }

        public bool Engaged { get { return this[0].Engaged; } }

        public double Seconds { get { return 1.0; } }

        public double Longitude { get { return this[0].Longitude; } }

        public double Latitude { get { return this[0].Latitude; } }

        public double Heading { get { return this[0].Sample.Heading; } }

        public double Distance { get { return this[0].Sample.Distance; } }

        public double Elevation { get { return this[0].Elevation; } }

        /// <summary>
        /// True only when every channel is at EOF, and also true for an empty set.
        /// </summary>
        public bool EOF
        {
            get
            {
                Boolean result = true;

                foreach (Channel chnl in this)
                    result &= chnl.EOF;

                return result;
            }
        }

        public void Reset()
        {
            foreach (Channel chnl in this)
                chnl.Reset();
        }

        /// <summary>
        /// Returns how many channels advanced, so 0 means all were already at EOF.
        /// </summary>
        public int Increment()
        {
            int result = 0;

            foreach (Channel chnl in this)
                result += chnl.Increment();

            return result;
        }



    }
}
