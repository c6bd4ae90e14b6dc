/*
 * Lists files through ListFilesBase and moves each one into a destination folder. ProcessFiles
 * configures one MoveFile task from this task's move settings and reuses it for every file,
 * changing only the input and output paths. After each file it reports progress as the share of
 * listed files handled so far. The output path keeps only each file's own name, so a recursive
 * listing places every file directly in the destination folder.
 */
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using Quaberia.Core.PropertyValidators;

namespace Quaberia.Tasks
{
    [Serializable]
    [System(@"Files", @"File")]
    [Task("List and Move Files", @"Workflow")]
    [HelpLink(@"file/list-and-move-files.html")]
    public class ListAndMoveFiles : ListFilesBase
    {
        [Category("Move Settings")]
        [DisplayName("Destination Folder")]
        [Description(@"The folder you would like to move or copy your files to.")]
        [DirectoryValidator(false)]
        public QuaberiaObject DestinationFolder
        {
            get;
            set;
        }
        [Category("Move Settings")]
        [DisplayName("Prepend Timestamp")]
        [Description(@"Add a timestamp to the filename.")]
        public bool PrependTimestamp
        {
            get;
            set;
        }
        [Category("Move Settings")]
        [DisplayName("Timestamp Format")]
        [Description(@"Format to use for the timestamp.")]
        public string TimestampFormat
        {
            get;
            set;
        }
        [Category("Move Settings")]
        [DisplayName("Overwrite File")]
        [Description(@"If the task should overwrite the output file if it already exists.")]
        public bool OverwriteFile
        {
            get;
            set;
        }
        public ListAndMoveFiles() : base() 
        {
            Name = @"List and Move Files";
            DestinationFolder = new QuaberiaObject(QuaberiaObjectType.UriValue, @"Destination");
            PrependTimestamp = false;
            // Runs from year down to ten-thousandths of a second at a fixed width, so timestamps
            // in this format sort correctly as text.
            TimestampFormat = @"yyyyMMddHHmmssffff";
            OverwriteFile = true;
        }
        protected override void ProcessFiles(List<string> fileList, IProgress progress, ILog log, QuaberiaObject input)
        {
            // Parent and the debug logging flag are copied so the inner task runs in the same
            // context as this one.
            var _movFileTask = new Quaberia.Filesystem.MoveFile()
            {
                PrependTimestamp = PrependTimestamp,
                TimestampFormat = TimestampFormat,
                OverwriteFile = OverwriteFile,
                Parent = this.Parent,
                DebugLoggingEnabled = this.DebugLoggingEnabled
            };

            // Converted to a plain string once, before the loop.
            string _destFolder = DestinationFolder;

            foreach (var file in fileList)
            {
                _movFileTask.InputFile = (QuaberiaObject)file;
                // Only the file name is kept: a listed "in/a/report.csv" with destination "out"
                // becomes "out/report.csv".
                _movFileTask.OutputFile = (QuaberiaObject)Path.Combine(_destFolder, Path.GetFileName(file));
                log.Debug(@"Running move file task...");
                _movFileTask.Run(progress, log, input);
                // OutCount counts files handed to MoveFile. InCount is never zero here, because
                // ProcessFiles only runs when InCount > 0. With InCount 4, the third file sets
                // progress to 75.
                OutCount++;
                progress.Update((int)((double)OutCount / (double)InCount * 100));
            }
        }
    }
}
