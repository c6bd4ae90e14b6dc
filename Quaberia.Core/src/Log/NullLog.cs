/*
 * Implements ILog by discarding every message and never raising MessageLogged, for code that needs
 * a logger but wants no output.
 */
using System;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Log
{
    public class NullLog : ILog
    {
        #region ILog Implementation

        /// <summary>
        /// Explicit implementations: both debug switches always read false, whatever is assigned,
        /// and can be reached only through an ILog reference.
        /// </summary>
        bool ILog.GlobalDebugLoggingEnabled
        {
            get => false;
            set => value = false;
        }

        bool ILog.TaskDebugLoggingEnabled
        {
            get => false;
            set => value = false;
        }

        public void Info(string value)
        {
        }

        public void Debug(string value, LogLevelEnum logLevel = LogLevelEnum.Task)
        {
        }

        public void Warning(string value)
        {
        }

        public void Warning(Exception value)
        {
        }

        public void Warning(string message, Exception value)
        {
        }

        public void Error(string value)
        {
        }

        public void Error(Exception value)
        {
        }

        public void Error(string message, Exception value)
        {
        }

        /// <summary>
        /// Declared to satisfy ILog; nothing in this class raises it.
        /// </summary>
        public event EventHandler<LogEventArgs> MessageLogged;

        #endregion
    }
}
