/*
 * Holds a postal address and its sales tax code as a serializable import object, and hashes it
 * from its key and every field.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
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
        /// Null fields hash like empty strings, and because the hashes are summed, swapping two
        /// values (say Address1 and Address2) gives the same result.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() +
                    (Address1 ?? String.Empty).GetHashCode() +
                    (Address2 ?? String.Empty).GetHashCode() +
                    (City ?? String.Empty).GetHashCode() +
                    (State ?? String.Empty).GetHashCode() +
                    (Zip ?? String.Empty).GetHashCode() +
                    (Country ?? String.Empty).GetHashCode() +
                    (SalesTaxCode ?? String.Empty).GetHashCode();
        }
    }
}
