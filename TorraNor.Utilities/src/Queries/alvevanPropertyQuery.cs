using System.Collections.Generic;

namespace TorraNor.Utilities.Queries
{
    /// <summary>
    /// This object contains key/value pairs to build up an object dynamically that can be passed along to a
    /// web service query and generate a URL.
    /// 
    // The general form of an HTTP request URI is (items in [] are optional):
    
    // http://host[:port][/abs_path[?query]][#fragment]
    
    // For example:
    
    // "/where?q=now"
    
    // represents the the absolute path of "/where" with a query component of "q=now".
    /// </summary>
    public class alvevanPropertyQuery : Dictionary<string, alvevanQueryMember>
    {
        public alvevanPropertyQuery() : base() { }

        public alvevanQueryMember Add(string name, string value)
        {
            alvevanQueryMember qm = new alvevanQueryMember(name, value);
            // Keys must be unique and non-null. A duplicate name throws ArgumentException, and so
            // does a Clone overload that appends an existing name.
            this.Add(name, qm);
            return qm;
        }

        public alvevanQueryMember Add(string name, string value, alvevanQueryMemberRole role)
        {
            alvevanQueryMember qm = new alvevanQueryMember(name, value, role);
            this.Add(name, qm);
            return qm;
        }

        /// <summary>
        /// Create a new alvevanPropertyQuery object from this one
        /// </summary>
        /// <returns></returns>
        public alvevanPropertyQuery Clone()
        {
            alvevanPropertyQuery o = new alvevanPropertyQuery();
            foreach (alvevanQueryMember qm in this.Values)
            {
                // The key comes from each member's Name, so the copy's keys match only if members
                // were added under their own names.
                o.Add(qm.Name, qm.Clone());
            }

            return o;
        }

        /// <summary>
        /// Create a new alvevanPropertyQuery object from this one and append a member
        /// </summary>
        public alvevanPropertyQuery Clone(string appendName, string appendValue)
        {
            alvevanPropertyQuery o = this.Clone();
            // The member is added to the copy only, and this query is left unchanged.
            o.Add(appendName, appendValue);

            return o;
        }

        /// <summary>
        /// Create a new alvevanPropertyQuery from this one and append a member and a role 
        /// </summary>
        /// <param name="appendName"></param>
        /// <param name="appendValue"></param>
        /// <returns></returns>
        public alvevanPropertyQuery Clone(string appendName, string appendValue, alvevanQueryMemberRole role)
        {
            alvevanPropertyQuery o = this.Clone();
            o.Add(appendName, appendValue, role);

            return o;
        }

        /// <summary>
        /// Returns the last query property that was added
        /// </summary>
        public alvevanQueryMember LastMember
        {
            get
            {
                // Dictionary does not promise insertion order, so after a removal a later add may
                // fill the freed slot and not come out last. Returns null when empty.
                alvevanQueryMember lastMember = null;
                foreach (alvevanQueryMember qm in this.Values)
                    lastMember = qm;

                return lastMember;
            }
        }
    }
}
