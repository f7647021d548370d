// Stands in for the host program's file list: the device's files that a reader adds in
// ValidateFolder and gets back in ReadFiles (the same objects); written from part 003's callers.
using System.Collections;
using System.Collections.Generic;
using TorraNor.COM.FODM;

namespace TorraNor.COM.Host
{
    public class foFiles : IfoFiles
    {
        private readonly List<IfoFile> _items = new List<IfoFile>();

        public int Count { get { return _items.Count; } }

        public void Add(IfoFile oFile)
        {
            _items.Add(oFile);
        }

        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }
}
