/*
 * Copies each file picked by the base listing task into one destination folder. ProcessFiles
 * builds one CopyFile task carrying this task's timestamp, overwrite and logging settings, then
 * reuses it for every file, changing only the input and output paths. After each copy it advances
 * OutCount and reports progress as the share of listed files handled so far.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Filesystem;


namespace Quaberia.Tasks
{
    [Serializable]
    [System(SystemEnum.Files, SystemEnum.File)]
    [Task("List and Copy Files", TaskCategory.Workflow)]
    [HelpLink("file/list-and-copy-files.html")]
    public class ListAndCopyFiles : ListFilesBase
    {
        [Category("Copy Settings")]
        [DisplayName("Destination Folder")]
        [Description("The folder you would like to move or copy your files to.")]
        [Core.PropertyValidators.DirectoryValidator(false)]
        public QuaberiaObject DestinationFolder { get; set; }

        [Category("Copy Settings")]
        [DisplayName("Prepend Timestamp")]
        [Description("Add a timestamp to the filename.")]
        public bool PrependTimestamp { get; set; }

        [Category("Copy Settings")]
        [DisplayName("Timestamp Format")]
        [Description("Format to use for the timestamp.")]
        public string TimestampFormat { get; set; }

        [Category("Copy Settings")]
        [DisplayName("Overwrite File")]
        [Description("If the task should overwrite the output file if it already exists.")]
        public bool OverwriteFile { get; set; }

        public ListAndCopyFiles()
        {
            Name = "List and Copy Files";
            DestinationFolder = new QuaberiaObject(QuaberiaObjectType.UriValue, "Destination");
            PrependTimestamp = false;
            TimestampFormat = "yyyyMMddHHmmssffff";
            OverwriteFile = true;
        }

        protected override void ProcessFiles(List<string> fileList, Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            // One copy task serves every file, so the shared settings are applied once and only
            // the paths change in the loop.
            var copyFile = new CopyFile
            {
                PrependTimestamp = this.PrependTimestamp,
                TimestampFormat = this.TimestampFormat,
                OverwriteFile = this.OverwriteFile,
                Parent = this.Parent,
                DebugLoggingEnabled = this.DebugLoggingEnabled
            };

            // The destination is resolved to a string once, before any file is copied.
            var folder = (string)DestinationFolder;

            foreach (var fileToCopy in fileList)
            {
                copyFile.InputFile = fileToCopy;
                // Only the file name is kept: "C:\in\a.txt" with folder "D:\out" becomes
                // "D:\out\a.txt", so files with the same name from different folders meet at one
                // target and OverwriteFile decides what happens.
                copyFile.OutputFile = Path.Combine(folder, Path.GetFileName(fileToCopy));

                log.Debug("Running copy file task...");
                copyFile.Run(progress, log, input);

                // Counted for every file handled, whatever the copy task's result was.
                OutCount++;

                // Computed in double to avoid integer division: 3 of 4 files gives 75.
                progress.Update((int)((double)OutCount / InCount * 100.0)); 
            }
        }
    }
}
