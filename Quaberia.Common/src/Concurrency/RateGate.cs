using System;
using System.Collections.Generic;
using System.Threading;

namespace Quaberia.Common
{
    /// <summary>
    /// Lets at most a given number of calls through in any window of the given length: a caller
    /// past the limit waits until the oldest call of the window has left it.
    /// </summary>
    public class RateGate : IDisposable
    {
        private readonly int _occurrences;
        private readonly TimeSpan _timeUnit;
        private readonly Queue<DateTime> _calls = new Queue<DateTime>();

        public RateGate(int occurrences, TimeSpan timeUnit)
        {
            if (occurrences <= 0) throw new ArgumentOutOfRangeException(nameof(occurrences), "The number of calls allowed must be positive.");
            _occurrences = occurrences;
            _timeUnit = timeUnit;
        }

        /// <summary>Blocks until the call may go ahead, and counts it.</summary>
        public void WaitToProceed()
        {
            while (true)
            {
                TimeSpan wait;
                lock (_calls)
                {
                    var now = DateTime.UtcNow;
                    while (_calls.Count > 0 && now - _calls.Peek() >= _timeUnit) _calls.Dequeue();
                    if (_calls.Count < _occurrences)
                    {
                        _calls.Enqueue(now);
                        return;
                    }
                    wait = _timeUnit - (now - _calls.Peek());
                }
                Thread.Sleep(wait);
            }
        }

        public void Dispose()
        {
            lock (_calls) _calls.Clear();
        }
    }
}
