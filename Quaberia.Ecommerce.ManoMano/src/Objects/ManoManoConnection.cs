using System;
using System.ComponentModel;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Ecommerce.ManoMano.API;
using Quaberia.Ecommerce.ManoMano.Enums;

namespace Quaberia.Ecommerce.ManoMano.Objects
{
    /// <summary>
    /// The API key, environment and seller contract of one Mano Mano account.
    /// </summary>
    [Serializable]
    [ConnectionTypeName(Consts.ConnectorName)]
    public class ManoManoConnection : Connection
    {
        #region Properties

        [DisplayName(Consts.Settings.Connection.APIKey)]
        [Description(Consts.Settings.Connection.APIKeyDescription)]
        public string APIKey { get; set; }

        [DisplayName(Consts.Settings.Connection.Environment)]
        [Description(Consts.Settings.Connection.EnvironmentDescription)]
        public EnvrionmentType Environment { get; set; }

        [DisplayName(Consts.Settings.Connection.SellerContractID)]
        [Description(Consts.Settings.Connection.SellerContractIDDescription)]
        public long SellerContractID { get; set; }

        public string BaseURL => this.Environment == EnvrionmentType.Sandbox ? Consts.API.BaseURLSandbox : Consts.API.BaseURLLive;

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads one offer of the seller contract, so a wrong key or contract fails here.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = null;

            if (string.IsNullOrEmpty(this.APIKey))
            {
                errorMsg = $"The '{Consts.Settings.Connection.APIKey}' must be provided.";
                return false;
            }

            try
            {
                ManoManoRestRequest request = new ManoManoRestRequest(Consts.API.Resources.OffersV1, RestSharp.Method.Get);
                request.AddQueryParameter("seller_contract_id", this.SellerContractID.ToString());
                request.AddQueryParameter(Consts.API.Headers.PageSize, "1");
                new ManoManoClient(this).Execute(request);
                return true;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }

        #endregion
    }
}
