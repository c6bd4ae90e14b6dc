/*
 * Persistent connection that stores StoreFeeder credentials together with the current token and
 * its expiry. Open fetches a token through AuthenticationHelper, IsOpen reports whether that token
 * is still usable, and Close discards it so the next connect must authenticate again.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using RunTime = Quaberia.Core.RunTime;
using Quaberia.Ecommerce.StoreFeeder.UI;
using Quaberia.Ecommerce.StoreFeeder.Helpers;

namespace Quaberia.Ecommerce.StoreFeeder.Model
{
    [Serializable]
    [ConnectionTypeName("StoreFeeder")]
    [ConnectionEditor(typeof(StoreFeederConnectionEditor))]
    public class StoreFeederConnection : PersistentConnection
    {
        #region Properties

        public string Username { get; set; }

        public string Password { get; set; }

        public string ApiKey { get; set; }

        public string AccessToken { get; set; }

        public DateTime ExpiryDate { get; set; }

        public override bool IsOpen
        {
            get
            {
                // Compares against local time. A token whose ExpiryDate is 10:00 counts as closed
                // from 10:00 onward.
                return !string.IsNullOrEmpty(AccessToken) && ExpiryDate > DateTime.Now;
            }
        }

        #endregion

        #region Overridden Methods

        public override void Close()
        {
            // Clearing both values makes IsOpen false until Open succeeds again.
            AccessToken = "";
            ExpiryDate = DateTime.MinValue;
        }

        #endregion


        #region Protected Methods

        protected override bool Open(out string message)
        {
            var result = AuthenticationHelper.GetAccessToken(Username, Password, ApiKey);

            message = result.message;

            // On failure the previous token and expiry are left as they were.
            if (result.isValid)
            {
                AccessToken = result.accessToken;
                ExpiryDate = result.expiryDate;
            }

            return result.isValid;
        }

        #endregion
    }
}
