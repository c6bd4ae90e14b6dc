using System;

namespace Quaberia.Tests.Shared
{
    /// <summary>
    /// Runs the test process in the local time zone named (as TZ names it, e.g. America/New_York)
    /// until disposed, then in the zone it had, as VelriRenSite sets its zone.
    /// </summary>
    public sealed class LocalZone : IDisposable
    {
        readonly string _was = Environment.GetEnvironmentVariable("TZ");

        public LocalZone(string zone) => Set(zone);

        public void Dispose() => Set(_was);

        static void Set(string zone)
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }
}
