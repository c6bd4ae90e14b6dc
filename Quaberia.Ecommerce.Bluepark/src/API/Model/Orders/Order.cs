/*
 * Maps one order, with its customer, addresses, payment, totals, product lines and shipping data,
 * to and from JSON through Newtonsoft.Json attributes. Nested objects start as empty instances so
 * callers can set their fields without null checks, and each has a ShouldSerialize method that
 * writes it only once a checked field holds data, so those placeholders are never sent as empty
 * objects. Nullable dates, numbers and flags are skipped while null, and the product list is
 * skipped while empty. Plain string members carry no such check, so whether a null string is
 * written rests on the serializer settings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaberia.Ecommerce.Bluepark.API.Interfaces;
using Quaberia.Ecommerce.Bluepark.Model;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Orders
{
    public class Order : BaseQuaberiaBlueparkImportModel, IModified
    {
        [JsonProperty("order_number")]
        public string Number { get; set; }


        /// <summary>
        /// Starts as an empty Channel so its fields can be set directly; the check below keeps that
        /// empty placeholder out of the JSON.
        /// </summary>
        [JsonProperty("channel")]
        public Channel Channel { get; set; } = new Channel();
        /// <summary>
        /// Written when any of ID, Name, OrderID or OrderNumber is set; for example a channel
        /// holding only OrderID 42 is sent, while the default empty one and a null Channel are both
        /// left out.
        /// </summary>
        public bool ShouldSerializeChannel() => Channel != null && (!string.IsNullOrEmpty(Channel.ID) || !string.IsNullOrEmpty(Channel.Name) || Channel.OrderID.HasValue || !string.IsNullOrEmpty(Channel.OrderNumber));

        /// <summary>
        /// Nullable so an order read without a date keeps null here, and the check below then
        /// leaves order_date out instead of writing a default date.
        /// </summary>
        [JsonProperty("order_date")]
        public DateTime? Date { get; set; }
        public bool ShouldSerializeDate() => Date.HasValue;

        [JsonProperty("invoice_number")]
        public string InvoiceNumber { get; set; }

        [JsonProperty("invoice_date")]
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// The invoice, delivery, despatch, payment and completion dates all follow this pattern:
        /// the key appears only when the date has a value.
        /// </summary>
        public bool ShouldSerializeInvoiceDate() => InvoiceDate.HasValue;

        [JsonProperty("delivery_date")]
        public DateTime? DeliveryDate { get; set; }
        public bool ShouldSerializeDeliveryDate() => DeliveryDate.HasValue;

        [JsonProperty("despatch_date")]
        public DateTime? DespatchDate { get; set; }
        public bool ShouldSerializeDespatchDate() => DespatchDate.HasValue;

        /// <summary>
        /// Status and CustomStatus share the Status type and the same default of an empty instance.
        /// </summary>
        [JsonProperty("status")]
        public Status Status { get; set; } = new Status();
        /// <summary>
        /// Written only when ID or Name is non-empty, so an empty default status is never sent.
        /// </summary>
        public bool ShouldSerializeStatus() => Status != null && (!string.IsNullOrEmpty(Status.ID) || !string.IsNullOrEmpty(Status.Name));

        [JsonProperty("custom_status")]
        public Status CustomStatus { get; set; } = new Status();
        public bool ShouldSerializeCustomStatus() => CustomStatus != null && (!string.IsNullOrEmpty(CustomStatus.ID) || !string.IsNullOrEmpty(CustomStatus.Name));

        /// <summary>
        /// Nullable so that false, a real answer, can be told apart from not set; false is written
        /// and only null is dropped.
        /// </summary>
        [JsonProperty("paid")]
        public bool? IsPaid { get; set; }
        public bool ShouldSerializeIsPaid() => IsPaid.HasValue;

        [JsonProperty("paid_on")]
        public DateTime? PaymentDate { get; set; }
        public bool ShouldSerializePaymentDate() => PaymentDate.HasValue;

        [JsonProperty("placed_by")]
        public string PlacedBy { get; set; }

        [JsonProperty("completed_on")]
        public DateTime? CompletionDate { get; set; }
        public bool ShouldSerializeCompletionDate() => CompletionDate.HasValue;

        [JsonProperty("completed_by")]
        public string CompletedBy { get; set; }

        /// <summary>
        /// Unset user IDs are left out rather than sent as 0, since the check tests HasValue, not
        /// the number.
        /// </summary>
        [JsonProperty("user_id")]
        public long? UserID { get; set; }
        public bool ShouldSerializeUserID() => UserID.HasValue;

        [JsonProperty("email_address")]
        public string Email { get; set; }

        [JsonProperty("allow_contact")]
        public bool? IsContactAllowed { get; set; }
        public bool ShouldSerializeIsContactAllowed() => IsContactAllowed.HasValue;

        /// <summary>
        /// Starts as an empty Group so its ID and Name can be set without a null check.
        /// </summary>
        [JsonProperty("user_group")]
        public Group UserGroup { get; set; } = new Group();
        public bool ShouldSerializeGroup() => UserGroup != null && (!string.IsNullOrEmpty(UserGroup.ID) || !string.IsNullOrEmpty(UserGroup.Name));
        /// <summary>
        /// Json.NET matches ShouldSerialize methods to the property name UserGroup, so this is the
        /// one it calls; it defers to the method above, which tests ID and Name.
        /// </summary>
        public bool ShouldSerializeUserGroup() => ShouldSerializeGroup();

        [JsonProperty("account_id")]
        public string AccountID { get; set; }

        /// <summary>
        /// Both addresses start as empty instances; the checks below decide from their fields
        /// whether each one is written.
        /// </summary>
        [JsonProperty("billing_address")]
        public Address BillingAddress { get; set; } = new Address();
        /// <summary>
        /// Written when any of the listed fields is set, e.g. an address with only Postcode filled
        /// is sent; the billing_match flag is not among these fields, so on its own it does not
        /// cause the billing address to be written.
        /// </summary>
        public bool ShouldSerializeBillingAddress() => BillingAddress != null && (!string.IsNullOrEmpty(BillingAddress.Title) || BillingAddress.TitleID.HasValue || !string.IsNullOrEmpty(BillingAddress.FirstName) || !string.IsNullOrEmpty(BillingAddress.LastName) || !string.IsNullOrEmpty(BillingAddress.AddressLine1) || !string.IsNullOrEmpty(BillingAddress.AddressLine2) || !string.IsNullOrEmpty(BillingAddress.City) || !string.IsNullOrEmpty(BillingAddress.County) || !string.IsNullOrEmpty(BillingAddress.Postcode) || !string.IsNullOrEmpty(BillingAddress.Country) || !string.IsNullOrEmpty(BillingAddress.CountryCode) || !string.IsNullOrEmpty(BillingAddress.Telephone) || !string.IsNullOrEmpty(BillingAddress.VATNumber) || !string.IsNullOrEmpty(BillingAddress.EORINumber) || !string.IsNullOrEmpty(BillingAddress.FacebookID) || !string.IsNullOrEmpty(BillingAddress.Reference));

        [JsonProperty("delivery_address")]
        public Address ShippingAddress { get; set; } = new Address();
        /// <summary>
        /// Same field test as the billing address plus the billing_match flag, so a delivery
        /// address that only says whether it matches billing, even with false, is still written.
        /// </summary>
        public bool ShouldSerializeShippingAddress() => ShippingAddress != null && (!string.IsNullOrEmpty(ShippingAddress.Title) || ShippingAddress.TitleID.HasValue || !string.IsNullOrEmpty(ShippingAddress.FirstName) || !string.IsNullOrEmpty(ShippingAddress.LastName) || !string.IsNullOrEmpty(ShippingAddress.AddressLine1) || !string.IsNullOrEmpty(ShippingAddress.AddressLine2) || !string.IsNullOrEmpty(ShippingAddress.City) || !string.IsNullOrEmpty(ShippingAddress.County) || !string.IsNullOrEmpty(ShippingAddress.Postcode) || !string.IsNullOrEmpty(ShippingAddress.Country) || !string.IsNullOrEmpty(ShippingAddress.CountryCode) || !string.IsNullOrEmpty(ShippingAddress.Telephone) || !string.IsNullOrEmpty(ShippingAddress.VATNumber) || !string.IsNullOrEmpty(ShippingAddress.EORINumber) || !string.IsNullOrEmpty(ShippingAddress.FacebookID) || !string.IsNullOrEmpty(ShippingAddress.Reference) || ShippingAddress.IsBillingMAtch.HasValue);

        [JsonProperty("currency_code")]
        public string Currency { get; set; }

        [JsonProperty("vat_rate")]
        public double? VATRate { get; set; }

        [JsonProperty("vat_base")]
        public string VAT { get; set; }

        [JsonProperty("payment_method")]
        public PaymentMethod PaymentMethod { get; set; } = new PaymentMethod();
        /// <summary>
        /// Written when Value or Description is set; a PaymentMethod with neither is treated as
        /// empty and left out.
        /// </summary>
        public bool ShouldSerializePaymentMethod() => PaymentMethod != null && (!string.IsNullOrEmpty(PaymentMethod.Value) || !string.IsNullOrEmpty(PaymentMethod.Description));

        [JsonProperty("payment_checks")]
        public PaymentCheck PaymentCheck { get; set; } = new PaymentCheck();
        /// <summary>
        /// FailureCount counts as set whenever it has a value, including 0, so a payment check
        /// holding only a failure count of 0 is still written.
        /// </summary>
        public bool ShouldSerializePaymentCheck() => PaymentCheck != null && (PaymentCheck.FailureCount.HasValue || !string.IsNullOrEmpty(PaymentCheck.AVSAddress) || !string.IsNullOrEmpty(PaymentCheck.AVSPostcode));

        /// <summary>
        /// An unset payment ID is left out rather than written as 0.
        /// </summary>
        [JsonProperty("payment_id")]
        public long? PaymentID { get; set; }
        public bool ShouldSerializePaymentID() => PaymentID.HasValue;

        /// <summary>
        /// The payment amounts here and below are nullable doubles: 0 is a real amount and is
        /// written, and only null is omitted.
        /// </summary>
        [JsonProperty("payment_total")]
        public double? PaymentTotal { get; set; }
        public bool ShouldSerializePaymentTotal() => PaymentTotal.HasValue;

        [JsonProperty("payment_type")]
        public string PaymentType { get; set; }

        [JsonProperty("payment_authorized")]
        public double? PaymentAuthorisedTotal { get; set; }
        public bool ShouldSerializePaymentAuthorisedTotal() => PaymentAuthorisedTotal.HasValue;

        [JsonProperty("payment_taken")]
        public double? PaymentReceivedTotal { get; set; }
        public bool ShouldSerializePaymentReceivedTotal() => PaymentReceivedTotal.HasValue;

        [JsonProperty("payment_refunded")]
        public double? PaymentRefundedTotal { get; set; }
        public bool ShouldSerializePaymentRefundedTotal() => PaymentRefundedTotal.HasValue;

        [JsonProperty("voucher_code")]
        public string VoucherCode { get; set; }

        /// <summary>
        /// Voucher and points totals follow the same rule, while the voucher code and points used
        /// are strings with no check.
        /// </summary>
        [JsonProperty("voucher_total")]
        public double? VoucherTotal { get; set; }
        public bool ShouldSerializeVoucherTotal() => VoucherTotal.HasValue;

        [JsonProperty("points_used")]
        public string PointsUsed { get; set; }

        [JsonProperty("points_total")]
        public double? PointsTotal { get; set; }
        public bool ShouldSerializePointsTotal() => PointsTotal.HasValue;


        /// <summary>
        /// Starts empty so lines can be added with Add; written only with at least one product, so
        /// both an empty list and a null list leave the products key out.
        /// </summary>
        [JsonProperty("products")]
        public List<OrderProduct> OrderProducts { get; set; } = new List<OrderProduct>();
        public bool ShouldSerializeOrderProducts() => OrderProducts != null && OrderProducts.Count > 0;

        /// <summary>
        /// Subtotals come in excluding-VAT, including-VAT and VAT-only forms, each set on its own;
        /// nothing here derives one from another, so each is written exactly as set.
        /// </summary>
        [JsonProperty("subtotal_exc_vat")]
        public double? Subtotal { get; set; }
        public bool ShouldSerializeSubtotal() => Subtotal.HasValue;

        [JsonProperty("subtotal_inc_vat")]
        public double? SubtotalIncludingVAT { get; set; }
        public bool ShouldSerializeSubtotalIncludingVAT() => SubtotalIncludingVAT.HasValue;

        [JsonProperty("subtotal_vat")]
        public double? SubtotalVAT { get; set; }
        public bool ShouldSerializeSubtotalVAT() => SubtotalVAT.HasValue;

        /// <summary>
        /// Discount and coupon totals each have separate excluding and including VAT values,
        /// dropped independently while null.
        /// </summary>
        [JsonProperty("discount_total_exc_vat")]
        public double? DiscountTotal { get; set; }
        public bool ShouldSerializeDiscountTotal() => DiscountTotal.HasValue;

        [JsonProperty("discount_total_inc_vat")]
        public double? DiscountTotalIncludingVAT { get; set; }
        public bool ShouldSerializeDiscountTotalIncludingVAT() => DiscountTotalIncludingVAT.HasValue;

        [JsonProperty("coupon_code")]
        public string CouponCode { get; set; }

        [JsonProperty("coupon_total_exc_vat")]
        public double? CouponTotal { get; set; }
        public bool ShouldSerializeCouponTotal() => CouponTotal.HasValue;

        [JsonProperty("coupon_total_inc_vat")]
        public double? CouponTotalIncludingVAT { get; set; }
        public bool ShouldSerializeCouponTotalIncludingVAT() => CouponTotalIncludingVAT.HasValue;

        /// <summary>
        /// A weight of 0 is written; only a null weight is omitted.
        /// </summary>
        [JsonProperty("weight_total")]
        public double? WeightTotal { get; set; }
        public bool ShouldSerializeWeightTotal() => WeightTotal.HasValue;

        /// <summary>
        /// Starts as an empty ShippingMethod so its fields can be set without a null check.
        /// </summary>
        [JsonProperty("shipping_method")]
        public ShippingMethod ShippingMethod { get; set; } = new ShippingMethod();
        /// <summary>
        /// Written when any of ID, Name, Reference or TrackingURL is set, so a method holding only
        /// a tracking link is still sent.
        /// </summary>
        public bool ShouldSerializeShippingMethod() => ShippingMethod != null && (!string.IsNullOrEmpty(ShippingMethod.ID) || !string.IsNullOrEmpty(ShippingMethod.Name) || !string.IsNullOrEmpty(ShippingMethod.Reference) || !string.IsNullOrEmpty(ShippingMethod.TrackingURL));

        /// <summary>
        /// The shipping rate and its three totals are separate nullable values, each omitted only
        /// while null.
        /// </summary>
        [JsonProperty("shipping_vat_rate")]
        public double? ShippingVATRate { get; set; }
        public bool ShouldSerializeShippingVATRate() => ShippingVATRate.HasValue;

        [JsonProperty("shipping_total_exc_vat")]
        public double? ShippingTotal { get; set; }
        public bool ShouldSerializeShippingTotal() => ShippingTotal.HasValue;

        [JsonProperty("shipping_total_inc_vat")]
        public double? ShippingTotalIncludingVAT { get; set; }
        public bool ShouldSerializeShippingTotalIncludingVAT() => ShippingTotalIncludingVAT.HasValue;

        [JsonProperty("shipping_total_vat")]
        public double? ShippingTotalVAT { get; set; }
        public bool ShouldSerializeShippingTotalVAT() => ShippingTotalVAT.HasValue;

        /// <summary>
        /// The three DDP amounts are independent; setting one does not cause the others to be
        /// written.
        /// </summary>
        [JsonProperty("ddp_duties")]
        public double? DDPDuties { get; set; }
        public bool ShouldSerializeDDPDuties() => DDPDuties.HasValue;

        [JsonProperty("ddp_fees")]
        public double? DDPFees { get; set; }
        public bool ShouldSerializeDDPFees() => DDPFees.HasValue;

        [JsonProperty("ddp_taxes")]
        public double? DDPTaxes { get; set; }
        public bool ShouldSerializeDDPTaxes() => DDPTaxes.HasValue;

        /// <summary>
        /// Order totals again come in excluding, including and VAT-only forms with no arithmetic
        /// between them here, so for example TotalIncludingVAT is not computed from Total and
        /// TotalVAT.
        /// </summary>
        [JsonProperty("total_exc_vat")]
        public double? Total { get; set; }
        public bool ShouldSerializeTotal() => Total.HasValue;

        [JsonProperty("total_inc_vat")]
        public double? TotalIncludingVAT { get; set; }
        public bool ShouldSerializeTotalIncludingVAT() => TotalIncludingVAT.HasValue;

        [JsonProperty("total_vat")]
        public double? TotalVAT { get; set; }
        public bool ShouldSerializeTotalVAT() => TotalVAT.HasValue;

        /// <summary>
        /// An unset refund total is left out, while 0 is written as an explicit refunded amount.
        /// </summary>
        [JsonProperty("refunded_total")]
        public double? RefundTotalIncludingVAT { get; set; }
        public bool ShouldSerializeRefundTotalIncludingVAT() => RefundTotalIncludingVAT.HasValue;

        [JsonProperty("points_earned")]
        public double? PointsEarned { get; set; }
        public bool ShouldSerializePointsEarned() => PointsEarned.HasValue;


        /// <summary>
        /// These request details are plain strings with no ShouldSerialize check.
        /// </summary>
        [JsonProperty("ip_address")]
        public string IPAddress { get; set; }

        [JsonProperty("device_type")]
        public string DeviceType { get; set; }

        [JsonProperty("site_version")]
        public string SiteVersion { get; set; }

        /// <summary>
        /// Typed as the base model rather than the Affiliate class, and starts as an empty
        /// instance.
        /// </summary>
        [JsonProperty("affiliate")]
        public BaseBlueparkModel Affiliate { get; set; } = new BaseBlueparkModel();
        /// <summary>
        /// Written when ID or Name is non-empty, so the empty default affiliate is not sent.
        /// </summary>
        public bool ShouldSerializeAffiliate() => Affiliate != null && (!string.IsNullOrEmpty(Affiliate.ID) || !string.IsNullOrEmpty(Affiliate.Name));

        [JsonProperty("referring_domain")]
        public string ReferringDomain { get; set; }

        [JsonProperty("referring_search")]
        public string ReferringSearch { get; set; }

        [JsonProperty("customer_comments")]
        public string CustomerComments { get; set; }

        [JsonProperty("admin_comments")]
        public string AdminComments { get; set; }

        [JsonProperty("admin_comments_public")]
        public bool? IsAdminCommentsPublic { get; set; }
        /// <summary>
        /// false is written, marking the admin comments as not public; only an unset flag is
        /// dropped.
        /// </summary>
        public bool ShouldSerializeIsAdminCommentsPublic() => IsAdminCommentsPublic.HasValue;

        [JsonProperty("safe_place")]
        public string SafePlace { get; set; }

        [JsonProperty("modified")]
        public DateTime? Modified { get; set; }
        /// <summary>
        /// Like the other dates, the modified timestamp is omitted from the JSON while it is null.
        /// </summary>
        public bool ShouldSerializeModified() => Modified.HasValue;
    }
}
