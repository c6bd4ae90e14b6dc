/*
 * Copies one file to another path as a workflow task, optionally adding a timestamp to the output
 * name and choosing whether to overwrite an existing file. RunInternal opens the input for reading
 * and the output for writing through QuaberiaObject helpers, streams the bytes across, and returns
 * the output file object; any failure is logged and recorded in ErrorCount and LastResult.
 */
using System;
using System.ComponentModel;
using System.IO;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.PropertyValidators;

namespace Quaberia.Filesystem
{
    [Serializable, System("Files", Consts.FileLibrary), Task(Consts.Task.CopyFile, "Workflow"), HelpLink(Consts.Help.CopyFile)]
    public class CopyFile : Core.Task
    {
        [DisplayName(Consts.Setting.InputFile), Description(Consts.Setting.CopyFileInputFileDescription), Category(Consts.Category.FileSettings), RequiredFieldValidator, FileValidator(FileType.Input)]
        public QuaberiaObject InputFile { get; set; }

        [DisplayName(Consts.Setting.OutputFile), Description(Consts.Setting.CopyFileOutputFileDescription), Category(Consts.Category.FileSettings), RequiredFieldValidator, FileValidator(FileType.Output)]
        public QuaberiaObject OutputFile { get; set; }

        [DisplayName(Consts.Setting.PrependTimestamp), Description(Consts.Setting.PrependTimestampDescription), Category(Consts.Category.Options)]
        public bool PrependTimestamp { get; set; }

        [DisplayName(Consts.Setting.TimestampFormat), Description(Consts.Setting.TimestampFormatDescription), Category(Consts.Category.Options)]
        public string TimestampFormat { get; set; }

        [DisplayName(Consts.Setting.OverwriteFile), Description(Consts.Setting.OverwriteFileDescription), Category(Consts.Category.FileSettings)]
        public bool OverwriteFile { get; set; }

        public CopyFile()
        {
            Name = Consts.Task.CopyFile;
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            PrependTimestamp = false;
            // Yields 18 digits: four for the year, two each for month, day, hour, minute and
            // second, and four for fractions of a second.
            TimestampFormat = "yyyyMMddHHmmssffff";
            OverwriteFile = true;
        }
        
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // If opening either stream throws, this empty FileValue is what the caller gets back.
            var output = new QuaberiaObject(QuaberiaObjectType.FileValue);
            try
            {
                // Set before the streams open, so a failed copy reports one in and zero out.
                InCount = 1;

                using (Stream readFrom = InputFile.OpenRead("Input File"))
                {
                    // The nested using blocks close the output before the input, and the timestamp
                    // and overwrite settings take effect when the output is opened.
                    using (Stream writeTo = OutputFile.OpenWrite("Output File", PrependTimestamp, TimestampFormat, OverwriteFile))
                    {
                        output = OutputFile.ToTaskReturnFile();
                        log.Debug($"Copying file '{InputFile}' to file '{output.Value}'");
                        readFrom.CopyTo(writeTo);
                    }
                }

                // Reached only after the copy completes without throwing.
                OutCount = 1;

                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                ErrorCount++;
                LastResult = ResultCode.Fail;
            }
            progress.Complete();
            return output;
        }
    }
}
