/*
 * Packs a workflow or dashboard file into a zip package, together with its working directory, the
 * connections its tasks point to, auto-mapper files and the global variables its values refer to,
 * and unpacks such a package back into place. Export and import run the same five stages in the
 * same order, and report progress through a BackgroundWorker in the bands set by the progress
 * constants. Both return early when cancellation is requested, which leaves a partial package or a
 * partial import behind. Task properties are found by reflection, descending into IRepeater
 * children. Import checks the destination folder and the extraction path of every data and
 * auto-mapper entry before writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Task = Quaberia.Core.Task;

namespace Quaberia.Core.Helpers
{
    public static class WorkflowPackageHelper
    {
        /// <summary>
        /// Entry names at the package root; import finds these entries by exact FullName, so export
        /// and import must agree on them.
        /// </summary>
        private const string ConnectionsFile = "Connections.xml";
        private const string GlobalVariablesFile = "GlobalVariables.xml";
        private const string VariablesXmlRoot = "Variables";

        /// <summary>
        /// Cumulative progress bands shared by export and import: workflow 0-10, data directory
        /// 10-70, connections 70-80, auto mappers 80-90, global variables 90-100.
        /// </summary>
        private const int WorkflowProgressComplete = 10;
        private const int DataDirectoryProgressComplete = 70;
        private const int ConnectionsProgressComplete = 80;
        private const int AutoMapperProgressComplete = 90;
        private const int GlobalVariablesProgressComplete = 100;

        /// <summary>
        /// Loads the workflow only to get its working directory and tasks; if loading fails, the
        /// loader's error text is thrown and no package is written.
        /// </summary>
        public static void ExportWorkflow(string workflowFile, string packageFile, BackgroundWorker worker, ILog log)
        {
            var result = RunTime.LoadWorkflow(workflowFile, log);
            if (result.Success)
            {
                ExportWorkflow(result.Workflow, workflowFile, packageFile, worker);
            }
            else
            {
                throw new Exception(result.Error);
            }
        }

        public static void ExportWorkflow(Workflow workflow, string workflowFile, string packageFile, BackgroundWorker worker)
        {
            // ZipArchiveMode.Create cannot open a file that already exists, so an earlier package
            // at the same path is removed first.
            if (File.Exists(packageFile))
            {
                File.Delete(packageFile);
            }

            // Returning on cancellation leaves this using block, so the archive is disposed and a
            // partial package stays on disk.
            using (var package = ZipFile.Open(packageFile, ZipArchiveMode.Create))
            {
                // Process workflow
                worker.ReportProgress(0, "Processing workflow");
                package.CreateEntryFromFile(workflowFile, Path.GetFileName(workflowFile));

                if (worker.CancellationPending)
                {
                    return;
                }

                // Process working directory
                worker.ReportProgress(WorkflowProgressComplete, "Processing working directory");
                var workingDirectory = workflow.WorkingDirectory;
                var fileCount = 0;
                var files = Directory.EnumerateFiles(workingDirectory, "*.*", SearchOption.AllDirectories);
                foreach (var file in files)
                {
                    // filter logging archive
                    if (!Path.GetFileName(file).EndsWith("_archive.zip"))
                    {
                        // The working-directory prefix and the separator after it are cut off and
                        // replaced by Data, e.g. C:\wd\sub\a.txt becomes Data\sub\a.txt; import
                        // strips the same prefix. This relies on WorkingDirectory having no
                        // trailing separator.
                        var entryName = Path.Combine("Data", file.Substring(workingDirectory.Length + 1));
                        package.CreateEntryFromFile(file, entryName);
                        fileCount++;

                        // Maps the file count into the 10-70 band, e.g. file 3 of 6 gives 10 +
                        // (int)(0.5 * 60) = 40.
                        worker.ReportProgress(GetRelativeProgress(fileCount, files.Count(), WorkflowProgressComplete, DataDirectoryProgressComplete));
                        if (worker.CancellationPending)
                        {
                            return;
                        }
                    }
                }

                worker.ReportProgress(DataDirectoryProgressComplete, "Processing connections");
                if (worker.CancellationPending)
                {
                    return;
                }

                // Process connections
                var connectionIds = GetConnectionIds(workflow.Tasks);
                // When no task references a connection, no Connections.xml entry is written;
                // import treats a missing entry as nothing to import.
                if (connectionIds.Count > 0)
                {
                    // The connection service writes to a temporary file, which is then copied into
                    // the package; finally removes that file even if the export or the copy
                    // throws.
                    var tmpFile = Path.GetTempFileName();

                    try
                    {
                        using (var service = new ConnectionService())
                        {
                            service.Export(connectionIds.ToArray(), tmpFile);
                        }

                        package.CreateEntryFromFile(tmpFile, ConnectionsFile);
                    }
                    finally
                    {
                        File.Delete(tmpFile);
                    }
                }

                if (worker.CancellationPending)
                {
                    return;
                }

                // Process auto mapper
                worker.ReportProgress(ConnectionsProgressComplete, "Processing auto mappers");
                // Matched by runtime class name and including tasks nested in repeaters, so mapper
                // files of every AutoMapperTask are packed.
                var tasks = GetTasksByType(workflow.Tasks, "AutoMapperTask");

                var taskCount = 0;
                foreach (var task in tasks)
                {
                    // Mapper files sit in a folder named after the task Id. Only the top-level
                    // files of that folder are packed. A task without a folder is skipped but
                    // still counts toward progress.
                    var directory = Path.Combine(RunTime.AutoMapperDirectory, task.Id);
                    if (Directory.Exists(directory))
                    {
                        var mapperFiles = Directory.EnumerateFiles(directory);
                        foreach (var file in mapperFiles)
                        {
                            var entryName = Path.Combine("Auto Mapper Files", task.Id, Path.GetFileName(file));
                            package.CreateEntryFromFile(file, entryName);
                        }
                    }

                    taskCount++;
                    // Progress is per task, e.g. task 1 of 2 gives 80 + (int)(0.5 * 10) = 85.
                    worker.ReportProgress(GetRelativeProgress(taskCount, tasks.Count(), ConnectionsProgressComplete, AutoMapperProgressComplete));
                    if (worker.CancellationPending)
                    {
                        return;
                    }
                }

                // Process global variables
                worker.ReportProgress(AutoMapperProgressComplete, "Processing global variables");
                var vars = GetGlobalVariables(workflow.Tasks);
                // As with connections, GlobalVariables.xml is written only when at least one
                // referenced variable was resolved.
                if (vars.Count > 0)
                {
                    var tmpFile = Path.GetTempFileName();

                    try
                    {
                        // The root element name must match the one import passes to Deserialize,
                        // or the list cannot be read back.
                        SerializeHelper.Serialize(tmpFile, vars, null, VariablesXmlRoot);

                        package.CreateEntryFromFile(tmpFile, GlobalVariablesFile);
                    }
                    finally
                    {
                        File.Delete(tmpFile);
                    }
                }

                worker.ReportProgress(GlobalVariablesProgressComplete, "Export complete");
            }
        }

        /// <summary>
        /// A HashSet keeps one entry per Guid when several tasks share a connection. Id is read by
        /// reflection because the generic argument of ConnectionPointer&lt;&gt; is not known here,
        /// and the value is then cast to Guid.
        /// </summary>
        private static HashSet<Guid> GetConnectionIds(List<Task> tasks)
        {
            var connectionIds = new HashSet<Guid>();
            var values = GetTaskPropertyValues<object>(tasks, p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(ConnectionPointer<>));
            foreach (var value in values)
            {
                var id = value.GetType().GetProperty("Id").GetValue(value);
                connectionIds.Add((Guid)id);
            }

            return connectionIds;
        }

        /// <summary>
        /// Returns tasks whose runtime class name equals typeName, searching repeater children.
        /// Because of the else, a repeater that matches itself is added but its children are not
        /// searched.
        /// </summary>
        private static List<Task> GetTasksByType(List<Task> tasks, string typeName)
        {
            var result = new List<Task>();

            foreach (var task in tasks)
            {
                if (task.GetType().Name == typeName)
                {
                    result.Add(task);
                }
                else if (task is IRepeater)
                {
                    var repeater = task as IRepeater;
                    result.AddRange(GetTasksByType(repeater.Tasks, typeName));
                }
            }
            return result;
        }

        private static List<Variable> GetGlobalVariables(List<Task> tasks)
        {
            // Only properties declared exactly as QuaberiaObject are inspected; subclass-typed
            // properties are skipped.
            return GetGlobalVariables(GetTaskPropertyValues<QuaberiaObject>(tasks, p => p.PropertyType == typeof(QuaberiaObject)));
        }

        /// <summary>
        /// Resolves the variable names referenced by the given objects to entries in
        /// RunTime.Variables, then repeats for each found variable's own Value, so indirect
        /// references are packed too. The shared name list is passed down the recursion so each
        /// name is resolved once, which also ends cycles such as A referring to B and B referring
        /// to A. Names with no matching runtime variable are dropped without error.
        /// </summary>
        private static List<Variable> GetGlobalVariables(List<QuaberiaObject> quaberiaObjects, List<string> alreadyAddedGlobalVariableNames = null)
        {
            var globalVariables = new List<Variable>();

            if (alreadyAddedGlobalVariableNames == null)
            {
                alreadyAddedGlobalVariableNames = new List<string>();
            }

            foreach (var quaberiaObject in quaberiaObjects)
            {
                var variableNames = GetVariableNames(quaberiaObject);
                foreach (var variableName in variableNames)
                {
                    if (!alreadyAddedGlobalVariableNames.Contains(variableName))
                    {
                        var existingLocalVariable = globalVariables.FirstOrDefault(v => v.Key == variableName);
                        if (existingLocalVariable == null)
                        {
                            // Skips a variable whose Value is the very object being inspected, so
                            // a value does not resolve to its own variable.
                            var globalVariable = RunTime.Variables.Find(v => v.Key == variableName && quaberiaObject != v.Value);
                            if (globalVariable != null)
                            {
                                globalVariables.Add(globalVariable);
                                alreadyAddedGlobalVariableNames.Add(globalVariable.Key);

                                // Get value child variables
                                var childQuaberiaObjects = new List<QuaberiaObject> { globalVariable.Value };
                                var childVariables = GetGlobalVariables(childQuaberiaObjects, alreadyAddedGlobalVariableNames);
                                foreach (var childVariable in childVariables)
                                {
                                    // Child results are checked against this level's list as well,
                                    // so the returned list has no duplicate keys.
                                    var existingChildVariable = globalVariables.FirstOrDefault(v => v.Key == childVariable.Key);
                                    if (existingChildVariable == null)
                                    {
                                        globalVariables.Add(childVariable);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return globalVariables;
        }

        /// <summary>
        /// A VariableValue object holds the variable name itself as its Value; a static value
        /// rendered by Razor can name variables through Context.Application["..."]; every other
        /// type yields no names.
        /// </summary>
        private static List<string> GetVariableNames(QuaberiaObject quaberiaObject)
        {
            var variableNames = new List<string>();

            if (quaberiaObject.Type == QuaberiaObjectType.VariableValue)
            {
                variableNames.Add(quaberiaObject.Value.ToString());
            }
            else if (quaberiaObject.Type == QuaberiaObjectType.StaticValue && quaberiaObject.UseRazorEngine)
            {
                var regex = new Regex("Context\\.Application\\[\"[\\w\\s-_\\.]+\"\\]");
                var matches = regex.Matches(quaberiaObject.Value.ToString());
                foreach (Match match in matches)
                {
                    // The name is the text between the first and the last double quote of each
                    // match.
                    var startIndex = match.Value.IndexOf('"') + 1;
                    var endIndex = match.Value.LastIndexOf('"');
                    variableNames.Add(match.Value.Substring(startIndex, endIndex - startIndex));
                }
            }

            return variableNames;
        }

        /// <summary>
        /// Reads every public instance property that passes the filter and keeps non-null values of
        /// type T, then recurses into repeater children. Unlike GetTasksByType, a repeater's own
        /// properties are read as well as its children's.
        /// </summary>
        private static List<T> GetTaskPropertyValues<T>(List<Task> tasks, Func<PropertyInfo, bool> filter)
        {
            var result = new List<T>();

            foreach (var task in tasks)
            {
                var properties = task.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(filter).ToList();
                foreach (var property in properties)
                {
                    var value = property.GetValue(task);
                    if (value != null && value is T)
                    {
                        result.Add((T)value);
                    }
                }

                if (task is IRepeater)
                {
                    var repeater = (IRepeater)task;
                    result.AddRange(GetTaskPropertyValues<T>(repeater.Tasks, filter));
                }
            }

            return result;
        }

        /// <summary>
        /// Reports whether the file named like the package's workflow or dashboard already exists
        /// in the resolved destination, and hands back that name and folder. GetDestinationFolder
        /// throws if the chosen folder is not allowed.
        /// </summary>
        public static bool WorkflowFileAlreadyExists(string packageFile, string destinationFolder, out string name, out string actualDestinationFolder)
        {
            using (var package = ZipFile.Open(packageFile, ZipArchiveMode.Read))
            {
                var workflowOrDashboardFile = GetWorkflowFromPackage(package);
                name = workflowOrDashboardFile.Name;
                actualDestinationFolder = GetDestinationFolder(workflowOrDashboardFile.Name, destinationFolder);
                return File.Exists(Path.Combine(actualDestinationFolder, workflowOrDashboardFile.Name));
            }
        }

        /// <summary>
        /// Extracts the packaged workflow to a temporary file only to read its Id. The result is
        /// true only when that Id is already mapped to a path other than the import target; the
        /// same path counts as a plain overwrite. The finally block removes the temporary file on
        /// the return inside try as well.
        /// </summary>
        public static bool WorkflowIdAlreadyExists(string packageFile, string destinationFolder, out string existingWorkflow)
        {
            using (var package = ZipFile.Open(packageFile, ZipArchiveMode.Read))
            {
                var workflowFile = GetWorkflowFromPackage(package);

                var tmpFile = Path.GetTempFileName();

                try
                {
                    workflowFile.ExtractToFile(tmpFile, true);

                    var newWorkflow = SerializeHelper.Deserialize<Workflow>(tmpFile);

                    // Check if workflow Id is changed - Should never be necessary, but users don't do what we want them to do
                    var workflowIdMapping = RunTime.GetWorkflowIdMapping();
                    if (workflowIdMapping.ContainsKey(newWorkflow.Id))
                    {
                        existingWorkflow = workflowIdMapping[newWorkflow.Id];
                        destinationFolder = GetDestinationFolder(workflowFile.Name, destinationFolder);
                        return !Object.Equals(existingWorkflow, Path.Combine(destinationFolder, workflowFile.Name));
                    }
                }
                finally
                {
                    File.Delete(tmpFile);
                }

                existingWorkflow = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Reverses ExportWorkflow stage by stage and returns the path of the extracted workflow
        /// file. On cancellation it returns an empty string, and the stages already done stay
        /// applied.
        /// </summary>
        public static string ImportWorkflow(string packageFile, string destinationFolder, BackgroundWorker worker, bool changeWorkflowId)
        {
            string workflowFileName;
            using (var package = ZipFile.Open(packageFile, ZipArchiveMode.Read))
            {
                // Process workflow file
                worker.ReportProgress(0, "Processing workflow");

                var workflowFile = GetWorkflowFromPackage(package);
                // The destination is checked before anything is written, so an invalid folder
                // aborts the import with nothing extracted.
                destinationFolder = GetDestinationFolder(workflowFile.Name, destinationFolder);

                workflowFileName = Path.Combine(destinationFolder, workflowFile.Name);

                if (!Directory.Exists(destinationFolder))
                {
                    Directory.CreateDirectory(destinationFolder);
                }

                workflowFile.ExtractToFile(workflowFileName, true);

                // The file is already written at this point. It is read back, given a fresh Guid
                // Id and cloned tasks, and saved over itself.
                if (changeWorkflowId)
                {
                    var workflow = SerializeHelper.Deserialize<Workflow>(workflowFileName);
                    workflow.Id = Guid.NewGuid().ToString();
                    workflow.Tasks = workflow.Tasks.Clone();
                    SerializeHelper.Serialize(workflowFileName, workflow);
                }

                if (worker.CancellationPending)
                {
                    return string.Empty;
                }

                // Process working directory
                worker.ReportProgress(WorkflowProgressComplete, "Processing working directory");

                var workingDirectory = RunTime.GetWorkingDirectory(workflowFileName, true);
                var files = package.Entries.Where(e => e.FullName.StartsWith("Data"));
                var fileCount = 0;
                foreach (var file in files)
                {
                    // Strips the Data prefix and its separator, e.g. Data\sub\a.txt extracts to
                    // <working directory>\sub\a.txt. GetEntryPath throws if the path resolves
                    // outside the working directory, and existing files are overwritten.
                    var fileName = GetEntryPath(workingDirectory, file.FullName.Substring("Data".Length + 1));
                    CreateDirectory(fileName);
                    file.ExtractToFile(fileName, true);
                    fileCount++;

                    // files is re-queried for Count, and progress is mapped into the 10-70 band as
                    // in export.
                    worker.ReportProgress(GetRelativeProgress(fileCount, files.Count(), WorkflowProgressComplete, DataDirectoryProgressComplete));
                    if (worker.CancellationPending)
                    {
                        return string.Empty;
                    }
                }

                // Process connections
                worker.ReportProgress(DataDirectoryProgressComplete, "Processing connections");

                // Connections are imported through ConnectionService from a temporary copy of the
                // entry, and the copy is removed in finally.
                var connectionsFile = package.Entries.FirstOrDefault(e => e.FullName == ConnectionsFile);
                if (connectionsFile != null)
                {
                    var tmpFile = Path.GetTempFileName();

                    try
                    {
                        connectionsFile.ExtractToFile(tmpFile, true);

                        using (var service = new ConnectionService())
                        {
                            service.Import(tmpFile);
                        }
                    }
                    finally
                    {
                        File.Delete(tmpFile);
                    }
                }

                if (worker.CancellationPending)
                {
                    return string.Empty;
                }

                // Process auto mapper files
                worker.ReportProgress(ConnectionsProgressComplete, "Processing auto mappers");

                var autoMapperDirectory = "Auto Mapper Files";
                var autoMapperBaseDirectory = RunTime.AutoMapperDirectory;
                var autoMapperFiles = package.Entries.Where(e => e.FullName.StartsWith(autoMapperDirectory));
                fileCount = 0;
                foreach (var file in autoMapperFiles)
                {
                    var fileName = GetEntryPath(autoMapperBaseDirectory, file.FullName.Substring(autoMapperDirectory.Length + 1));
                    CreateDirectory(fileName);
                    file.ExtractToFile(fileName, true);
                    fileCount++;

                    worker.ReportProgress(GetRelativeProgress(fileCount, autoMapperFiles.Count(), ConnectionsProgressComplete, AutoMapperProgressComplete));
                    if (worker.CancellationPending)
                    {
                        return string.Empty;
                    }
                }

                // Process global variables
                worker.ReportProgress(AutoMapperProgressComplete, "Processing global variables");

                var globalVariablesFile = package.Entries.FirstOrDefault(e => e.FullName == GlobalVariablesFile);
                if (globalVariablesFile != null)
                {
                    var tmpFile = Path.GetTempFileName();

                    try
                    {
                        globalVariablesFile.ExtractToFile(tmpFile, true);

                        // Package variables replace runtime variables with the same key: the
                        // existing entry is removed and the packaged one added, so the package
                        // value wins.
                        var packageGlobalVariables = SerializeHelper.Deserialize<List<Variable>>(tmpFile, VariablesXmlRoot);
                        foreach (var packageGlobalVariable in packageGlobalVariables)
                        {
                            // Delete existing global variable
                            var globalVariable = RunTime.Variables.FirstOrDefault(v => v.Key == packageGlobalVariable.Key);
                            if (globalVariable != null)
                            {
                                RunTime.Variables.Remove(globalVariable);
                            }

                            // Add the global variable from the package
                            RunTime.Variables.Add(packageGlobalVariable);
                        }
                    }
                    finally
                    {
                        File.Delete(tmpFile);
                    }
                }

                worker.ReportProgress(GlobalVariablesProgressComplete, "Import complete");
            }

            return workflowFileName;
        }

        /// <summary>
        /// A .wkf entry is preferred over a .zdb entry, and only the first match of each is
        /// considered. A package with neither is rejected.
        /// </summary>
        private static ZipArchiveEntry GetWorkflowFromPackage(ZipArchive package)
        {
            var workflowFile = package.Entries.FirstOrDefault(e => Path.GetExtension(e.FullName) == ".wkf");

            if (workflowFile == null)
            {
                workflowFile = package.Entries.FirstOrDefault(e => Path.GetExtension(e.FullName) == ".zdb");
            }

            if (workflowFile != null) return workflowFile;

            throw new Exception("The package does not contain a workflow or dashboard file.");
        }

        /// <summary>
        /// A null or empty destination becomes the default folder, which is WorkflowDirectory for
        /// .wkf and DashboardDirectory for any other extension. A given folder must equal that
        /// default or lie beneath it, or an exception names the allowed folder. The given string is
        /// returned as passed, not the normalized DirectoryInfo path.
        /// </summary>
        private static string GetDestinationFolder(string workflowFileName, string destinationFolder)
        {
            var extension = Path.GetExtension(workflowFileName);
            var defaultDestinationFolder = extension == ".wkf" ? RunTime.WorkflowDirectory : RunTime.DashboardDirectory;
            if (!string.IsNullOrEmpty(destinationFolder))
            {
                var info = new DirectoryInfo(destinationFolder);
                if (info.FullName != defaultDestinationFolder && !info.IsSubDirectory(defaultDestinationFolder))
                {
                    if (extension == ".wkf")
                    {
                        throw new Exception("A package containing a workflow can only be imported into the My Workflows folder.");
                    }

                    throw new Exception("A package containing a dashboard can only be imported into the My Dashboards folder.");
                }
            }
            else
            {
                destinationFolder = defaultDestinationFolder;
            }

            return destinationFolder;
        }

        /// <summary>
        /// Resolves relativePath under baseDirectory and rejects any result outside it, e.g. ..\x.
        /// An empty base means the current directory.
        /// </summary>
        private static string GetEntryPath(string baseDirectory, string relativePath)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
            // The trailing separator makes the prefix test exact, so C:\wd accepts C:\wd\a but not
            // C:\wd2\a.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }

            var fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("The package contains a file that lies outside its destination folder.");
            }

            return fullPath;
        }

        private static void CreateDirectory(string file)
        {
            var directory = Path.GetDirectoryName(file);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// current is a double so the division is not truncated, e.g. 1 of 3 in the 80-90 band
        /// gives 80 + (int)(0.333 * 10) = 83.
        /// </summary>
        private static int GetRelativeProgress(double current, int total, int progressStart, int progressEnd)
        {
            var totalPlannedProgress = progressEnd - progressStart;
            return progressStart + (int)((current / total) * totalPlannedProgress);
        }
    }
}
