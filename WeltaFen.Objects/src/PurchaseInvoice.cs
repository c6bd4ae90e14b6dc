/*
 * Describes a purchase invoice matched to a purchase order, with its receipt notes and invoice
 * items, plus the ReceiptNote records those notes hold. Each optional property has a
 * ShouldSerialize method that XmlSerializer consults: strings are left out when null or empty,
 * nullable dates and flags when null, and collections when null or empty, so only filled-in values
 * reach the XML.
 */
using System;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    [Serializable]
    public class PurchaseInvoiceCollection : BaseCollection<PurchaseInvoice>
    {
        public PurchaseInvoiceCollection() : base()        {       }
    }

    /// <summary>
    /// Invoice class.
    /// </summary>
    [Serializable]
    public class PurchaseInvoice : BaseObject
    {
        /// <summary>
        /// ReceiptNotes starts empty and is still left out of the XML; PurchaseInvoiceItems is not
        /// created and stays null until assigned.
        /// </summary>
        public PurchaseInvoice() : base()
        {
            this.ReceiptNotes = new ReceiptNoteCollection();
        }

        /// <summary>
        /// The three purchase-order keys are carried side by side, and each is written on its own
        /// when non-empty.
        /// </summary>
        public string PurchaseOrderUniqueId { get; set; }

        public bool ShouldSerializePurchaseOrderUniqueId()
        {
            return !string.IsNullOrEmpty(PurchaseOrderUniqueId);
        }
        public string PurchaseOrderNumber { get; set; }

        public bool ShouldSerializePurchaseOrderNumber()
        {
            return !string.IsNullOrEmpty(PurchaseOrderNumber);
        }
        public string PurchaseOrderId { get; set; }

        public bool ShouldSerializePurchaseOrderId()
        {
            return !string.IsNullOrEmpty(PurchaseOrderId);
        }
        public string SupplierOrderNumber { get; set; }

        public bool ShouldSerializeSupplierOrderNumber()
        {
            return !string.IsNullOrEmpty(SupplierOrderNumber);
        }
        /// <summary>
        /// An empty string is not written, so after a round trip through XML it comes back as null.
        /// </summary>
        public string InvoiceNumber { get; set; }

        public bool ShouldSerializeInvoiceNumber()
        {
            return !string.IsNullOrEmpty(InvoiceNumber);
        }
        public string InvoiceSecondReference { get; set; }

        public bool ShouldSerializeInvoiceSecondReference()
        {
            return !string.IsNullOrEmpty(InvoiceSecondReference);
        }
        public DateTime? InvoiceDate { get; set; }

        public bool ShouldSerializeInvoiceDate()
        {
            return InvoiceDate != null;
        }
        public ReceiptNoteCollection ReceiptNotes { get; set; }

        public bool ShouldSerializeReceiptNotes()
        {
            // Checks for null before Count, so a ReceiptNotes set to null is simply left out.
            return this.ReceiptNotes != null && ReceiptNotes.Count > 0;
        }
        public ItemCollection PurchaseInvoiceItems { get; set; }

        public bool ShouldSerializePurchaseInvoiceItems()
        {
            return PurchaseInvoiceItems != null && PurchaseInvoiceItems.Count > 0;
        }
        /// <summary>
        /// Both flags are nullable so that an unset flag is omitted from the XML and stays distinct
        /// from an explicit false.
        /// </summary>
        public bool? AllowUnmatchedInvoiceQuantities { get; set; }

        public bool ShouldSerializeAllowUnmatchedInvoiceQuantities()
        {
            return AllowUnmatchedInvoiceQuantities != null;
        }
        public bool? AllowOverInvoicing { get; set; }

        public bool ShouldSerializeAllowOverInvoicing()
        {
            return AllowOverInvoicing != null;
        }

    }

    [Serializable]
    public class ReceiptNoteCollection : BaseCollection<ReceiptNote>
    {
        public ReceiptNoteCollection() : base() { }
    }

    /// <summary>
    /// Follows the same rules: empty strings and null dates are omitted, and GoodsNotes is written
    /// only when it holds at least one note.
    /// </summary>
    [Serializable]
    public class ReceiptNote : BaseObject
    {

        public string PurchaseOrderNumber { get; set; }
        public bool ShouldSerializePurchaseOrderNumber()
        { return !string.IsNullOrEmpty(PurchaseOrderNumber); }
        public DateTime? ReceiptDate { get; set; }
        public bool ShouldSerializeReceiptDate() { return ReceiptDate != null; }
        public string GRNNumber { get; set; }
        public bool ShouldSerializeGRNNumber()
        { return !string.IsNullOrEmpty(GRNNumber); }
        public string ReceiptReference { get; set; }
        public bool ShouldSerializeReceiptReference()
        { return !string.IsNullOrEmpty(ReceiptReference); }
        public string ReceiptNarrative { get; set; }
        public bool ShouldSerializeReceiptNarrative()
        { return !string.IsNullOrEmpty(ReceiptNarrative); }
        public DateTime? InvoiceDate { get; set; }
        public bool ShouldSerializeInvoiceDate() { return InvoiceDate != null; }
        public string InvoiceNumber { get; set; }
        public bool ShouldSerializeInvoiceNumber()
        { return !string.IsNullOrEmpty(InvoiceNumber); }
        public string InvoiceSecondReference { get; set; }
        public bool ShouldSerializeInvoiceSecondReference()
        { return !string.IsNullOrEmpty(InvoiceSecondReference); }
        public GoodsNoteCollection GoodsNotes { get; set; }
        public bool ShouldSerializeGoodsNotes() { return GoodsNotes != null && GoodsNotes.Count > 0; }

        /// <summary>
        /// Unlike PurchaseInvoice, this constructor creates no collection, so GoodsNotes is null on
        /// a new receipt note.
        /// </summary>
        public ReceiptNote()
            : base() { }
    }
}
