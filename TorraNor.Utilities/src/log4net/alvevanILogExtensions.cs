/*
 * Each of the five log4net levels gets two overloads, one of which also passes an exception as
 * log4net's second argument. A call binds to these overloads only when a type value is passed: a
 * string plus an exception alone binds to ILog's own overload.
 */
using System;
using log4net;

namespace log4net
{
	/// <summary>
	/// Shortcuts that wrap the message and its type in a alvevanLogMsg, so appenders receive that
	/// object instead of a plain string.
	/// </summary>
	public static class alvevanILogExtensions
	{
		/// <summary>
		/// The wrapper object is created on every call, even when the Error level is disabled.
		/// </summary>
		public static void Error(this ILog logger, string message, TorraNor.Utilities.Logging.alvevanLogMsgType type)
		{
			logger.Error(new TorraNor.Utilities.Logging.alvevanLogMsg(message, type));
		}
		/// <summary>
		/// The exception goes to log4net separately from the message, so appenders can render it
		/// apart from the wrapper.
		/// </summary>
		public static void Error(this ILog logger, string message, TorraNor.Utilities.Logging.alvevanLogMsgType type, Exception ex)
		{
			logger.Error(new TorraNor.Utilities.Logging.alvevanLogMsg(message, type), ex);
		}
		public static void Warn(this ILog logger, string message, TorraNor.Utilities.Logging.alvevanLogMsgType type)
		{
			logger.Warn(new TorraNor.Utilities.Logging.alvevanLogMsg(message, type));
		}
		public static void Warn(this ILog logger, string message, TorraNor.Utilities.Logging.alvevanLogMsgType type, Exception ex)
		{
			logger.Warn(new TorraNor.Utilities.Logging.alvevanLogMsg(message, type), ex);
		}
		public static void Debug(this ILog logger, string message, TorraNor.Utilities.Logging.alvevanLogMsgType type)
		{
			logger.Debug(new TorraNor.Utilities.Logging.alvevanLogMsg(message, type));
		}
		public static void Debug(this ILog logger, string message, TorraNor.Utilities.Logging.alvevanLogMsgType type, Exception ex)
		{
			logger.Debug(new TorraNor.Utilities.Logging.alvevanLogMsg(message, type), ex);
		}
		public static void Fatal(this ILog logger, string message, TorraNor.Utilities.Logging.alvevanLogMsgType type)
		{
			logger.Fatal(new TorraNor.Utilities.Logging.alvevanLogMsg(message, type));
		}
		public static void Fatal(this ILog logger, string message, TorraNor.Utilities.Logging.alvevanLogMsgType type, Exception ex)
		{
			logger.Fatal(new TorraNor.Utilities.Logging.alvevanLogMsg(message, type), ex);
		}
		/// <summary>
		/// Info works like the other levels, with the type kept alongside the message text inside
		/// the wrapper.
		/// </summary>
		public static void Info(this ILog logger, string message, TorraNor.Utilities.Logging.alvevanLogMsgType type)
		{
			logger.Info(new TorraNor.Utilities.Logging.alvevanLogMsg(message, type));
		}
		public static void Info(this ILog logger, string message, TorraNor.Utilities.Logging.alvevanLogMsgType type, Exception ex)
		{
			logger.Info(new TorraNor.Utilities.Logging.alvevanLogMsg(message, type), ex);
		}
	}
}
