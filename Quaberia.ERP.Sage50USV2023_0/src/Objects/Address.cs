/*
 * Holds one postal address and a sales tax code, and folds all seven fields, plus the inherited
 * Key, into a single hash value.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class Address : BaseObject
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string SalesTaxCode { get; set; }

        /// <summary>
        /// A null field counts as an empty string, so null and empty hash alike; the parts are
        /// summed, so their order does not matter.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() + (Address1 ?? string.Empty).GetHashCode() + (Address2 ?? string.Empty).GetHashCode() + (City ?? string.Empty).GetHashCode() + (State ?? string.Empty).GetHashCode() +
                   (Zip ?? string.Empty).GetHashCode() + (Country ?? string.Empty).GetHashCode() + (SalesTaxCode ?? string.Empty).GetHashCode();
        }
    }
}
