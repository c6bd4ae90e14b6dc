using System.Collections.Generic;
using System.IO;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Filesystem.Helpers
{
    public static class FileHelper
    {

        /// <summary>
        /// Gets a list of file properties and their values
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static List<Variable> GetContextVariables(FileInfo info)
        {

            // Create our variable list
            List<Variable> variables = new List<Variable>();

            // Add our default properties
            variables.Add(new Variable("CreationTime", info.CreationTime));
            // Stores the DirectoryInfo object itself, while DirectoryName holds the same folder as
            // a string.
            variables.Add(new Variable("Directory", info.Directory));
            variables.Add(new Variable("DirectoryName", info.DirectoryName));
            variables.Add(new Variable("Extension", info.Extension));
            variables.Add(new Variable("FullName", info.FullName));
            variables.Add(new Variable("LastAccessTime", info.LastAccessTime));
            variables.Add(new Variable("LastWriteTime", info.LastWriteTime));
            // FileInfo.Length throws FileNotFoundException when the file does not exist.
            variables.Add(new Variable("Length", info.Length));
            variables.Add(new Variable("Name", info.Name));
            variables.Add(new Variable("NameWithoutExtension", Path.GetFileNameWithoutExtension(info.FullName)));

            return variables;
        }

        /// <summary>
        /// Gets the list of context variables for a file
        /// </summary>
        /// <returns></returns>
        public static List<string> GetContextVariableNames()
        {

            // Create our variable list
            List<string> variables = new List<string>();

            // Add our default properties
            variables.Add("CreationTime");
            // Must keep the same names as GetContextVariables, since both lists describe the same
            // set of variables.
            variables.Add("Directory");
            variables.Add("DirectoryName");
            variables.Add("Extension");
            variables.Add("FullName");
            variables.Add("LastAccessTime");
            variables.Add("LastWriteTime");
            variables.Add("Length");
            variables.Add("Name");
            variables.Add("NameWithoutExtension");

            return variables;
        }

        /// <summary>
        /// Retrieves a list of files from the specified folder.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="folder"></param>
        /// <param name="pattern"></param>
        /// <param name="recursive"></param>
        /// <returns></returns>
        public static List<string> GetFileList(ILog log, string folder, string pattern, bool recursive)
        {

            // Echo
            log.Debug(string.Format("Listing files for folder '{0}'", folder));
            if (string.IsNullOrEmpty(pattern))
            {
                // An empty pattern matches every file.
                pattern = "*.*";
            }
            return new List<string>(Directory.GetFiles(folder, pattern, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));

        }

        /// <summary>
        /// Returns true when the file cannot be opened exclusively for reading and writing, which
        /// also happens when it is missing or locked by any process.
        /// </summary>
        internal static bool IsFileInUse(this FileInfo file)
        {
            FileStream stream = null;
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                {
                    // The stream only tests access and is closed at once, so nothing stays locked.
                    stream.Close();
                }
            }
            return false;
        }

    }

}
