/*
 * Holds a customer receipt: header references and amounts, an address, and two line collections,
 * one for sales lines and one for invoice lines. The constructor creates both collections empty.
 * HasErrors is true if the base transaction or either collection reports errors. GetHashCode adds
 * the base hash to a hash of each field, which lets a changed receipt produce a different total.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Core.TypeConverters;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;


namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class Receipt : BaseTransaction
    {
        #region Properties 

        public string CustomerReference { get; set; }

        public string DiscountAccountReference { get; set; }

        public string SalesRepresentativeReference { get; set; }

        public string ReceiptNumber { get; set; }

        public decimal? SalesTaxAmount { get; set; }

        public string SalesTaxCodeReference { get; set; }

        public string DepositTicketID { get; set; }

        public NameAndAddress MainAddress { get; set; }

        public string PaymentMethod { get; set; }

        public BaseObjectList<ReceiptSalesLine> ReceiptSalesLines { get; set; }
        
        public BaseObjectList<ReceiptInvoiceLine> ReceiptInvoiceLines { get; set; }

        /// <summary>
        /// Excluded from XML serialization and also left out of GetHashCode, so changing it alone
        /// does not alter the hash.
        /// </summary>
        [XmlIgnore]
        public long PostOrder { get; set; }
                
        #endregion

        #region Contructors 

        public Receipt() : base()
        {
            // Starting with empty lists means HasErrors and GetHashCode work on a new receipt,
            // though both still tolerate the lists being set to null.
            ReceiptSalesLines = new BaseObjectList<ReceiptSalesLine>();
            ReceiptInvoiceLines = new BaseObjectList<ReceiptInvoiceLine>();
        }

        #endregion

        #region Methods

        #endregion

        public override bool HasErrors
        {
            get
            {
                // A null collection counts as error-free rather than failing.
                return base.HasErrors ||
                    (ReceiptSalesLines != null ? ReceiptSalesLines.HasErrors() : false) ||
                    (ReceiptInvoiceLines != null ? ReceiptInvoiceLines.HasErrors() : false);
            }
        }

        public override int GetHashCode()
        {
            // Null strings hash like empty strings, and a null SalesTaxAmount hashes like 0, so
            // those pairs are indistinguishable. Because the parts are summed, swapping the values
            // of CustomerReference and ReceiptNumber gives the same total.
            return base.GetHashCode() +
                (CustomerReference ?? string.Empty).GetHashCode() + 
                (DiscountAccountReference ?? string.Empty).GetHashCode() + 
                (SalesRepresentativeReference ?? string.Empty).GetHashCode() + 
                (ReceiptNumber ?? string.Empty).GetHashCode() + 
                SalesTaxAmount.GetValueOrDefault().GetHashCode() + 
                (SalesTaxCodeReference ?? string.Empty).GetHashCode() + 
                (DepositTicketID ?? string.Empty).GetHashCode() + 
                (MainAddress != null ? MainAddress.GetHashCode() : 0) +
                (PaymentMethod ?? string.Empty).GetHashCode() + 
                (ReceiptSalesLines != null ? ReceiptSalesLines.GetHashCode() : 0) +
                (ReceiptInvoiceLines != null ? ReceiptInvoiceLines.GetHashCode() : 0);
        }
    }
}
