/*
 * Common line of a document, with account, amount and description hashed onto the key hash; nulls
 * count as empty or zero.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class DocumentLine : BaseObject
    {
        public string AccountReference { get; set; }
        public decimal? Amount { get; set; }
        public string Description { get; set; }

        public override int GetHashCode()
        {
            return base.GetHashCode() + 
                    (this.AccountReference ?? String.Empty).GetHashCode() + 
                    (this.Amount ?? decimal.Zero).GetHashCode() +
                    (this.Description ?? String.Empty).GetHashCode();
        }
    }
}
