// Stand-in for the Sage 200 SDK (Sage.Accounting): printing and posting sales invoices and credit notes, written
// from the callers (the v10 part's invoice print and post helpers) over the company store. Printing takes the
// orders (or returns) in the number range whose lines have a despatched (received) quantity not yet invoiced,
// writes for each locked one an invoice or credit note (table SOPInvoiceCredit, numbered from the ledger, dated
// as asked, not posted, with the layout named "Invoice" or "Credit Note") and marks that quantity invoiced;
// posting writes each unposted invoice or credit note of a document to the sales ledger's posted entries, adds
// it to the customer's balance and marks it posted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sage.Accounting.Common;
using Sage.Accounting.Details;
using Sage.Accounting.SystemManager;
using Sage.ObjectStore;
using static Sage.Accounting.SOP.SOPInvoiceCredits;

namespace Sage.Accounting.SOP
{
	/// <summary>The invoices and credit notes of sales documents (table SOPInvoiceCredit).</summary>
	internal static class SOPInvoiceCredits
	{
		internal const string Table = "SOPInvoiceCredit";

		/// <summary>The sales orders (or returns) of the company, as rows.</summary>
		internal static IEnumerable<StoreRow> Documents(CompanyStore store, bool orders)
		{
			long type = (long)(orders ? SOPDocumentTypeEnum.EnumSOPDocumentTypeSalesOrder : SOPDocumentTypeEnum.EnumSOPDocumentTypeReturn);
			return store.Table("SOPOrderReturn").Where(r => V(r, "DocumentType") != null && SOPDocumentTypes.Same(Convert.ToInt64(V(r, "DocumentType")), type));
		}

		internal static object V(StoreRow row, string column) => row.TryGetValue(column, out object v) ? v : null;

		internal static decimal Value(object v) => v == null ? 0m : Convert.ToDecimal(v, CultureInfo.InvariantCulture);

		/// <summary>The lines of a document with a quantity despatched (received) and not yet invoiced.</summary>
		internal static List<StoreRow> LinesToInvoice(CompanyStore store, long document) =>
			store.Table("SOPOrderReturnLine").Where(l => document.Equals(V(l, "SOPOrderReturnID")) && Value(V(l, "DespatchReceiptQuantity")) > Value(V(l, "InvoiceCreditQuantity"))).ToList();

		/// <summary>The invoices and credit notes of a document not yet posted.</summary>
		internal static List<StoreRow> Unposted(CompanyStore store, long document) =>
			store.Table(Table).Where(i => document.Equals(V(i, "SOPOrderReturnID")) && !Convert.ToBoolean(V(i, "Posted") ?? false)).ToList();
	}

	public partial class SOPPrintInvCredCoordinator
	{
		public SOPPrintInvCredCoordinator()
		{
			ClearCriteria();
		}

		public void ClearCriteria()
		{
			OrderNumberFrom = OrderNumberTo = null;
			DoPrintInvoices = true;
			FilteredOrderList = new FilteredOrderList();
			LockingCoordinator = new LockingCoordinator();
			PreparedItems.Clear();
		}

		/// <summary>Lists the orders (returns) in the number range that have lines to invoice.</summary>
		public void ApplyFilters()
		{
			CompanyStore store = CompanyStore.Active;
			FilteredOrderList = new FilteredOrderList();
			string from = Convert.ToString(OrderNumberFrom), to = Convert.ToString(OrderNumberTo);
			foreach (StoreRow row in SOPInvoiceCredits.Documents(store, DoPrintInvoices).OrderBy(r => Convert.ToString(V(r, "DocumentNo")), StringComparer.Ordinal))
			{
				string number = Convert.ToString(V(row, "DocumentNo"));
				if ((!string.IsNullOrEmpty(from) && string.CompareOrdinal(number, from) < 0) || (!string.IsNullOrEmpty(to) && string.CompareOrdinal(number, to) > 0))
					continue;
				long key = Convert.ToInt64(V(row, "SOPOrderReturnID"));
				List<StoreRow> lines = SOPInvoiceCredits.LinesToInvoice(store, key);
				if (lines.Count == 0)
					continue;
				SOPOrderReturn document = PersistentObject.Fetch<SOPOrderReturn>(store, key);
				FilteredOrderList.Items.Add(new SOPOrderItem
				{
					DocumentNo = number, SOPOrderReturn = key, DocumentDate = document.DocumentDate,
					AccountReference = document.Customer?.Reference, AccountName = document.Customer?.Name,
					DocumentValue = document.LinesValue()
				});
			}
		}

		/// <summary>Writes an invoice (credit note) for each locked document and marks its despatched quantities invoiced.</summary>
		public void PrepareInvoiceCreditsToPrint(object reprint)
		{
			CompanyStore store = CompanyStore.Active;
			PreparedItems.Clear();
			string layoutName = DoPrintInvoices ? "Invoice" : "Credit Note";
			SYSDocumentLayoutVersion layout = new SYSDocumentLayoutVersions().FirstOrDefault(l => string.Equals(l.Name, layoutName, StringComparison.OrdinalIgnoreCase));
			foreach (ConcurrencyLock locked in LockingCoordinator.LockedItems)
			{
				long key = long.Parse(Convert.ToString(locked.Key.GetValue("LockId")), CultureInfo.InvariantCulture);
				List<StoreRow> lines = SOPInvoiceCredits.LinesToInvoice(store, key);
				if (lines.Count == 0)
					continue;
				if (layout == null)
					throw new InvalidOperationException($"There is no '{layoutName}' document layout to print with.");
				StoreRow order = store.Table("SOPOrderReturn").Single(r => key.Equals(V(r, "SOPOrderReturnID")));
				decimal net = 0m, tax = 0m;
				foreach (StoreRow line in lines)
				{
					decimal quantity = Value(V(line, "DespatchReceiptQuantity")) - Value(V(line, "InvoiceCreditQuantity"));
					decimal value = Math.Round(quantity * (Value(V(line, "UnitSellingPrice")) - Value(V(line, "UnitDiscountValue"))), 2);
					Sage.Accounting.TaxModule.TaxCode taxCode = V(line, "TaxCodeID") == null ? null : PersistentObject.Fetch<Sage.Accounting.TaxModule.TaxCode>(store, Convert.ToInt64(V(line, "TaxCodeID")));
					net += value;
					tax += Math.Round(value * (taxCode?.TaxRate ?? 0m) / 100m, 2);
					line["InvoiceCreditQuantity"] = Value(V(line, "DespatchReceiptQuantity"));
				}
				long last = store.Table(SOPInvoiceCredits.Table).Select(i => long.TryParse(Convert.ToString(V(i, "InvoiceCreditNo")), NumberStyles.None, CultureInfo.InvariantCulture, out long n) ? n : 0L).DefaultIfEmpty(0L).Max();
				StoreRow invoice = new StoreRow();
				invoice["InvoiceCreditNo"] = (last + 1).ToString("D10", CultureInfo.InvariantCulture);
				invoice["IsInvoice"] = DoPrintInvoices;
				invoice["InvoiceCreditDate"] = InvoiceCreditDate.Date;
				invoice["SOPOrderReturnID"] = key;
				invoice["DocumentNo"] = V(order, "DocumentNo");
				invoice["SLCustomerAccountID"] = V(order, "SLCustomerAccountID");
				invoice["NetValue"] = net;
				invoice["TaxValue"] = tax;
				invoice["SYSDocumentLayoutVersionID"] = layout.SYSDocumentLayoutVersionID;
				invoice["Posted"] = false;
				store.Insert(SOPInvoiceCredits.Table, invoice);
				PreparedItems.Add(new SOPInvCredPreparedItem { SYSDocumentLayoutVersionID = layout.SYSDocumentLayoutVersionID, InvoiceCreditID = Convert.ToInt64(invoice[SOPInvoiceCredits.Table + "ID"]) });
			}
			store.Save();
		}
	}

	public partial class SOPPostInvCredCoordinator
	{
		public SOPPostInvCredCoordinator()
		{
			LockingCoordinator = new LockingCoordinator();
			InvoiceCreditItems = new InvoiceCreditItems();
		}

		/// <summary>Takes a lock on the document of the single number when it has invoices (credit notes) to post.</summary>
		public void PopulateOrderList()
		{
			CompanyStore store = CompanyStore.Active;
			bool orders = SelectorType == SOPPostInvCredSelectorTypeEnum.Invoice;
			foreach (StoreRow row in SOPInvoiceCredits.Documents(store, orders).Where(r => SingleDocumentNo == null || Convert.ToString(SingleDocumentNo) == Convert.ToString(V(r, "DocumentNo"))))
			{
				long key = Convert.ToInt64(V(row, "SOPOrderReturnID"));
				if (SOPInvoiceCredits.Unposted(store, key).Count > 0)
					LockingCoordinator.CreateConcurrencyLock(new ConcurrencyLockKey("SOPOrder", key.ToString(CultureInfo.InvariantCulture))).AddFieldValue(V(row, "DocumentNo"));
			}
		}

		/// <summary>The unposted invoices (credit notes) of the locked documents.</summary>
		public void PopulateInvoiceCreditItems()
		{
			CompanyStore store = CompanyStore.Active;
			List<long> keys = LockingCoordinator.LockedItems.Select(l => long.Parse(Convert.ToString(l.Key.GetValue("LockId")), CultureInfo.InvariantCulture)).ToList();
			InvoiceCreditItems = new InvoiceCreditItems();
			InvoiceCreditItems.Query.Filters.Add(new Filter("Posted", false));
			InvoiceCreditItems.Find();
			foreach (InvoiceCreditItem item in InvoiceCreditItems.ToList())
				if (!keys.Contains(Convert.ToInt64(item.GetValue("SOPOrderReturnID"))))
					InvoiceCreditItems.Remove(item);
		}

		/// <summary>Posts each item to the customer's account and marks it posted.</summary>
		public void PostInvoiceCredits()
		{
			CompanyStore store = CompanyStore.Active;
			foreach (InvoiceCreditItem item in InvoiceCreditItems)
			{
				StoreRow invoice = item.Row;
				bool isInvoice = Convert.ToBoolean(V(invoice, "IsInvoice"));
				decimal sign = isInvoice ? 1m : -1m;
				StoreRow entry = new StoreRow();
				entry["UniqueReferenceNumber"] = store.NextKey("SLPostedCustomerTran");
				entry["SYSTraderTranTypeID"] = PersistentObject.FetchBy<SYSTraderTranType>(isInvoice ? "Invoice" : "Credit Note")?.KeyValue;
				entry["TransactionReference"] = V(invoice, "InvoiceCreditNo");
				entry["SecondReference"] = V(invoice, "DocumentNo");
				entry["SLCustomerAccountID"] = V(invoice, "SLCustomerAccountID");
				entry["GoodsValueInAccountCurrency"] = sign * (Value(V(invoice, "NetValue")) + Value(V(invoice, "TaxValue")));
				entry["TaxValue"] = sign * Value(V(invoice, "TaxValue"));
				entry["TransactionDate"] = V(invoice, "InvoiceCreditDate");
				store.Insert("SLPostedCustomerTran", entry);
				StoreRow customer = store.Table("SLCustomerAccount").FirstOrDefault(c => Equals(V(c, "SLCustomerAccountID"), V(invoice, "SLCustomerAccountID")));
				if (customer != null)
					customer["AccountBalance"] = Value(V(customer, "AccountBalance"))
						+ sign * (Value(V(invoice, "NetValue")) + Value(V(invoice, "TaxValue")));
				invoice["Posted"] = true;
				invoice["URN"] = entry["UniqueReferenceNumber"];
			}
			store.Save();
		}
	}
}

namespace Sage.Accounting.Details
{
	/// <summary>An invoice or credit note of a sales document.</summary>
	[PersistentObject(Sage.Accounting.SOP.SOPInvoiceCredits.Table)]
	public partial class InvoiceCreditItem
	{
	}
}
