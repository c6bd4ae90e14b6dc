/*
 * Packs every file found by ListFilesBase into one archive. The base runs the listing and calls
 * ProcessFiles only when at least one file matched; ProcessFiles copies this task's settings onto
 * one ZipFiles task and runs it with the whole path list. Because ProcessNoFiles is not
 * overridden, an empty listing writes no archive and the result is SuccessNoData.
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
using Quaberia.Core.Extensions;

namespace Quaberia.Tasks
{
    /// <summary>
    /// Workflow task that lists files through ListFilesBase and packs the whole list into a single
    /// archive with one ZipFiles run.
    /// </summary>
    [Serializable]
    [System(@"Files", @"File")]
    [Task("List and Zip Files", @"Workflow")]
    [HelpLink(@"file/list-and-zip-files.html")]
    public class ListAndZipFiles : ListFilesBase
    {
        [Category("Zip Settings")]
        [DisplayName("Compression Level")]
        [Description(@"Compression level to use for the archive.")]
        public Quaberia.Filesystem.CompressionLevel CompressionLevel
        {
            get;
            set;
        }
        [Category("Zip Settings")]
        [DisplayName("Password")]
        [Description(@"Optional password for the archive.")]
        [PasswordPropertyText(true)]
        public QuaberiaObject Password
        {
            get;
            set;
        }
        [Category("Zip Settings")]
        [DisplayName("Prepend Timestamp")]
        [Description(@"Add a timestamp to the filename.")]
        public bool PrependTimestamp
        {
            get;
            set;
        }
        [Category("Zip Settings")]
        [DisplayName("Timestamp Format")]
        [Description(@"Format to use for the timestamp.")]
        public string TimestampFormat
        {
            get;
            set;
        }
        [Category("Zip Settings")]
        [DisplayName("Output File")]
        [Description(@"Where you want to save the archive to.")]
        [RequiredFieldValidator]
        [FileValidator(Core.Objects.FileType.Output)]
        public QuaberiaObject OutputFile
        {
            get;
            set;
        }
        public ListAndZipFiles() : base() 
        {
            Name = @"List and Zip Files";
            CompressionLevel = Quaberia.Filesystem.CompressionLevel.Nine;
            Password = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            PrependTimestamp = false;
            // A .NET custom date format with no separators, four-digit year down to
            // ten-thousandths of a second, giving 18 digits (4+2+2+2+2+2+4). It is only passed on
            // to ZipFiles, which decides where it is applied.
            TimestampFormat = @"yyyyMMddHHmmssffff";
            // A relative file name by default; FileValidator marks the property as an output file.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, @"output.zip");
        }
        /// <summary>
        /// All settings are handed to a single ZipFiles task. Progress is left to that task rather
        /// than updated per file as in the move task.
        /// </summary>
        protected override void ProcessFiles(List<string> fileList, IProgress progress, ILog log, QuaberiaObject input)
        {
            var _zipTask = new Quaberia.Filesystem.ZipFiles();
            // The whole path list is converted in one step, so every listed file, including ones
            // from subfolders when Recursive is on, goes into the same archive.
            _zipTask.Files = (QuaberiaObject)fileList;
            _zipTask.CompressionLevel = CompressionLevel;
            _zipTask.Password = Password;
            _zipTask.PrependTimestamp = PrependTimestamp;
            _zipTask.TimestampFormat = TimestampFormat;
            _zipTask.OutputFile = OutputFile;
            // Parent and DebugLoggingEnabled are copied so that the child runs under the same
            // workflow and logs at the same level as this task.
            _zipTask.Parent = this.Parent;
            _zipTask.DebugLoggingEnabled = this.DebugLoggingEnabled;
            log.Debug(@"Running zip files task...");
            // Neither the return value nor the child's LastResult is read, so this task keeps the
            // Success set by the base before listing. An exception from the zip run reaches the
            // base catch, which sets Fail and rethrows.
            _zipTask.Run(progress, log, input);
        }
    }
}
