/*
 * Identifies a trader transaction by id, by urn, or by its type and references. Equals and
 * GetHashCode are overridden to compare by value instead of by reference.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class TransactionReference : IHasId
    {
        public int? id { get; set; }
        public int? urn { get; set; }
        public TraderTransactionTypeEnum? trader_transaction_type { get; set; }
        public string reference { get; set; }
        public string second_reference { get; set; }

        /// <summary>
        /// Tries id first, then urn, then type plus both references; the id and urn steps apply
        /// only when both sides have that value. Example: id 5 with urn 9, compared against id null
        /// with urn 9, falls to the urn step and is equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as TransactionReference;

            if (item != null && this.id != null && item.id != null) {
                return this.id == item.id;
            } else if (item != null && this.urn != null && item.urn != null) {
                return this.urn == item.urn;
            } else {
                return item != null && 
                this.trader_transaction_type == item.trader_transaction_type &&
                this.reference == item.reference &&
                this.second_reference == item.second_reference;
            }
        }

        /// <summary>
        /// Hashes id if set, else urn, else the type, else reference, else second_reference, else
        /// 0.
        /// </summary>
        public override int GetHashCode()
        {
            if(this.id != null) {
                return this.id.GetHashCode();
            } else if (this.urn != null) {
                return this.urn.GetHashCode();
            } else {
                if (this.trader_transaction_type != null) {
                    return this.trader_transaction_type.GetHashCode();
                }
                return reference?.GetHashCode() ?? second_reference?.GetHashCode() ?? 0;
            }
        }
    }
}
