/*
 * Shared base for the eBay tasks. It stores the connection selected in the task settings and
 * builds web service clients carrying credentials for a named eBay call. Connect has to succeed
 * first, because GetAPIInterfaceService and GetItem read the connection that Connect stores in
 * _connection.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.Services.Protocols;
using Quaberia.Common;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.Ebay
{
    [Serializable]
    [System("Ecommerce", "eBay")]
    public abstract class EbayBase : Task, ILicense, IConvertableConnectionTask<EbayConnection>
    {
        /// <summary>
        /// Set by Connect. It is null before Connect runs or when no connection is selected.
        /// </summary>
        protected EbayConnection _connection;

        [Category("Ebay Connection")]
        [DisplayName("Connection")]
        [Description("The connection to Ebay")]
        [Editor(typeof(ConnectionTypeEditor<EbayConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<EbayConnection> ConnectionPointer { get; set; }

        public EbayBase()
            : base()
        {
            Name = "eBay Base";
            ConnectionPointer = new ConnectionPointer<EbayConnection>();
        }

        /// <summary>
        /// Returns true only when a connection is selected and it passes IsValid, meaning it has a
        /// token that has not expired. On failure the reason is written to the parent's log, and
        /// the calling tasks then record ConnectionFailed.
        /// </summary>
        public bool Connect()
        {
            bool successful = false;

            _connection = ConnectionPointer.GetConnection(this.Parent.ConnectionService);
            if (_connection == null)
            {
                this.Parent.Log.Error(string.Format("No connection to {0} has been selected in the task settings.", "eBay"));
            }
            else if (!_connection.IsValid())
            {
                this.Parent.Log.Error(string.Format("The eBay connection selected is not valid, please check your connection details."));
            }
            else
            {
                successful = true;
            }
            return successful;
        }

        public static com.ebay.eBayAPIInterfaceService GetAPIInterfaceService(string method, EbayConnection connection)
        {
            // The URL's query string carries the call name, the site ID, the application ID and
            // the same version string the requests carry.
            string url = string.Format("{0}?callname={1}&siteid={2}&appid={3}&version={4}&routing=default", new object[]
            {
                connection.ServerUrl,
                method,
                Consts.SITE_ID,
                connection.ApplicationId,
                "1211"
            });
            com.ebay.eBayAPIInterfaceService service = new com.ebay.eBayAPIInterfaceService
            {
                Url = url,
                RequesterCredentials = new com.ebay.CustomSecurityHeaderType
                {
                    Credentials = new com.ebay.UserIdPasswordType
                    {
                        AppId = connection.ApplicationId,
                        DevId = connection.DeveloperId,
                        AuthCert = connection.CertificateId
                    }
                }
            };
            // The user token is attached as the auth token only when it is present.
            if (connection != null && !string.IsNullOrEmpty(connection.UserToken))
            {
                service.RequesterCredentials.eBayAuthToken = connection.UserToken;
            }
            return service;
        }

        /// <summary>
        /// Fetches one item with full detail and returns only the item from the response.
        /// DownloadOrders uses it to replace the item on each transaction.
        /// </summary>
        public com.ebay.ItemType GetItem(string itemId, bool includeItemSpecifics = false)
        {
            com.ebay.eBayAPIInterfaceService service = GetAPIInterfaceService("GetItem", this._connection);
            com.ebay.GetItemRequestType request = new com.ebay.GetItemRequestType();
            request.Version = "1211";
            request.ItemID = itemId;
            request.IncludeItemSpecifics = includeItemSpecifics;
            request.DetailLevel = new com.ebay.DetailLevelCodeType[] { com.ebay.DetailLevelCodeType.ReturnAll };
            return service.GetItem(request).Item;
        }
    }
}
