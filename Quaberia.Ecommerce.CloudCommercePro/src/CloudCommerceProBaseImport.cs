/*
 * Base for tasks that read serialized records from an input file and send each one to Cloud
 * Commerce Pro through the subclass's CloudCommerceProImport. Records are then split between a
 * success file and a fail file. Records that import are also inserted into Truth under their
 * internal and external ids. When PreventReprocessing is on, a record whose external id already
 * exists in Truth is failed without being sent. InCount, OutCount and ErrorCount are kept on the
 * task, and cancellation is checked before each record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using System.Drawing.Design;
using WorkflowHelper = Quaberia.Core.Task;
using Quaberia.Core;
using System.IO;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;

namespace Quaberia.Ecommerce.CloudCommercePro
{
    /// <summary>
    /// Imports Records to Cloud Commerce Pro.
    /// 
    /// Serialisation happens in the RunCloudCommerceProInternal method.
    /// </summary>
    public abstract class CloudCommerceProBaseImport<TObject, TListOfObject> : CloudCommerceProBase
        where TObject : IHasExternalId, IHasErrorCollection, new()
        where TListOfObject : List<TObject>, new()
    {
        #region Task Settings

        #region File Settings

        /// <summary>
        /// File containing records that were not successfully imported into Cloud Commerce Pro
        /// </summary>
        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName("Fail File")]
        [System.ComponentModel.Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Serialized Records
        /// </summary>
        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName("Input File")]
        [System.ComponentModel.Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// When true, each record's ExternalId is looked up in Truth for this workflow before it is
        /// imported.
        /// </summary>
        [System.ComponentModel.Category("Import Settings")]
        [System.ComponentModel.DisplayName("Prevent Reprocessing")]
        [System.ComponentModel.Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        /// <summary>
        /// File containing Cloud Commerce Pro records successfully imported into Cloud Commerce Pro
        /// </summary>
        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName("Success File")]
        [System.ComponentModel.Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        #endregion

        #endregion

        #region Task Implementation

        protected bool ApiFaults;

        protected bool ErrorMessage;

        /// <summary>
        /// The type text names all three default files: "orders" gives
        /// cloud_commerce_pro_import_orders.xml, plus _success and _fail variants of that name.
        /// </summary>
        public CloudCommerceProBaseImport(string type)
        {
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("cloud_commerce_pro_import_{0}_fail.xml", type));
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("cloud_commerce_pro_import_{0}.xml", type));
            PreventReprocessing = false;
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("cloud_commerce_pro_import_{0}_success.xml", type));
        }

        /// <summary>
        /// Returns true when the record was accepted. False sends the record to the fail file with
        /// no logged message, while a thrown exception also logs its message.
        /// </summary>
        protected abstract bool CloudCommerceProImport(TObject record);

        protected abstract string InternalId(TObject record);

        protected override void RunCloudCommerceProInternal()
        {
            using (Stream input = InputFile.OpenRead("Input File"))
            using (Stream success = SuccessFile.OpenWrite("Success File"))
            using (Stream fail = FailFile.OpenWrite("Fail File"))
            {
                TListOfObject errors = new TListOfObject();
                // The whole input file is deserialized into memory before any record is sent.
                TListOfObject records = SerializeStreamHelper.Deserialize<TListOfObject>(input);
                TListOfObject passed = new TListOfObject();

                // total is a float, so i / total below is not integer division.
                float total;
                total = this.InCount = records.Count;

                for (int i = 0; i < records.Count(); i++)
                {
                    // On cancel the loop stops, and the remaining records are written to neither
                    // file.
                    if (Progress.Cancelled) { break; }

                    TObject record = records[i];

                    try
                    {
                        try
                        {
                            // Prevent duplicates
                            if (PreventReprocessing)
                            {
                                // Check whether the record has already been processed.
                                if (string.IsNullOrEmpty(record.ExternalId))
                                {
                                    Log.Warning("Failed to prevent reprocessing for record {0}: Missing ExternalId.");
                                }
                                // The Truth lookup runs even when ExternalId is empty; a match
                                // throws into the catch below, so the record lands in the fail
                                // file and ErrorCount rises.
                                if (Quaberia.Core.RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId, this.Parent.Id))
                                {
                                    throw new Exception(string.Format("Failed to import record {0}: This record has already been processed.", record.ExternalId));
                                }
                            }

                            // Import to Cloud Commerce Pro
                            if (CloudCommerceProImport(record))
                            {
                                // Write to Truth        
                                Quaberia.Core.RunTime.Truth.InsertRecord(record, InternalId(record), record.ExternalId, this.Parent.Id);

                                // Write successful import to success file
                                passed.Add(record);

                                // The Truth insert comes before this, so if that insert throws,
                                // the record is counted as an error even though the import call
                                // returned true.
                                this.OutCount++;

                                Log.Debug(string.Format("Successfully imported {0} to Cloud Commerce Pro.", record.ExternalId));
                            }
                            else
                            {
                                this.ErrorCount++;
                                errors.Add(record);
                            }
                        }
                        catch (Exception e)
                        {
                            this.ErrorCount++;
                            errors.Add(record);
                            Log.Error(e.Message);
                        }
                    }
                    finally
                    {
                        // Runs for every record, failures included: with 4 records it reports 0,
                        // 25, 50 and 75, and this method sends no final 100.
                        uint progress = (uint)((i / total) * 100);
                        Progress.Update((int)progress);
                    }
                }

                // Both files are written once the loop ends or is cancelled, even when a list is
                // empty.
                SerializeStreamHelper.Serialize(fail, errors);
                SerializeStreamHelper.Serialize(success, passed);
            }
        }

        #endregion
    }
}
