namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Quaberia.ERP.Sage50USV2023_0.Extensions;
	using Peachtree = global::Sage.Peachtree.API;
	using Objects = global::Quaberia.ERP.Sage50USV2023_0.Objects;
	using Extensions = global::Quaberia.ERP.Sage50USV2023_0.Extensions;
    using Lookups = global::Quaberia.ERP.Sage50USV2023_0.Lookups;

    /// <summary>
    /// An object that represents a single run of the Export Sales Orders task.
    /// </summary>
    public class ExportSalesOrdersRuntime : BaseExportSalesDocumentRuntime<
		Peachtree.SalesOrder,
		Objects.SalesOrder
	>
	{
		/// <summary>
		/// Lookup utility for Jobs.
		/// </summary>
        Lookups.JobLookup JobLookup;

        /// <summary>
        /// Finalizer.
        /// </summary>
		~ExportSalesOrdersRuntime()
		{
			// Cleanup the lookups.
            this.JobLookup = null;
		}

        /// <summary>
        /// Connects the task runtime to the Sage 50 company database and builds lookup
        /// helper utilities.
        /// </summary>
        /// <returns>True if the connection was established and lookup helpers were
        /// created; false otherwise.</returns>
        public override bool Connect()
        {
            // Connect to the Sage 50 company database.
            var connected = base.Connect();

            // If connected, create lookups.
            if (connected == true)
            {
                // Create the lookup utilities.
                this.JobLookup = this.Connection.Company.JobLookup();
            }
            // A false result leaves JobLookup unset, and GetLine would then fail on the first
            // line.
            return connected;
        }

        /// <summary>
		/// Gets a list of Sage 50 data objects as needed during runtime.
		/// </summary>
		/// <returns>A list of Sage 50 data objects.</returns>
		public override Peachtree.Collections.Generic.EntityList<
			Peachtree.SalesOrder
		> GetList()
		{
			// Get the list of Sage 50 data objects.
			return this.Connection.Company.Factories.SalesOrderFactory.List();
		}

		/// <summary>
		/// Processes a Sage 50 data object and returns a Quaberia data object.
		/// </summary>
		/// <param name="record">The Sage 50 data object to process.</param>
		/// <returns>A Quaberia data object.</returns>
		public override Objects.SalesOrder ProcessRecord(Peachtree.SalesOrder record)
		{
			// Process base-class fields.
			var item = base.ProcessRecord(record);

			// Migrate core properties.
            item.ShipVia = record.ShipVia;
            // Unlike sales invoices, every sales order is exported, including one with no lines.
            item.ShipToAddress = GetNameAndAddress(record.ShipToAddress);
            item.CustomerNote = record.CustomerNote;
            item.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
            item.CustomerReference = this.m_CustomerLookup.FromReference(record.CustomerReference).Id ?? String.Empty;
            // Here DiscountAmount is rounded but FreightAmount is copied unrounded, the reverse of
            // the invoice export.
            item.DiscountAmount = System.Math.Round(record.DiscountAmount, 2);
            item.TermsDescription = record.TermsDescription;
            item.DiscountDate = record.DiscountDate;
            item.FreightAccountReference = this.m_AccountLookup.FromReference(record.FreightAccountReference).Id;
            item.FreightAmount = record.FreightAmount;
            item.InternalNote = record.InternalNote;
            item.IsClosed = record.IsClosed;
            item.IsDropShip = record.IsDropShip;
            item.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems;
            item.SalesRepresentativeReference = this.m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id;
            item.SalesTaxAmount = System.Math.Round(record.SalesTaxAmount, 2);
            item.StatementNote = record.StatementNote;
            item.SalesTaxCodeReference = this.m_SalesTaxCodeLookup.FromReference(record.SalesTaxCodeReference).Id;
            item.ShipByDate = record.ShipByDate;
            item.ShipDate = record.ShipDate;

			// Migrate lines.
			foreach (var ln in record.SalesOrderLines)
			{
				// Assumes SalesOrderLines is never null; there is no null check as on the invoice
				// side.
				item.SalesOrderLines.Add(GetLine(ln));
			}
			return item;
		}

		/// <summary>
		/// Utility to get a Sales Order line.
		/// </summary>
		/// <param name="item">The Sage 50 data object containing the sales order line item.</param>
		private Objects.SalesOrderLine GetLine(Peachtree.SalesOrderLine item)
		{
			// Get the base class object.
			var ln = base.GetLine<Objects.SalesOrderLine>(item);

			// Populate properties.
			ln.InventoryItemReference = m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty;
			ln.JobReference = JobLookup.FromReference(item.JobReference).Id;
			ln.Quantity = System.Math.Round(item.Quantity, 2);
			// Rounded to two places like Quantity, so a partially shipped 1.005 is written as 1
			// under banker's rounding.
			ln.QuantityShipped = System.Math.Round(item.QuantityShipped, 2);
			ln.SalesTaxType = item.SalesTaxType;
			ln.UnitPrice = System.Math.Round(item.UnitPrice, 2);
			return ln;
		}
	}
}
