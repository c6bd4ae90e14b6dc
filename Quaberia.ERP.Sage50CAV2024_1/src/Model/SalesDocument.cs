/*
 * Fields shared by sales quotes, orders and invoices: customer, dates, salesperson, ship-from,
 * addresses, lines, freight, terms and message.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System;
    using System.Collections.Generic;
    
    public abstract class SalesDocument : BaseObject
    {
        public Customer Customer { get; set; }

        public DateTime? Date { get; set; }

        public DateTime? ShippingDate { get; set; }

        public string Salesperson { get; set; }

        public string ShipFrom { get; set; }

        public DocumentAddress CustomerAddress { get; set; }
        
        public ShippingAddress ShippingAddress { get; set; }

        public List<LineItem> LineItems { get; set; }

        public Freight Freight { get; set; }

        public Terms Terms { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// LineItems starts empty rather than null, so lines can be added straight after
        /// construction.
        /// </summary>
        public SalesDocument()
        {
            LineItems = new List<LineItem>();

        }
    }
}
