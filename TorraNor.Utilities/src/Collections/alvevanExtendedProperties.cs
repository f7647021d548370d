#region Using Directives

using System.Collections.Generic;

#endregion // Using Directives

namespace TorraNor.Utilities.Collections
{
    /// <summary>
    /// Like the built-in ExtendedProperties, but is a bag that takes a string
    /// as a key and returns the value untyped as an object.
    /// </summary>
    public class alvevanExtendedProperties
    {
        #region Data Members

        /// <summary>
        /// Stores the extended properties
        /// </summary>
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        #endregion // Data Members
        #region Methods (Public)

        /// <summary>
        /// Sets a specific property value and overwrites the last
        /// if it already exists.
        /// </summary>
        /// <param name="key">A string holding the property key.</param>
        /// <param name="value">The value of the property corresponding to the key.</param>
        public void Set(string key, object value)
        {
            // Either branch leaves exactly one entry per key, so a later Set replaces the earlier
            // value.
            if (ContainsKey(key))
                _properties[key] = value;
            else
                _properties.Add(key, value);
        }

        /// <summary>
        /// Removes a property corresponding to the given key.
        /// </summary>
        /// <param name="key">The key of the property hence its value to remove.</param>
        public void Remove(string key)
        {
            // An unknown key is ignored rather than treated as an error.
            if (ContainsKey(key))
                _properties.Remove(key);
        }

        /// <summary>
        /// Removes all properties.
        /// </summary>
        public void Clear()
        {
            _properties.Clear();
        }

        /// <summary>
        /// Determines whether a property with the given key has been set.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <returns>True, if a property already exists for the given key.</returns>
        public bool ContainsKey(string key)
        {
            // Keys use the default string comparer, so they are case-sensitive, and a null key
            // throws ArgumentNullException here and in every method that calls this one.
            return _properties.ContainsKey(key);
        }

        /// <summary>
        /// Returns a value associated with the given key.
        /// </summary>
        /// <param name="key">A string containing the lookup key.</param>
        /// <returns>An object associated with the given key.</returns>
        public object Get(string key)
        {
            if (ContainsKey(key))
                return _properties[key];
            
            // A stored null value and an unknown key both come back as null, so use ContainsKey to
            // tell them apart.
            return null;
        }

        #endregion // Methods (Public)
        #region Properties (Public)

        /// <summary>
        /// Indexer to the property value by property name.
        /// </summary>
        /// <param name="key">The key to look for.</param>
        /// <returns>
        /// The corresponding value found with the given key. If no value with the 
        /// given key could be found, returns null reference (Nothing in Visual Basic).
        /// </returns>
        public object this[string key]
        {
            get { return Get(key); }
            set { Set(key, value); }
        }

        /// <summary>
        /// Returns all initialized property keys.
        /// </summary>
        /// <returns>The collection of initialized property keys.</returns>
        public IEnumerable<string> Keys()
        {
            // This is a live view of the keys, not a copy, so calling Set, Remove or Clear while
            // enumerating it throws InvalidOperationException.
            return _properties.Keys;
        }

        #endregion // Properties (Public)
    }
}
