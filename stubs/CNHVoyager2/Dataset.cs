// Stands in for the Voyager 2 card SDK (CNHVoyager2): a task's datasets, their samples, sections,
// subsections, properties and attributes, written from part 003's callers. Values are held in
// memory; property and attribute values are boxed doubles (or a string for the product name).
using System;

namespace CNHVoyager2
{
    public interface ICNHV2Dataset
    {
        CNHV2DatasetType Type { get; }
        CNHV2PropertyCollection PropertyCollection { get; }
        CNHV2Collection<ICNHV2DatasetSample> DatasetSampleCollection { get; }
    }

    public class CNHV2Dataset : ICNHV2Dataset
    {
        public CNHV2DatasetType Type { get; set; }
        public CNHV2PropertyCollection PropertyCollection { get; } = new CNHV2PropertyCollection();
        public CNHV2Collection<ICNHV2DatasetSample> DatasetSampleCollection { get; } = new CNHV2Collection<ICNHV2DatasetSample>();
    }

    public class CNHV2Property
    {
        public CNHV2PropertyType Type { get; set; }
        public object Value { get; set; }
    }

    public class CNHV2Attribute
    {
        public CNHV2AttributeType Type { get; set; }
        public object Value { get; set; }
    }

    public interface ICNHV2DatasetSample
    {
        double Longitude { get; }
        double Latitude { get; }
        /// <summary>Degrees clockwise from north.</summary>
        double Heading { get; }
        /// <summary>Metres, as are Distance and Width.</summary>
        double Elevation { get; }
        double Distance { get; }
        double Width { get; }
        /// <summary>Seconds.</summary>
        double SamplingInterval { get; }
        DateTime Timestamp { get; }
        CNHV2WorkStatusType WorkStatus { get; }
        CNHV2GPSFixStatus GPSFixStatus { get; }
        CNHV2AttributeCollection AttributeCollection { get; }
        CNHV2Collection<CNHV2SampleSection> SampleSectionCollection { get; }
    }

    public class CNHV2DatasetSample : ICNHV2DatasetSample
    {
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public double Heading { get; set; }
        public double Elevation { get; set; }
        public double Distance { get; set; }
        public double Width { get; set; }
        public double SamplingInterval { get; set; }
        public DateTime Timestamp { get; set; }
        public CNHV2WorkStatusType WorkStatus { get; set; }
        public CNHV2GPSFixStatus GPSFixStatus { get; set; }
        public CNHV2AttributeCollection AttributeCollection { get; } = new CNHV2AttributeCollection();
        public CNHV2Collection<CNHV2SampleSection> SampleSectionCollection { get; } = new CNHV2Collection<CNHV2SampleSection>();
    }

    public interface ICNHV2SampleSubSection
    {
        CNHV2SectionStatus SectionStatus { get; }
        CNHV2AttributeCollection AttributeCollection { get; }
    }

    public class CNHV2SampleSubSection : ICNHV2SampleSubSection
    {
        public CNHV2SectionStatus SectionStatus { get; set; }
        public CNHV2AttributeCollection AttributeCollection { get; } = new CNHV2AttributeCollection();
    }

    public class CNHV2SampleSection
    {
        public CNHV2SectionStatus SectionStatus { get; set; }
        public CNHV2AttributeCollection AttributeCollection { get; } = new CNHV2AttributeCollection();
        public CNHV2Collection<ICNHV2SampleSubSection> SampleSubSectionCollection { get; } = new CNHV2Collection<ICNHV2SampleSubSection>();
    }
}
