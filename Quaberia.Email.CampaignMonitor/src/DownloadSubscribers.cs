/*
 * Exports the subscribers of one Campaign Monitor list to an XML file. RunCampaignMonitorInternal
 * walks the list's five subscriber states in turn. For each state, GetSubscribers pages through
 * the API and feeds each page to ProcessPage. ProcessPage checks each subscriber against the truth
 * store, keyed by email address, list key and parent id, and yields only those the chosen export
 * type asks for. The kept records are serialized in one pass at the end, so nothing is written
 * until all states have been fetched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Email.CampaignMonitor.Objects;
using createsend_dotnet;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core;

namespace Quaberia.Email.CampaignMonitor
{
    [TaskAttribute(Consts.Task.DownloadSubscribers, "Workflow")]
    [HelpLink(Consts.HelpLink.DownloadSubscribers)]
    public class DownloadSubscribers : CampaignMonitorBase
    {
        public DownloadSubscribers()
        {
            Name = Consts.Task.DownloadSubscribers;
            DownloadSettings = new DownloadSettings();
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format(Consts.File.DownloadFileFormat, Consts.File.Type.Subscribers));
        }

        [Category(Consts.Setting.DownloadSettings)]
        [DisplayName("Records to Export")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public DownloadSettings DownloadSettings { get; set; }

        [Category(Consts.Category.List)]
        [DisplayName(Consts.Setting.ListApiKey)]
        [Description(Consts.Setting.ListApiKeyDescription)]
        public QuaberiaObject ListApiKey { get; set; }

        [Category("File Settings")]
        [DisplayName(Consts.Setting.DownloadBaseOutputFile)]
        [Description(Consts.Setting.DownloadBaseOutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }
        
        protected override QuaberiaObject RunCampaignMonitorInternal(IProgress progress, ILog log, QuaberiaObject input, ApiKeyAuthenticationDetails auth)
        {
            // The file is opened before the API key is checked. If the check throws, the using
            // block still disposes the stream and RunInternal records Fail.
            using (var outputStream = OutputFile.OpenWrite(Consts.Setting.DownloadBaseOutputFile))
            {

                // Configure XML output to not write properties with type "Date"
                var attribs = new XmlAttributes();
                // Renames the XML type for SubscriberDetail. Together with the Date override, this
                // applies wherever those types appear in the serialized graph.
                attribs.XmlType = new XmlTypeAttribute("CampaignMonitor_SubscriberDetail");

                var overrideDate = new XmlAttributes();
                overrideDate.XmlIgnore = true;

                var overrides = new XmlAttributeOverrides();
                overrides.Add(typeof(BasicSubscriber), "Date", overrideDate);
                overrides.Add(typeof(SubscriberDetail), attribs);

                var subscribersToSave = new List<QuaberiaSubscriberDetail>();

                var apiKey = (string)ListApiKey;
                if (string.IsNullOrEmpty(apiKey))
                {
                    throw new Exception($"Please specify a valid List API Key in the task settings. This task setting is required to successfully retrieve subscribers from the Campaign Monitor list.");
                }
                // Wraps the list id. Its Active, Bounced, Deleted, Unconfirmed and Unsubscribed
                // methods are passed below as the paged fetch function.
                var apiKeyWrapper = new List(auth, apiKey);

                // Each state gets a fifth of the progress bar: 0 to 20 for active, then 20 to 40,
                // and so on up to 100 for unsubscribed.
                GetSubscribers(0, 20, progress, ref subscribersToSave, apiKeyWrapper.Active);
                GetSubscribers(20, 40, progress, ref subscribersToSave, apiKeyWrapper.Bounced);
                GetSubscribers(40, 60, progress, ref subscribersToSave, apiKeyWrapper.Deleted);
                GetSubscribers(60, 80, progress, ref subscribersToSave, apiKeyWrapper.Unconfirmed);
                GetSubscribers(80, 100, progress, ref subscribersToSave, apiKeyWrapper.Unsubscribed);

                progress.Complete();
                OutCount = subscribersToSave.Count;
                SerializeStreamHelper.Serialize(outputStream, subscribersToSave, overrides: overrides);
                log.Info(string.Format(Consts.Info.DownloadInfo, subscribersToSave.Count, Consts.File.Type.Subscribers, Path.GetFileName((string)OutputFile)));
            }

            return OutputFile.ToTaskReturnFile();
        }


        // Goes through all paged results from the given getSubscribers function and appends them to the subscribers list. 
        //   Note that this function sets results per page to the maximum value supported by the Campaign Monitor C# API.
        private void GetSubscribers(int currentSubscribersProgressMin, int currentSubscribersProgressMax, IProgress progress, ref List<QuaberiaSubscriberDetail> subscribers, Func<DateTime, int, int, string, string, PagedCollection<SubscriberDetail>> retrieveCampaignMonitorSubscribers)
        {
            // Setup progress update.
            var zeroDate = new DateTime(1970, 1, 1);
            var resultsPerPage = Consts.Limit; // Set a higher results per page to minimize time spent waiting for CM to fetch paginated records.
            // The first page, fetched with the 1970 date filter and email ordering, also supplies
            // the totals that size the progress steps.
            PagedCollection<SubscriberDetail> subscribersPage = retrieveCampaignMonitorSubscribers(zeroDate, 1, resultsPerPage, "Email", "ASC");
            // Progress per record within this band; for example, 20 points over 2500 records gives
            // 0.008. With float division a zero total gives infinity instead of throwing, and an
            // empty page then makes no progress updates.
            var singleRecordProgress = (currentSubscribersProgressMax - (float)currentSubscribersProgressMin) / subscribersPage.TotalNumberOfRecords;
            var progressSoFar = currentSubscribersProgressMin;
            subscribers.AddRange(ProcessPage(progress, singleRecordProgress, progressSoFar, subscribersPage.Results));

            if (subscribersPage.NumberOfPages < 2)
            {
                return;
            }
            for (int page = 2; page <= subscribersPage.NumberOfPages; page++)
            {
                // Cancelling stops the remaining pages of this state. Later states still fetch
                // their first page, and whatever was gathered is serialized.
                if (progress.Cancelled)
                {
                    break;
                }
                // Moves the base past the prior full page: (int)(1000 * 0.008) = 8, so with 2500
                // records pages two and three start 8 and 16 above the band minimum.
                progressSoFar += (int)(resultsPerPage * singleRecordProgress); // Advance progress count up until prior page progress count.
                subscribersPage = retrieveCampaignMonitorSubscribers(zeroDate, page, resultsPerPage, "Email", "ASC");
                subscribers.AddRange(ProcessPage(progress, singleRecordProgress, progressSoFar, subscribersPage.Results));
            }
        }

        /// <summary>
        /// An iterator: its truth-store calls run only while AddRange in GetSubscribers enumerates
        /// it, one subscriber at a time.
        /// </summary>
        private IEnumerable<QuaberiaSubscriberDetail> ProcessPage(IProgress progress, float singleRecordProgress, int progressSoFar, List<SubscriberDetail> subscribers)
        {
            int i = 0;
            foreach (var subscriber in subscribers)
            {
                if (progress.Cancelled)
                {
                    break;
                }
                // The pre-increment counts the first record as one step, so the page's last record
                // reaches progressSoFar plus the page's full share.
                progress.Update(progressSoFar + (int)(++i * singleRecordProgress));

                TruthRecord previous = null;
                // A prior record for this address, in this list and profile, supplies the
                // ExternalId carried onto the new detail.
                previous = RunTime.Truth.GetTruthRecord(null, subscriber.EmailAddress, externalId: null, typeof(createsend_dotnet.SubscriberDetail).FullName, (string)ListApiKey, null, Parent.Id);// Email address doubles as internal ID.

                var subscriberDetail = new QuaberiaSubscriberDetail(subscriber) { ExternalId = previous?.ExternalId };
                bool hasChanged = false, isNew = false, addToList = false;
                if (previous == null)
                {
                    previous = new TruthRecord();
                    isNew = true;
                }
                // The record is rebuilt from the current detail each time. InternalId is the
                // trimmed NewEmailAddress, and ExternalId falls back to empty.
                previous.InternalId = subscriberDetail.NewEmailAddress.Trim();
                previous.ExternalId = subscriberDetail.ExternalId ?? string.Empty;
                previous.Collection = (string)ListApiKey;
                previous.Profile = Parent.Id;
                previous.ObjectInstance = subscriberDetail;
                previous.Type = Consts.Types.SubscriberDetailType;
                // The change check receives the populated record by reference and uses the same
                // list key and profile as the lookup.
                hasChanged = RunTime.Truth.HasChanged(ref previous, null, previous.InternalId, null, Consts.Types.SubscriberDetailType, (string)ListApiKey, false, Parent.Id);

                switch (DownloadSettings.ExportType)
                {
                    case ExportTypeEnum.Modified:
                        if (hasChanged)
                        {
                            addToList = true; // Changed.
                        }
                        else
                        {
                            // continue skips the yield, so Modified mode leaves out unchanged
                            // subscribers and New mode leaves out existing ones.
                            continue;
                        }
                        break;
                    case ExportTypeEnum.New:
                        if (isNew)
                        {
                            addToList = true; // New.
                        }
                        else
                        {
                            continue;
                        }
                        break;
                    case ExportTypeEnum.All:
                        addToList = true; // New or out of date.
                        break;
                }

                // Stays false for an export type outside the three cases, so that setting exports
                // nothing.
                if (addToList)
                {
                    yield return subscriberDetail; // Subscriber needs to be exported.
                }
            }
        }
    }
}
