using System;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.Log
{
    /// <summary>
    /// Gives the machine's local time.
    /// </summary>
    public class DefaultTimeProvider : ITimeProvider
    {
        public DateTime Now()
        {
            return DateTime.Now;
        }
    }
}
