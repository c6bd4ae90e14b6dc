/*
 * Represents a sales quote built on SalesTransaction, with its own Customer, a drop-ship flag, a
 * good-through date and quote lines. The constructor creates an empty Customer and an empty line
 * list. HasErrors checks the lines as well as the base transaction. The hash adds the flag, the
 * date (DateTime.MinValue when null) and the lines' hash.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class Quote : SalesTransaction
    {
        #region Properties
        public 	Customer Customer { get; set; }
        public bool? IsDropShip { get; set; }
        public DateTime? GoodThroughDate { get; set; }
        public BaseObjectList<QuoteLine> QuoteLines { get; set; }
        #endregion

        public Quote()
        {
            this.Customer = new Customer();
            this.QuoteLines = new BaseObjectList<QuoteLine>();
        }

        public override bool HasErrors
        {
            get { return base.HasErrors || (this.QuoteLines != null && this.QuoteLines.HasErrors()); }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.IsDropShip ?? false).GetHashCode() +
                (this.GoodThroughDate ?? DateTime.MinValue).GetHashCode() +
                (this.QuoteLines != null ? this.QuoteLines.GetHashCode() : 0);
        }
    }
}
