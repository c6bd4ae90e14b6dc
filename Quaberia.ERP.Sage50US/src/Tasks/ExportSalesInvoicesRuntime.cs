/*
 * Turns Sage 50 sales invoices into export objects. Connect opens the connection through the base
 * class and then builds the job lookup, so it must succeed before any record is processed. GetList
 * supplies the invoices from the company's factory. ProcessRecord fills the shared document fields
 * through the base class, copies the invoice-only header fields, and converts each line with one
 * of two GetLine overloads.
 */
using System;

using Quaberia.Core.Attributes;

using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;

using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;

namespace Quaberia.ERP.Sage50US.Tasks
{
	public class ExportSalesInvoicesRuntime : BaseExportSalesDocumentRuntime<SalesInvoice, Objects.SalesInvoice>
	{
		/// <summary>
		/// Null until Connect succeeds; both GetLine overloads read it.
		/// </summary>
		JobLookup JobLookup = null;

		~ExportSalesInvoicesRuntime()
		{
			JobLookup = null;
		}

		public override bool Connect()
		{
			var result = base.Connect();

			if (result)
			{
				JobLookup = Connection.Company.JobLookup();
			}

			return result;
		}

		public override EntityList<SalesInvoice> GetList()
		{
			return Connection.Company.Factories.SalesInvoiceFactory.List();
		}

		public override Objects.SalesInvoice ProcessRecord(SalesInvoice record)
		{
			Objects.SalesInvoice result = null;

			// An invoice is exported only if it has at least one line of either kind; otherwise
			// result stays null and null is returned.
			if ((record.ApplyToSalesLines != null && record.ApplyToSalesLines.Count > 0)
				|| (record.ApplyToSalesOrderLines != null && record.ApplyToSalesOrderLines.Count > 0))
			{
				result = base.ProcessRecord(record);

				result.DropShop = record.DropShip;
				result.DateDue = record.DateDue;
				result.ShipVia = record.ShipVia;
				result.ShipToAddress = GetNameAndAddress(record.ShipToAddress);
				result.CustomerNote = record.CustomerNote;
				result.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
				// Customer and inventory item IDs fall back to an empty string when the lookup
				// gives no ID, while the freight account, sales representative, sales tax code and
				// job references keep whatever Id the lookup returns.
				result.CustomerReference = (m_CustomerLookup.FromReference(record.CustomerReference).Id ?? string.Empty);
				result.DiscountAmount = record.DiscountAmount;
				result.TermsDescription = record.TermsDescription;
				result.DiscountDate = record.DiscountDate;
				result.FreightAccountReference = m_AccountLookup.FromReference(record.FreightAccountReference).Id;
				// Amounts are rounded to two places with Math.Round's default rule, which sends
				// halves to the even digit; 12.3456 becomes 12.35.
				result.FreightAmount = Math.Round(record.FreightAmount, 2);
				result.InternalNote = record.InternalNote;
				result.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems;
				result.SalesRepresentativeReference = m_EmployeeLookup.FromReference(record.SalesRepresentativeReference).Id;
				result.SalesTaxAmount = Math.Round(record.SalesTaxAmount, 2);
				result.StatementNote = record.StatementNote;
				result.SalesTaxCodeReference = m_SalesTaxCodeLookup.FromReference(record.SalesTaxCodeReference).Id;
				result.ShipDate = record.ShipDate;

				// When an invoice carries both kinds of lines, the sales lines win: it is marked
				// Invoice and its sales-order lines are not exported.
				if (record.ApplyToSalesLines != null && record.ApplyToSalesLines.Count > 0)
				{
					result.InvoiceType = Objects.SalesInvoiceType.Invoice;

					foreach (SalesInvoiceSalesLine item in record.ApplyToSalesLines)
					{
						result.SalesInvoiceLines.Add(GetLine(item));
					}
				}
				else
				{
					result.InvoiceType = Objects.SalesInvoiceType.SalesOrderInvoice;

					foreach (SalesInvoiceSalesOrderLine item in record.ApplyToSalesOrderLines)
					{
						result.SalesInvoiceLines.Add(GetLine(item));
					}
				}
			}

			return result;
		}

		private Objects.SalesInvoiceLine GetLine(SalesInvoiceSalesLine item)
		{
			var result = GetLine<Objects.SalesInvoiceLine>(item);

			result.InventoryItemReference = (m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty);
			result.JobReference = JobLookup.FromReference(item.JobReference).Id;
			result.Quantity = Math.Round(item.Quantity, 2);
			result.SalesTaxType = item.SalesTaxType;
			result.UnitPrice = Math.Round(item.UnitPrice, 2);

			return result;
		}

		/// <summary>
		/// Same mapping as the sales-line overload, for lines applied from a sales order.
		/// </summary>
		private Objects.SalesInvoiceLine GetLine(SalesInvoiceSalesOrderLine item)
		{
			var result = GetLine<Objects.SalesInvoiceLine>(item);

			result.InventoryItemReference = (m_InventoryItemLookup.FromReference(item.InventoryItemReference).Id ?? string.Empty);
			result.JobReference = JobLookup.FromReference(item.JobReference).Id;
			result.Quantity = Math.Round(item.Quantity, 2);
			result.SalesTaxType = item.SalesTaxType;
			result.UnitPrice = Math.Round(item.UnitPrice, 2);

			return result;
		}
	}
}
