/*
 * Holds a sales invoice: customer, drop-ship flag, type, due and ship dates, and its lines, built
 * on the shared sales header. The constructor creates an empty Customer and an empty line list.
 * HasErrors adds the lines' errors to the base check, and GetHashCode adds selected fields to the
 * base hash.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class SalesInvoice : SalesTransaction
    {

        #region Properties

        public Customer Customer { get; set; }

        public bool? DropShop { get; set; }

        public BaseObjectList<SalesInvoiceLine> SalesInvoiceLines { get; set; }

        public SalesInvoiceType? InvoiceType { get; set; }

        public DateTime? DateDue { get; set; }
                
        public DateTime? ShipDate { get; set; }

        #endregion

        #region Constructors

        public SalesInvoice()
        {
            // Creating these up front means callers can set nested fields and add lines at once,
            // without checking for null first.
            this.Customer = new Customer();
            this.SalesInvoiceLines = new BaseObjectList<SalesInvoiceLine>();
        }

        #endregion

        #region Methos



        #endregion

        public override bool HasErrors
        {
            get 
            {
                // A null line list counts as having no errors.
                return base.HasErrors || (SalesInvoiceLines != null ? SalesInvoiceLines.HasErrors() : false);
            }
        }

        public override int GetHashCode()
        {
            // Customer and ShipDate are not part of this sum, so changing only those leaves the
            // hash unchanged. DropShop adds 1 only when true, so null and false hash the same.
            return base.GetHashCode() +
                (DropShop.GetValueOrDefault() ? 1 : 0) +
                (InvoiceType.GetValueOrDefault().GetHashCode()) + 
                (DateDue.GetValueOrDefault().GetHashCode()) + 
                (SalesInvoiceLines != null ? SalesInvoiceLines.GetHashCode() : 0);
        }
    }
}
