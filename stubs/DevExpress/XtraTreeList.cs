// Stand-in for DevExpress (namespace DevExpress.XtraTreeList), written from this project's callers only.
// Not DevExpress code: a tree list whose node reloading waits while it is locked.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Loads one node per item of its data source. While LockReloadNodes calls outnumber
    /// UnlockReloadNodes calls, a reload is only noted and done at the last unlock.
    /// </summary>
    public class TreeList : Control
    {
        private readonly List<object> _nodes = new List<object>();
        private object _dataSource;
        private int _lockCount;
        private bool _reloadPending;

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; ReloadNodes(); }
        }

        /// <summary>The data items shown as nodes.</summary>
        public IList<object> Nodes
        {
            get { return _nodes.AsReadOnly(); }
        }

        public void LockReloadNodes()
        {
            _lockCount++;
        }

        public void UnlockReloadNodes()
        {
            if (_lockCount > 0 && --_lockCount == 0 && _reloadPending)
                ReloadNodes();
        }

        private void ReloadNodes()
        {
            _reloadPending = _lockCount > 0;
            if (_reloadPending)
                return;
            _nodes.Clear();
            IEnumerable items = ListBindingHelper.GetList(_dataSource) as IEnumerable;
            if (items != null)
                foreach (object item in items)
                    _nodes.Add(item);
            Invalidate();
        }
    }
}
