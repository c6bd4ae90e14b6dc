/*
 * Describes a despatch note: its references, despatch and invoice dates, invoice payment details
 * and the goods lines it carries. XmlSerializer calls each ShouldSerialize method to decide
 * whether to write the matching property, so the payment fields are omitted while null and
 * OrderNumber while null or empty.
 */
using System;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    [Serializable]
    public class DespatchNoteCollection : BaseCollection<DespatchNote>
    {
        public DespatchNoteCollection() : base()
        {

        }
    }

    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class DespatchNote : BaseObject
    {
        public string GoodsDespatchNumber { get; set; }

        public string OrderNumber { get; set; }
        public bool ShouldSerializeOrderNumber()
        {
            return !string.IsNullOrEmpty(OrderNumber);
        }

        public string DocumentNumber { get; set; }
        public string CustomerOrderNumber { get; set; }

        public string CustomerRef { get; set; }
        public DateTime? DespatchDate { get; set; }

        public string InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }

        public GoodsNoteCollection GoodsNotes { get; set; }

        public TransactionType? InvoicePaymentType { get; set; }
        public bool ShouldSerializeInvoicePaymentType()
        {
            return InvoicePaymentType != null;
        }
        public string InvoicePaymentRef { get; set; }
        public bool ShouldSerializeInvoicePaymentRef()
        {
            return InvoicePaymentRef != null;
        }
        public string InvoiceBankAccount { get; set; }
        public bool ShouldSerializeInvoiceBankAccount()
        {
            return InvoiceBankAccount != null;
        }
        public double? InvoicePaymentAmount { get; set; }
        public bool ShouldSerializeInvoicePaymentAmount()
        {
            return InvoicePaymentAmount != null;
        }

        public DespatchNote()
            : base()
        {
            // OrderNumber starts empty, which ShouldSerializeOrderNumber treats like null, so a
            // new note writes no OrderNumber; GoodsNotes starts as an empty collection.
            this.OrderNumber = string.Empty;
            this.GoodsNotes = new GoodsNoteCollection();
        }
    }
}
