/*
 * Wraps one dataset and walks its samples by a 1-based index, exposing the current sample's
 * position corrected for GPS antenna offsets read from the dataset's properties. Only the
 * SampleIdx setter loads a sample, so Reset must run before Sample, Longitude, Latitude, Elevation
 * or Engaged are used.
 */
using CNHVoyager2;

namespace TorraNor.FODDs.vyg2FOD
{
    class Channel
    {
        double _inlineOffset = 0;
        double _lateralOffset = 0;
        double _elevationOffset = 0;

        ICNHV2Dataset _dataSet = null;
        CNHV2Product _product = null;
        ICNHV2DatasetSample _sample = null;

        double _longitude = 0;
        double _latitude = 0;
        double _elevation = 0.0;
        int _sampleIdx = 0;


        /// <summary>
        /// Each offset stays 0 when its property is absent from the dataset.
        /// </summary>
        public Channel(ICNHV2Dataset dataSet)
        {
            _dataSet = dataSet;

            CNHV2Property prop = null;

            if ( _dataSet.PropertyCollection.IsPropertyInColl(CNHV2PropertyType.cnhV2PropGPSAntInline, ref prop))
                _inlineOffset = (double)prop.Value;
            if (_dataSet.PropertyCollection.IsPropertyInColl(CNHV2PropertyType.cnhV2PropGPSAntLateral, ref prop))
                _lateralOffset = (double)prop.Value;
            if (_dataSet.PropertyCollection.IsPropertyInColl(CNHV2PropertyType.cnhV2PropGPSAntElev, ref prop))
                _elevationOffset = (double)prop.Value;
        }

        public ICNHV2Dataset DataSet
        {
            get { return _dataSet; }
        }

        /// <summary>
        /// Looks up the dataset's product name in the card's product collection and stores the
        /// match in _product by ref; without that property _product is left as it was.
        /// </summary>
        public void LoadProducts(ICNHV2Card card)
        {
            CNHV2Property prop = null;
            if (_dataSet.PropertyCollection.IsPropertyInColl(CNHV2PropertyType.cnhV2PropProductIdName, ref prop))
            {
                string productName = prop.Value.ToString();
                card.ProductCollection.IsProductInColl(ref productName, ref _product);
            }
        }

        public ICNHV2Product Product  
        {
            get { return _product; }
        }

        public ICNHV2DatasetSample Sample
        {
            get { return _sample; }
        }


        public double Longitude { get { return _longitude; } }

        public double Latitude { get { return _latitude; } }

        public double Elevation { get { return _elevation; } }

        public int SampleIdx
        {
            get { return _sampleIdx; }
            // Values 1 to Count load a sample; a value past Count only marks EOF and keeps the
            // previous sample and coordinates.
            set
            {
                _sampleIdx = value;
                
                if ( ! EOF )
                {
                    _sample = _dataSet.DatasetSampleCollection[_sampleIdx];

                    // The lateral and inline offsets are passed negated together with the sample
                    // heading, and the results are written straight into _longitude and _latitude.
                    alvevanMPS_Lib.MPSL_OffsetLocation(
                        _sample.Longitude,
                        _sample.Latitude,
                        _sample.Heading,
                        -_lateralOffset,
                        -_inlineOffset,
                        ref _longitude,
                        ref _latitude);
                    // For example, a sample elevation of 250.0 with an elevation offset of 3.0
                    // gives 247.0.
                    _elevation = _sample.Elevation - _elevationOffset;
                }
            }
        }

        public bool EOF { get { return _sampleIdx > _dataSet.DatasetSampleCollection.Count; } }

        public void Reset() { SampleIdx = 1; }

        /// <summary>
        /// Returns 1 when the index advanced and 0 when already at EOF. With 3 samples: Reset sets
        /// 1, three calls return 1 and reach 4 (EOF), and a fourth call returns 0.
        /// </summary>
        public int Increment()
        {
            if (!EOF)
            {
                SampleIdx = (_sampleIdx + 1 );
                return 1;
            }

            return 0;
        }

        public bool Engaged 
        {
            // Only the not-working status counts as disengaged; every other status counts as
            // engaged.
            get
            {
                if (_sample.WorkStatus == CNHV2WorkStatusType.cnhV2WorkStatusNotWorking)
                    return false;
                
                if (_sample.WorkStatus == CNHV2WorkStatusType.cnhV2WorkStatusWorking)
                    return true;

                return true;
            }
        }



    }
}
