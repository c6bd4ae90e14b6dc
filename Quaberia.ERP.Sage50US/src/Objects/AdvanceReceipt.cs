/*
 * Describes an advance receipt: the shared transaction header plus customer, payment method, sales
 * rep and a list of receipt lines. Error checking and hashing extend the base transaction
 * versions.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class AdvanceReceipt : BaseTransaction
    {
        public string CustomerReference { get; set; }
        public NameAndAddress MainAddress { get; set; }
        public string PaymentMethod { get; set; }
        public string SalesRepresentativeReference { get; set; }
        public BaseObjectList<AdvanceReceiptLine> AdvanceReceiptLines { get; set; }

        /// <summary>
        /// Starts with an empty line list, so lines can be added at once and HasErrors usually
        /// finds a non-null list.
        /// </summary>
        public AdvanceReceipt()
        {
            this.AdvanceReceiptLines = new BaseObjectList<AdvanceReceiptLine>();
        }

        /// <summary>
        /// True when the header, its ship-to address (through the base) or any receipt line has
        /// import messages.
        /// </summary>
        public override bool HasErrors
        {
            get
            {
                return base.HasErrors ||
                    (this.AdvanceReceiptLines != null && (this.AdvanceReceiptLines.HasErrors()));
            }
        }

        /// <summary>
        /// Only the header fields and the main address are summed onto the base hash; the receipt
        /// lines are not part of it.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() +
                   (this.CustomerReference ?? String.Empty).GetHashCode() +
                   (this.MainAddress != null ? this.MainAddress.GetHashCode() : 0) +
                   (this.PaymentMethod ?? String.Empty).GetHashCode() +
                   (this.SalesRepresentativeReference ?? String.Empty).GetHashCode();
        }
    }
}
