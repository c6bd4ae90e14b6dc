/*
 * Writes a full system backup archive to a configurable file and returns that file as the task's
 * output, optionally with a timestamp in its name. The output stream is opened through the
 * OutputFile value and handed to the backup helper. It is closed before the result is built and
 * logged.
 */
namespace Quaberia.Tasks
{
    using System;
    using Quaberia.Core;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Helpers;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Core.UI;
    using ZO = Quaberia.Core.Objects.QuaberiaObject;

    [Serializable]
    [SystemAttribute("Other", "Quaberia")]
    [TaskAttribute("Create Backup", "Workflow")]
    [HelpLink("quaberia-core/create-backup.html")]
    public class CreateBackup : Task
    {
        public CreateBackup()
        {
            this.Name = "Create Backup";
            this.OutputFile = new ZO(QuaberiaObjectType.FileValue, @"C:\ProgramData\Quaberia Software Ltd\Quaberia\2.0\quaberia_backup.zip");
            this.PrependTimestamp = false;
            // The time part uses dots instead of colons because colons are not allowed in Windows
            // file names.
            this.TimestampFormat = "yyyy-MM-dd HH.mm.ss";
        }

        [System.ComponentModel.Category("Backup Settings")]
        [System.ComponentModel.DisplayName("Output File")]
        [System.ComponentModel.Description("The file to save the exported records to.")]
        public ZO OutputFile { get; set; }

        [System.ComponentModel.Category("Backup Settings")]
        [System.ComponentModel.DisplayName("Prepend Timestamp")]
        [System.ComponentModel.Description("Add a timestamp to the filename.")]
        public bool PrependTimestamp { get; set; }

        [System.ComponentModel.Category("Backup Settings")]
        [System.ComponentModel.DisplayName("Timestamp Format")]
        [System.ComponentModel.Description("Format to use for the timestamp.")]
        public string TimestampFormat { get; set; }

        protected override ZO RunInternal(IProgress progress, ILog log, ZO input)
        {
            progress.Update(0);
            ZO output = new ZO();
            try
            {
                // The prepend flag and format are passed to OpenWrite, which builds the actual
                // file name; the using block closes the stream before the file is reported.
                using (System.IO.Stream stream = this.OutputFile.OpenWrite("Output File", this.PrependTimestamp, this.TimestampFormat, true))
                {
                    //write to stream

                    // call quaberia system backup.
                    BackupOptions _Options = new BackupOptions();


                    // Setting All to true asks the backup for every part rather than a selection.
                    _Options.All = true;

                    // The helper gets its own progress bar, so this task's progress moves only
                    // from 0 to complete, and only on success.
                    BaseProgressBar _ProgressBar = new BaseProgressBar();
                    BackupRestoreHelper.Backup(stream, _Options, _ProgressBar);


                }
                output = this.OutputFile.ToTaskReturnFile();
                log.Info("Backup saved to '" + output.Value?.ToString() + "'");
                progress.Complete();
                this.LastResult = Quaberia.Core.Objects.ResultCode.Success;
            }
            catch (Exception ex)
            {
                // On failure progress stays at 0 and the empty object created above is returned.
                log.Error(ex.Message);
                this.LastResult = Core.Objects.ResultCode.Fail;
            }
            return output;
        }
    }
}
