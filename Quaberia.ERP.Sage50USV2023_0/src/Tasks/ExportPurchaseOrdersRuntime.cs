/*
 * Converts Sage 50 purchase orders into exported order objects. Connect opens the base connection
 * and creates the customer and job lookups only when that succeeds. ProcessRecord and
 * GetPurchaseOrderLine call these lookups, so records must be processed after a successful
 * Connect. GetList supplies the orders. ProcessRecord fills the common fields through the base
 * class, resolves vendor, customer and account references to ids, copies both addresses and the
 * flags, and maps every order line.
 */
using System;
using System.Collections.Generic;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public class ExportPurchaseOrdersRuntime :
        BaseExportPurchaseDocumentRuntime<PurchaseOrder, Objects.PurchaseOrder>
    {
        /// <summary>
        /// These lookups stay null until Connect succeeds. The vendor, account and inventory item
        /// lookups come from the base runtime.
        /// </summary>
        private Quaberia.ERP.Sage50USV2023_0.Lookups.CustomerLookup CustomerLookup = null;
        private Quaberia.ERP.Sage50USV2023_0.Lookups.JobLookup JobLookup = null;

        ~ExportPurchaseOrdersRuntime()
        {
            this.CustomerLookup = null;
            this.JobLookup = null;
        }

        public override bool Connect()
        {
            var _result = base.Connect();

            if (_result)
            {
                this.CustomerLookup = ( ( Sage.Peachtree.API.Company ) this.Connection.Company ).CustomerLookup();
                this.JobLookup = ((Sage.Peachtree.API.Company)this.Connection.Company).JobLookup();
            }

            return _result;
        }

        public override EntityList<PurchaseOrder> GetList()
        {
            return ((Sage.Peachtree.API.Company)this.Connection.Company).Factories.PurchaseOrderFactory.List();
        }

        public override Objects.PurchaseOrder ProcessRecord(PurchaseOrder record)
        {
            var _obj = base.ProcessRecord(record);

            // An unresolved reference yields a null Id, which is stored as an empty string.
            _obj.VendorReference = this.m_VendorLookup.FromReference(record.VendorReference).Id ?? string.Empty;
            _obj.CustomerReference = this.CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty;
            _obj.MainAddress = this.GetNameAndAddress(record.MainAddress);
            _obj.ShipToAddress = this.GetNameAndAddress(record.ShipToAddress);
            _obj.GoodThroughDate = record.GoodThroughDate;
            _obj.IsClosed = record.IsClosed;
            _obj.IsDropShip = record.IsDropShip;
            // Two-decimal rounding uses the midpoint-to-even default; for example, 99.999 becomes
            // 100.00.
            _obj.DiscountAmount = Math.Round(record.DiscountAmount, 2);
            _obj.TermsDescription = record.TermsDescription;
            _obj.ShipVia = record.ShipVia;
            _obj.AccountReference = this.m_AccountLookup.FromReference(record.AccountReference).Id ?? string.Empty;
            _obj.InternalNote = record.InternalNote;
            _obj.VendorNote = record.VendorNote;
            _obj.PrintVendorNoteAfterLineItems = record.PrintVendorNoteAfterLineItems;

            // Lines are exported one for one, in the order's own sequence.
            foreach (PurchaseOrderLine m_PurchaseOrderLine in record.PurchaseOrderLines)
                _obj.PurchaseOrderLines.Add(GetPurchaseOrderLine(m_PurchaseOrderLine));

            return _obj;
        }

        /// <summary>
        /// Builds on the fields the base GetLine copies and adds resolved item and job ids. It also
        /// rounds ordered quantity, received quantity and unit price to two places.
        /// </summary>
        private Objects.PurchaseOrderLine GetPurchaseOrderLine(PurchaseOrderLine item)
        {
            var _line = this.GetLine<Objects.PurchaseOrderLine>(item);

            _line.InventoryItemReference = this.m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty;
            _line.JobReference = this.JobLookup.FromReference(item.JobReference).Id ?? string.Empty;
            _line.Quantity = Math.Round(item.Quantity, 2);
            _line.QuantityReceived = Math.Round(item.QuantityReceived, 2);
            _line.UnitPrice = Math.Round(item.UnitPrice, 2);

            return _line;
        }
    }
}
