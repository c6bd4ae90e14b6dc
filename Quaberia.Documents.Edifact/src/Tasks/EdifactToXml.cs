/*
 * Converts an EDIFACT interchange read from the input file into an XML document written to the
 * output file, as a workflow task. The constructor sets the task name and the default file
 * objects. RunInternal opens both files, parses the interchange with EdiFabric's
 * INTERCHANGE.LoadFrom, serializes it to an XML document and saves it to the output stream. It
 * then sets the task's counters and result code. Progress is reported only at the start, at 100
 * once the save is done, and on completion.
 */
using EdiFabric.Framework.InterchangeEnvelopes;
using EdiFabric.Framework.InterchangeEnvelopes.Edifact;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using static Quaberia.Documents.Edifact.Consts;

namespace Quaberia.Documents.Edifact.Tasks
{
    [Serializable]
    [System("Files", ConnectorName)]
    [System("Files", "XML")]
    [Task(Consts.Task.EdifactToXml, "Workflow")]
    public class EdifactToXml : Quaberia.Core.Task
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description(Setting.EdifactToXmlInputFileDescription)]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description(Setting.EdifactToXmlOutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }

        public EdifactToXml()
        {
            Name = Consts.Task.EdifactToXml;
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // Output defaults to a file object with a fixed file name, so a run needs no
            // destination set up.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "edifact_d96a_to_xml.xml");
        }

        /// <summary>
        /// Failures are logged and reported as a failure rather than thrown, and the returned
        /// object stays an empty file object.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var ret = new QuaberiaObject(QuaberiaObjectType.FileValue);
            try
            {
                // Settings 
                // https://learn.microsoft.com/en-us/dotnet/api/system.xml.xmlwritersettings?view=netframework-4.8
                var xmlSettings = new XmlWriterSettings();
                xmlSettings.Indent = true;
                xmlSettings.Encoding = RunTime.DefaultEncoding;
                xmlSettings.CloseOutput = true;
                xmlSettings.CheckCharacters = true;

                using (var readStream = InputFile.OpenRead("Input File"))
                using (var writeStream = OutputFile.OpenWrite("Output File", false, null, true))
                {
                    // InCount is set only after both files opened without throwing, so a failure
                    // while opening reaches the catch with InCount left as it was.
                    InCount = 1;

                    // The whole interchange is parsed into one INTERCHANGE object before anything
                    // is serialized, so a parse error throws before any XML is saved to the output
                    // stream.
                    var interchange = INTERCHANGE.LoadFrom(readStream);
                    var xDoc = interchange.Serialize();
                    xDoc.Save(writeStream);
                }

                progress.Update(100);

                // The return object is taken from OutputFile only after the using block has
                // disposed both streams, so the written file is closed by then.
                ret = OutputFile.ToTaskReturnFile();

                // The success result and OutCount are set only when every step above finished
                // without throwing; on failure OutCount is left untouched.
                LastResult = ResultCode.Success;
                OutCount = 1;
            }
            catch (Exception e)
            {
                log.Error(e);
                LastResult = ResultCode.Fail;
                ErrorCount = 1;
            }

            progress.Complete();
            return ret;
        }
    }
}
