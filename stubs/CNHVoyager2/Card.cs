// Stands in for the Voyager 2 card SDK (CNHVoyager2): the card and what hangs off it (growers,
// products, farms, fields, tasks), written from part 003's callers. A card is built in memory;
// nothing here reads real card files.
using System;

namespace CNHVoyager2
{
    public interface ICNHV2Card
    {
        bool OpenCard(string folderFullName);
        CNHV2Collection<ICNHV2Farm> FarmCollection { get; }
        CNHV2GrowerCollection GrowerCollection { get; }
        CNHV2ProductCollection ProductCollection { get; }
    }

    public class CNHV2Card : ICNHV2Card
    {
        /// <summary>Tells whether the folder exists; the card's content is what was added in memory.</summary>
        public bool OpenCard(string folderFullName)
        {
            return System.IO.Directory.Exists(folderFullName);
        }

        public CNHV2Collection<ICNHV2Farm> FarmCollection { get; } = new CNHV2Collection<ICNHV2Farm>();
        public CNHV2GrowerCollection GrowerCollection { get; } = new CNHV2GrowerCollection();
        public CNHV2ProductCollection ProductCollection { get; } = new CNHV2ProductCollection();
    }

    public class CNHV2Grower
    {
        public string Name { get; set; }
        public string SUID { get; set; }
    }

    public interface ICNHV2Product
    {
        string SUID { get; }
        string Name { get; }
        CNHV2ProductForm Form { get; }
    }

    public class CNHV2Product : ICNHV2Product
    {
        public string SUID { get; set; }
        public string Name { get; set; }
        public CNHV2ProductForm Form { get; set; }
    }

    public interface ICNHV2Farm
    {
        string Name { get; }
        string GrowerSUID { get; }
        string GrowerName { get; }
        CNHV2Collection<ICNHV2Field> FieldCollection { get; }
    }

    public class CNHV2Farm : ICNHV2Farm
    {
        public string Name { get; set; }
        public string GrowerSUID { get; set; }
        public string GrowerName { get; set; }
        public CNHV2Collection<ICNHV2Field> FieldCollection { get; } = new CNHV2Collection<ICNHV2Field>();
    }

    public interface ICNHV2Field
    {
        string Name { get; }
        CNHV2Collection<ICNHV2Task> TaskCollection { get; }
    }

    public class CNHV2Field : ICNHV2Field
    {
        public string Name { get; set; }
        public CNHV2Collection<ICNHV2Task> TaskCollection { get; } = new CNHV2Collection<ICNHV2Task>();
    }

    public interface ICNHV2Task
    {
        string Name { get; }
        string OperationName { get; }
        CNHV2OperationType OperationType { get; }
        DateTime TaskStartTime { get; }
        /// <summary>Square feet.</summary>
        double AreaSummary { get; }
        int CropID { get; }
        string SUID { get; }
        string TagName { get; }
        CNHV2Collection<ICNHV2Dataset> DatasetCollection { get; }
    }

    public class CNHV2Task : ICNHV2Task
    {
        public string Name { get; set; } = "";
        public string OperationName { get; set; } = "";
        public CNHV2OperationType OperationType { get; set; }
        public DateTime TaskStartTime { get; set; }
        public double AreaSummary { get; set; }
        public int CropID { get; set; }
        public string SUID { get; set; } = "";
        public string TagName { get; set; } = "";
        public CNHV2Collection<ICNHV2Dataset> DatasetCollection { get; } = new CNHV2Collection<ICNHV2Dataset>();
    }
}
