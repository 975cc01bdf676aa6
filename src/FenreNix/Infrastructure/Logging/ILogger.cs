/*
 * Declares a leveled logger with six severities, each with a message-only overload and an
 * exception overload.
 */
using System;

namespace FenreNix.Infrastructure.Logging
{
    public interface ILogger
    {
        /// <summary>
        /// Members run from the most severe, Fatal, down to Trace.
        /// </summary>
        void Fatal(string message);
        void Fatal(Exception exception, string message);
        void Error(string message);
        void Error(Exception exception, string message);
        void Warn(string message);
        void Warn(Exception exception, string message);
        void Info(string message);
        void Info(Exception exception, string message);
        void Debug(string message);
        void Debug(Exception exception, string message);
        void Trace(string message);
        void Trace(Exception exception, string message);
    }

    /// <summary>
    /// The leveled logger for a named type.
    /// </summary>
    public interface ILogger<T> : ILogger
    {
    }
}
