/*
 * Event data for one log entry: message, time and log type.
 */
using System;

namespace Quaberia.Core.Objects
{
    public class LogEventArgs : EventArgs
    {
        public string Message { get; set; }
        public DateTime Time { get; set; }
        public LogTypeEnum LogType { get; set; }
    }
}
