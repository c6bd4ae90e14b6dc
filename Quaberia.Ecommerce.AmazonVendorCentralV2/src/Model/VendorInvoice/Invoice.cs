using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorInvoice
{
    /// <summary>
    /// An invoice or credit note of the v1 payments API, with its parties, totals and items.
    /// </summary>
    public class Invoice : BaseAmazonVendorCentralObject
    {
        /// <summary>
        /// Invoice or CreditNote.
        /// </summary>
        [JsonProperty("invoiceType")]
        public string InvoiceType { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("referenceNumber")]
        public string ReferenceNumber { get; set; }

        [JsonProperty("date")]
        public DateTime? Date { get; set; }

        [JsonProperty("remitToParty")]
        public PartyIdentification RemitToParty { get; set; }

        [JsonProperty("shipToParty")]
        public PartyIdentification ShipToParty { get; set; }

        [JsonProperty("shipFromParty")]
        public PartyIdentification ShipFromParty { get; set; }

        [JsonProperty("billToParty")]
        public PartyIdentification BillToParty { get; set; }

        [JsonProperty("invoiceTotal")]
        public Money InvoiceTotal { get; set; }

        [JsonProperty("taxDetails")]
        [XmlArrayItem("TaxDetail")]
        public List<TaxDetails> TaxDetails { get; set; }

        [JsonProperty("chargeDetails")]
        [XmlArrayItem("ChargeDetail")]
        public List<ChargeDetails> ChargeDetails { get; set; }

        [JsonProperty("allowanceDetails")]
        [XmlArrayItem("AllowanceDetail")]
        public List<AllowanceDetails> AllowanceDetails { get; set; }

        [JsonProperty("items")]
        [XmlArrayItem("Item")]
        public List<InvoiceItem> Items { get; set; }
    }

    /// <summary>
    /// References of a credit note to the invoice, return or agreement it credits.
    /// </summary>
    public class CreditNoteDetails
    {
        [JsonProperty("referenceInvoiceNumber")]
        public string ReferenceInvoiceNumber { get; set; }

        [JsonProperty("returnsReferenceNumber")]
        public string ReturnsReferenceNumber { get; set; }

        [JsonProperty("goodsReturnDate")]
        public DateTime? GoodsReturnDate { get; set; }

        [JsonProperty("rmaId")]
        public string RmaId { get; set; }
    }

    /// <summary>
    /// A charge (e.g. Freight, Packing) added to an invoice or item.
    /// </summary>
    public class ChargeDetails
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("chargeAmount")]
        public Money ChargeAmount { get; set; }

        [JsonProperty("taxDetails")]
        [XmlArrayItem("TaxDetail")]
        public List<TaxDetails> TaxDetails { get; set; }
    }

    /// <summary>
    /// An allowance (e.g. Discount) taken off an invoice or item.
    /// </summary>
    public class AllowanceDetails
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("allowanceAmount")]
        public Money AllowanceAmount { get; set; }

        [JsonProperty("taxDetails")]
        [XmlArrayItem("TaxDetail")]
        public List<TaxDetails> TaxDetails { get; set; }
    }
}
