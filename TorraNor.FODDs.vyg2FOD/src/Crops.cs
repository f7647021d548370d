/*
 * Holds a fixed table of crops, each with an ID, name, type, flow class, TargetMC and LbsPerBu
 * value, and looks a crop up by its ID. The table is built once in the constructor and never
 * changes afterwards.
 */
using System;
using System.Collections.Generic;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// Read-only record for one crop; every value is fixed at construction.
    /// </summary>
    class Crop
    {
        private int    _cropID = 0;
        private string _name = "";
        private string _type = "";
        private string _flow = "";
        private double _targetMC = 0;
        private double _lbsPerBu = 0;

        /// <summary>
        /// Values are stored exactly as given, with no range or null checks.
        /// </summary>
        public Crop(int cropID, string name, string type, string flow, double targetMC, double lbsPerBu)
        {
            _cropID = cropID;
            _name = name;
            _type = type;
            _flow = flow; 
            _targetMC = targetMC;
            _lbsPerBu = lbsPerBu;
        }

        public int CropID { get { return _cropID; } }

        public string Name { get { return _name; } }

        public string Type { get { return _type; } }

        public string Flow { get { return _flow; } }

        public double TargetMC { get { return _targetMC; } }

        public double LbsPerBu { get { return _lbsPerBu; } }
    }

    class Crops
    {
        /// <summary>
        /// A crop's position in this list doubles as its ID.
        /// </summary>
        private List<Crop> _crops = new List<Crop>();

        /// <summary>
        /// Entries must be added in ID order with no gaps, because the indexer uses the ID as a
        /// list position; the IDs here run from 0 to 49, 50 entries in all.
        /// </summary>
        public Crops()
        {
            _crops.Add( new Crop(  0, "Beans-Soybeans",    "Beans",  "Low",  13.0, 60.0) );
            // Corn-type rows are the only ones with "High" flow; every other type uses "Low".
            _crops.Add( new Crop(  1, "Corn",              "Corn",   "High", 15.50,56.0) );
            _crops.Add( new Crop(  2, "Wheat",             "Cereal", "Low",  13.5, 60.0) );
            _crops.Add( new Crop(  3, "Oats",              "Cereal", "Low",  14.0, 32.0) );
            _crops.Add( new Crop(  4, "Rye-Winter",        "Cereal", "Low",  14.00,56.0) );
            _crops.Add( new Crop(  5, "Barley-Winter",     "Cereal", "Low",  14.5, 48.0) );
            _crops.Add( new Crop(  6, "Sorghum",           "Cereal", "Low",  15.50,56.0) );
            // Popcorn is the only Corn-type row with "Low" flow.
            _crops.Add( new Crop(  7, "Popcorn",		       "Corn",   "Low",  15.50,100.0));
            _crops.Add( new Crop(  8, "Beans-Edible",      "Beans",  "Low",  13.0, 60.0) );
            _crops.Add( new Crop(  9, "Corn2",		       "Corn",   "High", 15.50,56.0) );
            _crops.Add( new Crop( 10, "Canola",            "Cereal", "Low",   8.5, 50.0) );
            _crops.Add( new Crop( 11, "Rice",			   "Cereal", "Low",  14.0, 45.0) );
            _crops.Add( new Crop( 12, "Sunflowers",        "Cereal", "Low",  10.0,100.0) );
            _crops.Add( new Crop( 13, "Maize CCM",         "Corn",   "High", 15.50,56.0) );
            // IDs 1, 9, 13 and 14 carry identical values and differ only by name.
            _crops.Add( new Crop( 14, "Maize",             "Corn",   "High", 15.50,56.0) );
            _crops.Add( new Crop( 15, "Grains-Other",      "Other",  "Low",  14.00,40.0) );
            _crops.Add( new Crop( 16, "Alfalfa",           "Grass",  "Low",  14.0, 60.0) );
            _crops.Add( new Crop( 17, "Barley-Fall",       "Cereal", "Low",  14.5, 48.0) );
            _crops.Add( new Crop( 18, "Barley-Spring",     "Cereal", "Low",  14.5, 48.0) );
            _crops.Add( new Crop( 19, "Beans-Adzuki",      "Beans",  "Low",  13.0, 60.0) );
            _crops.Add( new Crop( 20, "Beans-Faber",       "Cereal", "Low",  13.0, 60.0) );
            _crops.Add( new Crop( 21, "Beans-Field",       "Beans",  "Low",  13.0, 60.0) );
            _crops.Add( new Crop( 22, "Buckwhea",          "Cereal", "Low",  13.0, 44.0) );
            _crops.Add( new Crop( 23, "Borage",			   "Grass",  "Low",  14.0, 60.0) );
            _crops.Add( new Crop( 24, "Clover-Crimson",    "Grass",  "Low",  14.0, 60.0) );
            _crops.Add( new Crop( 25, "Clover-White",      "Grass",  "Low",  14.0, 60.0) );
            _crops.Add( new Crop( 26, "Flax \tOil",        "Cereal", "Low",  10.0, 60.0) );
            // The Grass rows 27 to 30 and 32 share an LbsPerBu of 14.0, while the other Grass rows
            // use 56.0 or 60.0.
            _crops.Add( new Crop( 27, "Grass-Bent",        "Grass",  "Low",  14.0, 14.0) );
            _crops.Add( new Crop( 28, "Grass-Blue",        "Grass",  "Low",  14.0, 14.0) );
            _crops.Add( new Crop( 29, "Grass-Red Fescue",  "Grass",  "Low",  14.0, 14.0) );
            _crops.Add( new Crop( 30, "Grass-Orchard",     "Grass",  "Low",  14.0, 14.0) );
            _crops.Add( new Crop( 31, "Lentils",		   "Beans",  "Low",  14.0, 60.0) );
            _crops.Add( new Crop( 32, "Grass",             "Grass",  "Low",  14.0, 14.0) );
            _crops.Add( new Crop( 33, "Ryegrass-Annual",   "Grass",  "Low",  14.0, 56.0) );
            _crops.Add( new Crop( 34, "Lupins",			   "Beans",  "Low",  13.0, 60.0) );
            _crops.Add( new Crop( 35, "Meadowfoam",        "Grass",  "Low",  12.0, 60.0) );
            _crops.Add( new Crop( 36, "Millet",			   "Cereal", "Low",  13.0, 50.0) );
            _crops.Add( new Crop( 37, "Mustard",		   "Cereal", "Low",  10.0, 55.0) );
            _crops.Add( new Crop( 38, "Peanuts",		   "Cereal", "Low",  10.0, 45.0) );
            _crops.Add( new Crop( 39, "Peas-Chick",        "Beans",  "Low",  13.0, 60.0) );
            _crops.Add( new Crop( 40, "Peas-Field",        "Beans",  "Low",  13.0, 60.0) );
            _crops.Add( new Crop( 41, "Rape Seed",         "Cereal", "Low",   8.5, 60.0) );
            _crops.Add( new Crop( 42, "Rice-Wild",		   "Cereal", "Low",  14.0, 45.0) );
            _crops.Add( new Crop( 43, "Ryegrass-Per",      "Grass",  "Low",  14.0, 56.0) );
            _crops.Add( new Crop( 44, "Rye-Spring",        "Cereal", "Low",  14.0, 56.0) );
            // Safflower has the lowest TargetMC in the table, 8.0.
            _crops.Add( new Crop( 45, "Safflower",		   "Cereal", "Low",   8.0, 38.0) );
            _crops.Add( new Crop( 46, "Triticale",		   "Cereal", "Low",  14.0, 50.0) );
            _crops.Add( new Crop( 47, "Wheat-Durum",       "Cereal", "Low",  13.5, 60.0) );
            _crops.Add( new Crop( 48, "Wheat-Spring",      "Cereal", "Low",  13.5, 60.0) );
            _crops.Add( new Crop( 49, "Wheat-Winter",      "Cereal", "Low",  13.5, 60.0) );
        }

        /// <summary>
        /// Reads by list position, so Crops[7] returns Popcorn with TargetMC 15.50 and LbsPerBu
        /// 100.0. An ID outside 0–49 throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public Crop this[int cropID]
        {
            get { return _crops[cropID]; }
        }

    }
}
