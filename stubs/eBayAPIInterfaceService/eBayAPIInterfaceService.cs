// Stands in for the eBay trading API's SOAP proxy (the web reference com.ebay of the eBay connector,
// whose enums are in src/com/ebay/ebay.cs): a System.Web.Services SOAP client that posts each call,
// with the RequesterCredentials header, to the service URL and reads the answer into these types.
// Only the operations and members the connector uses are here.
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Ebay.com.ebay
{
    [WebServiceBinding(Name = "eBayAPISoapBinding", Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class eBayAPIInterfaceService : SoapHttpClientProtocol
    {
        private const string Ns = "urn:ebay:apis:eBLBaseComponents";

        public CustomSecurityHeaderType RequesterCredentials;

        [SoapHeader("RequesterCredentials", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetItemResponse", Namespace = Ns)]
        public GetItemResponseType GetItem([XmlElement(Namespace = Ns)] GetItemRequestType GetItemRequest)
        {
            return (GetItemResponseType)Invoke("GetItem", new object[] { GetItemRequest })[0];
        }

        [SoapHeader("RequesterCredentials", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetSellerListResponse", Namespace = Ns)]
        public GetSellerListResponseType GetSellerList([XmlElement(Namespace = Ns)] GetSellerListRequestType GetSellerListRequest)
        {
            return (GetSellerListResponseType)Invoke("GetSellerList", new object[] { GetSellerListRequest })[0];
        }

        [SoapHeader("RequesterCredentials", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetOrdersResponse", Namespace = Ns)]
        public GetOrdersResponseType GetOrders([XmlElement(Namespace = Ns)] GetOrdersRequestType GetOrdersRequest)
        {
            return (GetOrdersResponseType)Invoke("GetOrders", new object[] { GetOrdersRequest })[0];
        }

        [SoapHeader("RequesterCredentials", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetMyeBaySellingResponse", Namespace = Ns)]
        public GetMyeBaySellingResponseType GetMyeBaySelling([XmlElement(Namespace = Ns)] GetMyeBaySellingRequestType GetMyeBaySellingRequest)
        {
            return (GetMyeBaySellingResponseType)Invoke("GetMyeBaySelling", new object[] { GetMyeBaySellingRequest })[0];
        }

        [SoapHeader("RequesterCredentials", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ReviseInventoryStatusResponse", Namespace = Ns)]
        public ReviseInventoryStatusResponseType ReviseInventoryStatus([XmlElement(Namespace = Ns)] ReviseInventoryStatusRequestType ReviseInventoryStatusRequest)
        {
            return (ReviseInventoryStatusResponseType)Invoke("ReviseInventoryStatus", new object[] { ReviseInventoryStatusRequest })[0];
        }

        [SoapHeader("RequesterCredentials", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetSessionIDResponse", Namespace = Ns)]
        public GetSessionIDResponseType GetSessionID([XmlElement(Namespace = Ns)] GetSessionIDRequestType GetSessionIDRequest)
        {
            return (GetSessionIDResponseType)Invoke("GetSessionID", new object[] { GetSessionIDRequest })[0];
        }

        [SoapHeader("RequesterCredentials", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("FetchTokenResponse", Namespace = Ns)]
        public FetchTokenResponseType FetchToken([XmlElement(Namespace = Ns)] FetchTokenRequestType FetchTokenRequest)
        {
            return (FetchTokenResponseType)Invoke("FetchToken", new object[] { FetchTokenRequest })[0];
        }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    [XmlRoot("RequesterCredentials", Namespace = "urn:ebay:apis:eBLBaseComponents", IsNullable = false)]
    public class CustomSecurityHeaderType : SoapHeader
    {
        public string eBayAuthToken { get; set; }
        public UserIdPasswordType Credentials { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class UserIdPasswordType
    {
        public string AppId { get; set; }
        public string DevId { get; set; }
        public string AuthCert { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public enum DetailLevelCodeType { ReturnAll, ItemReturnDescription }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public enum SeverityCodeType { Warning, Error, CustomCode }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public enum ErrorClassificationCodeType { RequestError, SystemError, CustomCode }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public enum OrderStatusCodeType { Active, Inactive, Completed, Cancelled, Shipped, All }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public enum TradingRoleCodeType { Buyer, Seller }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public abstract class AbstractRequestType
    {
        [XmlElement("DetailLevel")]
        public DetailLevelCodeType[] DetailLevel { get; set; }
        public string Version { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public abstract class AbstractResponseType
    {
        public AckCodeType Ack { get; set; }
        [XmlElement("Errors")]
        public ErrorType[] Errors { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class ErrorType
    {
        public string ShortMessage { get; set; }
        public string LongMessage { get; set; }
        public string ErrorCode { get; set; }
        public SeverityCodeType SeverityCode { get; set; }
        [XmlIgnore]
        public bool SeverityCodeSpecified { get; set; }
        public ErrorClassificationCodeType ErrorClassification { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class PaginationType
    {
        public int EntriesPerPage { get; set; }
        [XmlIgnore]
        public bool EntriesPerPageSpecified { get; set; }
        public int PageNumber { get; set; }
        [XmlIgnore]
        public bool PageNumberSpecified { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class PaginationResultType
    {
        public int TotalNumberOfPages { get; set; }
        [XmlIgnore]
        public bool TotalNumberOfPagesSpecified { get; set; }
        public int TotalNumberOfEntries { get; set; }
        [XmlIgnore]
        public bool TotalNumberOfEntriesSpecified { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class AmountType
    {
        [XmlAttribute]
        public string currencyID { get; set; }
        [XmlText]
        public double Value { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class ItemType
    {
        public string ItemID { get; set; }
        public int Quantity { get; set; }
        public string SKU { get; set; }
        public VariationsType Variations { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class VariationsType
    {
        [XmlElement("Variation")]
        public VariationType[] Variation { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class VariationType
    {
        public string SKU { get; set; }
        public int Quantity { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class InventoryStatusType
    {
        public string SKU { get; set; }
        public string ItemID { get; set; }
        public AmountType StartPrice { get; set; }
        public int Quantity { get; set; }
        [XmlIgnore]
        public bool QuantitySpecified { get; set; }
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class OrderType
    {
        public string OrderID { get; set; }
        public CheckoutStatusType CheckoutStatus { get; set; }
        public DateTime CreatedTime { get; set; }
        [XmlArrayItem("Transaction", IsNullable = false)]
        public TransactionType[] TransactionArray { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class CheckoutStatusType
    {
        public DateTime LastModifiedTime { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class TransactionType
    {
        public ItemType Item { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class OrderArrayType
    {
        [XmlElement("Order")]
        public OrderType[] Order { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class ItemListCustomizationType
    {
        public bool Include { get; set; }
        [XmlIgnore]
        public bool IncludeSpecified { get; set; }
        public PaginationType Pagination { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class PaginatedItemArrayType
    {
        [XmlArrayItem("Item", IsNullable = false)]
        public ItemType[] ItemArray { get; set; }
        public PaginationResultType PaginationResult { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class GetItemRequestType : AbstractRequestType
    {
        public string ItemID { get; set; }
        public bool IncludeItemSpecifics { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class GetItemResponseType : AbstractResponseType
    {
        public ItemType Item { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class GetSellerListRequestType : AbstractRequestType
    {
        public DateTime EndTimeFrom { get; set; }
        [XmlIgnore]
        public bool EndTimeFromSpecified { get; set; }
        public DateTime EndTimeTo { get; set; }
        [XmlIgnore]
        public bool EndTimeToSpecified { get; set; }
        public DateTime StartTimeFrom { get; set; }
        [XmlIgnore]
        public bool StartTimeFromSpecified { get; set; }
        public DateTime StartTimeTo { get; set; }
        [XmlIgnore]
        public bool StartTimeToSpecified { get; set; }
        public PaginationType Pagination { get; set; }
        public bool IncludeWatchCount { get; set; }
        [XmlIgnore]
        public bool IncludeWatchCountSpecified { get; set; }
        [XmlArrayItem("SKU", IsNullable = false)]
        public string[] SKUArray { get; set; }
        public bool IncludeVariations { get; set; }
        [XmlIgnore]
        public bool IncludeVariationsSpecified { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class GetSellerListResponseType : AbstractResponseType
    {
        public PaginationResultType PaginationResult { get; set; }
        public int ReturnedItemCountActual { get; set; }
        [XmlArrayItem("Item", IsNullable = false)]
        public ItemType[] ItemArray { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class GetOrdersRequestType : AbstractRequestType
    {
        [XmlArrayItem("OrderID", IsNullable = false)]
        public string[] OrderIDArray { get; set; }
        public OrderStatusCodeType OrderStatus { get; set; }
        [XmlIgnore]
        public bool OrderStatusSpecified { get; set; }
        public TradingRoleCodeType OrderRole { get; set; }
        [XmlIgnore]
        public bool OrderRoleSpecified { get; set; }
        public DateTime ModTimeFrom { get; set; }
        [XmlIgnore]
        public bool ModTimeFromSpecified { get; set; }
        public DateTime ModTimeTo { get; set; }
        [XmlIgnore]
        public bool ModTimeToSpecified { get; set; }
        public PaginationType Pagination { get; set; }
        public bool IncludeFinalValueFee { get; set; }
        [XmlIgnore]
        public bool IncludeFinalValueFeeSpecified { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class GetOrdersResponseType : AbstractResponseType
    {
        public PaginationResultType PaginationResult { get; set; }
        public bool HasMoreOrders { get; set; }
        [XmlIgnore]
        public bool HasMoreOrdersSpecified { get; set; }
        public OrderArrayType OrderArray { get; set; }
        public int ReturnedOrderCountActual { get; set; }
        [XmlIgnore]
        public bool ReturnedOrderCountActualSpecified { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class GetMyeBaySellingRequestType : AbstractRequestType
    {
        public ItemListCustomizationType ActiveList { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class GetMyeBaySellingResponseType : AbstractResponseType
    {
        public PaginatedItemArrayType ActiveList { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class ReviseInventoryStatusRequestType : AbstractRequestType
    {
        [XmlElement("InventoryStatus")]
        public InventoryStatusType[] InventoryStatus { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class ReviseInventoryStatusResponseType : AbstractResponseType
    {
        [XmlElement("InventoryStatus")]
        public InventoryStatusType[] InventoryStatus { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class GetSessionIDRequestType : AbstractRequestType
    {
        public string RuName { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class GetSessionIDResponseType : AbstractResponseType
    {
        public string SessionID { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class FetchTokenRequestType : AbstractRequestType
    {
        public string SessionID { get; set; }
    }

    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    public class FetchTokenResponseType : AbstractResponseType
    {
        public string eBayAuthToken { get; set; }
        public DateTime HardExpirationTime { get; set; }
    }
}
