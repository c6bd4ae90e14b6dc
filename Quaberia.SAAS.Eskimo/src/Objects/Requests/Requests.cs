using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Eskimo.Objects.Requests
{
    /// <summary>
    /// Search body of api/Sales/Search.
    /// </summary>
    public class GetSalesRequest
    {
        public GetSalesRequest(DateTime? fromDate, DateTime? toDate, bool? includeProductDetails, string storeNumber, int? receiptNumber, int? tillNumber, string externalIdentifier)
        {
            FromDate = fromDate;
            ToDate = toDate;
            IncludeProductDetails = includeProductDetails;
            StoreNumber = storeNumber;
            ReceiptNumber = receiptNumber;
            TillNumber = tillNumber;
            ExternalIdentifier = externalIdentifier;
        }

        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public bool? IncludeProductDetails { get; set; }
        public string StoreNumber { get; set; }
        public int? ReceiptNumber { get; set; }
        public int? TillNumber { get; set; }
        public string ExternalIdentifier { get; set; }
    }

    /// <summary>
    /// Search body of api/Customers/SearchAccountPayments.
    /// </summary>
    public class GetCustomerAccountPaymentRequest
    {
        public GetCustomerAccountPaymentRequest(DateTime? dateFrom, DateTime? dateTo)
        {
            DateFrom = dateFrom;
            DateTo = dateTo;
        }

        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
    }

    /// <summary>
    /// Search body of api/Customers/SearchInvoicePayments.
    /// </summary>
    public class GetCustomerInvoicePaymentRequest
    {
        public GetCustomerInvoicePaymentRequest(string customerID, DateTime? dateFrom, DateTime? dateTo, int? invoiceID)
        {
            CustomerID = customerID;
            DateFrom = dateFrom;
            DateTo = dateTo;
            InvoiceID = invoiceID;
        }

        public string CustomerID { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public int? InvoiceID { get; set; }
    }

    /// <summary>
    /// Filter body of api/Tenders/All.
    /// </summary>
    public class GetTendersRequest
    {
        public GetTendersRequest(FilterEnum? creditCardTenders, FilterEnum? eskimoRangeTenders, FilterEnum? activeTenders)
        {
            CreditCardTenders = creditCardTenders;
            EskimoRangeTenders = eskimoRangeTenders;
            ActiveTenders = activeTenders;
        }

        public FilterEnum? CreditCardTenders { get; set; }
        public FilterEnum? EskimoRangeTenders { get; set; }
        public FilterEnum? ActiveTenders { get; set; }
    }
}
