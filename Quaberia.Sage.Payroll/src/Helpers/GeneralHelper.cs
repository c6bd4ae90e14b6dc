/*
 * Finds the installed Sage Payroll executable through the registry and derives a short version
 * code from its file version. It then makes sure the matching SDO and SDO UI DLLs sit in the same
 * folder, downloading any that are missing. The SDO DLL is checked first and registered with
 * regsvr32, and only then is the UI DLL checked. Failures come back as false plus a readable
 * message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Quaberia.Sage.Payroll.Helpers
{
    public static class GeneralHelper
    {
        private static bool _downloadingSdo = false;
        private static bool _downloadingSdoUi = false;

        /// <summary>
        /// Returns false with the first failure's message if the install path can't be read or
        /// either DLL is missing and can't be downloaded. The UI DLL is never registered.
        /// </summary>
        public static bool InstallAndRegisterSDO(out string message)
        {
            message = string.Empty;
            var folderLocation = AppDomain.CurrentDomain.BaseDirectory;

            var path = string.Empty;
            Exception exception;
            if (!FindInstallPath(out path, out exception))
            {
                message = string.Format("The following error occurred while attempting to identify the Sage Payroll install directory from the registry: {0}.", exception.Message);
                return false;
            }
            var installFolder = Path.GetDirectoryName(path);

            var versionInfo = FileVersionInfo.GetVersionInfo(path);
            // The code is the major part followed by the first digit of the minor part, so 23.10
            // gives "231" and the file PaySDO231.dll, while 23.0 gives "230".
            var versionString = string.Format("{0}{1}", versionInfo.FileMajorPart, versionInfo.FileMinorPart.ToString().Substring(0, 1));
            
            var sdoFile = Path.Combine(installFolder, string.Format("PaySDO{0}.dll", versionString));
            var sdoUiFile = Path.Combine(installFolder, string.Format("PaySDOUI{0}.dll", versionString));

            var downloaded = false;

            if (CheckDependency(versionString, sdoFile, out message, out downloaded))
            {
                // Registration happens only once the SDO DLL is known to exist, and its exit
                // status does not change what this method returns.
                Register(sdoFile);
            }
            else
            {
                return false;
            }

            // At this point the result and message come solely from the UI DLL check.
            return CheckDependency(versionString, sdoUiFile, out message, out downloaded);
        }

        /// <summary>
        /// An existing file counts as success with no download. The downloaded flag is true only
        /// when a missing file was fetched successfully.
        /// </summary>
        private static bool CheckDependency(string versionString, string file, out string message, out bool downloaded)
        {
            var result = false;
            message = string.Empty;
            downloaded = false;
            if (!File.Exists(file))
            {
                result = DownloadDependency(versionString, file, out message);
                if (result)
                {
                    downloaded = true;
                }
            }
            else
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// The remote path is built from the version code and the lower-cased file name. The file
        /// is saved straight to the target path in the install folder.
        /// </summary>
        private static bool DownloadDependency(string versionString, string file, out string message)
        {
            var result = false;
            message = string.Empty;
            var client = new WebClient();
            var res = ServicePointManager.SecurityProtocol;
            // SecurityProtocol is process-wide, so the previous value is captured above and put
            // back in finally whether or not the download succeeds.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            var url = string.Format("https://downloads.example/downloads/sage/payroll/sdo/{0}/{1}", versionString, Path.GetFileName(file).ToLower());
            try
            {
                client.DownloadFile(url, file);
                result = true;
            }
            catch (Exception ex)
            {
                var exceptions = new List<string>();
                // Walks the InnerException chain so nested causes appear in the message, one per
                // line.
                while (ex != null)
                {
                    exceptions.Add(ex.Message);
                    ex = ex.InnerException;
                }
                message = string.Format("The following error occurred while attempting to download the required file '{0}' from '{1}': {2}. Try running Quaberia as an administrator.", Path.GetFileName(file), url, string.Join("\r\n", exceptions));
                exceptions.Clear();
                exceptions = null;
            }
            finally
            {
                ServicePointManager.SecurityProtocol = res;
                client = null;
            }

            return result;
        }

        /// <summary>
        /// Runs regsvr32 silently (/s) with the path quoted so spaces survive, and waits for it to
        /// finish. It returns true only for exit code 0.
        /// </summary>
        private static bool Register(string path)
        {
            var result = false;

            var process = new Process();
            process.StartInfo.FileName = "regsvr32.exe";
            process.StartInfo.Arguments = string.Format(@"/s ""{0}""", path);
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.Verb = "runas";
            process.Start();
            process.WaitForExit();

            if (process.ExitCode == 0)
            {
                result = true;
            }
            process.Close();

            return result;
        }

        /// <summary>
        /// Never overwrites an existing destination; that case already counts as success. Returns
        /// false only when neither the destination nor the source file exists.
        /// </summary>
        private static bool CopyFile(string source, string destination, string file)
        {
            var result = false;

            var sourceFile = Path.Combine(source, file);
            var destinationFile = Path.Combine(destination, file);

            var destinationExists = File.Exists(destinationFile);
            if (destinationExists)
            {
                result = true;
            }
            else if (File.Exists(sourceFile))
            {
                File.Copy(sourceFile, destinationFile, true);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Reads the default value of the App Paths entry, which holds the full executable path. A
        /// missing key or empty value ends in the FileNotFoundException below, which is caught and
        /// passed out through exception with a false result.
        /// </summary>
        public static bool FindInstallPath(out string path, out Exception exception)
        {
            var result = false;
            path = string.Empty;
            exception = null;
            try
            {
                var registry_path = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\PAYROLL.EXE";
                var value = Registry.GetValue(registry_path, string.Empty, string.Empty);
                path = (string)value;
                if (string.IsNullOrEmpty(path))
                {
                    throw new FileNotFoundException("The payroll application install path was not found in the registry");
                }
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                exception = ex;
            }

            return result;
        }
    }
}
