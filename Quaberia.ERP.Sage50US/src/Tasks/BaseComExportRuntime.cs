/*
 * Exports records from Sage 50 US through the PeachwServer COM exporter and rewrites them as an
 * XML list of Z objects in OutputFile. RunSageInternal sets up an exporter for the subclass's
 * ImportObject, adds the subclass's field ids, and applies each entry in Filters. Sage then writes
 * a temporary export.xml into TaskDataDirectory, which is read back one C record at a time and
 * turned into Z by the subclass's ProcessRecord. Unless ExportType is All, Core.RunTime.Truth
 * decides whether a record is new or changed before it is written. InCount, OutCount and
 * LastResult are kept up to date on both the runtime and the task.
 */
namespace Quaberia.ERP.Sage50US.Tasks
{
    #region Refs

    using System;
    using System.Xml;
    using System.IO;
    using System.Collections.Generic;

    using Interop.PeachwServer;

    using Quaberia.Core.Objects;
    using Quaberia.ERP.Sage50US.Helpers;
    using Quaberia.Core.Interfaces;
    using Quaberia.ERP.Sage50US.Objects;
    using Quaberia.ERP.Sage50US.Objects.COM;
    using Sage.Peachtree.API;
    using Quaberia.Core.Extensions;
    using Quaberia.ERP.Sage50US.Extensions;
    using System.Xml.Serialization;

    #endregion

    /// <summary>
    /// C is the record type parsed from the COM export file and needs a parameterless constructor,
    /// Z is the type serialized to the output, and F is the enum used by the ComExportFilter
    /// entries in Filters.
    /// </summary>
    public abstract class BaseComExportRuntime<C, F, Z> : BaseTaskRuntime
        where C : BaseComObject, new()
        where F : Enum
        where Z : BaseObject
    {
        #region Properties

        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// All writes every processed record; any other value sends the record through
        /// Truth.HasChanged, with New passed as its third argument.
        /// </summary>
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// Each entry becomes one SetFilterValue call; ValueFrom and ValueTo are cast to string, so
        /// they must hold a string or null, and the list itself must not be null.
        /// </summary>
        public List<ComExportFilter<F>> Filters { get; set; }

        #endregion

        #region Methods

        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            // One serializer writes every record into the same XmlWriter, so records follow one
            // another under the list element opened by WriteStartList.
            var outputSerializer = new XmlSerializer(typeof(Z));
            // CloseOutput makes disposing the XmlWriter close outputStream as well; Indent puts
            // each element on its own indented line.
            var settings = new XmlWriterSettings()
            {
                CloseOutput = true,
                Indent = true
            };

            using (var outputStream = OutputFile.OpenWrite("Output File"))
            {
                using (var outputXml = XmlWriter.Create(outputStream, settings))
                {
                    // Opens the list element for Z; the WriteEndElement after the read loop closes
                    // it, so every serialized record becomes its child.
                    WriteStartList(outputXml, typeof(Z));

                    // Uses a fixed name in the task directory; the overwrite option set below
                    // replaces any file left by a previous run.
                    var exportFile = Path.Combine(TaskDataDirectory, "export.xml");

                    // Create exporter with right object type
                    var export = (Export)Connection.ComApp.CreateExporter(ImportObject);
                    // Fields to be exported are listed
                    export.ClearExportFieldList();
                    // The field list is cleared just before this, so only the ids returned by the
                    // subclass are exported.
                    var exportFieldIds = GetFieldIds();
                    foreach (var fieldId in exportFieldIds)
                    {
                        export.AddToExportFieldList(fieldId);
                    }
                    // Sets the flag to indicate whether the exported file will have a header line at the beginning or not
                    export.SetIncludeHeadersFlag(1);
                    export.SetFileExistsOption(peachwExpFileExistsOpt.PeachwExp_OverwriteExisting);
                    export.SetFileType(PeachwIEFileType.PeachwIE_TextFile);
                    // Sage writes to the same path that the StreamReader below opens once Export
                    // returns.
                    export.SetFilename(exportFile);

                    foreach (var filter in Filters)
                    {
                        // The operation is mapped to the COM enum by ConvertFilterOperationEnum,
                        // and the range bounds are passed as strings.
                        export.SetFilterValue(filter.FieldId, ConvertFilterOperationEnum(filter.Operation), (string)filter.ValueFrom, (string)filter.ValueTo);
                    }

                    log.Debug("Starting export");
                    // We start the export
                    export.Export();
                    log.Debug("Export complete, processing results");

                    // Progress jumps to 50 once Sage has written the file; it is not updated per
                    // record, and Complete is called after the loop.
                    progress.Update(50);

                    // The export file is decoded as Windows-1252 rather than the StreamReader's
                    // default UTF-8.
                    using (var exportReader = new StreamReader(exportFile, System.Text.Encoding.GetEncoding("Windows-1252")))
                    {
                        using (var exportXmlReader = new XmlTextReader(exportReader))
                        {
                            // The helper returns null when no record remains, which ends the loop;
                            // an empty export therefore leaves InCount at 0.
                            C exportedRecord = ComHelper.ReadNextRecordFromExportFile<C>(exportXmlReader);
                            while (exportedRecord != null)
                            {
                                // Every record read is counted here, including ones ProcessRecord
                                // rejects by returning null; only unchanged records are uncounted
                                // again below.
                                InCount++;

                                // Cancelling stops after the current record is counted but before
                                // it is processed; the list element is still closed afterwards, so
                                // the output remains well-formed XML.
                                if (progress.Cancelled) break;

                                // A null result skips the record without writing it and without
                                // decrementing InCount.
                                var record = ProcessRecord(exportedRecord);
                                if (record is not null)
                                {
                                    // Example: with ExportType Modified, HasChanged is called with
                                    // false as its third argument, and with New it gets true; with
                                    // All, Truth is not consulted and every record is written.
                                    if (ExportType == ExportTypeEnum.All || Core.RunTime.Truth.HasChanged(record, record.Key, ExportType == ExportTypeEnum.New, Parent.Id))
                                    {
                                        // The external id is fetched from Truth before
                                        // serializing, so the written record carries it.
                                        record.ExternalId = Core.RunTime.Truth.GetExternalId(record, record.Key, Parent.Id);
                                        outputSerializer.Serialize(outputXml, record);
                                        OutCount++;
                                    }
                                    else
                                    {
                                        // Unchanged records are taken out of InCount, so it ends
                                        // as the number written plus the number ProcessRecord
                                        // returned null for.
                                        InCount--;
                                    }
                                }

                                exportedRecord = ComHelper.ReadNextRecordFromExportFile<C>(exportXmlReader);
                            }
                        }
                    }

                    outputXml.WriteEndElement();
                }
            }

            if (!progress.Cancelled)
            {
                // Example: 10 records read, all unchanged, gives InCount 0 and NoRecordsProcessed;
                // a single written record gives Success.
                task.LastResult = LastResult = InCount > 0 ? ResultCode.Success : ResultCode.NoRecordsProcessed;
            }
            else
            {
                task.LastResult = LastResult = ResultCode.Cancelled;
            }

            progress.Complete();

            // OutputFile is returned even after cancellation, holding whatever was written before
            // the loop stopped.
            return OutputFile.ToTaskReturnFile();
        }

        // Gets a collection of fields
        protected abstract IEnumerable<short> GetFieldIds();

        protected abstract PeachwIEObj ImportObject { get; }

        // Processes record
        protected abstract Z ProcessRecord(C record);

        /// <summary>
        /// Pairs definitions with values by position, skipping disabled definitions while still
        /// consuming their index. Example: definitions A (enabled), B (disabled), C (enabled) with
        /// values "x","y","z" give A=x and C=z. Values beyond the definition count are ignored, and
        /// when fewer values than definitions are passed, the later definitions are left out.
        /// </summary>
        protected BaseObjectList<CustomField> GetCustomFields(CustomFieldDefinitionCollection customFields, params string[] customFieldValues)
        {
            var customFieldValueCollection = new BaseObjectList<CustomField>();
            for (int i = 0; i < customFields.Count; i++)
            {
                var fieldDefinition = customFields[i];
                if (fieldDefinition.Enabled && customFieldValues.Length > i)
                {
                    customFieldValueCollection.Add(new CustomField()
                    {
                        Name = fieldDefinition.Label,
                        Value = customFieldValues[i]
                    });
                }
            }

            return customFieldValueCollection;
        }

        /// <summary>
        /// NumOperations maps to PeachwIE_LastOperationType, and every other value, Equal included,
        /// falls through to PeachwIE_Equal.
        /// </summary>
        private PeachwIEFilterOperation ConvertFilterOperationEnum(FilterOperationEnum filter)
        {
            return filter switch
            {
                FilterOperationEnum.All => PeachwIEFilterOperation.PeachwIE_All,
                FilterOperationEnum.Mask => PeachwIEFilterOperation.PeachwIE_Mask,
                FilterOperationEnum.NotEqualTo => PeachwIEFilterOperation.PeachwIE_NotEqualTo,
                FilterOperationEnum.NumOperations => PeachwIEFilterOperation.PeachwIE_LastOperationType,
                FilterOperationEnum.Range => PeachwIEFilterOperation.PeachwIE_Range,
                _ => PeachwIEFilterOperation.PeachwIE_Equal,
            };
        }

        /// <summary>
        /// A null value passes through; otherwise Math.Round on a decimal rounds midpoints to even,
        /// so 2.345 at two places gives 2.34 and 2.355 gives 2.36.
        /// </summary>
        protected decimal? RoundNullableDecimal(decimal? value, int decimalPlaces)
        {
            if (value != null)
            {
                return Math.Round((decimal)value, decimalPlaces);
            }

            return null;
        }

        /// <summary>
        /// A null value passes through; otherwise the absolute value is returned, so -12.50 becomes
        /// 12.50.
        /// </summary>
        protected decimal? AbsNullableDecimal(decimal? value)
        {
            if (value != null)
            {
                return Math.Abs((decimal)value);
            }

            return null;
        }
        #endregion
    }
}
