/*
 * Base for tasks that pull one kind of record from Shiptheory and write it to an XML output file.
 * RunShiptheoryInternal opens the file, writes a pluralised list root element, then calls the
 * subclass's RunExport, which hands each batch to SerializeRecords. The serializer and writer are
 * held in fields set just before RunExport, so SerializeRecords works only while RunExport is
 * running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Shiptheory.Model;

namespace Quaberia.SAAS.Shiptheory.Tasks
{
    public abstract class BaseExportTask<T> : BaseShiptheoryTask where T : BaseShiptheoryObject, new()
    {
        private XmlSerializer _xmlSerializer;
        private XmlWriter _xmlWriter;

        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        public BaseExportTask(string dataType)
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"shiptheory_export_{dataType}.xml");
        }

        protected override QuaberiaObject RunShiptheoryInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _xmlSerializer = new XmlSerializer(typeof(T));

            var xmlWriterSettings = new XmlWriterSettings()
            {
                CloseOutput = true,
                Indent = true,
            };

            using (var stream = OutputFile.OpenWrite("Output File"))
            using (_xmlWriter = XmlWriter.Create(stream, xmlWriterSettings))
            {
                WriteStartList(_xmlWriter, typeof(T));

                RunExport();

                // Closes the list root, and this also runs after a cancelled export, so the file
                // is still a complete XML document.
                _xmlWriter.WriteEndElement();
            }

            if (progress.Cancelled)
            {
                LastResult = ResultCode.Cancelled;
            }
            else
            {
                LastResult = ResultCode.Success;
            }

            // Exports whose RunExport never sets InCount report the number of records written as
            // their input count.
            if (InCount == 0)
            {
                InCount = OutCount;
            }

            return OutputFile.ToTaskReturnFile();
        }

        protected abstract void RunExport();

        protected void SerializeRecords(List<T> records)
        {
            foreach (var record in records)
            {
                // Records with an internal id get their matching external id for this parent
                // looked up before serialization, while records without one are written unchanged.
                if (!string.IsNullOrEmpty(record.InternalId))
                {
                    record.ExternalId = Core.RunTime.Truth.GetExternalId(record, record.InternalId, Parent.Id);
                }

                _xmlSerializer.Serialize(_xmlWriter, record);
                OutCount++;
            }
        }
    }
}
