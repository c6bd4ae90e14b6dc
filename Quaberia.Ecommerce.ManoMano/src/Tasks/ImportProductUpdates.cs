using RestSharp;
using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.ManoMano.API;
using Quaberia.Ecommerce.ManoMano.API.Model;
using Quaberia.Ecommerce.ManoMano.API.Model.Offers;

namespace Quaberia.Ecommerce.ManoMano.Tasks
{
    [HelpLink("mano-mano/import-product-updates.html")]
    /// <summary>
    /// This task imports product price and stock updates to Mano Mano.
    /// </summary>
    [Task("Import Product Updates", "Workflow")]
    public class ImportProductUpdates : BaseManoManoImportTask<ProductUpdate>
    {
        #region Constructors

        /// <summary>
        /// Instantiates a new instance of the ImportProductUpdates class.
        /// </summary>
        public ImportProductUpdates() : base("product_updates")
        {
            this.Name = "Import Product Updates";
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Generates a ManoManoRestRequest object ready to send to Mano Mano.
        /// </summary>
        /// <returns></returns>
        protected override ManoManoRestRequest GenerateRequest()
        {
            // Create the offers object ready to send to Mano Mano with the current record.
            OfferUpdate offers = new OfferUpdate()
            {
                Offers = new List<Offer>()
                {
                    new Offer()
                    {
                        // Each record is sent alone, wrapped in one offer that carries the
                        // connection's seller contract.
                        ProductUpdates = new List<ProductUpdate>() {_currentRecord },
                        SellerContractID = Connection.SellerContractID
                    }
                }
            };

            // Create a new request from the appropriate resource.
            ManoManoRestRequest request = new ManoManoRestRequest(this.GetResource(), this.GetMethod());

            // Add the JSON body to the request.
            request.AddJsonBody(offers);

            return request;
        }

        /// <summary>
        /// This function will retrieve the unique ID of the record being imported and will use this throughout the import
        /// the aid logging etc.
        /// </summary>
        /// <returns></returns>
        protected override string GetIdentifier()
        {
            string base_result = base.GetIdentifier();
            if (!string.IsNullOrEmpty(base_result))
                return base_result;

            // SKU is the fallback, so log messages name the product when ExternalID is empty.
            return _currentRecord.SKU;
        }
        
        protected override Method GetMethod()
        {
            // PATCH to the v2 offers resource, unlike the v1 resource used for export.
            return Method.Patch;
        }

        /// <summary>
        /// Gets the resource to exectue the call against.
        /// </summary>
        /// <returns></returns>
        protected override string GetResource()
        {
            return "api/v2/offer-information/offers";
        }

        /// <summary>
        /// Determines whether the record being imported is valid and should be continued into the import pipeline.
        /// </summary>
        /// <returns></returns>
        protected override bool IsValid()
        {
            // SKU is the unique identifier provided by Mano Mano and should be passed back to Mano Mano in the request.
            if (string.IsNullOrEmpty(_currentRecord.SKU))
            {
                LogError("The 'SKU' must be provided in order to find a matching product in Mano Mano.");
                return false;
            }

            // If no Price or no Stock quantities are provided there is no point in sending the request to Mano Mano as it won't do anything.
            if((_currentRecord.Price == null || _currentRecord.Price.PriceIncludingVAT == null) &&
                (_currentRecord.Stock == null || _currentRecord.Stock.Quantity == null))
            {
                // A record passes if it has either a price including VAT or a stock quantity, e.g.
                // price set and stock null is sent. Both missing is rejected.
                LogError("Either the 'Price' or the 'Stock' must be provided in order to update the product in Mano Mano.");
                return false;
            }

            // The base check fills SellerContractID on the record itself. The request body also
            // carries the connection's value.
            return base.IsValid();
        }
        #endregion
    }
}
