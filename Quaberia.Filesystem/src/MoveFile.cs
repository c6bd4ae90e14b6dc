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
    /// <summary>
    /// Moves one file: streams it to the output, as Copy File does, then deletes the input. The
    /// output name may get a timestamp, and an existing output is overwritten by default.
    /// </summary>
    [Serializable, System("Files", Consts.FileLibrary), Task(Consts.Task.Movefile, "Workflow"), HelpLink(Consts.Help.Movefile)]
    public class MoveFile : Core.Task
    {
        [DisplayName(Consts.Setting.InputFile), Description(Consts.Setting.MoveFileInputFileDescription), Category(Consts.Category.FileSettings), RequiredFieldValidator, FileValidator(FileType.Input)]
        public QuaberiaObject InputFile { get; set; }

        [DisplayName(Consts.Setting.OutputFile), Description(Consts.Setting.MoveFileOutputFileDescription), Category(Consts.Category.FileSettings), RequiredFieldValidator, FileValidator(FileType.Output)]
        public QuaberiaObject OutputFile { get; set; }

        [DisplayName(Consts.Setting.PrependTimestamp), Description(Consts.Setting.PrependTimestampDescription), Category(Consts.Category.Options)]
        public bool PrependTimestamp { get; set; }

        [DisplayName(Consts.Setting.TimestampFormat), Description(Consts.Setting.TimestampFormatDescription), Category(Consts.Category.Options)]
        public string TimestampFormat { get; set; }

        [DisplayName(Consts.Setting.OverwriteFile), Description(Consts.Setting.OverwriteFileDescription), Category(Consts.Category.FileSettings)]
        public bool OverwriteFile { get; set; }

        public MoveFile()
        {
            Name = Consts.Task.Movefile;
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            PrependTimestamp = false;
            TimestampFormat = "yyyyMMddHHmmssffff";
            OverwriteFile = true;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject(QuaberiaObjectType.FileValue);
            try
            {
                InCount = 1;
                string inputPath = InputFile;

                using (Stream readFrom = InputFile.OpenRead("Input File"))
                {
                    using (Stream writeTo = OutputFile.OpenWrite("Output File", PrependTimestamp, TimestampFormat, OverwriteFile))
                    {
                        output = OutputFile.ToTaskReturnFile();
                        log.Debug($"Moving file '{inputPath}' to file '{output.Value}'");
                        readFrom.CopyTo(writeTo);
                    }
                }

                // The input goes only once the output is complete and closed.
                File.Delete(inputPath);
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
