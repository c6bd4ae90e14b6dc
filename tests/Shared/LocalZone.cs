// Shared by every test project: runs a test with the process's local time zone moved away from the
// machine's (Mono reads TZ again once the cached zones are cleared), as on a machine in that zone.
using System;

namespace Quaberia.Tests.Shared
{
    public sealed class LocalZone : IDisposable
    {
        readonly string _was = Environment.GetEnvironmentVariable("TZ");

        /// <summary>New York: behind UTC, so a local time written as UTC is hours early.</summary>
        public static LocalZone NewYork() => new LocalZone("America/New_York");

        public LocalZone(string zone) => Set(zone);

        public void Dispose() => Set(_was);

        static void Set(string zone)
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }
}
