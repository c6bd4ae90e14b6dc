using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core;
using Quaberia.Tasks.Objects;

namespace Quaberia.Tasks.Helpers
{
    #region AutoMapperXsltHelper Class
    /// <summary>
    /// Mappings live in a directory tree under GetXsltDir: input format, input type, output format,
    /// then one .xslt file per output type.
    /// </summary>
    internal class AutoMapperXsltHelper
    {
        #region Methods

        /// <summary>
        /// Gets the generated xslts based on config from underlying data
        /// </summary>
        /// <returns>True upon success, false otherwise</returns>
        public static bool GetXslts(AutoMapperConfig mapping, out string errorMsg)
        {
            errorMsg = string.Empty;

            bool success = false;

            try
            {
                // An unconfigured mapping returns false with a message and copies nothing.
                if (!mapping.IsConfigured())
                    errorMsg = "You must choose a value from all of the dropdown boxes.";
                else
                {
                    if (mapping.XsltsExist())
                        success = true;
                    else
                    {
                        string xsltDir = GetXsltDir();

                        // File.Copy does not overwrite, so this runs only when XsltsExist reports
                        // no mapping yet; any IO failure ends up in errorMsg.
                        File.Copy(Path.Combine(xsltDir, mapping.InputFormat, mapping.InputType, mapping.OutputFormat, mapping.OutputType + ".xslt"), mapping.XsltPath);

                        success = true;
                    }
                }

                if(success)
                {
                    // The shared Quaberia.xslt comes from the Generic folder, not the auto-mapper
                    // tree, and is also copied when the mapping already existed.
                    string quaberiaXsltPath = Path.Combine(mapping.AutoMapperDirectory, "Quaberia.xslt");

                    //copy Quaberia.xslt to the same directory
                    if (!File.Exists(quaberiaXsltPath))
                        File.Copy(Path.Combine(RunTime.XsltDirectory, "Generic", "Quaberia.xslt"), quaberiaXsltPath);
                }

                return success;
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing source file, becomes a false result carrying
                // its message.
                errorMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Gets the user's auto mapper xslt directory managed by quaberia
        /// </summary>
        /// <returns>The xslt directory string</returns>
        public static string GetXsltDir()
        {
            return Path.Combine(RunTime.XsltDirectory, "AUTO_MAPPER_XSLTS");
        }

        #region Auto Mapper Widget

        /// <summary>
        /// Gets a list of supported input formats
        /// </summary>
        /// <param name="config">The auto mapper configuration</param>
        /// <returns>A list of names of the input format subdirectories</returns>
        public static string[] ListSupportedInputFormats(AutoMapperConfig config)
        {
            List<string> input = new List<string>();

            // With output editing on, every input format is offered; otherwise only formats whose
            // own subdirectories include the chosen OutputType.
            if (config.OutputEditingEnabled)
                input.AddRange(ListSubDirectories(Path.Combine(GetXsltDir())));
            else
            {
                string[] inputFormats = ListSubDirectories(GetXsltDir());

                foreach (string formatDir in inputFormats)
                    if (ListSubDirectories(Path.Combine(GetXsltDir(), formatDir)).Contains(config.OutputType))
                        input.Add(formatDir);
            }

            return input.ToArray();
        }

        /// <summary>
        /// Gets a list of supported input types
        /// </summary>
        /// <param name="config">The auto mapper configuration</param>
        /// <returns>A list of names of the subdirectories under the input format</returns>
        public static string[] ListSupportedInputTypes(AutoMapperConfig config)
        {
            return ListSubDirectories(Path.Combine(GetXsltDir(), config.InputFormat));
        }

        /// <summary>
        /// Gets a list of supported output formats
        /// </summary>
        /// <param name="config">The auto mapper configuration</param>
        /// <returns>A list of names of the subdirectories under a given input format and input type</returns>
        public static string[] ListSupportedOutputFormats(AutoMapperConfig config)
        {
            return ListSubDirectories(Path.Combine(GetXsltDir(), config.InputFormat, config.InputType));
        }

        /// <summary>
        /// Gets a list of supported output types
        /// </summary>
        /// <param name="config">The auto mapper configuration</param>
        /// <returns>A list of names of the files under a given input format, input type, and output format</returns>
        public static string[] ListSupportedOutputTypes(AutoMapperConfig config)
        {
            return ListFiles(Path.Combine(GetXsltDir(), config.InputFormat, config.InputType, config.OutputFormat));
        }

        private static string[] ListSubDirectories(string directory)
        {
            // Throws when the directory does not exist; the listing methods above do not catch it.
            string[] dirs = Directory.GetDirectories(directory);

            string[] names = new string[dirs.Length];

            for (int i = 0; i < dirs.Length; i++)
                names[i] = Path.GetFileName(dirs[i]);

            // FROM_CONNECT and TO_CONNECT folders are never offered as choices.
            names = names.Where(dn => dn != "FROM_CONNECT").ToArray();
            names = names.Where(dn => dn != "TO_CONNECT").ToArray();

            return names;
        }

        private static string[] ListDistinctSubDirectories(string path, string[] directories)
        {
            List<string> dirs = new List<string>();

            foreach (string dir in directories)
            {
                try
                {
                    dirs.AddRange(ListSubDirectories(Path.Combine(path, dir)));
                }
                catch (Exception) { }
            }

            // A failing folder is skipped so one missing directory does not empty the merged,
            // de-duplicated list.
            return dirs.Distinct().ToArray();
        }

        private static string[] ListFiles(string directory)
        {
            string[] fileList = Directory.GetFiles(directory);

            string[] names = new string[fileList.Length];

            for (int i = 0; i < fileList.Length; i++)
                names[i] = Path.GetFileNameWithoutExtension(fileList[i]);

            // Quaberia is dropped so the shared Quaberia.xslt is never listed as an output type.
            names = names.Where(fn => fn != "Quaberia").ToArray();

            return names;
        }

        private static string[] ListDistinctFiles(string directory, string[] types, string format)
        {
            List<string> files = new List<string>();
            foreach (string type in types)
            {
                try
                {
                    // A missing type or format folder is skipped; names found in several types
                    // appear once.
                    files.AddRange(ListFiles(Path.Combine(directory, type, format)));
                }
                catch (Exception) { }
            }

            return files.Distinct().ToArray();
        }

        #endregion
        #endregion
    }

    #endregion AutoMapperXsltHelper Class
}
