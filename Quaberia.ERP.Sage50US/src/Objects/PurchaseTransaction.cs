/*
 * Adds vendor reference and vendor note fields to a transaction, and folds them into the base
 * hash. A null string hashes like an empty string.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable()]
    public abstract class PurchaseTransaction : BaseTransaction
    {
        public string VendorReference { get; set; }

        public bool? PrintVendorNoteAfterLineItems { get; set; }

        public string VendorNote { get; set; }

        public override int GetHashCode()
        {
            return base.GetHashCode()
                + (this.VendorReference ?? string.Empty).GetHashCode()
                + this.PrintVendorNoteAfterLineItems.GetValueOrDefault().GetHashCode()
                + (this.VendorNote ?? string.Empty).GetHashCode();
        }
    }
}
