/*
 * Defines the "Export Lists" workflow task, which fetches every list belonging to a client and
 * serializes the lists to an XML file. It logs how many lists were saved and returns the file as
 * the task result. Authentication details come from the CampaignMonitorBase caller.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.IO;
using Quaberia.Common.Serialization;
using Net = createsend_dotnet;
using System.ComponentModel;
using System.Collections.Generic;
using System;
using Quaberia.Core.Extensions;
using QuaberiaObjectType = Quaberia.Core.Objects.QuaberiaObjectType;
using Quaberia.Email.CampaignMonitor.Extensions;

namespace Quaberia.Email.CampaignMonitor.Tasks
{
    [Task("Export Lists", "Workflow")]
    [HelpLink("campaign-monitor/export-lists.html")]
    public class DownloadLists : CampaignMonitorBase
    {
        [Category("Client Settings")]
        [DisplayName("Client ID")]
        [Description("The Client ID of your account.")]
        public QuaberiaObject ClientID { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// The default output name becomes "campaign_monitor_export_lists.xml".
        /// </summary>
        public DownloadLists()
        {
            this.Name = "Export Lists";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "campaign_monitor_export_" + "lists" + ".xml");
        }

        protected override QuaberiaObject RunCampaignMonitorInternal(IProgress progress, ILog log, QuaberiaObject input, Net.ApiKeyAuthenticationDetails auth)
        {          
            using (Stream s = OutputFile.OpenWrite("Output File"))
            {
                var lists = new List<Net.BasicList>();

                // This check runs inside the using block, after the output stream has already been
                // opened. An empty or null Client ID throws, and nothing is serialized.
                if (string.IsNullOrEmpty(ClientID))
                {
                    throw new Exception("Please specify a valid Client ID in the task settings. This task setting is required to successfully establish a connection to Campaign Monitor.");
                }

                // Copies the returned lists into a List<BasicList> so that one collection is
                // serialized and counted.
                foreach (var list in new Net.Client(auth, ClientID).Lists())
                {
                   lists.Add(list);
                }

                SerializeStreamHelper.Serialize(s, lists);
                // Logs, for example, "3 lists saved to campaign_monitor_export_lists.xml".
                log.Info($"{lists.Count} {"lists"} saved to {Path.GetFileName(OutputFile)}");
            }
            return OutputFile.ToTaskReturnFile();
        }
    }
}
