/*
 * Represents a sales invoice with its line items and converts it both ways with the transaction
 * service's SalesInvoice, taking its shared fields from Financial. Line items pass through
 * SalesInvoiceItemList's operators, so each SageInvoiceItem is rebuilt on the other side. A null
 * service invoice converts to an invoice with default fields. Reading from the service also maps
 * custom fields through SerializeHelper.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using SL = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    public class SalesInvoice : Financial
    {
        /// <summary>
        /// After a conversion from the service this is never null, because a null or empty
        /// SageInvoiceItem array becomes an empty list.
        /// </summary>
        public SalesInvoiceItemList LineItems { get; set; }
        

        /// <summary>
        /// SalesAllocation calls this only for invoices with an ID above zero, but SalesInvoiceList
        /// also passes null elements, which come back as default invoices.
        /// </summary>
        public static implicit operator SalesInvoice(SL.SalesInvoice invoice)
        {
            var o = new SalesInvoice();

            if(invoice != null)
            {
                o.ID = invoice.ID;
                o.Date = invoice.Date;
                o.CustomerID = invoice.CustomerID;
                o.SageAccountRef = invoice.SageAccountRef;
                o.CustomerName = invoice.CustomerName;
                o.transactionType = invoice.transactionType;
                o.SalesChannelID = invoice.SalesChannelID;
                o.SalesChannel = invoice.SalesChannel;
                o.BankNominal = invoice.BankNominal;
                o.SalesNominal = invoice.SalesNominal;
                o.CarriageNominal = invoice.CarriageNominal;
                o.CarriageNet = invoice.CarriageNet;
                o.CarriageVat = invoice.CarriageVat;
                o.Carriage = invoice.Carriage;
                o.NetAmount = invoice.NetAmount;
                o.VatAmount = invoice.VatAmount;
                o.Amount = invoice.Amount;
                // Goes through SalesInvoiceItemList's operator, which casts each SageInvoiceItem
                // to a SalesInvoiceItem.
                o.LineItems = invoice.LineItems;
                o.CurrencyCode = invoice.CurrencyCode;
                o.AccountingPrimaryReference = invoice.AccountingPrimaryReference;
                o.AccountingSecondaryReference = invoice.AccountingSecondaryReference;

                SerializeHelper<SalesInvoice>.MapCustomFieldsFromCloudCommercePro(invoice, o);
            }

            return o;
        }

        /// <summary>
        /// Builds a new service invoice from the plain fields; LineItems becomes a new
        /// SageInvoiceItem array, empty when the list is null or has no entries.
        /// </summary>
        public static implicit operator SL.SalesInvoice (SalesInvoice salesInvoice)
        {
            var o = new SL.SalesInvoice();

            if (o != null)
            {
                o.ID = salesInvoice.ID;
                o.Date = salesInvoice.Date;
                o.CustomerID = salesInvoice.CustomerID;
                o.SageAccountRef = salesInvoice.SageAccountRef;
                o.CustomerName = salesInvoice.CustomerName;
                o.transactionType = salesInvoice.transactionType;
                o.SalesChannelID = salesInvoice.SalesChannelID;
                o.SalesChannel = salesInvoice.SalesChannel;
                o.BankNominal = salesInvoice.BankNominal;
                o.SalesNominal = salesInvoice.SalesNominal;
                o.CarriageNominal = salesInvoice.CarriageNominal;
                o.CarriageNet = salesInvoice.CarriageNet;
                o.CarriageVat = salesInvoice.CarriageVat;
                o.Carriage = salesInvoice.Carriage;
                o.NetAmount = salesInvoice.NetAmount;
                o.VatAmount = salesInvoice.VatAmount;
                o.Amount = salesInvoice.Amount;
                o.LineItems = salesInvoice.LineItems;
                o.CurrencyCode = salesInvoice.CurrencyCode;
                o.AccountingPrimaryReference = salesInvoice.AccountingPrimaryReference;
                o.AccountingSecondaryReference = salesInvoice.AccountingSecondaryReference;
            }


            return o;
        }
    }
}
