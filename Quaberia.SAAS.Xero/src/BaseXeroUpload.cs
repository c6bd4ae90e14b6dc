using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using AutoMapper;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Interfaces;
using Xero.Api.Common;
using Xero.Api.Core.Model.Status;
using Xero.Api.Core.Model.Types;
using Xero.Api.Infrastructure.Exceptions;

namespace Quaberia.SAAS.Xero
{
    /// <summary>
    /// Base for tasks that read TQuaberia records from a file, send them to Xero a page at a time
    /// and write each record Xero accepted, as Xero returned it, to the success file and each one
    /// it refused, with Xero's errors, to the fail file.
    /// </summary>
    public abstract class BaseXeroUpload<TQuaberia, TXero> : BaseXeroTask
        where TQuaberia : CoreData, IHasId, IHasExternalId
        where TXero : CoreData
    {
        /// <summary>The records Xero takes in one request.</summary>
        private const int PageSize = 50;

        [NonSerialized, XmlIgnore]
        protected ILog _log;

        #region Task Properties

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records to import to Xero.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to save the records Xero accepted to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to save the records Xero refused to, with the reasons.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName(Consts.Setting.PreventReprocessing)]
        [Description(Consts.Setting.PreventReprocessingDescription)]
        public bool PreventReprocessing { get; set; }

        #endregion Task Properties

        public BaseXeroUpload(string dataType) : base()
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"xero_import_{dataType}.xml");
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"xero_import_{dataType}_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"xero_import_{dataType}_fail.xml");
        }

        #region Abstract and Virtual Methods

        /// <summary>Names a record in the log, e.g. "contact number C001".</summary>
        protected abstract string GetFriendlyRecordId(TQuaberia record);

        /// <summary>
        /// Sends the records and returns Xero's answer for each, in the same order. Each import task
        /// sends to its own Xero list.
        /// </summary>
        protected virtual IEnumerable<TXero> UploadRecords(IEnumerable<TXero> records)
        {
            throw new NotSupportedException($"No Xero list takes {typeof(TXero).Name} records.");
        }

        /// <summary>Runs once for each page, before its records are processed and sent.</summary>
        protected virtual void ProcessPage(Dictionary<TQuaberia, TXero> page, List<TQuaberia> allRecords) { }

        /// <summary>Runs for each record before it is sent; may change the Xero record.</summary>
        protected virtual void ProcessRecord(TQuaberia quaberiaRecord, TXero xeroRecord) { }

        /// <summary>The Xero list whose records take attachments; records of other lists take none.</summary>
        protected virtual AttachmentEndpointType GetAttachmentEndpoint()
        {
            throw new NotSupportedException($"Xero does not take attachments for {typeof(TXero).Name} records.");
        }

        #endregion

        #region RunXeroInternal

        protected override QuaberiaObject RunXeroInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _log = log;
            var mapper = GetMapper<TQuaberia, TXero>();
            var serializer = new XmlSerializer(typeof(TQuaberia));
            var settings = new XmlWriterSettings { Indent = true, Encoding = RunTime.DefaultEncoding, CloseOutput = true, CheckCharacters = false };

            List<TQuaberia> records;
            using (var inStream = InputFile.OpenRead("Input File"))
            {
                records = SerializeStreamHelper.Deserialize<List<TQuaberia>>(inStream);
            }
            InCount = records.Count;

            // Records whose id in the other system was already imported are skipped.
            if (PreventReprocessing)
            {
                foreach (var record in records.Where(r => !string.IsNullOrEmpty(r.ExternalId) && RunTime.Truth.RecordExistsWithExternalId(r, r.ExternalId, Parent.Id)).ToList())
                {
                    log.Info($"The {GetFriendlyRecordId(record)} has already been imported and will be skipped.");
                    records.Remove(record);
                }
            }

            using (var successWriter = XmlWriter.Create(SuccessFile.OpenWrite("Success File"), settings))
            using (var failWriter = XmlWriter.Create(FailFile.OpenWrite("Fail File"), settings))
            {
                successWriter.WriteStartElement($"ArrayOf{typeof(TQuaberia).Name}");
                failWriter.WriteStartElement($"ArrayOf{typeof(TQuaberia).Name}");

                for (var start = 0; start < records.Count && !progress.Cancelled; start += PageSize)
                {
                    var page = new Dictionary<TQuaberia, TXero>();
                    foreach (var record in records.Skip(start).Take(PageSize))
                    {
                        page.Add(record, mapper.Map<TXero>(record));
                    }

                    ProcessPage(page, records);
                    foreach (var pair in page)
                    {
                        ProcessRecord(pair.Key, pair.Value);
                    }

                    List<TXero> results;
                    try
                    {
                        results = UploadRecords(page.Values.ToList()).ToList();
                    }
                    catch (ValidationException ex)
                    {
                        // Xero refused the page as a whole: every record of it failed.
                        foreach (var record in page.Keys)
                        {
                            record.Errors = ex.ValidationErrors;
                            Failed(record, failWriter, serializer);
                        }
                        continue;
                    }

                    var quaberiaRecords = page.Keys.ToList();
                    for (var i = 0; i < results.Count; i++)
                    {
                        var record = quaberiaRecords[i];
                        if (results[i].ValidationStatus == ValidationStatus.Error)
                        {
                            record.Errors = results[i].Errors;
                            Failed(record, failWriter, serializer);
                        }
                        else
                        {
                            var imported = mapper.Map<TQuaberia>(results[i]);
                            imported.ExternalId = record.ExternalId;
                            if (!string.IsNullOrEmpty(record.ExternalId))
                            {
                                RunTime.Truth.InsertRecord(imported, imported.Id.ToString(), record.ExternalId, Parent.Id);
                            }
                            serializer.Serialize(successWriter, imported);
                            OutCount++;
                        }
                    }
                }

                successWriter.WriteEndElement();
                failWriter.WriteEndElement();
            }

            LastResult = progress.Cancelled ? ResultCode.Cancelled : (ErrorCount == 0 || OutCount > 0 ? ResultCode.Success : ResultCode.Fail);
            return SuccessFile.ToTaskReturnFile();
        }

        private void Failed(TQuaberia record, XmlWriter failWriter, XmlSerializer serializer)
        {
            _log.Error($"Failed to import the {GetFriendlyRecordId(record)}: {string.Join(", ", record.Errors.Select(e => e.Message))}");
            serializer.Serialize(failWriter, record);
            ErrorCount++;
        }

        #endregion RunXeroInternal
    }
}
