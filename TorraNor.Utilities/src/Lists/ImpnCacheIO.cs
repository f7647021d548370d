using System;

namespace TorraNor.Utilities.Lists
{
    /// <summary>
    /// Describes the required interface for an IO manager to be used by a alvevanLRUMemoryCache.
    /// </summary>
    /// <typeparam name="K">Key type</typeparam>
    /// <typeparam name="V">Value type, must be a reference type</typeparam>
    public interface ImpnCacheIO<K, V> : IDisposable where V : class
    {
        void Write(K key, V value);
        /// <summary>
        /// V is constrained to a reference type, so Read can return null.
        /// </summary>
        V Read(K key);
        void Remove(K key);
    }
}
