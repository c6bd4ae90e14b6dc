/*
 * Deletes each file picked by the base listing task, either permanently or by moving it to the
 * recycle bin. One DeleteFile task is reused for every file, and progress is reported from
 * OutCount against InCount after each one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Filesystem;


namespace Quaberia.Tasks
{
    [Serializable]
    [System(SystemEnum.Files, SystemEnum.File)]
    [Task("List and Delete Files", TaskCategory.Workflow)]
    [HelpLink("file/list-and-delete-files.html")]
    public class ListAndDeleteFiles : ListFilesBase
    {
        [Category("File Settings")]
        [DisplayName("Move to Recycle Bin")]
        [Description("Optionally move the deleted file(s) to the recycle bin rather than permanently deleting them.")]
        public bool MoveToRecycleBin { get; set; }

        public ListAndDeleteFiles()
        {
            Name = "List and Delete Files";

            MoveToRecycleBin = false;
        }

        protected override void ProcessFiles(List<string> fileList, IProgress progress, ILog log, QuaberiaObject input)
        {
            var deleteFileTask = new DeleteFile
            {
                RecycleBin = MoveToRecycleBin,
                Parent = Parent,
                DebugLoggingEnabled = DebugLoggingEnabled,
            };

            foreach (var fileToCopy in fileList)
            {
                deleteFileTask.InputFile = fileToCopy;

                log.Debug("Running delete file task...");
                // The inner task gets a NullProgress, so only this loop reports progress to the
                // caller.
                deleteFileTask.Run(new NullProgress(), log, input);

                // Counted for every file handled, whatever the delete task's result was.
                OutCount++;

                // Computed in double to avoid integer division: 1 of 4 files gives 25.
                progress.Update((int)((double)OutCount / InCount * 100.0));
            }
        }
    }
}
