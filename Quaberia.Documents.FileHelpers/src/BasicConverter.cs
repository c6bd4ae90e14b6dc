/*
 * Converts a flat text file into one serialized array of records. The record type is built from
 * ConvertClass, and a FileHelperEngine skips SkipLines leading lines and collects bad lines
 * instead of stopping on them. The parsed records are serialized to OutputFile. The task then
 * records counts, logs and saves any errors, and returns the output file. Any exception marks the
 * task as failed and returns an empty file value.
 */
using FileHelpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Documents.FileHelpers
{
    [Serializable, Task(Consts.Task.BasicConverter, "Workflow"), HelpLink(Consts.HelpLink.BasicConverter)]
    public class BasicConverter : BaseFileHelperTask
    {
        #region Attributes
        #endregion

        #region Properties
        [Category("Convert Settings"), DisplayName("Convert Class"), Description("The class to use to convert the data.")]
        public QuaberiaObject ConvertClass { get; set; }
        [Category("Convert Settings"), DisplayName("Skip Lines"), Description("Enter the number of lines of the input file to skip, can be used to ignore files with headers.")]
        public int SkipLines { get; set; }
        #endregion

        #region Constructors
        public BasicConverter()
            : base()
        {
            Name = "Basic Converter";
            ConvertClass = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "file_helper_basic.xml");
            ErrorFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "file_helper_basic_error.xml");
            SkipLines = 0;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The foreach casts each element to T, so an element of another type throws
        /// InvalidCastException.
        /// </summary>
        public List<T> BuildListHelper<T>(object[] o)
        {
            List<T> list = new List<T>();
            foreach (T t in o)
            {
                list.Add(t);
            }
            return list;
        }
        #endregion

        #region Run and Cancel
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject retField = new QuaberiaObject(QuaberiaObjectType.FileValue);

            try
            {
                Type customClass = CreateClass(ConvertClass);

                FileHelperEngine engine = new FileHelperEngine(customClass);
                // SaveAndContinue records each failing line in ErrorManager and keeps reading, so
                // objArray holds only the lines that parsed.
                engine.ErrorManager.ErrorMode = ErrorMode.SaveAndContinue;
                // For example, SkipLines = 1 drops a single header line.
                engine.Options.IgnoreFirstLines = SkipLines;

                using (Stream Is = InputFile.OpenRead("Input File"))
                {
                    using (StreamReader sr = new StreamReader(Is, RunTime.DefaultEncoding))
                    {
                        using (Stream os = OutputFile.OpenWrite("Output File"))
                        {
                            object[] objArray = engine.ReadStream(sr);

                            // The runtime-built record type is passed as a known type so the
                            // serializer can handle the array's elements.
                            SerializeStreamHelper.Serialize(os, objArray, new Type[] { customClass });

                            InCount = engine.TotalRecords;
                            // Parsed lines only: with 10 lines of which 2 fail, OutCount is 8 and
                            // ErrorCount is 2.
                            OutCount = objArray.Length;
                            ErrorCount = engine.ErrorManager.ErrorCount;
                        }
                    }
                }

                // Parse errors are only logged and saved; the task still ends as Success.
                if (ErrorCount > 0)
                {
                    log.Error(string.Format("{0} error(s) when converting input, check error file.", ErrorCount));
                }
                WriteErrors(engine);

                LastResult = ResultCode.Success;
                retField = OutputFile.ToTaskReturnFile();
            }
            catch (Exception ex)
            {
                // retField keeps its empty file value, so callers get no output file on failure.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return retField;
        }
        #endregion
    }
}
