/*
 * Holds the Company Id, username, password and API call tracking settings for a Sage Intacct
 * connection, and keeps them with the connection when it is saved. Open builds a client
 * configuration from these fields. It then tests that configuration by running a one-row customer
 * query, blocking until the query completes, and reports any failure through the out message.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Intacct.SDK;
using Intacct.SDK.Functions.Common;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.ERP.SageIntacct.Model;

namespace Quaberia.ERP.SageIntacct
{
    [Serializable]
    [ConnectionTypeName("Sage Intacct")]
    [ConnectionEditor(typeof(GenericConnectionEditor),
        "Please enter your Company Id, Username and Password",
        typeof(Properties.Resources), nameof(Properties.Resources.sage_intacct_logo_500))]
    public class SageIntacctConnection : PersistentConnection
    {
        [DisplayName("Company Id")]
        public string CompanyId { get; set; } = "";

        public string Username { get; set; } = "";

        [PasswordPropertyText(true)]
        public string Password { get; set; } = "";

        [DisplayName("Enable API Call Tracker")]
        public bool IsApiCallTrackerEnabled { get; set; } = false;

        [DisplayName("Warning Limit")]
        public int? WarningLimit { get; set; } = 10_000;

        [DisplayName("Recipient")]
        public string WarningEmailRecipient { get; set; }

        /// <summary>
        /// XmlIgnore keeps this configuration, which carries the password, out of XML
        /// serialization; it is assigned only inside Open.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public ClientConfig ClientConfig { get; private set; }

        [Browsable(false)]
        public MonthsApiCallsCollection Months { get; set; } = new MonthsApiCallsCollection();

        public override bool IsOpen => ClientConfig != null;

        public override void Close() { }

        protected override bool Open(out string message)
        {
            // This default message is returned when the query completes without throwing but the
            // success branch is not reached.
            message = "The connection could not be opened. Please check your credentials and try again.";

            ClientConfig = new ClientConfig
            {
                SenderId = "YOUR_SENDER_ID",
                SenderPassword = "YOUR_SENDER_PASSWORD",
                CompanyId = CompanyId,
                UserId = Username,
                UserPassword = Password
            };

            var client = new OnlineClient(ClientConfig);
            // Reading a single CUSTOMERID from one customer record is a minimal request that still
            // goes through authentication and a real read.
            var readFunction = new ReadByQuery
            {
                ObjectName = "CUSTOMER",
                PageSize = 1,
                Fields = { "CUSTOMERID" }
            };

            try
            {
                // Blocks until the request completes; a failure here is caught below with its own
                // message.
                var testTask = client.Execute(readFunction);
                testTask.GetAwaiter().GetResult();
                // Only the first result is examined because one function was sent; an empty result
                // list throws here and is handled by the catch.
                var testResult = testTask.Result.Results[0];

                // Throws for a non-success status, so rejected credentials reach the catch with
                // the API's error text.
                testResult.EnsureStatusSuccess();
                if (testResult != null)
                {
                    message = "";
                    return true;
                }
            }
            catch (Exception e)
            {
                message = "The connection could not be opened.\n\n" + e.Message + "\n\nPlease check your credentials and try again.";
            }
            return false;
        }
    }
}
