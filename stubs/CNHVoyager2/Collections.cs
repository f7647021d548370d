// Stands in for the Voyager 2 card SDK (CNHVoyager2): its collections, written from part 003's
// callers. Items are held in memory; the indexer is 1-based as the card's collections are, and the
// Is...InColl look-ups leave the ref argument untouched when nothing matches.
using System.Collections;
using System.Collections.Generic;

namespace CNHVoyager2
{
    public class CNHV2Collection<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public int Count { get { return _items.Count; } }

        public T this[int index] { get { return _items[index - 1]; } }

        public void Add(T item) { _items.Add(item); }

        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }

        protected bool Find(System.Predicate<T> match, ref T found)
        {
            int i = _items.FindIndex(match);
            if (i < 0)
                return false;
            found = _items[i];
            return true;
        }
    }

    public class CNHV2GrowerCollection : CNHV2Collection<CNHV2Grower>
    {
        public bool IsGrowerInColl(ref string suid, ref CNHV2Grower grower)
        {
            string key = suid;
            return Find(g => g.SUID == key, ref grower);
        }
    }

    public class CNHV2ProductCollection : CNHV2Collection<CNHV2Product>
    {
        public bool IsProductInColl(ref string name, ref CNHV2Product product)
        {
            string key = name;
            return Find(p => p.Name == key, ref product);
        }
    }

    public class CNHV2PropertyCollection : CNHV2Collection<CNHV2Property>
    {
        public bool IsPropertyInColl(CNHV2PropertyType type, ref CNHV2Property property)
        {
            return Find(p => p.Type == type, ref property);
        }
    }

    public class CNHV2AttributeCollection : CNHV2Collection<CNHV2Attribute>
    {
        public bool IsAttributeInColl(CNHV2AttributeType type, ref CNHV2Attribute attribute)
        {
            return Find(a => a.Type == type, ref attribute);
        }
    }
}
