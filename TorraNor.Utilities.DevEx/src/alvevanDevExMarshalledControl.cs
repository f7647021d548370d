using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;

namespace TorraNor.Utilities.DevEx
{
    /// <summary>
    /// Provides a lot of the standard functionality of any DevEx control.
    /// The only requirement is that the control supports delegate invocation.
    /// </summary>
    public class alvevanDevExMarshalledControl
    {
        /// <summary>
        /// Used to access the data source via the control rather than directly.  This helps thread safe the operations.
        /// </summary>
        private delegate object GetDataSourceDelegate(GridControl control);

        /// <summary>
        /// Used to access the data source via the control rather than directly.  This helps thread safe the operations.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="locked"></param>
        private delegate void ReloadNodeLockDelegate(TreeList control, bool locked);

        /// <summary>
        /// This method is used as the delegate for the DataSourceProperty.  This is neccessary since the 
        /// underlying datasource is not a control.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="value"></param>
        private delegate void SetDataSourceDelegate(GridControl control, object value);

        /// <summary>
        /// Enables/disables
        /// </summary>
        /// <param name="control"></param>
        /// <param name="locked"></param>
        public static void SetReloadNodeLock(TreeList control, bool locked)
        {
            // Called from a worker thread, this re-enters itself on the control's UI thread
            // through Invoke, which blocks until that call returns.
            if (control.InvokeRequired)
            {
                var lockDelegate = new ReloadNodeLockDelegate(SetReloadNodeLock);
                control.Invoke(lockDelegate, control, locked);
            }
            else
            {
                if (locked)
                    control.LockReloadNodes();
                else
                    control.UnlockReloadNodes();
            }
        }

        /// <summary>
        /// Sets the Datasource of the supplied grid control while thread-safing the invokation.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="value"></param>
        public static void SetDataSource(GridControl control, object value)
        {
            // Assignment and refresh must run on the UI thread; from any other thread the call is
            // marshalled and waits for completion.
            if (control.InvokeRequired)
            {
                var sDelegate = new SetDataSourceDelegate(SetDataSource);
                control.Invoke(sDelegate, control, value);
            }
            else
            {
                control.DataSource = value;
                // The refresh makes the grid show changes even when the same data source object is
                // assigned again.
                control.RefreshDataSource();
            }
        }

        /// <summary>
        /// Gets the Datasource from the control while thread-safing the invokation.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static object GetDataSource(GridControl control)
        {
            if (control.InvokeRequired)
            {
                var gDelegate = new GetDataSourceDelegate(GetDataSource);
                // Invoke returns the getter's result, boxed as object, to the calling thread.
                return control.Invoke(gDelegate, control);
            }
            return control.DataSource;
        }
    }
}
