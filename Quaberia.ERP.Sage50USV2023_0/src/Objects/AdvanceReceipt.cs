/*
 * An advance receipt: a transaction with a customer, main address, payment method, sales rep and a
 * list of lines, whose error state also reflects the lines.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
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
        /// Starts with an empty line list, so lines can be added right away without a null check.
        /// </summary>
        public AdvanceReceipt()
        {
            AdvanceReceiptLines = new BaseObjectList<AdvanceReceiptLine>();
        }

        /// <summary>
        /// True when the transaction itself or its ship-to address has messages, or when any line
        /// reports errors.
        /// </summary>
        public override bool HasErrors
        {
            get
            {
                return base.HasErrors || (AdvanceReceiptLines != null && AdvanceReceiptLines.HasErrors());
            }
        }

        /// <summary>
        /// Adds this class's header fields to the transaction hash; a null MainAddress contributes
        /// 0.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() +
                   (CustomerReference ?? string.Empty).GetHashCode() + (MainAddress != null ? MainAddress.GetHashCode() : 0) + (PaymentMethod ?? string.Empty).GetHashCode() + (SalesRepresentativeReference ?? string.Empty).GetHashCode();
        }
    }
}
