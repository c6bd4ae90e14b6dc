/*
 * Represents a Line that also records the quantity received. Its hash adds that quantity to Line's
 * hash, with null counted as 0.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class PurchaseOrderLine : Line
    {
        #region Properties
        public decimal? QuantityReceived { get; set; }
        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.QuantityReceived ?? 0).GetHashCode();
        }
    }
}
