/*
 * One invoice settled by a receipt: its date, number, original and owing amounts, discount
 * available and taken, and amount received.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System;
    
    public class ReceiptLine
    {
        public DateTime? InvoiceDate { get; set; }

        public string InvoiceNumber { get; set; }

        public double? OriginalAmount { get; set; }

        public double? AmountOwing { get; set; }

        public double? DiscountAvailable { get; set; }

        public double? DiscountTaken { get; set; }

        public double? AmountReceived { get; set; }
    }
}
