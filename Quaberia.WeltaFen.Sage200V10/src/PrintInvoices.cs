/*
 * Prints Sage invoices for the sales orders in the input data, in two passes. The first pass looks
 * up each order's Sage document, accepts only orders and returns, and copies the Sage number,
 * dates and customer reference back onto the input order. Orders that need no consolidation are
 * printed straight away; the rest are held back. The second pass groups the held orders and prints
 * one batch per group. Each order ends up in either SuccessCompany or FailCompany, and the final
 * counts are read from those two lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Sage.Accounting.Common;
using Sage.Accounting.Exceptions.Common;
using Sage.Accounting.Exceptions.Financials;
using Sage.Accounting.Purchasing;
using Sage.Accounting.SAO;
using Sage.Accounting.SOP;
using Sage.Common.DataAccess;

using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
	/// <summary>
	/// This task prints invoices for sales orders and sales returns held in a Sage 200 database.
	/// </summary>
	[TaskAttribute("Print Invoices", "Workflow")]
	[HelpLinkAttribute("sage-200/print-invoices.html")]
	[Serializable]
	public class PrintInvoices : BaseImportTask<SalesOrder>
	{
		#region "     -----     Input Properties     -----     "

		[DisplayName("Consolidate Invoices"), Category("Print Settings"),
		 Description("Set to true to automatically consolidate invoices for customers who have the 'Consolidate Billing' option enabled in Sage. Invoices will be grouped together based on invoice date and sales order type.")]
		public bool ConsolidateInvoices { get; set; }
		
		[DisplayName("Consolidate Invoices With Different Addresses"), Category("Print Settings"),
		 Description("Set to true to consolidate invoices with different delivery addresses. Only takes effect when 'Consolidate Invoices' is true.")]
		public bool ConsolidateInvoicesWithDifferentAddresses { get; set; }

		#endregion

		/// <summary>
		/// The default constructor. 
		/// </summary>
		public PrintInvoices() : base ("print_invoices")
		{
			this.Name = "Print Invoices";
			this.SuccessFile = new QuaberiaObject( QuaberiaObjectType.FileValue, "sage_200_print_invoices_success.xml");
			this.FailFile    = new QuaberiaObject( QuaberiaObjectType.FileValue, "sage_200_print_invoices_fail.xml");

			// Both options start off, so each order is printed on its own unless consolidation is
			// turned on in the task settings.
			this.ConsolidateInvoices = false;
			this.ConsolidateInvoicesWithDifferentAddresses = false;
		}

		#region "     -----     Processing Methods     -----     "

		/// <summary>
		/// Print invoices in Sage for the sales orders in the input data.
		/// </summary>
		/// <param name="log">A log to log events to.</param>
		/// <param name="input">An input object representing the data to import.</param>
		/// <param name="progress">A progress object to update processing completion status</param>
		protected override void RunSageImportInternal( Quaberia.Core.Interfaces.IProgress progress, Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
		{
			progress.Update( 0);
			_log = log;
			this.LastResult = ResultCode.Success;

			// Stored as a float so that count / total is not integer division; with an int, 1 / 4
			// would give 0 rather than 0.25, which becomes 25 percent. An empty input never
			// reaches a division.
			float total = this.InCount = InputCompany.SalesOrders.Count;
			int count = 0;

			SalesDocumentHelper salesDocumentHelper = new SalesDocumentHelper(log, Quaberia.Core.RunTime.Truth, Quaberia.Core.RunTime.ActiveWorkflow.Id);
			List<SalesOrder> consolidatedInvoices = new List<SalesOrder>();

			foreach (SalesOrder salesOrder in InputCompany.SalesOrders)
			{
				// Once cancelled, orders not yet reached are left out of both the success and fail
				// lists. Held-back consolidated orders are also skipped, because the second loop
				// checks the same flag before it prints anything.
				if (progress.Cancelled) { break; }

				try
				{
					SOPOrderReturn sageSalesOrderReturn = salesDocumentHelper.GetSageDocumentFromQuaberiaDocument( salesOrder);

					// A null result means no Sage document matched this order.
					if (sageSalesOrderReturn == null)
					{
						LogError( salesOrder, "No matching sales order was found in Sage", "Import Error");
						FailCompany.SalesOrders.Add( salesOrder);
						continue;
					}

					// The type set here becomes part of the grouping key and decides the
					// order-or-return flag passed to PrintInvoices.
					if (sageSalesOrderReturn.DocumentType == SOPDocumentTypeEnum.Order)
					{
						salesOrder.SalesOrderType = SalesOrderType.SalesOrder;
					}
					else if (sageSalesOrderReturn.DocumentType == SOPDocumentTypeEnum.Return)
					{
						salesOrder.SalesOrderType = SalesOrderType.SopReturn;
					}
					else
					{
						LogError( salesOrder, "Only sales orders and sales returns can have invoices printed", "Import Error");
						FailCompany.SalesOrders.Add( salesOrder);
						continue;
					}

					salesOrder.SalesOrderNumber = sageSalesOrderReturn.DocumentNo;
					salesOrder.CustomerOrderNumber = sageSalesOrderReturn.CustomerDocumentNo;
					salesOrder.SalesOrderDate = sageSalesOrderReturn.DocumentDate;
					salesOrder.AccountReference = sageSalesOrderReturn.Customer.Reference;
					// Giving every order a date keeps the grouping key complete, so
					// InvoiceDate.Value in the second pass has a value.
					if (! salesOrder.InvoiceDate.HasValue) { salesOrder.InvoiceDate = DateTime.Today; }

					// Both the task option and the customer's consolidated billing setting must be
					// true; otherwise the order is printed immediately.
					if (this.ConsolidateInvoices && sageSalesOrderReturn.Customer.CustomerDocumentTerms.UseConsolidatedBilling)
					{
						consolidatedInvoices.Add( salesOrder);
					}
					else
					{
						if (SalesOrderHelper.PrintInvoice( log, sageSalesOrderReturn, salesOrder))
						{ SuccessCompany.SalesOrders.Add( salesOrder); }
						else
						{ FailCompany.SalesOrders.Add( salesOrder); }
						count++;
						progress.Update( (int) ((count / total) * 100));
					}
				}
				catch (Exception ex)
				{
					LogError( salesOrder, ex);
					FailCompany.SalesOrders.Add( salesOrder);
				}
			}

			// The tuple key compares by value. For example, two orders for account A dated today
			// form one group, and a return for A on the same day forms a second group.
			var groupedOrders = consolidatedInvoices.GroupBy( s => (s.AccountReference, s.SalesOrderType, s.InvoiceDate));
			foreach (var invoiceGroup in groupedOrders)
			{
				if (progress.Cancelled) { break; }

				try
				{
					if (SalesOrderHelper.PrintInvoices( log, invoiceGroup.Select( s => s.SalesOrderNumber), (invoiceGroup.Key.SalesOrderType == SalesOrderType.SalesOrder), 
						invoiceGroup.Key.InvoiceDate.Value, this.ConsolidateInvoicesWithDifferentAddresses, invoiceGroup))
					{
						SuccessCompany.SalesOrders.AddRange( invoiceGroup); }
					else
					{
						FailCompany.SalesOrders.AddRange( invoiceGroup);
					}
				}
				catch (Exception ex)
				{
					// A failed batch is logged against every order in the group, and all of them
					// are marked as failed.
					foreach (SalesOrder groupOrder in invoiceGroup) { LogError( groupOrder, ex); }
					FailCompany.SalesOrders.AddRange( invoiceGroup);
				}
				// Progress moves forward by the size of the group, because one call prints all of
				// its orders.
				count += invoiceGroup.Count();
				progress.Update( (int) ((count / total) * 100));
			}

			this.OutCount   = SuccessCompany.SalesOrders.Count;
			this.ErrorCount = FailCompany.SalesOrders.Count;
		}

		#endregion
	}
}
