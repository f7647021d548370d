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

        public alvevanDurationTimer(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public string Key { get; private set; }
        public string Text { get; private set; }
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
            return string.Format("{0}: {1}", Text, _stopwatch.Elapsed);
        }
    }
}
