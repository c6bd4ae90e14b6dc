// Stand-in for the maker's licensing library Belrezo.Licensing, which no registry serves:
// where the licence file lives. LicenseHelper.ReadLicense still refuses every file.
using System;
using System.IO;

namespace Belrezo.Licensing
{
    public static class Manager
    {
        /// <summary>The licence file in the application data folder, beside users.dta.</summary>
        public static string LicenseFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Quaberia Software", "Quaberia", "2.0", "license.bin");
    }
}
