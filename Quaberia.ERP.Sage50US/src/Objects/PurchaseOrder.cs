/*
 * A purchase order extends a purchase transaction with a main address, dates, open/closed and
 * drop-ship flags, and a list of lines. Errors in the address or in any line also mark the order
 * as having errors. The hash adds the property hashes to the base hash.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable()]
    public class PurchaseOrder : PurchaseTransaction
    {
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, each null check guards only its own HasErrors
        /// call, so a null address or null line list counts as no error.
        /// </summary>
        public override bool HasErrors => base.HasErrors || MainAddress != null && MainAddress.HasErrors || PurchaseOrderLines != null && PurchaseOrderLines.HasErrors();

        public string CustomerReference { get; set; }
         
        public NameAndAddress MainAddress { get; set; }

        public DateTime? GoodThroughDate { get; set; }

        public bool? IsClosed { get; set; }

        public bool? IsDropShip { get; set; }

        public DateTime? DiscountDate { get; set; }

        public BaseObjectList<PurchaseOrderLine> PurchaseOrderLines { get; set; }

        /// <summary>
        /// The line list starts empty and stays non-null unless it is replaced.
        /// </summary>
        public PurchaseOrder()
        {
            this.PurchaseOrderLines = new BaseObjectList<PurchaseOrderLine>();
        }

        /// <summary>
        /// Null flags hash like false and null dates like DateTime.MinValue, so null and those
        /// defaults cannot be told apart by the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode()      
                + (this.CustomerReference?.GetHashCode() ?? 0)
                + (this.MainAddress?.GetHashCode() ?? 0)
                + (this.GoodThroughDate ?? DateTime.MinValue).GetHashCode()
                + this.IsClosed.GetValueOrDefault().GetHashCode()
                + this.IsDropShip.GetValueOrDefault().GetHashCode()
                + (this.DiscountDate ?? DateTime.MinValue).GetHashCode()
                + (this.PurchaseOrderLines?.GetHashCode() ?? 0);
        }
    }
}
