using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.SageEvolutionV7.Interface;
using Quaberia.ERP.SageEvolutionV7.Model;
using Quaberia.Core;

namespace Quaberia.ERP.SageEvolutionV7.Tasks
{
    /// <summary>
    /// Reads the records of the input file, saves each one into Sage through ProcessRecord and writes it
    /// to the success or the fail file. A failure in one record does not stop the rest.
    /// </summary>
    public abstract class BaseImportTask<T, TSage> : BaseSageEvolutionTask where T : BaseSageEvolutionObject
    {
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

        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public BaseImportTask(string fileDataType)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format(Consts.Default.SuccessFileFormat, fileDataType));
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format(Consts.Default.FailFileFormat, fileDataType));
        }

        protected override QuaberiaObject RunSageEvolutionInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            var xmlWriterSettings = new XmlWriterSettings() { CloseOutput = true, Indent = true };

            using (var inputStream = InputFile.OpenRead("Input File"))
            using (var successWriter = XmlWriter.Create(SuccessFile.OpenWrite("Success File"), xmlWriterSettings))
            using (var failWriter = XmlWriter.Create(FailFile.OpenWrite("Fail File"), xmlWriterSettings))
            {
                WriteStartList(successWriter, typeof(T));
                WriteStartList(failWriter, typeof(T));

                var records = SerializeStreamHelper.Deserialize<List<T>>(inputStream, GetListRootElement(typeof(T)));
                InCount = records.Count;

                if (!PreValidateSettings())
                {
                    LastResult = ResultCode.Fail;
                    return new QuaberiaObject();
                }

                foreach (var record in records)
                {
                    if (progress.Cancelled)
                        break;
                    try
                    {
                        log.Debug("Importing " + record.GetFriendlyIdentifier());
                        if (PreventReprocessing && !string.IsNullOrEmpty(record.ExternalId) && RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId, Parent.Id))
                        {
                            LogError(record, "The " + record.GetFriendlyIdentifier() + " has already been processed");
                            xmlSerializer.Serialize(failWriter, record);
                            ErrorCount++;
                        }
                        else if (PreValidateRecord(record))
                        {
                            TSage sageRecord = ProcessRecord(record);
                            PostProcessRecord(record, sageRecord);
                            RunTime.Truth.InsertRecord(record, record.InternalId, record.ExternalId, Parent.Id);
                            xmlSerializer.Serialize(successWriter, record);
                            OutCount++;
                        }
                        else
                        {
                            xmlSerializer.Serialize(failWriter, record);
                            ErrorCount++;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError(record, ex.Message);
                        xmlSerializer.Serialize(failWriter, record);
                        ErrorCount++;
                    }
                    finally
                    {
                        progress.Update((int)((OutCount + ErrorCount) * 100.0 / InCount));
                    }
                }

                successWriter.WriteEndElement();
                failWriter.WriteEndElement();
            }

            if (progress.Cancelled)
                LastResult = ResultCode.Cancelled;
            else if (InCount == 0)
                LastResult = ResultCode.SuccessNoData;
            else if (OutCount == 0)
                LastResult = ResultCode.NoRecordsProcessed;
            else
                LastResult = ResultCode.Success;

            return SuccessFile.ToTaskReturnFile();
        }

        protected virtual bool PreValidateSettings()
        {
            return true;
        }

        protected virtual bool PreValidateRecord(T record)
        {
            return true;
        }

        protected abstract TSage ProcessRecord(T input);

        protected virtual void PostProcessRecord(T input, TSage sageRecord)
        {
        }

        protected void LogError(T record, string message)
        {
            Parent.Log.Error("Failed to import the " + record.GetFriendlyIdentifier() + ": " + message);
            if (record.Errors == null)
                record.Errors = new List<Error>();
            record.Errors.Add(new Error(message));
        }

        protected void LogWarning(T record, string message)
        {
            Parent.Log.Warning("The " + record.GetFriendlyIdentifier() + ": " + message);
        }

        /// <summary>
        /// Sets a Sage field from the record when the record gives it; otherwise copies Sage's value back
        /// to the record.
        /// </summary>
        protected void SetField<TValue>(TValue value, Action<TValue> setSage, Func<TValue> getSage, Action<TValue> setRecord, string name)
        {
            if (value != null)
                setSage(value);
            else
                setRecord(getSage());
        }

        /// <summary>
        /// Sets a Sage field from the record, or from the default when the record leaves it out, and
        /// keeps the value used on the record.
        /// </summary>
        protected void SetField<TValue>(TValue? value, TValue defaultValue, Action<TValue?> setSage, Action<TValue?> setRecord) where TValue : struct
        {
            TValue? used = value ?? defaultValue;
            setSage(used);
            setRecord(used);
        }

        protected void SetField<TValue>(TValue value, TValue defaultValue, Action<TValue> setSage, Action<TValue> setRecord) where TValue : class
        {
            TValue used = value ?? defaultValue;
            setSage(used);
            setRecord(used);
        }

        /// <summary>
        /// Looks up the Sage object a lookup names and sets it; an unknown name fails the record.
        /// </summary>
        protected void SetLookupField<TValue>(ILookupObject lookup, Func<string, TValue> find, Action<TValue> setSage, string name)
        {
            if (string.IsNullOrEmpty(lookup?.LookupValue))
                return;
            TValue value = find(lookup.LookupValue);
            if (value == null || (value is int id && id == -1))
                throw new Exception($"No {name} was found in Sage matching '{lookup.LookupValue}'");
            setSage(value);
        }
    }
}
