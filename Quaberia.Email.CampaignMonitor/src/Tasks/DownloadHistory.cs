/*
 * Defines a task that fetches one subscriber's history from a list and writes an XML file under
 * the root "ArrayOfUnsubscribed". The file holds the subscriber's email address once for every
 * action whose Event is exactly "Unsubscribe". Authentication details come from the
 * CampaignMonitorBase caller, and the output file is returned as the task result.
 */
using createsend_dotnet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using QuaberiaObjectType = Quaberia.Core.Objects.QuaberiaObjectType;

namespace Quaberia.Email.CampaignMonitor.Tasks
{
    public class DownloadHistory : CampaignMonitorBase
    {
        [Category("List Settings")]
        [DisplayName("List API Key")]
        [Description("The API Key of the target list.")]
        public QuaberiaObject ListApiKey { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("List Settings")]
        [DisplayName("Email Address")]
        [Description("Email address of the subscriber you wish to export.")]
        public QuaberiaObject EmailAddress { get; set; }

        /// <summary>
        /// The default output name becomes "campaign_monitor_export_history.xml".
        /// </summary>
        public DownloadHistory()
        {
            this.Name = "Download History";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "campaign_monitor_export_" + "history" + ".xml");
        }

        protected override QuaberiaObject RunCampaignMonitorInternal(IProgress progress, ILog log, QuaberiaObject input, ApiKeyAuthenticationDetails auth)
        {
            // The stream is opened before any API call and stays open while the history is read.
            // The using block disposes it even if a call throws.
            using (Stream s = OutputFile.OpenWrite("Output File"))
            {
                var unsubscribed = new List<string>();

                foreach (var history in new Subscriber(auth, ListApiKey).GetHistory(EmailAddress))
                {
                    foreach (var action in history.Actions)
                    {
                        // Ordinal, case-sensitive match. Two Unsubscribe actions in the history
                        // add the same address twice, and a history with none writes an empty
                        // array.
                        if (action.Event == "Unsubscribe")
                        {
                            unsubscribed.Add(EmailAddress);
                        }
                    }
                }

                SerializeStreamHelper.Serialize(s, unsubscribed, "ArrayOfUnsubscribed");
            }

            return OutputFile.ToTaskReturnFile();
        }
    }
}
