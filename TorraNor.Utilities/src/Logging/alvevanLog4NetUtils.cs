using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace TorraNor.Utilities.Logging
{
    /// <summary>
    /// Attaches appenders to the root logger of the default log4net repository.
    /// </summary>
    public static class alvevanLog4NetUtils
    {
        public static MemoryAppender CreateMemoryAppender(string name)
        {
            return CreateMemoryAppender(name, Level.All);
        }

        public static MemoryAppender CreateMemoryAppender(string name, Level level)
        {
            MemoryAppender appender = new MemoryAppender();
            appender.Name = name;
            appender.Threshold = level;
            appender.ActivateOptions();
            return appender;
        }

        public static void AddAppender(IAppender appender)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository(typeof(alvevanLog4NetUtils).Assembly);
            hierarchy.Root.AddAppender(appender);
            hierarchy.Configured = true;
        }

        /// <summary>
        /// Detaches this very appender (all catchers share one name) and closes it.
        /// </summary>
        public static void RemoveAppender(IAppender appender)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository(typeof(alvevanLog4NetUtils).Assembly);
            hierarchy.Root.RemoveAppender(appender);
            appender.Close();
        }
    }
}
