/*
 * Adapts NLog to the app's ILogger interface. The NLog logger is named after the generic type
 * argument, so each consuming type logs under its own name. Every level method, with or without an
 * exception, funnels into LogEvent. LogEvent builds an NLog event carrying that level, the name,
 * the message and any exception, then passes it to the logger.
 */
using System;

namespace FenreNix.Infrastructure.Logging
{
    public class NLogLogger<LoggerName> : ILogger<LoggerName>
    {
        private readonly string loggerName;
        private readonly NLog.Logger logger;

        /// <summary>
        /// Resolves the NLog logger once per instance; NLog's configuration decides where the
        /// output goes.
        /// </summary>
        public NLogLogger()
        {
            // Uses the simple type name without its namespace. For example, NLogLogger<MainForm>
            // logs under "MainForm", so same-named types in different namespaces share one logger
            // name.
            loggerName = typeof(LoggerName).Name ?? "";
            logger = NLog.LogManager.GetLogger(loggerName);
        }

        private void LogEvent(NLog.LogLevel level, string message, Exception exception)
        {
            // Attaching the exception to the event lets NLog layouts render its details. The
            // overloads without an exception pass null here.
            var logEvent = new NLog.LogEventInfo(level, loggerName, message) { Exception = exception };
            logger.Log(logEvent);
        }

        public void Debug(string message)
        {
            LogEvent(NLog.LogLevel.Debug, message, null);
        }

        public void Debug(Exception exception, string message)
        {
            LogEvent(NLog.LogLevel.Debug, message, exception);
        }

        public void Error(string message)
        {
            LogEvent(NLog.LogLevel.Error, message, null);
        }

        public void Error(Exception exception, string message)
        {
            LogEvent(NLog.LogLevel.Error, message, exception);
        }

        public void Fatal(string message)
        {
            LogEvent(NLog.LogLevel.Fatal, message, null);
        }

        public void Fatal(Exception exception, string message)
        {
            LogEvent(NLog.LogLevel.Fatal, message, exception);
        }

        public void Info(string message)
        {
            LogEvent(NLog.LogLevel.Info, message, null);
        }

        public void Info(Exception exception, string message)
        {
            LogEvent(NLog.LogLevel.Info, message, exception);
        }

        public void Trace(string message)
        {
            LogEvent(NLog.LogLevel.Trace, message, null);
        }

        public void Trace(Exception exception, string message)
        {
            LogEvent(NLog.LogLevel.Trace, message, exception);
        }

        public void Warn(string message)
        {
            LogEvent(NLog.LogLevel.Warn, message, null);
        }

        public void Warn(Exception exception, string message)
        {
            LogEvent(NLog.LogLevel.Warn, message, exception);
        }
    }
}
