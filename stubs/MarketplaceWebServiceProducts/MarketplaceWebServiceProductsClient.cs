// Stands in for Amazon's MWS Products client library (MarketplaceWebServiceProducts, API version
// 2011-10-01), for the one call the connector makes: GetMatchingProductForId, sent signed to
// <ServiceURL>/Products/2011-10-01; each result keeps the Product and Error elements it was sent.
using System.Collections.Generic;
using MarketplaceWebServiceProducts.Model;
using MWSClientCsRuntime;

namespace MarketplaceWebServiceProducts
{
    public class MarketplaceWebServiceProductsConfig
    {
        public string ServiceURL { get; set; }
        public string ProxyHost { get; set; }
        public int ProxyPort { get; set; }
    }

    public class MarketplaceWebServiceProductsClient
    {
        private readonly MwsConnection _connection;

        public MarketplaceWebServiceProductsClient(string applicationName, string applicationVersion, string accessKey, string secretKey, MarketplaceWebServiceProductsConfig config)
        {
            _connection = new MwsConnection(accessKey, secretKey, applicationName, applicationVersion, config.ServiceURL, config.ProxyHost, config.ProxyPort);
        }

        public GetMatchingProductForIdResponse GetMatchingProductForId(GetMatchingProductForIdRequest request)
        {
            var p = new MwsParameters();
            p.Set("SellerId", request.SellerId);
            p.Set("MWSAuthToken", request.MWSAuthToken);
            p.Set("MarketplaceId", request.MarketplaceId);
            p.Set("IdType", request.IdType);
            p.SetList("IdList.Id", request.IdList?.Id);
            return MwsXml.Read<GetMatchingProductForIdResponse>(_connection.Call("/Products/2011-10-01", "2011-10-01", "GetMatchingProductForId", p).Xml);
        }
    }
}

namespace MarketplaceWebServiceProducts.Model
{
    public class IdListType
    {
        public List<string> Id { get; set; }
    }

    public class GetMatchingProductForIdRequest
    {
        public string SellerId { get; set; }
        public string MWSAuthToken { get; set; }
        public string MarketplaceId { get; set; }
        public string IdType { get; set; }
        public IdListType IdList { get; set; }
    }

    public class GetMatchingProductForIdResponse
    {
        public List<GetMatchingProductForIdResult> GetMatchingProductForIdResult { get; set; } = new List<GetMatchingProductForIdResult>();
    }

    public class GetMatchingProductForIdResult : AbstractMwsObject
    {
        public string Id { get; set; }
        public string IdType { get; set; }
        public string status { get; set; }
        public ProductList Products { get; set; }
        public Error Error { get; set; }
    }

    public class ProductList : AbstractMwsObject
    {
        public List<Product> Product { get; set; }
    }

    public class Product : AbstractMwsObject
    {
    }

    public class Error : AbstractMwsObject
    {
    }
}
