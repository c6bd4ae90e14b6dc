// Stand-in for the maker's licensing library Internetware.Licensing, which no registry serves.
// It refuses every check, always: no licence file is ever read as valid and no component is licensed.
using System;
using System.IO;

namespace Internetware.Licensing.Objects
{
    /// <summary>A licence as the code reads it. The stand-in never produces one.</summary>
    public class License
    {
        public string SerialNumber { get; set; }
    }

    /// <summary>The answer to a licence check.</summary>
    public class LicenseResult
    {
        public bool IsValid { get; set; }
        public string Message { get; set; }
    }
}

namespace Internetware.Licensing.Helpers
{
    using Internetware.Licensing.Objects;

    public static class LicenseHelper
    {
        /// <summary>Always refuses: the stand-in reads no licence.</summary>
        public static License ReadLicense(string fileName)
        {
            throw new InvalidOperationException("Not licensed: the licence file '" + fileName + "' could not be read.");
        }
    }
}

namespace Internetware.Licensing
{
    using Internetware.Licensing.Objects;

    public static class Manager
    {
        public static string LicenseFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "license.bin");

        /// <summary>There is no licence server to ask: nothing is updated.</summary>
        public static void UpdateLicense(bool force = false, bool silent = false, bool showDialog = true)
        {
        }

        /// <summary>Always refuses.</summary>
        public static LicenseResult CheckComponent(string componentName)
        {
            return new LicenseResult { IsValid = false, Message = "Invalid License." };
        }

        /// <summary>No licence, so no metadata.</summary>
        public static string GetMetadata(string componentName, string key)
        {
            return null;
        }
    }
}
