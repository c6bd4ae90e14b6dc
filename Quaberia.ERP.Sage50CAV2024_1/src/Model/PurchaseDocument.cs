/*
 * Fields shared by purchase quotes, orders and invoices: vendor, date, storage location, vendor
 * address, lines, freight and terms.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System;
    using System.Collections.Generic;

    public abstract class PurchaseDocument : BaseObject
    {
        public Vendor Vendor { get; set; }

        public DateTime? Date { get; set; }

        public string ItemsStoredAt { get; set; }

        public DocumentAddress VendorAddress { get; set; }

        public List<LineItem> LineItems { get; set; }

        public Freight Freight { get; set; }

        public Terms Terms { get; set; }

        /// <summary>
        /// LineItems starts as an empty list, so a new document never has a null lines collection.
        /// </summary>
        public PurchaseDocument()
        {
            LineItems = new List<LineItem>();
        }
    }
}
