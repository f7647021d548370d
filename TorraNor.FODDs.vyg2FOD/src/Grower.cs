using System;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// The grower of a farm on the card: taken from the card's grower list, or from the name and
    /// SUID stored on the farm when the list lacks it.
    /// </summary>
    class Grower
    {
        private string _name = "";
        private string _suid = "";

        public Grower(string name, string suid)
        {
            _name = name;
            _suid = suid;
        }

        public string Name { get { return _name; } }

        public string SUID { get { return _suid; } }
    }
}
