/*
 * Downloads every record from one Xero read endpoint and writes them to one XML file.
 * RunXeroInternal opens the output and writes a root element. It then fetches records through
 * XeroApiHelper.GetData, using the subclass's GetEndpoint and the Filter text. SerializeRecords
 * runs the PostProcessXeroRecords hook, maps each record to TQuaberia, sets its external id and
 * writes it under the root. InCount counts the fetched records and OutCount counts the written
 * ones.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Extensions;
using Quaberia.SAAS.Xero.Helpers;
using Quaberia.SAAS.Xero.Interfaces;
using Xero.Api.Common;
using Xero.Api.Infrastructure.Interfaces;

namespace Quaberia.SAAS.Xero
{
    /// <summary>
    /// Base for tasks that page records from one endpoint, map each to the TQuaberia type and write
    /// them all into a single XML file under one root element.
    /// </summary>
    public abstract class BaseXeroDownload<TQuaberia, IEndpoint, TEndpoint, TXero, TResponse> : BaseXeroTask
        where TQuaberia : CoreData, IHasId, IHasExternalId
        where IEndpoint : IXeroReadEndpoint<TEndpoint, TXero, TResponse>
        where TEndpoint : XeroReadEndpoint<TEndpoint, TXero, TResponse>, IEndpoint
        where TResponse : IXeroResponse<TXero>, new()
    {
        #region Task Properties

        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName("Filter")]
        [Description("Specify criteria to filter the data on e.g. Status==\"AUTHORISED\" AND Contact.Name.Contains(\"Peter\")")]
        public QuaberiaObject Filter { get; set; }

        #endregion Task Properties

        #region Constructors

        /// <summary>
        /// dataType only forms the default output file name; for example, "accounts" gives
        /// xero_export_accounts.xml.
        /// </summary>
        public BaseXeroDownload(string dataType) : base()
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("xero_export_{0}.xml", dataType));
            Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #endregion Constructors

        #region Abstract Methods

        public abstract IXeroReadEndpoint<TEndpoint, TXero, TResponse> GetEndpoint();

        #endregion Abstract Methods

        #region RunXeroInternal

        protected override QuaberiaObject RunXeroInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // One serializer for TQuaberia is reused for every record so it is built once per run.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(TQuaberia));
            // CloseOutput makes disposing the writer also close outStream. CheckCharacters = false
            // stops the writer from rejecting characters that are not valid in XML.
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings() { Indent = true, Encoding = RunTime.DefaultEncoding, CloseOutput = true, CheckCharacters = false };

            IMapper mapper = GetMapper<TQuaberia, TXero>();

            using (var outStream = OutputFile.OpenWrite("Output File"))
            using (var xmlWriter = XmlWriter.Create(outStream, xmlWriterSettings))
            {
                // The root name comes from the Xero model type, so Account records sit under
                // ArrayOfXeroAccount.
                xmlWriter.WriteStartElement(string.Format("ArrayOfXero{0}", typeof(TXero).Name));

                // GetEndpoint is passed as a delegate, not called here. GetData receives
                // Parent.Progress, the same object whose Cancelled flag decides LastResult below.
                var records = XeroApiHelper.GetData<IEndpoint, TEndpoint, TXero, TResponse>(Parent.Progress, log, GetEndpoint, (string)Filter);
                InCount += records.Count();

                SerializeRecords(records, mapper, xmlWriter, xmlSerializer);

                // The root is closed on every normal exit from the using block, so the file stays
                // well-formed around whatever records were written.
                xmlWriter.WriteEndElement();
            }

            // A cancelled run still returns the output file; only LastResult differs.
            LastResult = Parent.Progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;

            return OutputFile.ToTaskReturnFile();
        }

        private void SerializeRecords(IEnumerable<TXero> records, IMapper mapper, XmlWriter xmlWriter, XmlSerializer xmlSerializer)
        {
            PostProcessXeroRecords(records);
            
            foreach (TQuaberia record in records.Map<TXero, TQuaberia>(mapper))
            {
                // Records with an empty Id keep the ExternalId they had after mapping. All others
                // get one built from the Id text and the parent task's Id.
                if (record.Id != Guid.Empty)
                {
                    record.ExternalId = RunTime.Truth.GetExternalId(record, record.Id.ToString(), Parent.Id);
                }

                xmlSerializer.Serialize(xmlWriter, record);

                OutCount++;
            }
        }

        /// <summary>
        /// Hook that sees the raw Xero records before mapping; the default does nothing.
        /// </summary>
        protected virtual void PostProcessXeroRecords(IEnumerable<TXero> records) { }

        #endregion RunXeroInternal
    }
}
