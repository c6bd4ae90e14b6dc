/*
 * Downloads the extensions list to a fixed file in the extensions directory and reads it back as a
 * list of Extension sorted by name. The returned tuple holds whether the file was read, the list,
 * and the last error message. A failed download does not stop the read, so any file already on
 * disk is still loaded.
 */
using System;
using Quaberia.Common.Model;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.IO;
using Quaberia.Common.Serialization;

namespace Quaberia.Core.Helpers
{
    public static class ExtensionsHelper
    {
        public static string ExtensionsDirectory => @"C:\Program Files (x86)\Quaberia Software\Quaberia\2.0\Extensions";

        public static string ExtensionsFileName => "extensions.xml";

        public static string ExtensionsFile => Path.Combine(ExtensionsDirectory, ExtensionsFileName);

        public static string ExtensionsRootElement => "Extensions";

        /// <summary>
        /// If the download fails but the read succeeds, loaded is true and message still holds the
        /// download error. If the file is missing or fails to deserialize, loaded is false and the
        /// list is empty.
        /// </summary>
        public static (bool, List<Extension>, string) DownloadExtensions()
        {
            bool loaded = false;
            List<Extension> extensions = new List<Extension>();
            string message = "";

            #region Download Extensions
            try
            {
                WebClient client = new WebClient();
                client.DownloadFile($"https://downloads.vendor.example/files/extensions/{ExtensionsFileName}", ExtensionsFile);
            }
            catch (Exception ex)
            {
                // Something went wrong and the file was not downloaded
                message = ex.Message;
            }

            if (File.Exists(ExtensionsFile))
            {
                try
                {
                    using (FileStream file = File.OpenRead(ExtensionsFile))
                    {
                        extensions = SerializeStreamHelper.Deserialize<List<Extension>>(file, ExtensionsRootElement, null)
                            .OrderBy(e => e.Name)
                            .ToList();
                    }

                    loaded = true;
                }
                catch (Exception ex)
                {
                    message = ex.Message;
                }
            }
            #endregion

            return (loaded, extensions, message);
        }        
    }
}
