using System;
using log4net;

// log4net reads its settings from the application's configuration file (its log4net section).
[assembly: log4net.Config.XmlConfigurator]

namespace GALRENO.UniformAppServices.LogService
{
	/// <summary>
	/// The process-wide log, written through one log4net logger named "GALRENO".
	/// </summary>
	public sealed class ProcessScopedLog
	{
		private static readonly ILog m_log = LogManager.GetLogger("GALRENO");

		private ProcessScopedLog()
		{
		}

		/// <summary>
		/// Logs a message at Debug level.
		/// </summary>
		/// <param name="message"></param>
		public static void Debug(object message)
		{
			m_log.Debug(message);
		}

		/// <summary>
		/// Logs a message at Info level.
		/// </summary>
		/// <param name="message"></param>
		public static void Info(object message)
		{
			m_log.Info(message);
		}

		/// <summary>
		/// Logs a message at Warn level.
		/// </summary>
		/// <param name="message"></param>
		public static void Warn(object message)
		{
			m_log.Warn(message);
		}

		/// <summary>
		/// Logs a message, or an exception, at Error level.
		/// </summary>
		/// <param name="message"></param>
		public static void Error(object message)
		{
			m_log.Error(message);
		}

		/// <summary>
		/// Logs a message and its exception at Error level.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="exception"></param>
		public static void Error(object message, Exception exception)
		{
			m_log.Error(message, exception);
		}
	}
}
