/*
 * Declares the contracts the API clients implement. IEskimoApiAccessor carries the shared pieces:
 * the mutable EskimoConfiguration, GetBasePath and the exception factory. Each client interface
 * extends it and pairs a method returning only the payload with a WithHttpInfo twin that returns
 * EskimoApiResponse with status code and headers. Default argument values declared here take
 * effect only when a call is made through the interface type.
 */
using System;
using System.Collections.Generic;
using Quaberia.SAAS.Eskimo.Api;
using Quaberia.SAAS.Eskimo.Objects;

namespace Quaberia.SAAS.Eskimo.Interfaces
{
    public interface IEskimoApiAccessor
    {
        /// <summary>
        /// Settable, so a caller can swap the configuration, and with it the base path and API
        /// client, after construction.
        /// </summary>
        EskimoConfiguration EskimoConfiguration { get; set; }

        String GetBasePath();
        /// <summary>
        /// The client classes reject multicast delegates on read and skip the response check when
        /// this is null.
        /// </summary>
        EskimoExceptionFactory EskimoExceptionFactory { get; set; }
    }

    public interface IEskimoAuthorizationClient : IEskimoApiAccessor
    {
        /// <summary>
        /// Returns only the token; GetTokenWithHttpInfo also exposes status and headers.
        /// </summary>
        Token GetToken(string username, string password, string grantType);

        EskimoApiResponse<Token> GetTokenWithHttpInfo(string username, string password, string grantType);
    }

    public interface IEskimoCustomerClient : IEskimoApiAccessor
    {
        /// <summary>
        /// None of the nine filters has a default here, so every argument must be passed, null
        /// where unused.
        /// </summary>
        List<Customer> GetCustomers(DateTime? dateFrom, int? recordLimit, string emailAddress, string name, string address, string postcode, string companyName, string phone, string accountId);

        EskimoApiResponse<List<Customer>> GetCustomersWithHttpInfo(DateTime? dateFrom, int? recordLimit, string emailAddress, string name, string address, string postcode, string companyName, string phone, string accountId);
        
        object PostCustomer(Customer customer);
        
        EskimoApiResponse<object> PostCustomerWithHttpInfo(Customer customer);

        List<MarketingFlag> GetCustomerMarketingFlags(MarketingFlagActiveEnum active);

        EskimoApiResponse<List<MarketingFlag>> GetCustomerMarketingFlagsWithHttpInfo(MarketingFlagActiveEnum active);

        Customer GetCustomerSpecificID(string ID);

        EskimoApiResponse<Customer> GetCustomerSpecificIDWithHttpInfo(string ID);

        List<CustomerTitle> GetCustomersTitles();

        EskimoApiResponse<List<CustomerTitle>> GetCustomersTitlesWithHttpInfo();
    }

    public interface IEskimoProductClient : IEskimoApiAccessor
    {
        /// <summary>
        /// All thirteen parameters are required at the call site, as none has a default.
        /// </summary>
        List<Product> GetProducts(DateTime? dateFrom, int? recordCount, int? startPosition, string productDescription, string pLU, string groupDescription, string departmentDescription, string supplierName, string styleReference, string tradeCustomerName, string sourceCodeID, string customerID, int? maxRecords);

        EskimoApiResponse<List<Product>> GetProductsWithHttpInfo(DateTime? dateFrom, int? recordCount, int? startPosition, string productDescription, string pLU, string groupDescription, string departmentDescription, string supplierName, string styleReference, string tradeCustomerName, string sourceCodeID, string customerID, int? maxRecords);

        Product GetProductSpecificID(string Sku);

        EskimoApiResponse<Product> GetProductSpecificIDWithHttpInfo(string Sku);
    }
    
    public interface IEskimoSaleClient : IEskimoApiAccessor
    {
         /// <summary>
         /// Every filter defaults to null here, so GetSales() through this interface passes null
         /// for each filter; the implementing class declares fewer defaults.
         /// </summary>
         List<Sale> GetSales(DateTime? fromDate = null, DateTime? toDate = null, bool? includeProductDetails = null, string storeNumber = null, int? receiptNumber = null, int? tillNumber = null, string externalIdendifier = null);

         EskimoApiResponse<List<Sale>> GetSalesWithHttpInfo(DateTime? fromDate = null, DateTime? toDate = null, bool? includeProductDetails = null, string storeNumber = null, int? receiptNumber = null, int? tillNumber = null, string externalIdendifier = null);
    }

    public interface IEskimoSearchAccountPayments : IEskimoApiAccessor
    {
        /// <summary>
        /// Parameter names here are capitalised, unlike the implementation's dateFrom and dateTo,
        /// so named arguments depend on the static type used.
        /// </summary>
        List<AccountPayments> GetAccountPayments(DateTime? DateFrom = null, DateTime? DateTo = null);

        EskimoApiResponse<List<AccountPayments>> GetAccountPaymentsWithHttpInfo(DateTime? DateFrom = null, DateTime? DateTo = null);
    }

    public interface IEskimoSearchInvoicePayments : IEskimoApiAccessor
    {
        /// <summary>
        /// Defaults match EskimoSearchInvoicePaymentsClient, which also declares every filter
        /// optional.
        /// </summary>
        List<InvoicePayment> GetInvoicePayments(string customerID = null, DateTime? dateFrom = null, DateTime? dateTo = null, int? invoiceID = null);

        EskimoApiResponse<List<InvoicePayment>> GetInvoicePaymentsWithHttpInfo(string customerID = null, DateTime? dateFrom = null, DateTime? dateTo = null, int? invoiceID = null);
    }
    
    public interface IEskimoTendersClient : IEskimoApiAccessor
    {
         /// <summary>
         /// FilterEnum? lets each filter be left unset with null.
         /// </summary>
         List<TenderTypes> GetTenders(FilterEnum? CreditCardTenders = null, FilterEnum? EskimoRangeTenders = null, FilterEnum? ActiveTenders = null);

         EskimoApiResponse<List<TenderTypes>> GetTendersWithHttpInfo(FilterEnum? CreditCardTenders = null, FilterEnum? EskimoRangeTenders = null, FilterEnum? ActiveTenders = null);
    }
}
