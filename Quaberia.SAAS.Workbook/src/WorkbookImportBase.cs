/*
 * Base for tasks that push records from an input file into Workbook. RunWorkbookInternal reads a
 * list of T under RootName and calls PreValidateRecord, then UploadRecord, for each record. A
 * record goes to the success file when both return true and to the fail file otherwise. An
 * exception from either call is logged and also sends the record to the fail file, so one bad
 * record does not stop the rest. Both output files are XML lists under the same root name as the
 * input.
 */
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
using Quaberia.SAAS.Workbook.Objects;
using Quaberia.SAAS.Workbook;
using System.Xml;
using Newtonsoft.Json;
using System.Net.Http;

namespace Quaberia.SAAS.Workbook
{
    public abstract class WorkbookImportBase<T> : WorkbookBase
        where T : BaseWorkbookObject, new()
    {
        #region Properties

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Root element name used both to read the input and to write the outputs, e.g.
        /// ArrayOfInvoice for FinaliseInvoices.
        /// </summary>
        private string RootName { get; set; }

        #endregion Properties

        #region Constructors

        public WorkbookImportBase(string rootName, string defaultSuccessFile, string defaultFailFile)
            : base()
        {
            RootName = rootName;

            // By default the input is the previous task's output.
            InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultSuccessFile);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultFailFile);
        }

        #endregion Constructors

        #region Methods

        protected override QuaberiaObject RunWorkbookInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // CloseOutput makes disposing each writer close its file stream as well. Turning
            // CheckCharacters off lets invalid XML characters in record data through instead of
            // throwing.
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings { Indent = true, Encoding = RunTime.DefaultEncoding, CloseOutput = true, CheckCharacters = false };
            using (Stream inStream = InputFile.OpenRead("Input File"))
            using (Stream success = SuccessFile.OpenWrite("Success File", false, null, true))
            using (Stream fail = FailFile.OpenWrite("Fail File", false, null, true))
            using (XmlWriter successWriter = XmlWriter.Create(success, xmlWriterSettings))
            using (XmlWriter failWriter = XmlWriter.Create(fail, xmlWriterSettings))
            {
                // Only the start tag is written here; when the XmlWriter is closed at the end of
                // the using block, it closes the still-open root element.
                WriteDocumentStart(successWriter);
                WriteDocumentStart(failWriter);

                XmlSerializer serializer = new XmlSerializer(typeof(T));
                foreach (var record in SerializeStreamHelper.Deserialize<List<T>>(inStream, RootName))
                {
                    try
                    {
                        // Short-circuits, so UploadRecord runs only for records that pass
                        // PreValidateRecord.
                        if (PreValidateRecord(record) && UploadRecord(record))
                        {
                            serializer.Serialize(successWriter, record);
                        }
                        else
                        {
                            serializer.Serialize(failWriter, record);
                        }
                    }
                    catch(ConnectionException ex)
                    {
                        log.Error(ex.Message);
                        serializer.Serialize(failWriter, record);
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex.Message);
                        serializer.Serialize(failWriter, record);
                    }
                }

                // The result depends on OutCount as kept by the base task; without any counted
                // output the task reports NoRecordsProcessed.
                if (OutCount > 0)
                {
                    LastResult = ResultCode.Success;
                }
                else
                {
                    LastResult = ResultCode.NoRecordsProcessed;
                }
                return SuccessFile.ToTaskReturnFile();
            }
        }

        /// <summary>
        /// Writes through the parent's log, not the run's log, naming the record type's friendly
        /// name before the message.
        /// </summary>
        protected void LogError(T record, string errorMessage, string errorName = "Error")
        {
            Parent.Log.Error("Error uploading " + record.GetType().GetFriendlyName() + ": " + errorMessage);
        }

        internal abstract bool PreValidateRecord(T record);

        internal abstract bool UploadRecord(T record);

        /// <summary>
        /// Declares the xsi and xsd namespace prefixes on the root element before any record is
        /// serialised into it.
        /// </summary>
        private void WriteDocumentStart(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(RootName);
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        #endregion Methods
    }
}
