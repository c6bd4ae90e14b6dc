/*
 * Holds the credentials and the short-lived token for the remote API, and performs the logon that
 * obtains that token. Open posts the username, password and supplier code to the logon endpoint,
 * using a client built on this same connection. It then stores the returned token and an expiry
 * one day ahead, and IsOpen reports open only until that expiry passes. The client's authenticator
 * reads Token from this object, so later requests carry whatever token the last successful Open
 * stored.
 */
using RestSharp;
using System;
using System.ComponentModel;
using System.Net;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.SAAS.DDTrackPlus.API;
using Quaberia.SAAS.DDTrackPlus.API.Model;
using Quaberia.SAAS.DDTrackPlus.API.Model.Logon;
using Quaberia.SAAS.DDTrackPlus.Enums;

namespace Quaberia.SAAS.DDTrackPlus.Model
{
    [ConnectionEditor(typeof(GenericConnectionEditor),
        "Please provide your DD Track username, password and supplier code.", 
        typeof(Properties.Resources), "ddtrack")]
    [ConnectionTypeName("DD Track+")]
    public class DDTrackPlusConnection : PersistentConnection
    {
        #region Properties
        public EnvironmentType Environment { get; set; }

        public string Username { get; set; }

        [PasswordPropertyText(true)]
        public string Password { get; set; }

        [DisplayName("Supplier Code")]
        public string SupplierCode { get; set; }

        [Browsable(false)]
        public string Token { get; set; }

        [Browsable(false)]
        public DateTime? ExpiryDate { get; set; }
        #endregion

        #region Overrides

        public override bool IsOpen
        {
            get
            {
                // No expiry means no logon has succeeded yet, so the connection counts as closed.
                if (!ExpiryDate.HasValue)
                    return false;

                return ExpiryDate.Value > DateTime.Now;
            }
        }

        /// <summary>
        /// All required fields must be set to valid values.
        /// </summary>
        private bool IsValid()
        {
            return (!string.IsNullOrEmpty(Username) &&
                !string.IsNullOrEmpty(Password) &&
                !string.IsNullOrEmpty(SupplierCode));
        }

        protected override bool Open(out string message)
        {
            // This default message is what the caller sees when any of the three required fields
            // is empty.
            message = "Please make sure you provide your DD Track credentials. This is your username, password and supplier code.";

            try
            {
                if (IsValid())
                {
                    var client = new DDTrackPlusClient(this);

                    var loginRequestOrder = new Authorise
                    {
                        Username = Username,
                        Password = Password,
                        SupplierCode = SupplierCode
                    };

                    // The sandbox environment uses the same path under a demo/ prefix.
                    var request = new RestRequest(Environment == EnvironmentType.Sandbox ? "demo/Logon" : "Logon", Method.Post)
                        .AddJsonBody(loginRequestOrder);

                    var response = client.Execute<DDTrackPlusResponse<Authorised>>(request);

                    if (response.StatusCode == System.Net.HttpStatusCode.OK &&
                        response.Data != null &&
                        response.Data.Record != null &&
                        !string.IsNullOrEmpty(response.Data.Record.Token))
                    {
                        Token = response.Data.Record.Token;
                        // The expiry is set locally to one day from now; it is not read from the
                        // response.
                        ExpiryDate = DateTime.Now.AddDays(1);
                        return true;
                    }

                    message = "There was an issue connecting to DD Track Plus with the credentials provided.";
                }

                return false;
            }
            catch (Exception ex)
            {
                // The client throws for rejected statuses, so API error messages reach the caller
                // through this path.
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Nothing is released: the token stays on the object until IsOpen turns false at expiry.
        /// </summary>
        public override void Close()
        {
            // No code needed here
        }

        #endregion
    }
}
