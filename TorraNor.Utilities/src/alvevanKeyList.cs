using System;
using System.ComponentModel;

namespace TorraNor.Utilities
{
    /// <summary>
    /// Mutable list that can be associated with a controls DataSource property and responds to change events
    /// </summary>
    public class alvevanKeyList : BindingList<Guid>
    {
        public alvevanKeyList() : base() { }

        /// <summary>
        /// Optional constructor with defult key
        /// </summary>
        /// <param name="key">Default value to set.  If null no value is inserted</param>
        public alvevanKeyList(Guid? key) : this()
        {
            // A null key leaves the new list empty.
            this.Add(key);
        }

        /// <summary>
        /// Clears the lst and optionally inerts the new key
        /// </summary>
        /// <param name="key"></param>
        public void Reset(Guid? key)
        {
            this.Clear();
            this.Add(key);
        }

        /// <summary>
        /// Insert a KeyID as the list objekt.  This function will skip adding objects that are null (unassigned)
        /// </summary>
        /// <param name="key">Key value to enter</param>
        public void Add(Guid? key)
        {
 	         // A null key is skipped silently. Calls that pass a plain Guid also land here,
 	         // because C# prefers an applicable overload declared in the derived class.
 	         if (key.HasValue) base.Add((Guid)key);
        }
    }
}
