/*
 * Imports subscriber records read from the input file into the list given by ListApiKey through
 * the Campaign Monitor API client. RunCampaignMonitorInternal deserializes the records and builds
 * one Subscriber client for the list. It then picks a single import call or a chunked loop,
 * depending on the record count. Both paths route each CreatesendException through LogError
 * together with a shared failed list. That list is then serialized to the response file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Email.CampaignMonitor.Objects;
using createsend_dotnet;

namespace Quaberia.Email.CampaignMonitor
{
    [HelpLink("campaign-monitor/import-subscribers.html")]
    public class UploadSubscribers : CampaignMonitorBase
    {
        [Category("List Settings")]
        [DisplayName("List API Key")]
        [Description("The API Key of the target list.")]
        public QuaberiaObject ListApiKey { get; set; }

        [Category("List Settings")]
        [DisplayName("Resubscribe")]
        [Description("Set to true to resubscribe imported records.")]
        public bool Resubscribe { get; set; }

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing records you wish to import.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Response File")]
        [Description("Records that fail to import will be written to this file.")]
        public QuaberiaObject ResponseFile { get; set; }

        public UploadSubscribers()
        {
            Name = "Import Subscribers";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ResponseFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("campaign_monitor_{0}_response.xml", "subscribers"));
            Resubscribe = false;
        }

        /// <summary>
        /// Returns an empty QuaberiaObject; the only output of a run is the response file written
        /// below.
        /// </summary>
        protected override QuaberiaObject RunCampaignMonitorInternal(IProgress progress, ILog log, QuaberiaObject input, ApiKeyAuthenticationDetails auth)
        {
            var rtn = new QuaberiaObject();

            var inputFile = (string)InputFile;
            var responseFile = (string)ResponseFile;
            var subscribers = SerializeHelper.Deserialize<List<SubscriberDetail>>(inputFile);
            var failed = new List<ErrorResult<BulkImportResults>>();

            var subscriber = new Subscriber(auth, (string)ListApiKey);

            // More than 1000 records are split into chunks, while a list of exactly 1000 or fewer
            // goes in one call.
            if (subscribers.Count > 1000)
            {
                ChunkedImport(subscriber, subscribers, log, failed);
            }
            else
            {
                Import(subscriber, subscribers, log, failed);
            }

            // The failed list is written even when no call failed, so the response file is
            // produced on every run that gets this far.
            SerializeHelper.Serialize(responseFile, failed);

            return rtn;
        }

        private void Import(Subscriber subscriber, List<SubscriberDetail> subscribers, ILog log, List<ErrorResult<BulkImportResults>> failed)
        {
            try
            {
                subscriber.Import(subscribers, Resubscribe);
            }
            catch (CreatesendException ex)
            {
                LogError(log, ex, failed);
            }
        }

        private void ChunkedImport(Subscriber subscriber, List<SubscriberDetail> subscribers, ILog log, List<ErrorResult<BulkImportResults>> failed)
        {
            var i = 0;
            // The key is the pre-incremented counter divided by 1000, so the first group holds
            // records 1 to 999 (key 0) and later groups hold 1000 each: 2500 records give chunks
            // of 999, 1000 and 501.
            foreach (var chunk in subscribers.GroupBy(sub => ++i / 1000))
            {
                try
                {
                    // Copies the chunk's range back out of the source list, starting at the index
                    // where the chunk's first record is found.
                    var list = subscribers.GetRange(subscribers.IndexOf(chunk.First()), chunk.Count());
                    subscriber.Import(list, Resubscribe);
                }
                catch (CreatesendException ex)
                {
                    // A failing chunk is logged into the failed list and the loop carries on with
                    // the next chunk.
                    LogError(log, ex, failed);
                }
            }
        }
    }
}
