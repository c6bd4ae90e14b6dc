// Stand-in for the maker's licensing library Belrezo.Licensing, which no registry serves.
// It refuses every check, always: no licence file is ever read as valid.
using System;

namespace Belrezo.Licensing.Objects
{
    /// <summary>A licence as the code reads it. The stand-in never produces one.</summary>
    public class License
    {
        public string SerialNumber { get; set; }
    }
}

namespace Belrezo.Licensing.Helpers
{
    using Belrezo.Licensing.Objects;

    public static class LicenseHelper
    {
        /// <summary>Always refuses: the stand-in reads no licence.</summary>
        public static License ReadLicense(string fileName)
        {
            throw new InvalidOperationException("Not licensed: the licence file '" + fileName + "' could not be read.");
        }
    }
}
