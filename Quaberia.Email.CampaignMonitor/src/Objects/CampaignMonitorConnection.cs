/*
 * Defines a serializable connection that holds a Campaign Monitor API key and plugs into the
 * host's connection framework through its attributes. CampaignMonitorConnectionEditor edits it,
 * and TestConnection reports whether it can be used.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Email.CampaignMonitor.UI;

using createsend_dotnet;

using Quaberia.Core;
using Net = createsend_dotnet;

namespace Quaberia.Email.CampaignMonitor.Objects
{
    /// <summary>
    /// Represents a CampaignMonitor Connection
    /// </summary>
    [Serializable]
    [ConnectionTypeName("Campaign Monitor")]
    [ConnectionEditor(typeof(CampaignMonitorConnectionEditor))]
    [HelpLink("campaign-monitor/connection.html")]
    public class CampaignMonitorConnection : Connection
    {
        /// <summary>
        /// Gets or sets the API Key
        /// </summary>
        [DisplayName("API Key")]
        public string api { get; set; }

        /// <summary>
        /// Only checks that a key is present; the key's format and whether the service accepts it
        /// are not examined.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(api);
        }

        /// <summary>
        /// Returns false with the "not valid" message when no key is set. Otherwise it reports
        /// success whenever the General object is constructed without throwing.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            var successfulConnect = false;
            errorMsg = "The connection to Campaign Monitor is not valid.";

            if (IsValid() == true)
            {
                // Both catch blocks rethrow, so any library failure reaches the caller instead of
                // becoming a false result.
                try
                {
                    var apiObject = new General(new ApiKeyAuthenticationDetails(api));
                    if (apiObject != null)
                    {
                        successfulConnect = true;
                        errorMsg = "You have successfully connected to Campaign Monitor";
                    }
                }
                catch (CreatesendException)
                {
                    throw;
                }
                catch (Exception)
                {
                    throw;
                }
            }

            return successfulConnect;
        }
    }
}
