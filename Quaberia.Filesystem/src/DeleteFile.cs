/*
 * Deletes a list of files, permanently or by sending each to the recycle bin, as a workflow task
 * that ArchiveWorkflowData also builds internally. RunInternal converts InputFile to a list of
 * path strings, deletes them in order through Delete and reports progress; a missing file only
 * produces a warning, while an exception stops the loop and marks the run failed.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.VisualBasic.FileIO;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using File = System.IO.File;
using System.Xml.Serialization;
using Quaberia.Core.PropertyValidators;

namespace Quaberia.Filesystem
{
    [Serializable, System("Files", Consts.FileLibrary), Task(Consts.Task.DeleteFile, "Workflow"), HelpLink(Consts.Help.DeleteFile)]
    public class DeleteFile : Core.Task
    {
        /// <summary>
        /// Set at the start of each run so Delete can log without taking the log as a parameter.
        /// </summary>
        [XmlIgnore]
        private ILog _log;

        [DisplayName(Consts.Setting.InputFile), Description(Consts.Setting.DeleteFileInputFileDescription), Category(Consts.Category.FileSettings), RequiredFieldValidator, FileValidator(FileType.Input)]
        public QuaberiaObject InputFile { get; set; }

        [DisplayName(Consts.Setting.RecycleBin), Description(Consts.Setting.RecycleBinDescription), Category(Consts.Category.FileSettings)]
        public bool RecycleBin { get; set; }

        public DeleteFile()
        {
            Name = Consts.Task.DeleteFile;
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            RecycleBin = false;
        }
        
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject();
            _log = log;

            try
            {
                // An empty list is not an error: it logs a warning and still ends in Success.
                List<string> files = (List<string>)InputFile;

                if (files.Count > 0)
                {
                    InCount = files.Count;
                    float numberOfFiles = InCount;
                    int processed = 0;

                    foreach (string file in files)
                    {
                        Delete(file);
                        // Counted even when Delete only warned that the file was missing.
                        OutCount++;
                        // The post-increment makes progress lag one file behind: with 4 files the
                        // updates are 0, 25, 50 and 75, and Complete finishes the bar afterwards.
                        progress.Update(Convert.ToInt32((((float)processed++ / numberOfFiles) * 100)));
                    }
                }
                else
                {
                    _log.Warning("No Input File was specified, therefore no files will be deleted.");
                }

                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                LastResult = ResultCode.Fail;
                ErrorCount++;
                // Only the message is logged; files deleted before the failure stay deleted and
                // the rest are not attempted.
                log.Error(ex.Message);
            }

            progress.Complete();
            return output;
        }

        private void Delete(string file)
        {
            if (File.Exists(file))
            {
                if (RecycleBin)
                {
                    _log.Debug($"Deleting file '{file}'");
                    // OnlyErrorDialogs means a dialog appears only if the delete fails.
                    FileSystem.DeleteFile(file, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                }
                else
                {
                    _log.Debug($"Deleting file '{file}'");
                    File.Delete(file);
                }
            }
            else
            {
                // A missing file does not stop the run.
                _log.Warning($"File does not exist '{file}'");
            }
        }
    }
}
