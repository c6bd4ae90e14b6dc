/*
 * Bundles a workflow's working files, plus any listed external files and directories, into a zip
 * in an archive folder, then deletes the working files and prunes old archives. RunInternal
 * creates the folder if needed, lists the working-directory files, filters the external entries
 * through AddExternalFiles, and hands the combined list to a ZipFiles task sharing this task's
 * Parent. A DeleteFile task then removes only the working-directory files. PerformHouseKeeping
 * prunes zips by count or by age, using the log and progress that RunInternal stores in fields
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.PropertyValidators;
using Quaberia.Filesystem.Helpers;
using Quaberia.Filesystem.Objects;
using Directory = System.IO.Directory;
using File = System.IO.File;
using FileHelper = Quaberia.Filesystem.Helpers.FileHelper;
using Path = System.IO.Path;

namespace Quaberia.Filesystem
{
    [Serializable, System("Files", Consts.FileLibrary), Task("Archive Workflow Data", "Workflow"), HelpLink("file/archive-workflow-data.html")]
    public class ArchiveWorkflowData : Core.Task
    {
        /// <summary>
        /// Both are captured at the start of RunInternal so PerformHouseKeeping, which takes only
        /// the path, can log and pass them on to its DeleteFile task.
        /// </summary>
        private ILog _log;
        private IProgress _progress;

        /// <summary>
        /// The validator is told the task creates the folder, which RunInternal does before zipping
        /// when it is missing.
        /// </summary>
        [DisplayName(Consts.Setting.ArchiveDirectory), Description(Consts.Setting.ArchiveDirectoryDescription), Category(Consts.Category.Settings)]
        [DirectoryValidator(false, TaskWillCreateDirectory = true)]
        public QuaberiaObject ArchiveDirectory { get; set; }

        /// <summary>
        /// Entries that do not exist, or directories that overlap the working or archive directory,
        /// are skipped with a warning rather than failing the run.
        /// </summary>
        [DisplayName(Consts.Setting.ExternalFiles), Description(Consts.Setting.ExternalFilesDescription), Category(Consts.Category.Settings)]
        public QuaberiaObject ExternalFilesAndDirectories { get; set; }

        [DisplayName(Consts.Setting.HouseKeepingSettings), Description(Consts.Setting.HouseKeepingSettingsDescription), Category(Consts.Category.Settings), TypeConverter(typeof(ExpandableObjectConverter))]
        public HouseKeepingSettings HouseKeepingSettings { get; set; }
        
        public ArchiveWorkflowData()
        {
            Name = Consts.Task.ArchiveWorkflowData;
            ArchiveDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue, "Archive");
            ExternalFilesAndDirectories = new QuaberiaObject(QuaberiaObjectType.ListValue);
            HouseKeepingSettings = new HouseKeepingSettings();
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _log = log;
            _progress = progress;
            var output = new QuaberiaObject();

            try
            {
                // A relative value such as the default Archive is resolved against the process's
                // current directory by Directory.Exists and CreateDirectory.
                var archivePath = (string)ArchiveDirectory; 
                if (!Directory.Exists(archivePath))
                    Directory.CreateDirectory(archivePath);

                var filesToArchive = new List<QuaberiaObject>();
                // This list is kept apart from the external entries so the later DeleteFile step
                // removes these files and never the external ones.
                var outputFileList = FileHelper.GetFileList(log, Parent.WorkingDirectory, "*.*", false);
                filesToArchive.AddRange(outputFileList.Select(f => new QuaberiaObject(f)));
                AddExternalFiles(filesToArchive, archivePath, log);
                
                var zip = new ZipFiles();
                zip.Parent = Parent;
                zip.Files = new QuaberiaObject(QuaberiaObjectType.ListValue, filesToArchive);
                // PrependTimestamp asks ZipFiles to add a timestamp to the archive.zip name; house
                // keeping later matches any *.zip in this folder.
                zip.OutputFile = (QuaberiaObject)Path.Combine(archivePath, "archive.zip");
                zip.PrependTimestamp = true;
                var zipOutput = zip.Run(progress, log, new QuaberiaObject());
                InCount = zip.InCount;
                OutCount = zip.OutCount;
                // Only a successful zip is recorded as the report's archive, using the path string
                // the zip run returned.
                if (zip.Success)
                    Parent.Reporting.SetArchive((string)zipOutput);
                zip = null;
                //always do this, the working files are not needed anymore
                var delete = new DeleteFile();
                // Runs whether or not zip.Success is true, as long as nothing above threw.
                delete.Parent = Parent;
                delete.InputFile = (QuaberiaObject)outputFileList;
                delete.Run(progress, log, new QuaberiaObject());

                // Success is set before house keeping, which catches and logs its own errors, so a
                // pruning problem never turns the run into a failure.
                LastResult = ResultCode.Success;

                PerformHouseKeeping(archivePath);
            }
            catch (Exception ex)
            {
                // A throw from folder creation, listing, zipping or deleting ends up here, and
                // every later step, including house keeping, is skipped.
                log.Error(ex);
                ErrorCount++;
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return output;
        }

        /// <summary>
        /// Accepted entries are appended as the original objects; rejected ones are only logged.
        /// </summary>
        private void AddExternalFiles(List<QuaberiaObject> filesToArchive, string archiveDirectory, ILog log)
        {
            foreach (QuaberiaObject obj in (List<QuaberiaObject>)ExternalFilesAndDirectories)
            {
                var pathFromObject = obj.GetObjectValue(false, true, false);
                var isFile = File.Exists(pathFromObject);
                // Directory.Exists is checked only when the path is not a file, so each entry
                // takes exactly one branch: file, directory or missing.
                var isDirectory = !isFile && Directory.Exists(pathFromObject);
                if (isFile)
                {
                    //NOTE: should never be in the working dir, but let's just make sure
                    var isChild = Path.GetDirectoryName(pathFromObject) == Parent.WorkingDirectory;
                    // Only the file's immediate parent path string is compared: WorkingDir\a.txt
                    // is skipped here, while WorkingDir\sub\a.txt passes this check.
                    if (isChild)
                    {
                        log.Warning($"Skipping external file '{pathFromObject}', it is in the working directory '{Parent.WorkingDirectory}'");
                        continue;
                    }
                }
                else if (isDirectory)
                {
                    var externalAsDirInfo = new System.IO.DirectoryInfo(pathFromObject);
                    if (externalAsDirInfo.IsEqualOrSubDirectory(new System.IO.DirectoryInfo(Parent.WorkingDirectory)))
                    {
                        log.Warning($"Skipping external directory '{pathFromObject}', it is equal to or a parent of the working directory '{Parent.WorkingDirectory}'");
                        continue;
                    }

                    // Directories overlapping the archive folder, which holds earlier zips and the
                    // one about to be written, are kept out of the list.
                    if (externalAsDirInfo.IsEqualOrSubDirectory(new System.IO.DirectoryInfo(archiveDirectory)))
                    {
                        log.Warning($"Skipping external directory '{pathFromObject}', it is equal to or a parent of the archive directory '{archiveDirectory}'");
                        continue;
                    }
                }
                else
                {
                    log.Warning($"Skipping external file or directory '{pathFromObject}', it does not exist");
                    continue;
                }

                filesToArchive.Add(obj);
            }
        }

        /// <summary>
        /// Runs after the new zip exists, so that zip is among the files considered.
        /// </summary>
        private void PerformHouseKeeping(string archivePath)
        {
            if (HouseKeepingSettings.Type == HouseKeepingSettingsTypeEnum.NotEnabled)
                return;

            try
            {
                var dir = new System.IO.DirectoryInfo(archivePath);
                // Every top-level *.zip in the folder is a candidate, whichever task created it.
                System.IO.FileSystemInfo[] files = dir.GetFileSystemInfos("*.zip");
                switch (HouseKeepingSettings.Type)
                {
                    case HouseKeepingSettingsTypeEnum.NumberOfArchives:
                        // Newest first, then the first Number are kept: with Number 30 and 35
                        // zips, the 5 oldest stay in files and are deleted.
                        files = files.OrderByDescending(file => file.CreationTime).Skip(HouseKeepingSettings.Number).ToArray();
                        break;
                    case HouseKeepingSettingsTypeEnum.NumberOfDays:
                        // With Number 30, a zip created 31 days before the run is deleted and one
                        // created 29 days before is kept.
                        files = files.Where(file => file.CreationTime <= DateTime.Now.AddDays((HouseKeepingSettings.Number * -1))).ToArray();
                        break;
                }

                if (files.Any() == true)
                {
                    //delete them 
                    var delete = new DeleteFile();
                    delete.Parent = Parent;
                    delete.InputFile = new QuaberiaObject(QuaberiaObjectType.ListValue, files.Select(file => file.FullName).ToList());
                    delete.Run(_progress, _log, null);
                }
            }
            catch (Exception e)
            {
                // The error is wrapped and logged but not rethrown, so ErrorCount and LastResult
                // are left unchanged.
                _log.Error(new Exception("An error occurred while attempting to perform the house keeping routine within the Archive Workflow Data, please check that the provided Archive Folder is valid.", e));
            }
        }
        #region ver upgrades

        public override void Upgrade(Version serializedVersion)
        {
            Version upgradeVersion = new Version("1.5.55");
            if (ShouldUpgrade(serializedVersion, upgradeVersion))
            {
                // Maps the older Enabled flag onto Type: a disabled configuration becomes
                // NotEnabled, an enabled one keeps its current Type.
                HouseKeepingSettings.Type = !HouseKeepingSettings.Enabled ? HouseKeepingSettingsTypeEnum.NotEnabled : HouseKeepingSettings.Type;
            }
        }

        #endregion
    }
}
