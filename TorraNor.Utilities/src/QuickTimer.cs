using System;
using System.Diagnostics;
namespace TorraNor.Utilities
{
    /// <summary>
    /// A quick timer for debugging use so that you can see how code performs.
    /// Tyipcal use:
    /// using(new QuickTimer("My test", s => Debug.WriteLine(s)))
    /// {
    ///     // code to gauge
    /// }
    /// passes the string:
    /// QuickTimer: My test 00:00:01.2334 elapsed
    /// </summary>
    public class QuickTimer : IDisposable
    {
        private readonly Stopwatch _stopwatch;
        private readonly string _label;
        private readonly Action<string> _action;

        public QuickTimer(string label, Action<string> action)
        {
            _label = label;
            _action = action;
            _stopwatch = new Stopwatch();
            // Timing starts at construction, so a using block measures exactly its own body.
            _stopwatch.Start();
        }

        public void Dispose()
        {
            if (_stopwatch == null) return;
            _stopwatch.Stop();
            // Each Dispose call reports again, with the same elapsed time because the stopwatch
            // stays stopped. A null action throws here.
            _action.Invoke(string.Format("QuickTimer: {0} {1} elapsed", _label, _stopwatch.Elapsed));
        }
    }
}
