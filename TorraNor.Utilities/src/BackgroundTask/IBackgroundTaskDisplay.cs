using System.Windows.Forms;
using System.ComponentModel;
using TorraNor.Utilities.UI;

namespace TorraNor.Utilities.BackgroundTask
{
    /// <summary>
    /// Anything that can display the progress and cancelation controls for a
    /// alvevanBackgroundTask.
    /// </summary>
    public interface IDisplaysBackgroundTaskProgress
    {
        /// <summary>
        /// Show the progress/cancel interface.
        /// </summary>
        /// <param name="parent"></param>
        void Show(IWin32Window parent);

        /// <summary>
        /// Close the UI interface being shown.
        /// </summary>
        void Close();

        /// <summary>
        /// Reset the interface callback textvalue and percentage.
        /// </summary>
        void SetCallbackContents(alvevanCallbackContents contents);

        /// <summary>
        /// Background worker task that is being monitored.
        /// </summary>
        BackgroundWorker Task { get; set; }
    }

    /// <summary>
    /// Exposes the ability to cancel a task from this point in the design.
    /// </summary>
    public interface ICanCancelBackgroundTask
    {
        /// <summary>
        /// BackgroundWorker cancellation is cooperative. The work stops only if it checks
        /// CancellationPending, and CancelAsync throws unless WorkerSupportsCancellation is true.
        /// </summary>
        void CancelTask();
    }
}
