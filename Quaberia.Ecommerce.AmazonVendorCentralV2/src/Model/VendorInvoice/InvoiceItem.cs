/*
 * Newtonsoft.Json model of one invoice line, with value equality across all eleven properties.
 * Equals compares scalars and nested objects through their own Equals, and compares the tax,
 * charge and allowance lists element by element in order. GetHashCode folds each non-null property
 * into a running 41/59 hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorInvoice
{
    public class InvoiceItem : IEquatable<InvoiceItem>
    {
        [JsonProperty("itemSequenceNumber")]
        public int? ItemSequenceNumber { get; set; }

        [JsonProperty("amazonProductIdentifier")]
        public string AmazonProductIdentifier { get; set; }

        [JsonProperty("vendorProductIdentifier")]
        public string VendorProductIdentifier { get; set; }

        [JsonProperty("invoicedQuantity")]
        public ItemQuantity InvoicedQuantity { get; set; }

        [JsonProperty("netCost")]
        public Money NetCost { get; set; }

        [JsonProperty("purchaseOrderNumber")]
        public string PurchaseOrderNumber { get; set; }

        [JsonProperty("hsnCode")]
        public string HsnCode { get; set; }

        [JsonProperty("creditNoteDetails")]
        public CreditNoteDetails CreditNoteDetails { get; set; }

        [JsonProperty("taxDetails")]
        public List<TaxDetails> TaxDetails { get; set; }

        [JsonProperty("chargeDetails")]
        public List<ChargeDetails> ChargeDetails { get; set; }

        [JsonProperty("allowanceDetails")]
        public List<AllowanceDetails> AllowanceDetails { get; set; }

        /// <summary>
        /// A non-InvoiceItem argument becomes null through the as cast, so Equals returns false for
        /// it instead of throwing.
        /// </summary>
        public override bool Equals(object input)
        {
            return Equals(input as InvoiceItem);
        }

        public bool Equals(InvoiceItem input)
        {
            if (input == null)
                return false;

            // For each scalar and nested property, values match when the == test holds or when
            // this side is non-null and its Equals accepts the other. So two nulls match, but null
            // against a value does not. For strings and int?, == already compares values. The
            // three lists match only when both are null, or both are non-null and SequenceEqual
            // finds the same count with pairwise-equal elements in the same order. TaxDetails
            // lists [A, B] and [B, A] therefore differ.
            return 
                (
                    ItemSequenceNumber == input.ItemSequenceNumber ||
                    (ItemSequenceNumber != null &&
                    ItemSequenceNumber.Equals(input.ItemSequenceNumber))
                ) && 
                (
                    AmazonProductIdentifier == input.AmazonProductIdentifier ||
                    (AmazonProductIdentifier != null &&
                    AmazonProductIdentifier.Equals(input.AmazonProductIdentifier))
                ) && 
                (
                    VendorProductIdentifier == input.VendorProductIdentifier ||
                    (VendorProductIdentifier != null &&
                    VendorProductIdentifier.Equals(input.VendorProductIdentifier))
                ) && 
                (
                    InvoicedQuantity == input.InvoicedQuantity ||
                    (InvoicedQuantity != null &&
                    InvoicedQuantity.Equals(input.InvoicedQuantity))
                ) && 
                (
                    NetCost == input.NetCost ||
                    (NetCost != null &&
                    NetCost.Equals(input.NetCost))
                ) && 
                (
                    PurchaseOrderNumber == input.PurchaseOrderNumber ||
                    (PurchaseOrderNumber != null &&
                    PurchaseOrderNumber.Equals(input.PurchaseOrderNumber))
                ) && 
                (
                    HsnCode == input.HsnCode ||
                    (HsnCode != null &&
                    HsnCode.Equals(input.HsnCode))
                ) && 
                (
                    CreditNoteDetails == input.CreditNoteDetails ||
                    (CreditNoteDetails != null &&
                    CreditNoteDetails.Equals(input.CreditNoteDetails))
                ) && 
                (
                    TaxDetails == input.TaxDetails ||
                    (TaxDetails != null &&
                    input.TaxDetails != null &&
                    TaxDetails.SequenceEqual(input.TaxDetails))
                ) && 
                (
                    ChargeDetails == input.ChargeDetails ||
                    (ChargeDetails != null &&
                    input.ChargeDetails != null &&
                    ChargeDetails.SequenceEqual(input.ChargeDetails))
                ) && 
                (
                    AllowanceDetails == input.AllowanceDetails ||
                    (AllowanceDetails != null &&
                    input.AllowanceDetails != null &&
                    AllowanceDetails.SequenceEqual(input.AllowanceDetails))
                );
        }

        public override int GetHashCode()
        {
            // unchecked lets the repeated multiplying wrap around on int overflow instead of
            // throwing.
            unchecked 
            {
                // Null properties are skipped rather than mixed in as zero. With only
                // ItemSequenceNumber set to 3, the result is 41 * 59 + 3 = 2422.
                int hashCode = 41;
                if (ItemSequenceNumber != null)
                    hashCode = hashCode * 59 + ItemSequenceNumber.GetHashCode();
                if (AmazonProductIdentifier != null)
                    hashCode = hashCode * 59 + AmazonProductIdentifier.GetHashCode();
                if (VendorProductIdentifier != null)
                    hashCode = hashCode * 59 + VendorProductIdentifier.GetHashCode();
                if (InvoicedQuantity != null)
                    hashCode = hashCode * 59 + InvoicedQuantity.GetHashCode();
                if (NetCost != null)
                    hashCode = hashCode * 59 + NetCost.GetHashCode();
                if (PurchaseOrderNumber != null)
                    hashCode = hashCode * 59 + PurchaseOrderNumber.GetHashCode();
                if (HsnCode != null)
                    hashCode = hashCode * 59 + HsnCode.GetHashCode();
                if (CreditNoteDetails != null)
                    hashCode = hashCode * 59 + CreditNoteDetails.GetHashCode();
                // For the three lists, the value mixed in comes from each List instance's own
                // GetHashCode.
                if (TaxDetails != null)
                    hashCode = hashCode * 59 + TaxDetails.GetHashCode();
                if (ChargeDetails != null)
                    hashCode = hashCode * 59 + ChargeDetails.GetHashCode();
                if (AllowanceDetails != null)
                    hashCode = hashCode * 59 + AllowanceDetails.GetHashCode();
                return hashCode;
            }
        }
    }
}
