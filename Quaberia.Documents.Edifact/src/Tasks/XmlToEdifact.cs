/*
 * Converts an XML document describing an EDIFACT interchange into EDIFACT text, as a workflow
 * task. RunInternal loads the input XML into an XDocument and deserializes it with XmlSerializer
 * into EdiFabric's INTERCHANGE type. When validation is on, it checks the object through IsValid,
 * then writes each text line from ToEdi to the output file. IsValid runs the library validation
 * and logs every broken rule through the parent's log before reporting the outcome. The result
 * code and counters are set on whichever path is taken, and any exception is logged and marked as
 * a failure.
 */
using EdiFabric.Framework.Entities;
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
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using static Quaberia.Documents.Edifact.Consts;

namespace Quaberia.Documents.Edifact.Tasks
{
    [Serializable]
    [System("Files", ConnectorName)]
    [System("Files", "XML")]
    [Task(Consts.Task.XmlToEdifact, "Workflow")]

    public class XmlToEdifact : Quaberia.Core.Task
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description(Setting.XmlToEdifactInputFileDescription)]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description(Setting.XmlToEdifactOutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName(Setting.XmlToEdifactValidateInput)]
        [Description(Setting.XmlToEdifactValidateInputDescription)]
        public bool ValidateInput { get; set; }

        public XmlToEdifact()
        {
            Name = Consts.Task.XmlToEdifact;
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "xml_to_edifact_d96a.txt");
            // Validation is on by default, so a newly created task writes nothing for an
            // interchange that breaks any rule.
            ValidateInput = true;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var ret = new QuaberiaObject(QuaberiaObjectType.FileValue);
            try
            {
                using (var readStream = InputFile.OpenRead("Input File"))
                using (var writeStream = OutputFile.OpenWrite("Output File", false, null, true))
                {
                    // The XML is loaded in full before deserializing, so malformed XML fails here
                    // and ends as a failure.
                    var xDoc = XDocument.Load(readStream);
                    // The XML must match what XmlSerializer expects for the INTERCHANGE root type;
                    // a mismatch makes Deserialize throw InvalidOperationException, which ends in
                    // the catch below.
                    var serializer = new XmlSerializer(typeof(INTERCHANGE));

                    InCount = 1;

                    INTERCHANGE ediObject;
                    using (var reader = xDoc.CreateReader())
                    {
                        ediObject = (INTERCHANGE)serializer.Deserialize(reader);
                    }

                    // Disposing this writer flushes the written lines and closes writeStream. The
                    // writer is created before the validation check, so the output stream is still
                    // opened when validation fails, but nothing is written to it.
                    using (var output = new StreamWriter(writeStream))
                    {
                        // When checking fails no text is written and the empty file object is
                        // returned, with a failure instead of a success.
                        if (ValidateInput && !IsValid(ediObject))
                        {
                            LastResult = ResultCode.Fail;
                            ErrorCount = 1;
                        }
                        else
                        {
                            // ToEdi turns the interchange into a list of text strings, and each
                            // one is written as its own line.
                            var ediTextList = ediObject.ToEdi();
                            for (var i = 0; i < ediTextList.Count; i++)
                            {
                                output.WriteLine(ediTextList[i]);
                                // Progress is computed before counting the current line as done,
                                // so it peaks at (Count-1)/Count. With 4 lines it reports 0, 25,
                                // 50 and 75, and the Complete call below covers the end.
                                progress.Update((int)(((double)i / ediTextList.Count) * 100));
                            }
                            // The success result and OutCount are set only after every line has
                            // been written without throwing.
                            ret = OutputFile.ToTaskReturnFile();
                            LastResult = ResultCode.Success;
                            OutCount = 1;
                        }
                    }
                }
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


        /// <summary>
        /// Returns true when no validation result is invalid. Each broken rule of each invalid
        /// result is logged as its own error line, with the message position when one is given.
        /// Logging goes through Parent.Log rather than the ILog passed to RunInternal, so Parent
        /// must be set.
        /// </summary>
        public bool IsValid(INTERCHANGE ediObject)
        {
            // errors is a deferred query, so the Count call and the loop below each enumerate it,
            // calling Validate each time.
            var errors = ediObject.Validate().Where(vs => !vs.IsValid);
            if (errors.Count() > 0)
            {
                foreach (var error in errors)
                {
                    foreach (var br in error.BrokenRules)
                    {
                        if(string.IsNullOrEmpty(error.MessagePosition))
                            this.Parent.Log.Error("Validation error: " + br);
                        else
                            this.Parent.Log.Error("Validation error at position " + error.MessagePosition + ": " + br); 
                    }
                }
                return false;
            }
            return true;
        }
    }
}
