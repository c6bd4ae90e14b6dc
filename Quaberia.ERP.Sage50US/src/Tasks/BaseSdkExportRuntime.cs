/*
 * Streams Sage 50 US SDK entities of type S to an XML file as a list of Z objects. The inherited
 * Run calls RunSageInternal, which opens OutputFile and writes the list root. It then takes the
 * list from the subclass's GetList, loads it with any filters and passes each record through the
 * subclass's ProcessRecord. A mapped object is written only when ExportType is All or the Truth
 * store reports it changed. Progress, the in and out counts and LastResult are kept up to date
 * along the way.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// S is the SDK entity read from the company and Z the serialized object; subclasses supply
    /// only the list and the per-record mapping.
    /// </summary>
    public abstract class BaseSdkExportRuntime<S, Z> : BaseTaskRuntime where S : Entity where Z : BaseObject
    {
        public QuaberiaObject OutputFile { get; set; }
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// The filters to apply to the list
        /// </summary>
        public FieldFilterList Filters { get; set; }

        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            XmlSerializer quaberiaWriter = new XmlSerializer(typeof(Z));
            // CloseOutput makes disposing the XmlWriter close the file stream too, so the outer
            // using only disposes a stream that is already closed.
            XmlWriterSettings settings = new XmlWriterSettings()
            {
                CloseOutput = true,
                Indent = true
            };

            using (Stream fs = OutputFile.OpenWrite("Output File"))
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(fs, settings))
                {
                    WriteStartList(xmlWriter, typeof(Z));

                    var list = GetList();
                    // The list is loaded before InCount is read, so the count covers what Load
                    // returned, filtered or not.
                    LoadList(list);
                    InCount = list.Count;

                    foreach(S record in list)
                    {
                        if (progress.Cancelled)
                        {
                            // Leaving the loop still reaches WriteEndElement below, so a cancelled
                            // export is a well-formed file holding the records written so far.
                            break;
                        }

                        Z quaberiaObject = ProcessRecord(record);
                        if (quaberiaObject != null)
                        {
                            // With ExportType All every mapped record is written; otherwise
                            // Truth.HasChanged decides, given the record's Key, whether ExportType
                            // is New and the workflow id.
                            if (ExportType == ExportTypeEnum.All || Core.RunTime.Truth.HasChanged(quaberiaObject, quaberiaObject.Key, ExportType == ExportTypeEnum.New, Parent.Id))
                            {
                                // The external id is set before serialization so it is part of the
                                // written element.
                                quaberiaObject.ExternalId = Core.RunTime.Truth.GetExternalId(quaberiaObject, quaberiaObject.Key, Parent.Id);
                                quaberiaWriter.Serialize(xmlWriter, quaberiaObject);
                                OutCount++;
                            }
                            else
                            {
                                // A skipped record is taken out of InCount so progress and the
                                // final result count only written records; e.g. 10 loaded and 2
                                // unchanged ends with OutCount and InCount both 8, reporting 100.
                                InCount--;
                            }
                        }

                        // The guard avoids dividing by zero when every record so far was skipped;
                        // OutCount 3 of InCount 8 gives 37.5, reported as 37 after the int cast.
                        if(InCount > 0)
                            progress.Update((int)(((double)OutCount / (double)InCount) * 100));
                    }

                    // Closes the ArrayOf root element opened by WriteStartList.
                    xmlWriter.WriteEndElement();
                }
            }

            if (!progress.Cancelled)
            {
                // InCount reaches zero for an empty list or when every mapped record was skipped
                // as unchanged, and the result is then SuccessNoData.
                task.LastResult = LastResult = InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
            }
            else
            {
                task.LastResult = LastResult = ResultCode.Cancelled;
            }

            progress.Complete();

            return OutputFile.ToTaskReturnFile();
        }

        private void LoadList(EntityList<S> list)
        {
            FilterExpression filters = GetFilters();
            if (filters != null)
            {
                LoadModifiers modifiers = LoadModifiers.Create();
                modifiers.Filters = filters;
                list.Load(modifiers);
            }
            else
            {
                list.Load();
            }
        }

        public abstract EntityList<S> GetList();
        public abstract Z ProcessRecord(S record);

        protected virtual FilterExpression GetFilters()
        {
            // Filters must be set; an empty filter list yields null rather than an empty
            // expression, which makes LoadList call the plain Load.
            if (Filters.Filters.Count > 0)
            {
                return Filters.ToFilterExpression(typeof(S));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Copies each SDK custom field value into a CustomField, using its Key as the name and the
        /// value's ToString as text, in collection order.
        /// </summary>
        protected BaseObjectList<CustomField> GetCustomFields(CustomFieldValueCollection customFields)
        {
            var fields = new BaseObjectList<CustomField>();

            foreach(CustomFieldValue customFieldValue in customFields)
            {
                fields.Add(new CustomField()
                {
                    Name = customFieldValue.Key,
                    Value = customFieldValue.Value.ToString()
                });
            }

            return fields;
        }
    }
}
