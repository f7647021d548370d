/*
 * Comparer whose ordering comes from a property and sort direction that callers can change between
 * sorts.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace TorraNor.Utilities.Collections
{
    /// <summary>
    /// Interface for KeyedColleciton sorting.
    /// </summary>
    public interface ISortComparer<T> : IComparer<T>
    {
        PropertyDescriptor SortProperty { get; set; }
        ListSortDirection SortDirection { get; set; }
    }
}
