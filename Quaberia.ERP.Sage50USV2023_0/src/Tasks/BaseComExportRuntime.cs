/*
 * Exports records from Sage 50 through its COM exporter and writes them to the task's output file
 * as XML. RunSageInternal sets up the exporter from the derived class's ImportObject, field ids
 * and the Filters list, then has Sage write a text file into TaskDataDirectory. It reads that file
 * back one record at a time as C and turns each into a Z with ProcessRecord. Unless ExportType is
 * All, Core.RunTime.Truth decides which results are written. The protected helpers handle custom
 * fields, rounding and absolute values for derived ProcessRecord code.
 */
using Interop.PeachwServer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Helpers;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects.COM;
using Sage.Peachtree.API;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// C is the record type read back from the Sage export file, F is the field enum used by
    /// Filters, and Z is the object written to the output XML.
    /// </summary>
    public abstract class BaseComExportRuntime<C, F, Z> : BaseTaskRuntime
        where C : BaseComObject, new()
        where F : Enum
        where Z : BaseObject
    {
        protected abstract PeachwIEObj ImportObject { get; }

        protected abstract IEnumerable<short> GetFieldIds ();

        protected abstract Z ProcessRecord (C record);

        public QuaberiaObject OutputFile { get; set; }

        public ExportTypeEnum ExportType { get; set; }

        public List<ComExportFilter<F>> Filters { get; set; }

        /// <summary>
        /// Nothing after writer.WriteEndElement writes to the output, so the output is finished
        /// before LastResult is set and the file is returned.
        /// </summary>
        protected override QuaberiaObject RunSageInternal<T> (T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            var serializer = new XmlSerializer (typeof (Z));

            // CloseOutput makes disposing the XmlWriter also close outputStream.
            var writerSettings = new XmlWriterSettings
            {
                CloseOutput = true,
                Indent = true
            };

            using (var outputStream = OutputFile.OpenWrite ("Output File"))
            using (var writer = XmlWriter.Create (outputStream, writerSettings))
            {
                WriteStartList (writer, typeof (Z));

                // Sage writes to the same export.xml on every run, and the OverwriteExisting
                // option below lets it replace the previous run's file.
                var filename = Path.Combine (TaskDataDirectory, "export.xml");
                var exporter = (Export)Connection.ComApp.CreateExporter (ImportObject);

                // The field list is cleared first so only the ids from GetFieldIds, in their
                // order, are exported.
                exporter.ClearExportFieldList ();

                foreach (var id in GetFieldIds ())
                    exporter.AddToExportFieldList (id);

                exporter.SetIncludeHeadersFlag (1);
                exporter.SetFileExistsOption (peachwExpFileExistsOpt.PeachwExp_OverwriteExisting);
                exporter.SetFileType (PeachwIEFileType.PeachwIE_TextFile);
                exporter.SetFilename (filename);

                // Each filter is passed to Sage as its field id, the mapped operation, and its
                // from and to values cast to string.
                foreach (var filter in Filters)
                    exporter.SetFilterValue (filter.FieldId, ConvertFilterOperationEnum (filter.Operation), (string)filter.ValueFrom, (string)filter.ValueTo);

                log.Debug ("Starting export");

                exporter.Export ();

                log.Debug ("Export complete, processing results");

                // The Sage export itself counts as the first half of the progress. The record loop
                // below does not update progress.
                progress.Update (50);

                // The export file is decoded as Windows-1252. With XmlResolver set to null the
                // reader does not resolve external resources that the file refers to.
                using (var fileStream = new StreamReader (filename, Encoding.GetEncoding ("Windows-1252")))
                using (var fileReader = new XmlTextReader (fileStream) { XmlResolver = null })
                {
                    var record = ComHelper.ReadNextRecordFromExportFile<C> (fileReader);

                    while (record != null)
                    {
                        InCount++;

                        // Cancelling stops reading, but the root element is still closed below, so
                        // the output stays well-formed XML.
                        if (progress.Cancelled)
                            break;
                        
                        var result = ProcessRecord (record);

                        if (result != null)
                        {
                            // With ExportType All, every non-null result is written. Otherwise
                            // Truth.HasChanged decides, and it is passed true only when ExportType
                            // is Modified.
                            if (ExportType == ExportTypeEnum.All || Core.RunTime.Truth.HasChanged (result, result.Key, ExportType == ExportTypeEnum.Modified, Parent.Id))
                            {
                                // The external id is looked up by result.Key and Parent.Id and set
                                // before serializing, so it appears in the output.
                                result.ExternalId = Core.RunTime.Truth.GetExternalId (result, result.Key, Parent.Id);
                                serializer.Serialize (writer, result);
                                OutCount++;
                            }
                            else
                                InCount--;
                        }

                        record = ComHelper.ReadNextRecordFromExportFile<C> (fileReader);
                    }
                }

                // Closes the element left open by WriteStartList.
                writer.WriteEndElement ();
            }

            if (!progress.Cancelled)
                task.LastResult = LastResult = InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
            else
                task.LastResult = LastResult = ResultCode.Cancelled;

            progress.Complete ();

            return OutputFile.ToTaskReturnFile ();
        }

        /// <summary>
        /// Pairs custom field definitions with values by position. A disabled definition still uses
        /// up its index. Example: with three definitions where the second is disabled and values
        /// ["a","b"], only the first is added (value "a"), the second is skipped, and the third has
        /// no value at index 2.
        /// </summary>
        protected BaseObjectList<CustomField> GetCustomFields (CustomFieldDefinitionCollection customFields, params string[] customFieldValues)
        {
            var result = new BaseObjectList<CustomField> ();

            for (int i = 0; i < customFields.Count; i ++)
            {
                var customField = customFields[i];

                if (customField.Enabled && customFieldValues.Length > i)
                    result.Add (new CustomField { Name = customField.Label, Value = customFieldValues[i] });
            }

            return result;
        }

        /// <summary>
        /// Maps the task's filter operation onto the Sage COM enum. NumOperations maps to
        /// LastOperationType, and any value not listed falls back to Equal.
        /// </summary>
        private PeachwIEFilterOperation ConvertFilterOperationEnum (FilterOperationEnum filter)
        {
            switch (filter)
            {
                case FilterOperationEnum.All:
                    return PeachwIEFilterOperation.PeachwIE_All;
                case FilterOperationEnum.Mask:
                    return PeachwIEFilterOperation.PeachwIE_Mask;
                case FilterOperationEnum.NotEqualTo:
                    return PeachwIEFilterOperation.PeachwIE_NotEqualTo;
                case FilterOperationEnum.NumOperations:
                    return PeachwIEFilterOperation.PeachwIE_LastOperationType;
                case FilterOperationEnum.Range:
                    return PeachwIEFilterOperation.PeachwIE_Range;
                default:
                    return PeachwIEFilterOperation.PeachwIE_Equal;
            }
        }

        /// <summary>
        /// A null value stays null. Math.Round on decimals rounds midpoints to even by default, so
        /// 2.345 to 2 places gives 2.34.
        /// </summary>
        protected decimal? RoundNullableDecimal (decimal? value, int decimalPlaces)
        {
            if (value.HasValue)
                return Math.Round(value.Value, decimalPlaces);

            return null;
        }

        /// <summary>
        /// A null value stays null, and otherwise the sign is dropped, so -12.50 becomes 12.50.
        /// </summary>
        protected decimal? AbsNullableDecimal(decimal? value)
        {
            if (value.HasValue)
                return Math.Abs(value.Value);

            return null;
        }
    }
}
