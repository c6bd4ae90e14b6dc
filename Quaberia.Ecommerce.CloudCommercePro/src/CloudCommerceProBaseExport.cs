/*
 * Base for tasks that pull records from Cloud Commerce Pro and write them to an XML output file.
 * By the time RunCloudCommerceProInternal is entered, the inherited run has already tested the
 * connection. It opens the output file, calls InitialiseTask, and fetches the list through
 * CloudCommerceProExport. For each record it then looks up or assigns an external id in Truth,
 * inserts the record there and passes it to the CloudCommerceProFilterableExport hook. The full
 * list is serialized after the loop, and only after that is a single-record API fault turned into
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Common.Serialization;
using System.IO;

using AutoMapper;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;

namespace Quaberia.Ecommerce.CloudCommercePro
{
    public abstract class CloudCommerceProBaseExport<TObject, TListOfObject> : CloudCommerceProBase where TObject : IHasExternalId, IHasCustomFieldCollection where TListOfObject : List<TObject>
    {
        #region File Settings

        /// <summary>
        /// File containing records exported from Cloud Commerce Pro
        /// </summary>
        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName("Output File")]
        [System.ComponentModel.Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion

        /// <summary>
        /// The type text names the default output file, so "orders" gives
        /// cloud_commerce_pro_export_orders.xml.
        /// </summary>
        public CloudCommerceProBaseExport(string type)
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("cloud_commerce_pro_export_{0}.xml", type));
        }

        protected abstract TListOfObject CloudCommerceProExport();

        protected abstract string CloudCommerceProRecordFriendlyName();

        protected abstract string InternalId(TObject record);

        protected virtual void CloudCommerceProFilterableExport(TObject record) { }

        protected virtual void InitialiseTask() { }

        protected override void RunCloudCommerceProInternal()
        {
            // The output file is opened before InitialiseTask and the API call, so it is opened
            // even if the export later throws.
            using (Stream output = OutputFile.OpenWrite("Output File"))
            {
                // Export the records from CCP
                InitialiseTask();

                // Run API Call
                TListOfObject records = CloudCommerceProExport();

                for (int i = 0; i < records.Count; i++)
                {
                    TObject record = records[i];

                    string internalId = InternalId(record);

                    // The external id is looked up in Truth for this task's workflow and stored on
                    // the record before the insert, so the serialized output carries it.
                    record.ExternalId = Quaberia.Core.RunTime.Truth.GetExternalId(record, internalId, this.Parent.Id);

                    // Insert record to Truth
                    Quaberia.Core.RunTime.Truth.InsertRecord(record, internalId, record.ExternalId, this.Parent.Id);

                    CloudCommerceProFilterableExport(record);

                    // Progress is the share of records already handled: with 4 records it reports
                    // 0, 25, 50 and 75, and the final 100 is sent after the log line.
                    uint progress = (uint)(((float)i / records.Count) * 100);
                    Progress.Update((int)progress);
                }

                SerializeStreamHelper.Serialize(output, records);
                // OutCount is set and the file is written before the fault check, so a lone fault
                // record still ends up in the output file when the exception is thrown.
                this.OutCount = records.Count;

                // Throw exception if an API fault is returned
                if (records.Count == 1 && records[0] is IHasApiFaultCollection)
                {
                    IHasApiFaultCollection record = (IHasApiFaultCollection)records[0];
                    if (record.ApiFaults != null && record.ApiFaults.Count > 0)
                    {
                        throw new Exception(string.Format("API Fault: ({0}) {1} - {2}.", record.ApiFaults[0].ErrorCode, record.ApiFaults[0].ErrorCodeType, record.ApiFaults[0].Detail));
                    }
                }
            }

            Log.Debug(string.Format("Exported {0} {1} from Cloud Commerce Pro to {2}.", new object[]
            {
                this.OutCount,
                CloudCommerceProRecordFriendlyName(),
                OutputFile.ToTaskReturnFile()
            }));

            Progress.Update(100);
        }
    }
}
