using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;
using Quaberia.SAAS.RoyalMail.Api;
using Resources = Quaberia.SAAS.RoyalMail.Properties.Resources;

namespace Quaberia.SAAS.RoyalMail.Objects
{
    [ConnectionTypeName("Royal Mail")]
    
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your Client ID and Secret", typeof(Resources), nameof(Resources.RoyalMailLogo))]
    public class RoyalMailConnection : Core.Connections.Connection
    {
        [DisplayName("Client ID")]
        [Description("Enter the Client ID provided by Royal Mail")]
        public string ClientId { get; set; }

        [DisplayName("Client Secret")]
        [Description("Enter the Client Secret provided by Royal Mail")]
        [PasswordPropertyText(true)]
        public string ClientSecret { get; set; }

        public bool IsValid()
        {
            return !string.IsNullOrEmpty(ClientId) && !string.IsNullOrEmpty(ClientSecret);
        }

        public override bool TestConnection(out string errorMsg)
        {
            var client = new RoyalMailApiClient(this);

            if (!IsValid())
            {
                errorMsg = $"The Royal Mail connection is invalid. Please ensure both a Client ID and Client Secret are provided.";
                return false;
            }

            try
            {
                client.TrackingV2.GetSummary(new[] { "test" });
                errorMsg = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("E1142"))
                {
                    errorMsg = string.Empty;
                    return true;
                }

                errorMsg = ex.Message;
                return false;
            }
        }
    }
}
