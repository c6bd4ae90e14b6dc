using System;
using System.Drawing.Design;
using System.IO;
using Quaberia.Core.Extensions;

namespace Quaberia.Core.Objects
{
    /// <summary>
    /// Flags that choose which runtime folders and files go into a backup; All overrides the rest.
    /// </summary>
    public class BackupOptions
    {
        public bool All { get; set; }
        public bool Workflows { get; set; }
        public bool Logs { get; set; }
        public bool Data { get; set; }
        public bool Templates { get; set; }

        public BackupOptions()
        { }

        /// <summary>
        /// Determines if the folder should be included in
        /// the backup based on the settings.
        /// </summary>
        /// <param name="folder">Folder to evaluate.</param>
        public bool ShouldIncludeFolder(string folder)
        {
            if (All)
            {
                return true;
            }
            // A folder is included if:
            // The setting in question is true for that folder, this will be the case
            // for the pre-determined folders we have in code:
            // - Workflow -> Setting 'Workflow'
            // - Data -> Settings 'Logs' and 'Data'
            // - Templates -> Setting 'Templates'
            // OR The parent of the folder is included, do this check for
            // the pre-determined folders but additionally set workflows
            // and templates up to check for their sub-folders too:
            // - Workflows (and their sub-folders) -> Settings 'Workflows'
            // - Data -> Logs folder -> Setting 'Logs'
            // - Data -> Sub-folders -> Setting 'Data'
            // - Templates (and their sub-folders) -> Setting 'Templates'
            if (folder == RunTime.WorkflowDirectory || IsSubfolder(RunTime.WorkflowDirectory, folder))
            {
                return Workflows;
            }

            if (folder == RunTime.LogDirectory)
            {
                return Logs;
            }

            if (folder == RunTime.DataDirectory)
            {
                // The data folder is kept when only logs are wanted, because the log folder lies
                // beneath it.
                return Data || Logs;
            }

            // Checked after the exact log directory match, so the log folder itself follows Logs
            // rather than Data.
            if (IsSubfolder(RunTime.DataDirectory, folder))
            {
                return Data;
            }

            if (folder == RunTime.TemplateDirectory || IsSubfolder(RunTime.TemplateDirectory, folder))
            {
                return Templates;
            }
            return false;
        }

        /// <summary>
        /// Determines if the file should be included in
        /// the backup based on the settings.
        /// </summary>
        /// <param name="file">File to evaluate.</param>
        public bool ShouldIncludeFile(string file)
        {
            if (All)
            {
                return true;
            }
            // Extension check ignores case; any file that is neither a workflow nor the log
            // database (SQL Server Compact, or SQLite with its journal files) follows the Data
            // setting.
            if (Path.GetExtension(file).ToLower() == ".wkf")
            {
                return Workflows;
            }
            if (file == RunTime.LogSdfFile || file.StartsWith(RunTime.LogDbFile))
            {
                return Logs;
            }
            return Data;
        }

        /// <summary>
        /// Checks whether a given child directory is 
        /// contained with a given parent directory.
        /// </summary>
        private bool IsSubfolder(string parentPath, string childPath)
        {
            // Paths are compared in full form so that differences such as a trailing separator do
            // not prevent a match; the child itself does not count.
            var parentFullPath = new DirectoryInfo(parentPath).FullName.TrimEnd(Path.DirectorySeparatorChar);
            var child = new DirectoryInfo(childPath);

            var parent = child.Parent;
            while (parent != null)
            {
                if (string.Equals(parent.FullName.TrimEnd(Path.DirectorySeparatorChar), parentFullPath, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                parent = parent.Parent;
            }

            return false;
        }
    }
}
