/*
 * Checks whether a file exists and, when a minimum length is set, whether it is larger than that
 * length. RunInternal assigns ConditionMet on every path and then calls the ConditionTask base
 * implementation, whose output it returns. GetContextVariables supplies file details from
 * FileHelper only when the file is present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.PropertyValidators;
using Quaberia.Filesystem.Helpers;
using File = System.IO.File;
using FileHelper = Quaberia.Filesystem.Helpers.FileHelper;

namespace Quaberia.Filesystem
{
    [Serializable, System("Files", Consts.FileLibrary), Task(Consts.Task.IfFileExists, "Workflow"), HelpLink(Consts.Help.IfFileExists)]
    public class FileExists : Core.ConditionTask, IContextVariableTask
    {
        [DisplayName(Consts.Setting.InputFile), Description(Consts.Setting.IfFileExistsInputFileDescription), Category(Consts.Category.FileSettings), RequiredFieldValidator]
        public QuaberiaObject InputFile { get; set; }

        [DisplayName(Consts.Setting.MinimumLength), Description(Consts.Setting.MinimumLengthDescription), Category(Consts.Category.FileSettings)]
        public int MinimumLength { get; set; }

        public FileExists()
        {
            Name = Consts.Task.IfFileExists;
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // -1 disables the size check; any value from 0 upward enables it.
            MinimumLength = -1;
        }
        
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var output = new QuaberiaObject();
            string file = InputFile.GetObjectValue(false, true, false);

            if (File.Exists(file))
            {
                log.Debug($"File exists '{file}'");

                if (MinimumLength > -1)
                {
                    var fileInfo = new FileInfo(file);
                    // Strictly greater than: with MinimumLength 100, a 100-byte file fails and a
                    // 101-byte file passes, so MinimumLength 0 rejects empty files.
                    if (fileInfo.Length > MinimumLength)
                    {
                        log.Debug($"File size '{fileInfo.Length}' met for file '{file}'");
                        ConditionMet = true;
                    }
                    else
                    {
                        log.Debug($"Minimum file size '{fileInfo.Length}' not met for file '{file}'");
                        ConditionMet = false;
                    }
                }
                else
                {
                    ConditionMet = true;
                }
            }
            else
            {
                log.Debug($"File does not exist '{file}'");
                ConditionMet = false;
            }

            // ConditionMet has been assigned on every path above before the base implementation
            // runs.
            output = base.RunInternal(progress, log, input);

            progress.Complete();
            return output;
        }

        /// <summary>
        /// Resolves the path the same way as RunInternal; a missing file yields an empty list
        /// rather than an error.
        /// </summary>
        protected override List<Variable> GetContextVariables(QuaberiaObject input)
        {
            var variables = new List<Variable>();
            var objectVal = InputFile.GetObjectValue(false, true, false);
            if (File.Exists(objectVal))
            {
                var file = new FileInfo(objectVal);
                variables.AddRange(FileHelper.GetContextVariables(file));
            }
            return variables;
        }

        /// <summary>
        /// The names come from FileHelper without reading the file, so they are available even when
        /// the file is missing.
        /// </summary>
        public IEnumerable<string> GetContextVariableNames()
        {
            return FileHelper.GetContextVariableNames();
        }
    }
}
