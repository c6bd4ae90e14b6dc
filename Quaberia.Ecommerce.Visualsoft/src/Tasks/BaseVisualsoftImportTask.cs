/*
 * Imports records of one type into Visualsoft from an XML file and splits the outcome into success
 * and fail files. RunVisualsoftInternal deserializes the whole input list and creates fresh
 * SuccessRecords and FailRecords lists. It then hands the records to the derived ProcessRecords,
 * which adds them to those lists and uses LogError to attach messages. Both lists are written
 * under the input's root element, counts are taken from them, and they are then set to null, so
 * they exist only while a run is in progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Visualsoft.Interfaces;
using Quaberia.Ecommerce.Visualsoft.Objects;

namespace Quaberia.Ecommerce.Visualsoft.Tasks
{
    public abstract class BaseVisualsoftImportTask<TCollection, TRecord> : BaseVisualsoftTask
        where TCollection : IVisualsoftList<TRecord>, new()
        where TRecord : BaseVisualsoftObject
    {
        #region Properties

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file to containing the records to import into Visualsoft.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to output successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to output records that failed to import to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Timeout")]
        [Description("The amount of time (in seconds) to wait for the Visualsoft API to respond to each request.")]
        public override int Timeout { get; set; }

        protected List<TRecord> SuccessRecords { get; private set; }
        protected List<TRecord> FailRecords { get; private set; }

        #endregion

        #region Constructors

        public BaseVisualsoftImportTask(string dataType)
        {
            // Input defaults to a PreviousValue object. Both outputs default to names built from
            // the data type; for example, "orders" gives visualsoft_import_orders_success.xml.
            InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"visualsoft_import_{dataType}_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"visualsoft_import_{dataType}_fail.xml");
        }

        #endregion

        #region Methods

        protected override QuaberiaObject RunVisualsoftInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // One root element name is used to read the input and to write both outputs, so a fail
            // file has the same shape as an input file.
            string recordType = GetXmlRootElement(typeof(TRecord));

            using (Stream inFile = InputFile.OpenRead("Input File"))
            {
                using (Stream successFile = SuccessFile.OpenWrite("Success File"))
                {
                    using (Stream failFile = FailFile.OpenWrite("Fail File"))
                    {
                        // The whole file is read into memory before any record is processed.
                        var records = SerializeStreamHelper.Deserialize<List<TRecord>>(inFile, recordType, null);

                        SuccessRecords = new List<TRecord>();
                        FailRecords = new List<TRecord>();

                        // InCount counts every deserialized record, while OutCount and ErrorCount
                        // come from the two lists, so a record put in neither list counts only
                        // toward InCount.
                        InCount = records.Count;

                        ProcessRecords(records);

                        SerializeStreamHelper.Serialize(successFile, SuccessRecords, recordType, null, null);
                        SerializeStreamHelper.Serialize(failFile, FailRecords, recordType, null, null);
                    }
                }
            }

            OutCount = SuccessRecords.Count;
            ErrorCount = FailRecords.Count;

            SuccessRecords = FailRecords = null;

            LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
            return SuccessFile.ToTaskReturnFile();
        }

        protected abstract void ProcessRecords(List<TRecord> records);

        /// <summary>
        /// Logs the error with the record's friendly identifier and appends it to the record's
        /// ERRORS list, creating that list on first use, so a record written to the fail file
        /// carries every message. It does not add the record to FailRecords; the caller does that.
        /// </summary>
        protected void LogError(TRecord record, string error)
        {
            Parent.Log.Error($"Error importing {GetFriendlyRecordIdentifier(record)}: {error}");

            if (record.ERRORS == null)
                record.ERRORS = new List<Error>();

            record.ERRORS.Add(new Error()
            {
                MESSAGE = error
            });
        }

        /// <summary>
        /// The default identifier is only the record type's friendly name; a derived task can
        /// override it to include a key.
        /// </summary>
        protected virtual string GetFriendlyRecordIdentifier(TRecord record)
        {
            return record.GetType().GetFriendlyName();
        }

        #endregion
    }
}
