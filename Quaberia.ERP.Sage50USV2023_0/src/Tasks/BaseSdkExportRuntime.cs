/*
 * Streams a filtered list of Sage 50 SDK entities into a single XML file. Each entity is converted
 * by a derived class's ProcessRecord, and only the results that pass the export-type check are
 * kept. RunSageInternal opens the output, writes an ArrayOf root and loads the list through
 * LoadList and GetFilters. It then serializes each kept record with its external id and sets the
 * result code from InCount. InCount and OutCount are shared with the base runtime, which copies
 * them to the task afterwards.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// S is the SDK entity read from the company and Z is the exported object; derived classes
    /// supply GetList and ProcessRecord.
    /// </summary>
    public abstract class BaseSdkExportRuntime<S, Z> : BaseTaskRuntime where S : Entity where Z : BaseObject
    {
        public abstract EntityList<S> GetList();
        public abstract Z ProcessRecord(S record);
        public QuaberiaObject OutputFile { get; set; }

        public ExportTypeEnum ExportType { get; set; }

        public FieldFilterList Filters { get; set; }

        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Z));
            // CloseOutput makes disposing the writer close the stream as well.
            XmlWriterSettings settings = new XmlWriterSettings { CloseOutput = true, Indent = true };
            using (Stream stream = OutputFile.OpenWrite("Output File"))
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stream, settings))
                {
                    // The root is written by hand so that records can be serialized one at a time
                    // as they are read, rather than as a whole list.
                    WriteStartList(xmlWriter, typeof(Z));

                    EntityList<S> list = GetList();
                    LoadList(list);
                    // Counted after loading, so InCount reflects the filtered set.
                    InCount = list.Count;

                    foreach (S record in list)
                    {
                        if (progress.Cancelled)
                            break;

                        Z quaberiaRecord = ProcessRecord(record);

                        if (quaberiaRecord != null)
                        {
                            // With ExportType All every record is written; otherwise
                            // Truth.HasChanged decides, with its third argument true only for the
                            // New type.
                            if (ExportType == ExportTypeEnum.All || Core.RunTime.Truth.HasChanged(quaberiaRecord, quaberiaRecord.Key, ExportType == ExportTypeEnum.New, Parent.Id))
                            {
                                quaberiaRecord.ExternalId = Core.RunTime.Truth.GetExternalId(quaberiaRecord, quaberiaRecord.Key, Parent.Id);
                                serializer.Serialize(xmlWriter, quaberiaRecord);
                                OutCount++;
                            }
                            else
                            {
                                // Skipped records leave the total, so progress and the result
                                // count only records not skipped; e.g. 8 loaded, 2 unchanged and 3
                                // written give 3 / 6 * 100 = 50 percent.
                                InCount--;
                            }
                        }

                        // Guards the division once every record seen so far has been skipped and
                        // InCount has dropped to zero.
                        if (InCount != 0)
                            progress.Update((int)((double)OutCount / (double)InCount * 100));
                    }
                    // Closes the root; this also runs after a cancel, so the file is still closed
                    // properly.
                    xmlWriter.WriteEndElement();
                }
            }

            // Success if any record stayed counted, otherwise SuccessNoData.
            if (!progress.Cancelled)
                task.LastResult = LastResult = InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
            else
                task.LastResult = LastResult = ResultCode.Cancelled;

            progress.Complete();
            return OutputFile.ToTaskReturnFile();
        }

        private void LoadList(EntityList<S> list)
        {
            FilterExpression filter = GetFilters();
            if (filter != null)
            {
                LoadModifiers loadModifiers = LoadModifiers.Create();
                loadModifiers.Filters = filter;
                list.Load(loadModifiers);
            }
            else
            {
                list.Load();
            }
        }

        /// <summary>
        /// Returns null when no filter is set, which makes LoadList load everything; Filters must
        /// not be null here.
        /// </summary>
        protected virtual FilterExpression GetFilters()
        {
            return Filters.Filters.Count > 0 ? Filters.ToFilterExpression(typeof(S)) : null;
        }

        /// <summary>
        /// Copies each custom field as its key and the string form of its value.
        /// </summary>
        protected BaseObjectList<CustomField> GetCustomFields(CustomFieldValueCollection customFields)
        {
            BaseObjectList<CustomField> returnValue = new BaseObjectList<CustomField>();
            foreach (CustomFieldValue customField in customFields)
            {
                returnValue.Add(new CustomField
                {
                    Name = customField.Key,
                    Value = customField.Value.ToString()
                });
            }
            return returnValue;
        }
    }
}
