using System;
using System.Web.UI;

namespace TorraNor.Utilities.Asynchronous
{
    /// <summary>
    /// Runs an action on behalf of the caller.
    /// </summary>
    public interface IAsyncExecutor
    {
        void Execute(Action action);
    }

    /// <summary>
    /// Used in concert with the AsyncListView to allow child views to communicate back with
    /// the AsyncListViewItems passed as their databound items.
    /// </summary>
    public interface IDataItemContainer : INamingContainer
    {
        object DataItem { get; }
        /// <summary>
        /// DataItemIndex and DisplayIndex are separate, so an item's position in the data source
        /// can differ from its displayed position.
        /// </summary>
        int DataItemIndex { get; }
        int DisplayIndex { get;  }
    }
}
