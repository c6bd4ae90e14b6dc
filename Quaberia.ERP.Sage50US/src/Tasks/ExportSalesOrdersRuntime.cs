/*
 * Sales orders from the connected company are turned into export objects. GetList supplies the
 * orders and ProcessRecord maps one order at a time. ProcessRecord starts from the shared base
 * mapping, adds the order's header fields, then adds one line per source line through GetLine. The
 * runtime's lookups are shared by all records.
 */
using System;

using Quaberia.Core.Attributes;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;

using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;

namespace Quaberia.ERP.Sage50US.Tasks
{
	/// <summary>
	/// Exports sales orders with their lines, resolving references to readable IDs.
	/// </summary>
	public class ExportSalesOrdersRuntime : BaseExportSalesDocumentRuntime<SalesOrder, Objects.SalesOrder>
	{
		/// <summary>
		/// Shared by every GetLine call, and null until a successful Connect assigns it.
		/// </summary>
		JobLookup JobLookup = null;

		/// <summary>
		/// The finalizer only drops the lookup reference.
		/// </summary>
		~ExportSalesOrdersRuntime()
		{
			JobLookup = null;
		}

		public override bool Connect()
		{
			// When the base connection fails, the field stays null and that false result is
			// returned unchanged.
			var result = base.Connect();

			if (result)
			{
				JobLookup = Connection.Company.JobLookup();
			}

			return result;
		}

		public override EntityList<SalesOrder> GetList()
		{
			return Connection.Company.Factories.SalesOrderFactory.List();
		}

		/// <summary>
		/// Unlike invoices, every sales order is exported, even one with no lines.
		/// </summary>
		public override Objects.SalesOrder ProcessRecord(SalesOrder record)
		{
			var result = base.ProcessRecord(record);

			result.ShipVia = record.ShipVia;
			result.ShipToAddress = GetNameAndAddress(record.ShipToAddress);
			result.CustomerNote = record.CustomerNote;
			result.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
			// Only the customer and inventory item IDs fall back to an empty string; the other
			// resolved IDs are stored exactly as the lookups return them.
			result.CustomerReference = (m_CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty);
			// Rounding uses the default banker's mode, so 0.125 becomes 0.12 and 0.135 becomes
			// 0.14.
			result.DiscountAmount = Math.Round(record.DiscountAmount, 2);
			result.TermsDescription = record.TermsDescription;
			result.DiscountDate = record.DiscountDate;
			result.FreightAccountReference = m_AccountLookup.FromReference(record.FreightAccountReference).Id;
			// Freight is copied unrounded here, while tax and discount are rounded to two
			// decimals.
			result.FreightAmount = record.FreightAmount;
			result.InternalNote = record.InternalNote;
			result.IsClosed = record.IsClosed;
			result.IsDropShip = record.IsDropShip;
			result.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems;
			result.SalesRepresentativeReference = m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id;
			result.SalesTaxAmount = Math.Round(record.SalesTaxAmount, 2);
			result.StatementNote = record.StatementNote;
			result.SalesTaxCodeReference = m_SalesTaxCodeLookup.FromReference(record.SalesTaxCodeReference).Id;
			result.ShipByDate = record.ShipByDate;
			result.ShipDate = record.ShipDate;

			// Lines are added in the order of the source collection, so an order with no lines
			// gets an empty list.
			foreach (SalesOrderLine item in record.SalesOrderLines)
			{
				result.SalesOrderLines.Add(GetLine(item));
			}

			return result;
		}

		private Objects.SalesOrderLine GetLine(SalesOrderLine item)
		{
			var result = GetLine<Objects.SalesOrderLine>(item);

			result.InventoryItemReference = (m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty);
			// JobLookup is set only in Connect, so lines cannot be mapped on an unconnected
			// runtime.
			result.JobReference = JobLookup.FromReference(item.JobReference).Id;
			result.Quantity = Math.Round(item.Quantity, 2);
			// The shipped quantity is rounded the same way as the ordered quantity.
			result.QuantityShipped = Math.Round(item.QuantityShipped, 2);
			result.SalesTaxType = item.SalesTaxType;
			result.UnitPrice = Math.Round(item.UnitPrice, 2);

			return result;
		}
	}
}
