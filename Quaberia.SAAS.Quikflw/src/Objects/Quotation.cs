/*
 * Maps a full quotation as the service returns it: client and contact records, totals, addresses,
 * dates, flags and the sections that hold its line items. Unlike Product, most of its numbers,
 * dates and flags are non-nullable. A missing key therefore leaves 0, false or DateTime.MinValue,
 * and Serialize always writes these values. Sections contain Product items, which gives a
 * three-level tree of quotation, section and item.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.Quikflw.Interfaces;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public class Quotation : QuikflwRecord, ITrackable
    {
        /// <summary>
        /// Holds a full Client object here, whereas Contact links its client only by a
        /// QuikflwReference.
        /// </summary>
        [JsonProperty("client")]
        public Client Client { get; set; }

        [JsonProperty("contact")]
        public Contact Contact { get; set; }

        /// <summary>
        /// The status arrives as a reference of id and value, not as a QuotationStatus record.
        /// </summary>
        [JsonProperty("status")]
        public QuikflwReference Status { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }

        [JsonProperty("client_reference")]
        public string ClientReference { get; set; }

        /// <summary>
        /// Number and Version are separate ints, and each defaults to 0 when its key is absent.
        /// </summary>
        [JsonProperty("number")]
        public int Number { get; set; }

        [JsonProperty("version")]
        public int Version { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// The property name differs from its key: the JSON key "plain_note" maps to Note.
        /// </summary>
        [JsonProperty("plain_note")]
        public string Note { get; set; }

        [JsonProperty("discount")]
        public double Discount { get; set; }

        [JsonProperty("margin")]
        public double Margin { get; set; }

        [JsonProperty("total_vat")]
        public double TotalVat { get; set; }

        [JsonProperty("total_margin")]
        public double TotalMargin { get; set; }

        [JsonProperty("total_cost")]
        public double TotalCost { get; set; }

        [JsonProperty("total_net")]
        public double TotalNet { get; set; }

        [JsonProperty("total_price")]
        public double TotalPrice { get; set; }

        [JsonProperty("total_labour")]
        public double TotalLabour { get; set; }

        [JsonProperty("total_labour_cost")]
        public double TotalLabourCost { get; set; }

        [JsonProperty("total_labour_hours")]
        public double TotalLabourHours { get; set; }

        [JsonProperty("total_profit")]
        public double TotalProfit { get; set; }

        [JsonProperty("profit")]
        public double Profit { get; set; }

        [JsonProperty("price_list")]
        public QuikflwReference PriceList { get; set; }

        [JsonProperty("currency")]
        public QuikflwReference Currency { get; set; }

        [JsonProperty("po_number")]
        public string PoNumber { get; set; }

        /// <summary>
        /// In the same way, the key "customer_account_reference" maps to AccountReference.
        /// </summary>
        [JsonProperty("customer_account_reference")]
        public string AccountReference { get; set; }

        [JsonProperty("custom_fields")]
        public List<CustomField> CustomFields { get; set; }

        [JsonProperty("delivery_address")]
        public Address DeliveryAddress { get; set; }

        [JsonProperty("invoice_address")]
        public Address InvoiceAddress { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so an absent key leaves DateTime.MinValue and Serialize writes
        /// that value back.
        /// </summary>
        [JsonProperty("date_quoted")]
        public DateTime DateQuoted { get; set; }

        [JsonProperty("number_days_valid")]
        public int NumberDaysValid { get; set; }

        [JsonProperty("created")]
        public DateTime CreatedDate { get; set; }

        [JsonProperty("created_by")]
        public string CreatedBy { get; set; }

        [JsonProperty("last_updated")]
        public DateTime LastUpdated { get; set; }

        [JsonProperty("estimated_delivery")]
        public DateTime EstimatedDelivery { get; set; }

        /// <summary>
        /// Typed as object, so it takes whatever JSON value arrives: a primitive, or a JSON token
        /// for objects and arrays.
        /// </summary>
        [JsonProperty("email_opened")]
        public object EmailOpened { get; set; }

        [JsonProperty("is_approved")]
        public bool IsApproved { get; set; }

        [JsonProperty("is_client_draft")]
        public bool IsClientDraft { get; set; }

        [JsonProperty("allow_client_to_customize")]
        public bool AllowClientToCustomize { get; set; }

        [JsonProperty("allow_client_edit_line_items")]
        public bool AllowClientEditLineItems { get; set; }

        [JsonProperty("allow_client_edit_sections")]
        public bool AllowClientEditSections { get; set; }

        [JsonProperty("needs_checked_client_submission")]
        public bool NeedsCheckedClientSubmission { get; set; }

        [JsonProperty("signed_agreement_file_name")]
        public string SignedAgreementFileName { get; set; }

        [JsonProperty("signed_agreement_url")]
        public string SignedAgreementUrl { get; set; }

        [JsonProperty("approved_file_name")]
        public string ApprovedFileName { get; set; }

        [JsonProperty("approved_url")]
        public string ApprovedUrl { get; set; }

        [JsonProperty("is_stripe_paid")]
        public bool IsStripePaid { get; set; }

        /// <summary>
        /// Each section carries its own totals and its own list of Product line items.
        /// </summary>
        [JsonProperty("sections")]
        public List<Section> Sections { get; set; }

    }
}
