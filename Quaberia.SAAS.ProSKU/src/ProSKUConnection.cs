/*
 * Holds the company reference the user enters and, on each test, builds the web client that the
 * tasks reuse for their requests. TestConnection must run before any task request, because it
 * creates ProSKUClient and adds the Company-Reference header.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.SAAS.ProSKU.Properties;
using System.Net;

namespace Quaberia.SAAS.ProSKU
{
    [Serializable]
    [ConnectionTypeName(Consts.Connector)]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your company reference", typeof(Resources), nameof(Resources.ProSKULogo))]
    [HelpLink(Consts.HelpLinks.Connection)]
    public class ProSKUConnection : Connection
    {
        [DisplayName("Company Reference")]
        [Description("The company reference provided by ProSKU.")]
        public string CompanyReference { get; set; }


        /// <summary>
        /// XmlIgnore keeps the live client out of the serialized connection settings; it stays null
        /// until TestConnection has run.
        /// </summary>
        [XmlIgnore]
        public WebClient ProSKUClient;

        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;
            if (string.IsNullOrEmpty(CompanyReference))
            {
                errorMsg = "Please make sure you have entered a company reference.";
                return false;
            }

            ProSKUClient = new WebClient();
            ProSKUClient.Headers.Set("Content-Type", "application/xml");
            ProSKUClient.Headers.Add("Company-Reference", CompanyReference);

            var response = ProSKUClient.DownloadString(string.Format(Consts.ApiUrl, "test"));
            // Any reply body containing Success passes, and otherwise the whole body becomes the
            // error message. An HTTP error status throws instead, which RunInternal reports as
            // Break.
            if (!response.Contains("Success"))
            {
                errorMsg = response;
                return false;
            }
            
            return true;
        }
    }
}
