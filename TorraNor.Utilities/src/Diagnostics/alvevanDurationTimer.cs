using System;
using System.Diagnostics;

namespace TorraNor.Utilities.Diagnostics
{
    /// <summary>
    /// Named stopwatch that accumulates the time between each Begin and End.
    /// </summary>
    public class alvevanDurationTimer
    {
        private readonly Stopwatch _stopwatch = new Stopwatch();
        private readonly string _text;

        /// <summary>
        /// The key only names the timer in its alvevanDurationTimers; the text heads its report line.
        /// </summary>
        public alvevanDurationTimer(string key, string text)
        {
            _text = text;
        }

        public TimeSpan Elapsed { get { return _stopwatch.Elapsed; } }

        public void Begin() { _stopwatch.Start(); }

        /// <summary>
        /// Stopping a stopped timer does nothing.
        /// </summary>
        public void End() { _stopwatch.Stop(); }

        /// <summary>
        /// Zeroes the time; a running timer keeps running.
        /// </summary>
        public void Reset()
        {
            if (_stopwatch.IsRunning) _stopwatch.Restart();
            else _stopwatch.Reset();
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", _text, _stopwatch.Elapsed);
        }
    }
}
