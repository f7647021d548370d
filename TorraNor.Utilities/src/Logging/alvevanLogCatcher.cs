/*
 * Collects log4net events in memory for as long as an instance lives. Each constructor creates a
 * MemoryAppender, optionally limited to a Level, and registers it through alvevanLog4NetUtils.
 * GetEvents and GetAllEvents read what that appender has captured. Dispose, or the finalizer,
 * unregisters the appender, so an instance belongs in a using block.
 */
using System.Collections.Generic;
using log4net.Appender;
using log4net.Core;
using System;
using log4net;

namespace TorraNor.Utilities.Logging
{
    public class alvevanLogCatcher : IDisposable
    {
        private readonly MemoryAppender _appender;
        /// <summary>
        /// Every instance passes this same name to CreateMemoryAppender.
        /// </summary>
        private readonly string _appenderName = "alvevanLogCatcherAppender";
        private bool _alreadyDisposed = false;
        #region "Konstruktor"
        public alvevanLogCatcher()
        {
            _appender = alvevanLog4NetUtils.CreateMemoryAppender(_appenderName);
            alvevanLog4NetUtils.AddAppender(_appender);
        }

        public alvevanLogCatcher(Level level)
        {
            _appender = alvevanLog4NetUtils.CreateMemoryAppender(_appenderName, level);
            alvevanLog4NetUtils.AddAppender(_appender);
        }
        #endregion

        #region "Methoden"

        /// <summary>
        /// Returns only the captured events that were logged on the calling thread, keeping their
        /// original order.
        /// </summary>
        public LoggingEvent[] GetEvents()
        {
            LoggingEvent[] events = _appender.GetEvents();

            List<LoggingEvent> eventsInCurrentThread = new List<LoggingEvent>();

            System.Threading.Thread currThread =
                System.Threading.Thread.CurrentThread;
            foreach (LoggingEvent ev in events)
            {
                // FixFlags.ThreadName makes the event data carry the thread name that log4net
                // recorded for the event.
                LoggingEventData evData =
                    ev.GetLoggingEventData(FixFlags.ThreadName);
                // The event matches if its thread name equals the current thread's Name or its
                // ManagedThreadId as text. For example, an event from an unnamed thread recorded
                // as "7" matches when ManagedThreadId is 7.
                if (evData.ThreadName == currThread.Name 
                    || evData.ThreadName == currThread.ManagedThreadId.ToString())
                    eventsInCurrentThread.Add(ev);
            }

            return eventsInCurrentThread.ToArray();
            
        }

        /// <summary>
        /// Returns every captured event, whatever thread logged it.
        /// </summary>
        public LoggingEvent[] GetAllEvents()
        {
            return _appender.GetEvents();
        }
        #endregion

        #region "Clean Up"
        protected virtual void Dispose(bool isDisposing)
        {
            // The flag makes repeated calls do nothing, so the appender is removed at most once,
            // whether from Dispose or from the finalizer.
            if (!this._alreadyDisposed)
            {
                if (isDisposing)
                {
                    //Clean up all managed resources
                }

                alvevanLog4NetUtils.RemoveAppender(_appender);

                this._alreadyDisposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // The appender is already removed, so the finalizer has nothing left to do.
            System.GC.SuppressFinalize(this);
        }

        ~alvevanLogCatcher()
        {
            this.Dispose(false);
        }
        #endregion
    }
}
