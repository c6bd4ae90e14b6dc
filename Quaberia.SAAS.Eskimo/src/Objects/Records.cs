using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Eskimo.Objects
{
    /// <summary>
    /// Answer of the token endpoint.
    /// </summary>
    public class Token
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty(".expires")]
        public string Expires { get; set; }
    }

    /// <summary>
    /// Which records a tender filter selects.
    /// </summary>
    public enum FilterEnum
    {
        All,
        OnlyTrue,
        OnlyFalse
    }

    public enum MarketingFlagActiveEnum
    {
        All,
        Active,
        Inactive
    }

    public class Address
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Town { get; set; }
        public string County { get; set; }
        public string PostCode { get; set; }
        public string Country { get; set; }
    }

    public class Customer
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Forename { get; set; }
        public string Surname { get; set; }
        public string CompanyName { get; set; }
        public string EmailAddress { get; set; }
        public string Telephone { get; set; }
        public Address Address { get; set; }
        public DateTime? LastUpdated { get; set; }
    }

    public class CustomerTitle
    {
        public string Title { get; set; }
    }

    public class MarketingFlag
    {
        public int? ID { get; set; }
        public string Description { get; set; }
        public bool? Active { get; set; }
    }

    public class Product
    {
        public string Sku { get; set; }
        public string PLU { get; set; }
        public string Description { get; set; }
        public double? SellingPrice { get; set; }
        public int? StockLevel { get; set; }
        public DateTime? LastUpdated { get; set; }
    }

    public class TenderTypes
    {
        public int? ID { get; set; }
        public string Description { get; set; }
        public bool? CreditCard { get; set; }
        public bool? EskimoRange { get; set; }
        public bool? Active { get; set; }
    }

    public class AccountPayments
    {
        public int? ID { get; set; }
        public string CustomerID { get; set; }
        public double? Amount { get; set; }
        public DateTime? PaymentDate { get; set; }
    }

    public class InvoicePayment
    {
        public int? ID { get; set; }
        public int? InvoiceID { get; set; }
        public string CustomerID { get; set; }
        public double? Amount { get; set; }
        public DateTime? PaymentDate { get; set; }
    }

    public class OrderIDS
    {
        public string ID { get; set; }
    }

    public class SalesItems
    {
        public string Sku { get; set; }
        public int? Qty { get; set; }
        public double? UnitPrice { get; set; }
    }

    public class TenderEntry
    {
        public int? TenderID { get; set; }
        public double? Amount { get; set; }
    }
}
