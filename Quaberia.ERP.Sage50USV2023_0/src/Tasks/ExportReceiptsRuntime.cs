/*
 * Converts Sage 50 receipts into exported receipt objects. Connect creates customer, job and sales
 * invoice lookups once the base connection succeeds; the account, employee, sales tax code and
 * inventory item lookups come from the base runtime. ProcessRecord fills the common document
 * fields through the base class and resolves references to ids. It maps two kinds of lines: those
 * applying the receipt to invoices and those recording direct sales. Both line helpers build their
 * objects directly rather than through a base line helper, so only the fields they list are
 * exported.
 */
using System;
using System.Collections.Generic;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    internal class ExportReceiptsRuntime :
        BaseExportDocumentRuntime<Receipt, Objects.Receipt>
    {
        /// <summary>
        /// These three lookups are null until Connect succeeds, and every ProcessRecord call uses
        /// them.
        /// </summary>
        private CustomerLookup m_CustomerLookup = null;
        private Quaberia.ERP.Sage50USV2023_0.Lookups.JobLookup m_JobLookup = null;
        private SalesInvoiceLookup m_SalesInvoiceLookup = null;

        ~ExportReceiptsRuntime()
        {
            this.m_CustomerLookup = null;
            this.m_JobLookup = null;
            this.m_SalesInvoiceLookup = null;
        }

        public override bool Connect()
        {
            var _result = base.Connect();

            if (_result)
            {
                this.m_CustomerLookup = ( ( Sage.Peachtree.API.Company ) this.Connection.Company ).CustomerLookup();
                this.m_JobLookup = ( ( Sage.Peachtree.API.Company ) this.Connection.Company ).JobLookup();
                this.m_SalesInvoiceLookup = ( ( Sage.Peachtree.API.Company ) this.Connection.Company ).SalesInvoiceLookup();
            }

            return _result;
        }

        public override EntityList<Receipt> GetList()
        {
            return ((Sage.Peachtree.API.Company)this.Connection.Company).Factories.ReceiptFactory.List();
        }

        public override Objects.Receipt ProcessRecord(Receipt record)
        {
            var _obj = base.ProcessRecord(record);

            _obj.ReceiptNumber = record.ReceiptNumber;
            // Each reference becomes its lookup's id, or an empty string when the lookup returns a
            // null Id.
            _obj.CustomerReference = this.m_CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            _obj.DiscountAccountReference = this.m_AccountLookup.FromReference(record.DiscountAccountReference).Id ?? string.Empty;
            _obj.SalesRepresentativeReference = this.m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id ?? string.Empty;
            // Rounded to two places with the midpoint-to-even default; for example, 15.6789
            // becomes 15.68.
            _obj.SalesTaxAmount = Math.Round(record.SalesTaxAmount, 2);
            _obj.SalesTaxCodeReference = this.m_SalesTaxCodeLookup.FromReference(record.SalesTaxCodeReference).Id ?? string.Empty;
            _obj.DepositTicketID = record.DepositTicketID;
            _obj.MainAddress = this.GetNameAndAddress(record.MainAddress);
            _obj.PaymentMethod = record.PaymentMethod;

            // Invoice lines are mapped first, then sales lines, and each collection keeps its
            // source order.
            foreach (ReceiptInvoiceLine m_Line in record.ApplyToInvoiceLines)
                _obj.ReceiptInvoiceLines.Add(this.GetReceiptInvoiceLine(m_Line));

            foreach (ReceiptSalesLine r_Line in record.ApplyToSalesLines)
                _obj.ReceiptSalesLines.Add(this.GetReceiptSalesLine(r_Line));

            return _obj;
        }

        /// <summary>
        /// Amount, amount paid and discount are each rounded to two places on their own. The
        /// invoice reference resolves through the sales invoice lookup, while both account fields
        /// resolve through the account lookup.
        /// </summary>
        private Objects.ReceiptInvoiceLine GetReceiptInvoiceLine(ReceiptInvoiceLine line)
        {
            return new Objects.ReceiptInvoiceLine()
            {
                AccountReference = this.m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = Math.Round(line.Amount, 2),
                AmountPaid = Math.Round(line.AmountPaid, 2),
                Description = line.Description,
                DiscountAccountReference = this.m_AccountLookup.FromReference(line.DiscountAccountReference).Id ?? string.Empty,
                DiscountAmount = Math.Round(line.DiscountAmount, 2),
                InvoiceReference = this.m_SalesInvoiceLookup.FromReference(line.InvoiceReference).Id ?? string.Empty,
                JobReference = this.m_JobLookup.FromReference(line.JobReference).Id ?? string.Empty,
            };
        }

        /// <summary>
        /// Quantity, unit price and amount are each rounded to two places independently. Amount is
        /// copied from the source line, not recomputed as quantity times price.
        /// </summary>
        private Objects.ReceiptSalesLine GetReceiptSalesLine(ReceiptSalesLine line)
        {
            return new Objects.ReceiptSalesLine()
            {
                AccountReference = this.m_AccountLookup.FromReference(line.AccountReference).Id ?? string.Empty,
                Amount = Math.Round(line.Amount, 2),
                Description = line.Description,
                InventoryItemReference = this.m_InventoryItemLookup.FromReference(line.InventoryItemReference).Id ?? string.Empty,
                JobReference = this.m_JobLookup.FromReference(line.JobReference).Id ?? string.Empty,
                Quantity = Math.Round(line.Quantity, 2),
                SalesTaxType = line.SalesTaxType,
                UnitPrice = Math.Round(line.UnitPrice, 2)
            };
        }
    }
}
