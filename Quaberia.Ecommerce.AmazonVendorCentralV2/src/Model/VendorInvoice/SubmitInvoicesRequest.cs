/*
 * Newtonsoft.Json model of the invoices key, with value equality. Two requests are equal when both
 * Invoices lists are null, or both are non-null and hold equal invoices in the same order. The
 * hash starts at 41, and the list's GetHashCode is folded in with factor 59 only when the list is
 * non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Model.VendorInvoice
{
    public class SubmitInvoicesRequest : IEquatable<SubmitInvoicesRequest>
    {
        [JsonProperty("invoices")]
        public List<Invoice> Invoices { get; set; }

        public override bool Equals(object input)
        {
            return Equals(input as SubmitInvoicesRequest);
        }

        public bool Equals(SubmitInvoicesRequest input)
        {
            if (input == null)
                return false;

            // SequenceEqual runs only after both null checks pass, so it never sees a null list. A
            // null list against an empty list is unequal.
            return 
                (
                    Invoices == input.Invoices ||
                    (Invoices != null &&
                    input.Invoices != null &&
                    Invoices.SequenceEqual(input.Invoices))
                );
        }

        public override int GetHashCode()
        {
            unchecked 
            {
                int hashCode = 41;
                if (Invoices != null)
                    hashCode = hashCode * 59 + Invoices.GetHashCode();
                return hashCode;
            }
        }
    }
}
