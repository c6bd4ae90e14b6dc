/*
 * Converts Sage 50 quotes into exported quote objects. Connect creates a job lookup only after the
 * base connection succeeds; the customer, account, employee, sales tax code and inventory item
 * lookups come from the base runtime. ProcessRecord and the line helper call all of them, so
 * processing must follow a successful Connect. ProcessRecord fills the common sales fields through
 * the base class, then resolves references to ids, rounds money to two places and maps each quote
 * line.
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
    public class ExportQuotesRuntime :
        BaseExportSalesDocumentRuntime<Quote, Objects.Quote>
    {
        /// <summary>
        /// Stays null until Connect succeeds, and the line helper calls it for every line.
        /// </summary>
        private JobLookup JobLookup = null;

        ~ExportQuotesRuntime()
        {
            this.JobLookup = null;
        }

        public override bool Connect()
        {
            var _result = base.Connect();

            if (_result)
                this.JobLookup = ( ( Sage.Peachtree.API.Company ) this.Connection.Company ).JobLookup();

            return _result;
        }

        public override EntityList<Quote> GetList()
        {
            return ((Sage.Peachtree.API.Company)this.Connection.Company).Factories.QuoteFactory.List();
        }

        public override Objects.Quote ProcessRecord(Quote record)
        {
            var _obj = base.ProcessRecord(record);

            _obj.ShipVia = record.ShipVia;
            _obj.ShipToAddress = this.GetNameAndAddress(record.ShipToAddress);
            _obj.CustomerNote = record.CustomerNote;
            _obj.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
            // An unresolved reference gives a null Id, which is stored as an empty string.
            _obj.CustomerReference = this.m_CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            _obj.DiscountAmount = Math.Round(record.DiscountAmount, 2);
            _obj.TermsDescription = record.TermsDescription;
            _obj.DiscountDate = record.DiscountDate;
            _obj.FreightAccountReference = this.m_AccountLookup.FromReference(record.FreightAccountReference).Id ?? string.Empty;
            _obj.FreightAmount = Math.Round(record.FreightAmount, 2);
            _obj.InternalNote = record.InternalNote;
            // The source field is DropShip, and the export names it IsDropShip.
            _obj.IsDropShip = record.DropShip;
            _obj.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems;
            _obj.SalesRepresentativeReference = this.m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id ?? string.Empty;
            _obj.SalesTaxAmount = Math.Round(record.SalesTaxAmount, 2);
            _obj.StatementNote = record.StatementNote;
            _obj.SalesTaxCodeReference = this.m_SalesTaxCodeLookup.FromReference(record.SalesTaxCodeReference).Id ?? string.Empty;
            _obj.GoodThroughDate = record.GoodThroughDate;
            
            foreach (QuoteLine m_Line in record.QuoteLines)
                _obj.QuoteLines.Add(GetLine(m_Line));

            return _obj;
        }

        /// <summary>
        /// Shares its name with the inherited generic GetLine. The explicit type argument in the
        /// first statement selects that inherited method rather than this one. This method then
        /// adds item and job ids and the tax type, and rounds quantity and unit price to two
        /// places.
        /// </summary>
        private Objects.QuoteLine GetLine(QuoteLine item)
        {
            var _line = this.GetLine<Objects.QuoteLine>(item);

            _line.InventoryItemReference = this.m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty;
            _line.JobReference = this.JobLookup.FromReference(item.JobReference).Id ?? string.Empty;
            _line.Quantity = Math.Round(item.Quantity, 2);
            _line.SalesTaxType = item.SalesTaxType;
            _line.UnitPrice = Math.Round(item.UnitPrice, 2);

            return _line;
        }
    }
}
