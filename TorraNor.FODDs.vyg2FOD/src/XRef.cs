/*
 * Refers to a channel and, optionally, to one section and one subsection of that channel's current
 * sample, where an index of 0 means none is selected. AppRate and Engaged read the channel's
 * current sample on every call, so they follow the channel as it advances.
 */
using System;

using CNHVoyager2;

namespace TorraNor.FODDs.vyg2FOD
{
    class XRef
    {
        Channel _silo = null;
        int _sectionIdx = 0;
        int _subSectionIdx = 0;

        public XRef(Channel silo)
        {
            _silo = silo;
        }

        public XRef(Channel silo, int sectionIdx)
        {
            _silo = silo;
            _sectionIdx = sectionIdx;
        }

        public XRef(Channel silo, int sectionIdx, int subSectionIdx)
        {
            _silo = silo;
            _sectionIdx = sectionIdx;
            _subSectionIdx = subSectionIdx;
        }

        public Channel Silo { get { return _silo; } }

        public int SectionIdx { get { return _sectionIdx; } }

        public int SubSectionIdx { get { return _subSectionIdx; } }

        /// <summary>
        /// Returns 0 when no section is selected or no attribute is found. With a subsection
        /// selected it reads the subsection's application rate attribute, otherwise the section's.
        /// </summary>
        public double AppRate
        {
            get
            {
                CNHV2Attribute att = null;
                if ( _sectionIdx > 0)
                {
                    CNHV2SampleSection section = _silo.Sample.SampleSectionCollection[_sectionIdx];

                    if (_subSectionIdx > 0)
                    {
                        ICNHV2SampleSubSection subSection = section.SampleSubSectionCollection[_subSectionIdx];
                        subSection.AttributeCollection.IsAttributeInColl(CNHV2AttributeType.cnhV2AttrApplicationRate, ref att);
                    }
                    else
                    {
                        section.AttributeCollection.IsAttributeInColl(CNHV2AttributeType.cnhV2AttrApplicationRate, ref att);
                    }

                    if (att != null)
                    {
                        return (double)att.Value;
                    }
                }

                return 0;
            }    
        }

        /// <summary>
        /// Disengaged when the sample is not working, the selected section is off, or the selected
        /// subsection is off; every other case counts as engaged.
        /// </summary>
        public bool Engaged
        {
            get
            {
                try
                {
                    if ( _silo.Sample.WorkStatus == CNHV2WorkStatusType.cnhV2WorkStatusNotWorking )
                        return false;

                    if (_sectionIdx > 0)
                    {
                        CNHV2SampleSection section = _silo.Sample.SampleSectionCollection[_sectionIdx];

                        if (section.SectionStatus == CNHV2SectionStatus.cnhV2SectionOff)
                            return false;

                        if (_subSectionIdx > 0)
                        {
                            ICNHV2SampleSubSection subSection = section.SampleSubSectionCollection[_subSectionIdx];
                            if (subSection.SectionStatus == CNHV2SectionStatus.cnhV2SectionOff)
                                return false;
                        }
                    }

                    return true;
                }

                catch (Exception e) 
                { 
                    // Errors such as a null sample or an out-of-range index are written to the
                    // debug output and treated as engaged.
                    System.Diagnostics.Debug.WriteLine(e.Message);

                    return true;
                }
            }
        }

    }
}
