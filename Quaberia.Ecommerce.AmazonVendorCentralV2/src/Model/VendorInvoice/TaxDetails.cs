/*
 * Newtonsoft.Json model of one tax entry on an invoice, with value equality over its type, rate
 * and amounts. TaxTypeEnum carries StringEnumConverter, so the tax type is written as a member
 * name such as "VAT" rather than a number. Equals and GetHashCode follow the same 41/59 pattern as
 * InvoiceItem.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorInvoice
{
    public class TaxDetails : IEquatable<TaxDetails>
    {
        /// <summary>
        /// Numbering starts at 1, and TaxType is not nullable. So a TaxDetails whose type was never
        /// set holds 0, which matches none of these names.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
        public enum TaxTypeEnum
        {
            
            CGST = 1,
            
            SGST = 2,
            
            CESS = 3,
            
            UTGST = 4,
            
            IGST = 5,
            
            MwSt = 6,
            
            PST = 7,
            
            TVA = 8,
            
            VAT = 9,
            
            GST = 10,
            
            ST = 11,
            
            Consumption = 12,
            
            MutuallyDefined = 13,
            
            DomesticVAT = 14
        }

        [JsonProperty("taxType")]
        public TaxTypeEnum TaxType { get; set; }

        [JsonProperty("taxRate")]
        public double? TaxRate { get; set; }

        [JsonProperty("taxAmount")]
        public Money TaxAmount { get; set; }

        [JsonProperty("taxableAmount")]
        public Money TaxableAmount { get; set; }

        public override bool Equals(object input)
        {
            return Equals(input as TaxDetails);
        }

        public bool Equals(TaxDetails input)
        {
            if (input == null)
                return false;

            // TaxType is a non-nullable enum, so it is compared by value with no null guard. The
            // rate and the two Money amounts match when both are null or when Equals on this side
            // accepts the other.
            return 
                (
                    TaxType == input.TaxType ||
                    (TaxType
                    .Equals(input.TaxType))
                ) && 
                (
                    TaxRate == input.TaxRate ||
                    (TaxRate != null &&
                    TaxRate.Equals(input.TaxRate))
                ) && 
                (
                    TaxAmount == input.TaxAmount ||
                    (TaxAmount != null &&
                    TaxAmount.Equals(input.TaxAmount))
                ) && 
                (
                    TaxableAmount == input.TaxableAmount ||
                    (TaxableAmount != null &&
                    TaxableAmount.Equals(input.TaxableAmount))
                );
        }

        public override int GetHashCode()
        {
            unchecked 
            {
                int hashCode = 41;
                // TaxType is always mixed in, since it cannot be null. With TaxType VAT (9) and
                // every other property null, the hash is 41 * 59 + 9 = 2428.
                hashCode = hashCode * 59 + TaxType.GetHashCode();
                if (TaxRate != null)
                    hashCode = hashCode * 59 + TaxRate.GetHashCode();
                if (TaxAmount != null)
                    hashCode = hashCode * 59 + TaxAmount.GetHashCode();
                if (TaxableAmount != null)
                    hashCode = hashCode * 59 + TaxableAmount.GetHashCode();
                return hashCode;
            }
        }
    }
}
