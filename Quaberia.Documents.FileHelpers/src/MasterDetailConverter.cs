/*
 * Converts a text file with master lines followed by detail lines into a serialized list of
 * master/detail groups. Master and detail types are built from their class settings. A selector
 * method on the master type is bound to a MasterDetailSelector, which tells the MasterDetailEngine
 * whether each line is a master, a detail or to be skipped. Errors are saved and logged while the
 * input is still open, and the groups are serialized to OutputFile. Exceptions mark the task as
 * failed.
 */
using FileHelpers;
using FileHelpers.MasterDetail;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Documents.FileHelpers
{
    [Serializable, Task(Consts.Task.MasterDetailConverter, "Workflow"), HelpLink(Consts.HelpLink.MasterDetailConverter)]
    public class MasterDetailConverter : BaseFileHelperTask
    {
        #region Attributes
        #endregion

        #region Properties
        [Category("Convert Settings"), DisplayName("Master Convert Class"), Description("The master class to use to convert the data.")]
        public QuaberiaObject MasterConvertClass { get; set; }
        [Category("Convert Settings"), DisplayName("Detail Convert Class"), Description("The detail class to use to convert the data.")]
        public QuaberiaObject DetailConvertClass { get; set; }
        #endregion

        #region Constructors
        public MasterDetailConverter()
            : base()
        {
            Name = "Master Detail Converter";
            MasterConvertClass = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            DetailConvertClass = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "file_helper_master_detail.xml");
            ErrorFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "file_helper_master_detail_error.xml");
        }
        #endregion

        #region Run and Cancel
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Stored so that ProgressChange in the base class can report to this run's progress
            // sink.
            _progress = progress;
            progress.Update(0);
            QuaberiaObject retField = new QuaberiaObject(QuaberiaObjectType.FileValue);
            try
            {
                Type masterType = CreateClass(MasterConvertClass);
                Type detailType = CreateClass(DetailConvertClass);

                // Starts empty so the serialization below still has a list when no selector is
                // found.
                List<MasterDetails<object, object>> listMasterDetails = new List<MasterDetails<object, object>>();

                MethodInfo actionMethod = masterType.GetMethod(typeof(RecordAction));
                if (actionMethod != null)
                {
                    // This CreateDelegate overload binds only static methods, and it throws
                    // ArgumentException if the signature does not match. That exception is caught
                    // below and fails the task.
                    MasterDetailSelector selector = (MasterDetailSelector)Delegate.CreateDelegate(typeof(MasterDetailSelector), actionMethod);
                    MasterDetailEngine engine = new MasterDetailEngine(masterType, detailType, selector);
                    // Unparsable lines are collected rather than thrown, as in BasicConverter.
                    engine.ErrorManager.ErrorMode = ErrorMode.SaveAndContinue;

                    using (Stream Is = InputFile.OpenRead("Input File"))
                    {
                        using (StreamReader sr = new StreamReader(Is, RunTime.DefaultEncoding))
                        {
                            listMasterDetails = new List<MasterDetails<object, object>>(engine.ReadStream(sr));
                            // Unlike BasicConverter, no counts are recorded and no error summary
                            // is logged.
                            WriteErrors(engine);
                        }
                    }
                }
                else
                {
                    // Without a selector, the task still serializes an empty list and ends as
                    // Success.
                    log.Error("Selector method not found, you must implement a public static selector in your master class with a return type FileHelpers.MasterDetail.RecordAction");
                }

                using (Stream os = OutputFile.OpenWrite("Output File"))
                {
                    // Both runtime-built types are passed as known types so the serializer can
                    // handle the masters and their details.
                    SerializeStreamHelper.Serialize(os, listMasterDetails, new Type[] { masterType, detailType });
                }

                LastResult = ResultCode.Success;
                retField = OutputFile.ToTaskReturnFile();
            }
            catch (Exception ex)
            {
                // retField keeps its empty file value when an exception occurs.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            progress.Complete();
            return retField;
        }
        #endregion
    }
}
