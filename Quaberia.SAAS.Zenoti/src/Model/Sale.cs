/*
 * Holds one sale record read from JSON. Each property is bound by its JsonProperty key, so a C#
 * property can be renamed freely, but changing a key string breaks binding. Nearly every value
 * type is nullable, so an absent or null field stays null rather than becoming zero. Money amounts
 * use decimal, which keeps values like 0.1 exact where float would round them. Nested objects such
 * as the guest, center, item and employee are filled from their own JSON objects.
 */
using System;
using Newtonsoft.Json;

namespace Quaberia.SAAS.Zenoti.Model
{
    public class Sale
    {
        [JsonProperty("invoice_no")]
        public string InvoiceNo { get; set; }

        [JsonProperty("receipt_no")]
        public string ReceiptNo { get; set; }

        [JsonProperty("guest")]
        public Guest Guest { get; set; }

        /// <summary>
        /// Json.NET parses the date text into DateTime; any offset in the text is applied according
        /// to the serializer's default date handling.
        /// </summary>
        [JsonProperty("sold_on")]
        public DateTime? SoldOn { get; set; }

        [JsonProperty("serviced_on")]
        public DateTime? ServicedOn { get; set; }

        [JsonProperty("center")]
        public SaleCenter Center { get; set; }

        [JsonProperty("item")]
        public Item Item { get; set; }

        [JsonProperty("gift_card_code")]
        public string GiftCardCode { get; set; }

        /// <summary>
        /// An absent quantity stays null, so a zero quantity and a missing one can be told apart.
        /// </summary>
        [JsonProperty("quantity")]
        public int? Quantity { get; set; }

        [JsonProperty("unit_price")]
        public decimal? UnitPrice { get; set; }

        [JsonProperty("sale_price")]
        public decimal? SalePrice { get; set; }

        [JsonProperty("discount")]
        public decimal? Discount { get; set; }

        [JsonProperty("final_sale_price")]
        public decimal? FinalSalePrice { get; set; }

        [JsonProperty("total_tax")]
        public decimal? TotalTax { get; set; }

        [JsonProperty("tax_code")]
        public string TaxCode { get; set; }

        [JsonProperty("loyalty_point_redemption")]
        public decimal? LoyaltyPointRedemption { get; set; }

        /// <summary>
        /// The key and the property name are spelled differently; binding follows the key string
        /// exactly.
        /// </summary>
        [JsonProperty("membership_redmption")]
        public decimal? MembershipRedemption { get; set; }

        [JsonProperty("prepaid_card_redemption")]
        public decimal? PrepaidCardRedemption { get; set; }

        [JsonProperty("cashback_redemption")]
        public decimal? CashbackRedemption { get; set; }

        [JsonProperty("package_redemption")]
        public decimal? PackageRedemption { get; set; }

        [JsonProperty("cash")]
        public decimal? Cash { get; set; }

        [JsonProperty("card")]
        public decimal? Card { get; set; }

        [JsonProperty("check")]
        public decimal? Check { get; set; }

        [JsonProperty("custom")]
        public decimal? Custom { get; set; }

        [JsonProperty("points")]
        public decimal? Points { get; set; }

        [JsonProperty("membership_paid")]
        public decimal? MembershipPaid { get; set; }

        [JsonProperty("prepaid_card")]
        public decimal? PrepaidCard { get; set; }

        [JsonProperty("last_payment_date")]
        public DateTime? LastPaymentDate { get; set; }

        [JsonProperty("invoice_item_id")]
        public string InvoiceItemId { get; set; }

        [JsonProperty("rounding_adjustment")]
        public decimal? RoundingAdjustment { get; set; }

        [JsonProperty("tips")]
        public decimal? Tips { get; set; }

        [JsonProperty("employee")]
        public Employee Employee { get; set; }

        /// <summary>
        /// Kept as a single string, not a list, so any tag separators in the value are left for
        /// callers to split.
        /// </summary>
        [JsonProperty("tags")]
        public string Tags { get; set; }

        [JsonProperty("promotion")]
        public string Promotion { get; set; }

        [JsonProperty("coupon_printed")]
        public string CouponPrinted { get; set; }

        [JsonProperty("first_visit")]
        public string FirstVisit { get; set; }

        [JsonProperty("package")]
        public string Package { get; set; }

        [JsonProperty("package_invoice")]
        public string PackageInvoice { get; set; }

        [JsonProperty("due")]
        public decimal? Due { get; set; }

        [JsonProperty("payment_type")]
        public string PaymentType { get; set; }

        [JsonProperty("business_unit_name")]
        public string BusinessUnitName { get; set; }

        [JsonProperty("state_code")]
        public string StateCode { get; set; }

        /// <summary>
        /// This key and the HSN key are upper case. Json.NET tries an exact name match first and
        /// then falls back to ignoring case.
        /// </summary>
        [JsonProperty("SAC")]
        public string SAC { get; set; }

        [JsonProperty("created_date_in_center")]
        public DateTime? CreatedDateInCenter { get; set; }

        [JsonProperty("item_row_num")]
        public int? ItemRowNum { get; set; }

        [JsonProperty("row_num")]
        public int? RowNum { get; set; }

        [JsonProperty("HSN")]
        public string HSN { get; set; }
    }
}
