/*
 * Extends the SP-API client with six API groups, each built with a reference back to this client,
 * and resolves the API type for a call. The short constructor chains to the full one, which sets
 * all six properties once; their setters are private, so callers cannot replace them.
 * SetCallInfoType matches CallInfo.Class against the API type names and hands any other name to
 * the base client.
 */
using Quaberia.Ecommerce.AmazonSellerCentral.Objects;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01;
using Quaberia.Ecommerce.AmazonSpApi.Objects;
using System;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Api
{
    public class AmazonSellerCentralClient : AmazonSpApiClient
    {

        public CatalogItemsApi CatalogItems { get; private set; }
        public FeedsApi Feeds { get; private set; }
        public FinancesApi Finances { get; private set; }
        public OrdersApi Orders { get; private set; }
        public ReportsApi Reports { get; private set; }
        public UploadsApi Uploads { get; private set; }

        /// <summary>
        /// Passes a new, empty list, so the base client receives no restricted resources.
        /// </summary>
        public AmazonSellerCentralClient(AmazonSellerCentralConnection connection, RegionEnum region) : this(connection, region, new List<RestrictedResource>())
        {
        }
        public AmazonSellerCentralClient(AmazonSellerCentralConnection connection, RegionEnum region, List<RestrictedResource> restrictedResources) : base(connection, region, restrictedResources)
        {
            // The base constructor has already run by this point, so each API object gets a fully
            // initialised client.
            CatalogItems = new CatalogItemsApi(this);
            Feeds = new FeedsApi(this);
            Finances = new FinancesApi(this);
            Orders = new OrdersApi(this);
            Reports = new ReportsApi(this);
            Uploads = new UploadsApi(this);
        }

        /// <summary>
        /// Each case label is the exact nameof text of its type, so the match is case-sensitive and
        /// a renamed API class still lines up with its label.
        /// </summary>
        public override void SetCallInfoType(CallInfo callInfo)
        {
            switch (callInfo.Class)
            {
                case nameof(CatalogItemsApi):
                    callInfo.Type = typeof(CatalogItemsApi);
                    break;
                case nameof(FeedsApi):
                    callInfo.Type = typeof(FeedsApi);
                    break;
                case nameof(FinancesApi):
                    callInfo.Type = typeof(FinancesApi);
                    break;
                case nameof(OrdersApi):
                    callInfo.Type = typeof(OrdersApi);
                    break;
                case nameof(ReportsApi):
                    callInfo.Type = typeof(ReportsApi);
                    break;
                case nameof(UploadsApi):
                    callInfo.Type = typeof(UploadsApi);
                    break;
                default:
                    // Names not handled here, including any added by the base client, are resolved
                    // by the base implementation.
                    base.SetCallInfoType(callInfo);
                    break;
            }
        }
    }
}
