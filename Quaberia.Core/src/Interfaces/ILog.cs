namespace Quaberia.Core.Interfaces
{
    using System;
    using Quaberia.Core.Objects;

    /// <summary>
    /// Contract for a generic log instance.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Turns debug logging on for the whole application; LogLevelEnum.Application entries
        /// depend on it.
        /// </summary>
        bool GlobalDebugLoggingEnabled { get; set; }
        
        /// <summary>
        /// Turns task-level debug logging on; Debug calls default to LogLevelEnum.Task.
        /// </summary>
        bool TaskDebugLoggingEnabled { get; set; }

        /// <summary>
        /// Logs information
        /// </summary>
        /// <param name="value">The value to log</param>
        void Info(string value);

        /// <summary>
        /// Logs debug 
        /// </summary>
        /// <param name="value">The value to log</param>
        void Debug(string value, LogLevelEnum logLevel = LogLevelEnum.Task);

        /// <summary>
        /// Logs warning
        /// </summary>
        /// <param name="value">The value to log</param>
        void Warning(string value);

        /// <summary>
        /// Logs warning
        /// </summary>
        /// <param name="value">The value to log</param>
        void Warning(Exception value);

        /// <summary>
        /// Logs warning
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="value">The value to log</param>
        void Warning(string message, Exception value);

        /// <summary>
        /// Logs error
        /// </summary>
        /// <param name="value">The value to log</param>
        void Error(string value);

        /// <summary>
        /// Logs error
        /// </summary>
        /// <param name="value">The exception to log</param>
        void Error(Exception value);

        /// <summary>
        /// Logs an error
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="value">The value to log</param>
        void Error(string message, Exception value);

        /// <summary>
        /// Raised when a message is logged, so listeners such as UI views can show it.
        /// </summary>
        event EventHandler<LogEventArgs> MessageLogged;
    }
}
