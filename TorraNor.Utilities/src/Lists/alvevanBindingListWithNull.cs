using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;

namespace TorraNor.Utilities.Lists
{
	//Typically used to a co-related BindingList for use in combo or text Editors.   The source list should also be bound to a data grid in the default way for a BindingList.
	public class alvevanBindingListWithNull<T> : BindingList<T> where T : class, System.ComponentModel.INotifyPropertyChanged
	{
		private readonly BindingList<T> _sourceList;
		/// <summary>
		/// Mirrors the source list with a null entry at index 0 for the blank choice. Source items
		/// follow from index 1, in the source's order.
		/// </summary>
		public alvevanBindingListWithNull(BindingList<T> sourceList) : base() {
			_sourceList = sourceList;
			_sourceList.ListChanged += _sourceList_ListChanged;
			// Clear runs the ClearItems override, so the list starts as just the null entry.
			Clear(); //add the display list to empty state
			foreach (T Xitem in _sourceList) base.Add(Xitem);
		}

		/// <summary>
		/// Every clear, including one caused by a source Reset, leaves exactly one null entry at
		/// index 0.
		/// </summary>
		protected override void ClearItems() {
			base.ClearItems();
			base.Add(null);
		}

		private void _sourceList_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e) {
			DebugTraceArgs(e);
			if (e.ListChangedType == ListChangedType.ItemAdded) base.Insert(e.NewIndex + 1, _sourceList[e.NewIndex]);
			else if (e.ListChangedType == ListChangedType.Reset) { Clear(); foreach (T Xitem in _sourceList) base.Add(Xitem); }
			else if (e.ListChangedType == ListChangedType.ItemDeleted) {
				//the 'blank' item that corelates to the 'null' object value is skipped.
				// ItemDeleted does not supply the removed item, but NewIndex is its source
				// position, and the mirror holds source[i] at i + 1, so a repeated or equal item
				// cannot be mistaken for it.
				base.RemoveAt(e.NewIndex + 1);
			}
			// An item replaced in the source is replaced in the mirror; a property change of the
			// same item leaves the mirror as it is.
			else if (e.ListChangedType == ListChangedType.ItemChanged && !ReferenceEquals(base[e.NewIndex + 1], _sourceList[e.NewIndex])) base.SetItem(e.NewIndex + 1, _sourceList[e.NewIndex]);

			// Other change types, such as ItemMoved, leave the mirror unchanged.
			DebugCompareLists();
		}

		/// <summary>
		/// Calls to this method, including evaluation of their arguments, exist only in DEBUG
		/// builds.
		/// </summary>
		[Conditional("DEBUG")]
		private void DebugCompareLists() {
			// The mirror is the source plus the blank. For example, 3 source items give Count 4,
			// and source[i] must be the same reference as this[i + 1].
			System.Diagnostics.Debug.Assert(Count - 1 == _sourceList.Count);
			for (int i = 0; i < _sourceList.Count; i++) System.Diagnostics.Debug.Assert(ReferenceEquals(base[i + 1], _sourceList[i]));
		}

		[Conditional("DEBUG")]
		private void DebugTraceArgs(System.ComponentModel.ListChangedEventArgs e) {
			System.Diagnostics.Trace.WriteLine("TraceArgs");
			System.Diagnostics.Trace.WriteLine(string.Format("\tListChangedType:    {0}", e.ListChangedType.ToString()));
			System.Diagnostics.Trace.WriteLine(string.Format("\tNewIndex:           {0}", e.NewIndex.ToString()));
			System.Diagnostics.Trace.WriteLine(string.Format("\tOldIndex:           {0}", e.OldIndex.ToString()));
			System.Diagnostics.Trace.WriteLine(string.Format("\tPropertyDescriptor: {0}", e.PropertyDescriptor == null ? "Null" : e.PropertyDescriptor.Name));
		}
	}

}
