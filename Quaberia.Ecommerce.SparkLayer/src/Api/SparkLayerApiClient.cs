using System;
using System.Collections.Generic;
using Quaberia.Ecommerce.SparkLayer.Model;
using Quaberia.Ecommerce.SparkLayer.Objects;

namespace Quaberia.Ecommerce.SparkLayer.Api
{
    /// <summary>
    /// Client of the SparkLayer API (v1) of the connection's site. Each request takes the
    /// connection's access token, which the connection renews once it has expired.
    /// </summary>
    public class SparkLayerApiClient
    {
        private readonly SparkLayerConnection _connection;

        public SparkLayerApiClient(SparkLayerConnection connection)
        {
            _connection = connection;
            PriceLists = new PriceListsApi(this);
            Pricing = new PricingApi(this);
        }

        public PriceListsApi PriceLists { get; private set; }

        public PricingApi Pricing { get; private set; }

        internal T Send<T>(string method, string path, object body = null)
        {
            return ApiRequest.Send<T>(method, _connection.BaseUrl + "api/v1/" + path, _connection.SiteId, _connection.GetAccessToken(), body, _connection);
        }
    }

    /// <summary>
    /// The price lists of the site, addressed by slug.
    /// </summary>
    public class PriceListsApi
    {
        private readonly SparkLayerApiClient _client;

        internal PriceListsApi(SparkLayerApiClient client)
        {
            _client = client;
        }

        public List<PriceList> ListPriceLists()
        {
            return _client.Send<List<PriceList>>("GET", "price-lists");
        }

        public PriceList CreatePriceList(PriceList priceList)
        {
            return _client.Send<PriceList>("POST", "price-lists", priceList);
        }

        public PriceList UpdatePriceList(PriceList priceList)
        {
            return _client.Send<PriceList>("PATCH", "price-lists/" + Uri.EscapeDataString(priceList.Slug), priceList);
        }

        public void DeletePriceList(string slug)
        {
            _client.Send<object>("DELETE", "price-lists/" + Uri.EscapeDataString(slug));
        }
    }

    /// <summary>
    /// The pricing of each SKU across the price lists.
    /// </summary>
    public class PricingApi
    {
        private readonly SparkLayerApiClient _client;

        internal PricingApi(SparkLayerApiClient client)
        {
            _client = client;
        }

        public List<PriceListPricing> GetProductPricingBySku(string sku)
        {
            return _client.Send<List<PriceListPricing>>("GET", "pricing/" + Uri.EscapeDataString(sku));
        }

        public List<PriceListPricing> UpdateProductPricingBySku(string sku, List<PriceListPricing> pricing)
        {
            return _client.Send<List<PriceListPricing>>("PUT", "pricing/" + Uri.EscapeDataString(sku), pricing);
        }
    }
}
