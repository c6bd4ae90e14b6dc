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
    /// An object that represents a single run of the Export Sales Invoices task.
    /// </summary>
	public class ExportSalesInvoicesRuntime : BaseExportSalesDocumentRuntime<
		Peachtree.SalesInvoice,
		Objects.SalesInvoice
	>
	{
		/// <summary>
		/// Lookup utility for Jobs.
		/// </summary>
        Lookups.JobLookup JobLookup;

        /// <summary>
        /// Finalizer.
        /// </summary>
		~ExportSalesInvoicesRuntime()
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
            // Returning the base result unchanged means a failed connection leaves JobLookup null,
            // so the line helpers must not run unless Connect returned true.
            return connected;
        }

        /// <summary>
		/// Gets a list of Sage 50 data objects as needed during runtime.
		/// </summary>
		/// <returns>A list of Sage 50 data objects.</returns>
		public override Peachtree.Collections.Generic.EntityList<
			Peachtree.SalesInvoice
		> GetList()
		{
			// Get the list of Sage 50 data objects.
			return this.Connection.Company.Factories.SalesInvoiceFactory.List();
		}

		/// <summary>
		/// Processes a Sage 50 data object and returns a Quaberia data object.
		/// </summary>
		/// <param name="record">The Sage 50 data object to process.</param>
		/// <returns>A Quaberia data object.</returns>
		public override Objects.SalesInvoice ProcessRecord(Peachtree.SalesInvoice record)
		{
			// Stays null when the invoice has neither sales lines nor sales order lines, so
			// callers receive null for such records and must be ready to skip them.
			Objects.SalesInvoice item = null;

			// Note: only process records if there are lines added to the transaction.
			if ((record.ApplyToSalesLines != null && record.ApplyToSalesLines.Count > 0) ||
				(record.ApplyToSalesOrderLines != null && record.ApplyToSalesOrderLines.Count > 0))
			{
				// Process base-class fields.
				item = base.ProcessRecord(record);

				// Migrate core properties.
				item.DropShop = record.DropShip;
				// Only freight, sales tax and line amounts are rounded to two places here;
				// DiscountAmount is copied as stored.
				item.DateDue = record.DateDue;
                item.ShipVia = record.ShipVia;
                item.ShipToAddress = GetNameAndAddress(record.ShipToAddress);
                item.CustomerNote = record.CustomerNote;
                item.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
                // An unresolved customer becomes an empty string, while unresolved freight
                // account, sales rep and tax code Ids are left as returned by the lookup.
                item.CustomerReference = this.m_CustomerLookup.FromReference(record.CustomerReference).Id ?? String.Empty;
                item.DiscountAmount = record.DiscountAmount;
                item.TermsDescription = record.TermsDescription;
                item.DiscountDate = record.DiscountDate;
                item.FreightAccountReference = this.m_AccountLookup.FromReference(record.FreightAccountReference).Id;
                // Rounding to two places, as in 12.345 becoming 12.34 under the default banker's
                // rounding of Math.Round, which rounds a midpoint to the even digit.
                item.FreightAmount = System.Math.Round(record.FreightAmount, 2);
                item.InternalNote = record.InternalNote;
                item.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems;
                item.SalesRepresentativeReference = this.m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id;
                item.SalesTaxAmount = System.Math.Round(record.SalesTaxAmount, 2);
                item.StatementNote = record.StatementNote;
                item.SalesTaxCodeReference = this.m_SalesTaxCodeLookup.FromReference(record.SalesTaxCodeReference).Id;
                item.ShipDate = record.ShipDate;

				// Migrate invoice lines.
				if (record.ApplyToSalesLines != null && record.ApplyToSalesLines.Count > 0)
				{
					// Sales lines take precedence: if both line collections hold items, only the
					// sales lines are exported and the invoice is typed as a plain Invoice.
					item.InvoiceType = Quaberia.ERP.Sage50USV2023_0.Objects.SalesInvoiceType.Invoice;
					foreach (var ln in record.ApplyToSalesLines)
					{
						item.SalesInvoiceLines.Add(GetLine(ln));
					}
				}
				else
				{
					// Reached only when sales lines are empty or null, which by the outer check
					// means sales order lines hold at least one item.
					item.InvoiceType = Quaberia.ERP.Sage50USV2023_0.Objects.SalesInvoiceType.SalesOrderInvoice;
					foreach (var ln in record.ApplyToSalesOrderLines)
					{
						item.SalesInvoiceLines.Add(GetLine(ln));
					}
				}
			}
			return item;
		}

		/// <summary>
		/// Utility to get a Quaberia sales invoice line for an invoice transaction.
		/// </summary>
		/// <param name="item">The Sage 50 sales invoice transaction line item.</param>
		/// <returns>A Quaberia sales invoice line.</returns>
		private Objects.SalesInvoiceLine GetLine(Peachtree.SalesInvoiceSalesLine item)
		{
			// Get a Quaberia sales invoice line item.
			var ln = base.GetLine<Objects.SalesInvoiceLine>(item);

			// Populate properties.
			ln.InventoryItemReference = m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty;
			// JobLookup is created in Connect, so this line depends on Connect having succeeded
			// before any record is processed.
			ln.JobReference = JobLookup.FromReference(item.JobReference).Id;
			// Quantity and unit price are rounded separately, so a total rebuilt from them can
			// differ from the stored line amount by a cent or more.
			ln.Quantity = System.Math.Round(item.Quantity, 2);
			ln.SalesTaxType = item.SalesTaxType;
			ln.UnitPrice = System.Math.Round(item.UnitPrice, 2);
			return ln;
		}

		/// <summary>
		/// Utility to get a Quaberia sales invoice line for a sales order transaction.
		/// </summary>
		/// <param name="item">The Sage 50 sales order invoice transaction line item.</param>
		/// <returns>A Quaberia sales invoice line.</returns>
		private Objects.SalesInvoiceLine GetLine(Peachtree.SalesInvoiceSalesOrderLine item)
		{
			// Get a Quaberia sales invoice line item.
			var ln = base.GetLine<Objects.SalesInvoiceLine>(item);

			// Populate properties.
			ln.InventoryItemReference = m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty;
			// Same mapping as the sales-line overload; the two must be kept in step so both
			// invoice types export identical line fields.
			ln.JobReference = this.JobLookup.FromReference(item.JobReference).Id;
			ln.Quantity = System.Math.Round(item.Quantity, 2);
			ln.SalesTaxType = item.SalesTaxType;
			ln.UnitPrice = System.Math.Round(item.UnitPrice, 2);
			return ln;
		}
	}
}
