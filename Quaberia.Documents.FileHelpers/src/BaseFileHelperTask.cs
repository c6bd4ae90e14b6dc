/*
 * Base for tasks that turn a text file into serialized record objects with the FileHelpers
 * library. It holds the input, output and error file settings, and subclasses replace the default
 * output and error file names in their constructors. CreateClass builds the record type that a
 * subclass passes to a FileHelpers engine. After the engine has read the input, WriteErrors saves
 * the engine's error list and logs each error. ProgressChange does nothing until a subclass stores
 * its progress sink in _progress.
 */
using FileHelpers;
using FileHelpers.Dynamic;
using FileHelpers.Events;
using System;
using System.ComponentModel;
using System.IO;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Documents.FileHelpers
{
    [Serializable, System("Files", Consts.SystemName)]
    public abstract class BaseFileHelperTask : Core.Task
    {
        #region Attributes
        #endregion

        #region Properties
        [Category("File Settings"), DisplayName("Input File"), Description("The source document.")]
        public QuaberiaObject InputFile { get; set; }
        [Category("File Settings"), DisplayName("Output File"), Description("The file produced from the conversion.")]
        public QuaberiaObject OutputFile { get; set; }
        [Category("File Settings"), DisplayName("Error File"), Description("Any errors while processing the input file will saved here.")]
        public QuaberiaObject ErrorFile { get; set; }
        #endregion

        /// <summary>
        /// Progress sink for ProgressChange; stays null unless a subclass assigns it in its run
        /// method.
        /// </summary>
        protected IProgress _progress;

        public BaseFileHelperTask()
            : base()
        {
            Name = "Base File HelperTask";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "file_helper_base.xml");
            ErrorFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "file_helper_base_error.xml");
        }

        #region Helpers
        /// <summary>
        /// Builds the record type from a setting that is either a path or class text. A path ending
        /// in ".cs" is compiled as C# source, and ".fhw" is loaded as an XML class description. An
        /// existing file with any other extension, including ".CS" because the switch is
        /// case-sensitive, returns null.
        /// </summary>
        protected Type CreateClass(QuaberiaObject classData)
        {
            Type customClass = null;
            string classFile = (string)classData;
            if (File.Exists(classFile))
            {
                switch (Path.GetExtension(classFile))
                {
                    case ".cs":
                        customClass = ClassBuilder.ClassFromSourceFile(classFile);
                        break;
                    case ".fhw":
                        customClass = ClassBuilder.LoadFromXml(classFile).CreateRecordClass();
                        break;
                }
            }
            else // must be dynamic string
            {
                customClass = ClassBuilder.ClassFromString((string)classData);
            }
            return customClass;
        }

        /// <summary>
        /// Percent is cast to int, which truncates, so 42.7 is reported as 42.
        /// </summary>
        protected void ProgressChange(ProgressEventArgs e)
        {
            if (_progress != null)
            {
                _progress.Update((int)e.Percent);
            }
        }

        protected void WriteErrors(EngineBase engine)
        {
            try
            {
                // SaveErrors writes the engine's errors through the error file's write callback.
                ErrorFile.CallFileWriteFunction(f => engine.ErrorManager.SaveErrors(f));
            }
            catch { /* do not write file if an error or no errors */}

            // Each logged entry gives the line number, the raw line text and the exception
            // message, for example "Line #7 - abc - Input string was not in a correct format."
            if (RunTime.CanLog)
            {
                foreach (ErrorInfo ii in engine.ErrorManager.Errors)
                {
                    RunTime.ActiveWorkflow.Log.Error(string.Format("Line #{0} - {1} - {2}", ii.LineNumber, ii.RecordString, ii.ExceptionInfo.Message));
                }
            }
        }
        #endregion
    }
}
