/*
 * Builds Sage 50 advance receipts from imported records. Connect must succeed first, since it
 * creates the advance receipt, customer and payment method lookups used here alongside the
 * inherited account and employee lookups. ProcessRecord creates a new receipt and resolves each
 * reference by ID. It fills gaps from the customer or the cash account, logs an import error for
 * each value it cannot resolve and keeps going, then adds one receipt line per input line.
 * Defaults it applies are written back onto the input record as well as the receipt.
 */
using System;

using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Lookups;
using Quaberia.ERP.Sage50US.Objects;

using Peachw = Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50US.Tasks
{
	public class ImportAdvanceReceiptsRuntime : BaseImportDocumentRuntime<AdvanceReceipt, Peachw.AdvanceReceipt>
	{
		AdvanceReceiptLookup m_AdvanceReceiptLookup = null;
		CustomerLookup m_CustomerLookup = null;
		PaymentMethodLookup m_PaymentMethodLookup = null;

		~ImportAdvanceReceiptsRuntime()
		{
			m_AdvanceReceiptLookup = null;
			m_CustomerLookup = null;
			m_PaymentMethodLookup = null;
		}

		public override bool Connect()
		{
			var result = base.Connect();

			if (result)
			{
				m_AdvanceReceiptLookup = Connection.Company.AdvanceReceiptLookup();
				m_CustomerLookup = Connection.Company.CustomerLookup();
				m_PaymentMethodLookup = Connection.Company.PaymentMethodLookup();
			}

			return result;
		}

		public override Peachw.AdvanceReceipt ProcessRecord(AdvanceReceipt record)
		{
			Peachw.AdvanceReceipt result = Connection.Company.Factories.AdvanceReceiptFactory.Create();
			CustomerLookupResult customerResult = m_CustomerLookup.FromField("ID", record.CustomerReference);

			if (customerResult.HasValue)
			{
				Peachw.Customer lcustomer = customerResult.Value;

				result.CustomerReference = customerResult.Reference;
				// A found customer supplies the bill-to address and sales representative only when
				// the record leaves them null. The representative is set on the record so that the
				// lookup further down validates and assigns it.
				if (record.MainAddress == null) record.MainAddress = lcustomer.BillToContact.GetNameAndAddress();

				if (record.SalesRepresentativeReference == null)
				{
					record.SalesRepresentativeReference = m_EmployeeLookup.FromReference(lcustomer.SalesRepresentativeReference).Id;
				}
			}
			else
			{
				LogImportError(record, new ImportMessage()
				{
					Type = ImportMessageTypeEnum.Error,
					Field = "CustomerReference",
					Message = string.Format("No {0} with {1} '{2}' was found.", "customer", "ID", record.CustomerReference)
				});
			}

			if (record.MainAddress != null)
			{
				SetNameAndAddress(result.MainAddress, record.MainAddress);
			}

			// A missing date becomes the current local time, stored on the record too.
			if (!record.Date.HasValue)
			{
				record.Date = DateTime.Now;
			}

			result.Date = record.Date.Value;

			if (!string.IsNullOrEmpty(record.ReferenceNumber))
			{
				// A reference number already used by an existing advance receipt is logged as an
				// error and not set. A null or empty number leaves the receipt's own number
				// untouched.
				AdvanceReceiptLookupResult aresult = m_AdvanceReceiptLookup.FromField("ReferenceNumber", record.ReferenceNumber);

				if (aresult.HasValue)
				{
					LogImportError(record, new ImportMessage()
					{
						Type = ImportMessageTypeEnum.Error,
						Field = "ReferenceNumber",
						Message = "Duplicate number"
					});
				}
				else
				{
					result.ReferenceNumber = record.ReferenceNumber;
				}
			}

			if (record.SalesRepresentativeReference != null)
			{
				EmployeeLookupResult eresult = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);

				if (eresult.HasValue)
				{
					result.SalesRepresentativeReference = eresult.Reference;
				}
				else
				{
					LogImportError(record, new ImportMessage()
					{
						Type = ImportMessageTypeEnum.Error,
						Field = "SalesRepresentativeReference",
						Message = string.Format("No {0} with {1} '{2}' was found.", "employee", "ID", record.SalesRepresentativeReference)
					});
				}
			}

			// With no account given, the inherited cash account reference is used before the ID
			// lookup.
			if (record.AccountReference == null) record.AccountReference = m_CashAccountReference;
			AccountLookupResult aaresult = m_AccountLookup.FromField("ID", record.AccountReference);

			if (aaresult.HasValue)
			{
				result.AccountReference = aaresult.Reference;
			}
			else
			{
				LogImportError(record, new ImportMessage()
				{
					Type = ImportMessageTypeEnum.Error,
					Field = "AccountReference",
					Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.AccountReference)
				});
			}

			// A supplied method is looked up only if it differs from the one the new receipt
			// already has; a null lookup result means no method matched by name.
			if (record.PaymentMethod != null && record.PaymentMethod != result.PaymentMethod)
			{
				string plookup = m_PaymentMethodLookup.Lookup(record.PaymentMethod);

				if (plookup != null)
				{
					result.PaymentMethod = plookup;
				}
				else
				{
					LogImportError(record, new ImportMessage()
					{
						Type = ImportMessageTypeEnum.Error,
						Field = "PaymentMethod",
						Message = string.Format("No {0} with {1} '{2}' was found.", "payment method", "name", record.PaymentMethod)
					});
				}
			}

			foreach (AdvanceReceiptLine receiptLine in record.AdvanceReceiptLines)
			{
				ProcessInvoiceLine(result, receiptLine);
			}

			return result;
		}

		/// <summary>
		/// Adds one line to the receipt. A line without its own account takes the ID of the
		/// receipt's AccountReference, so this must run after the header account is set; if the
		/// header account was not resolved, it uses whatever the new receipt held. A null amount or
		/// description leaves the line's default value.
		/// </summary>
		private void ProcessInvoiceLine(Peachw.AdvanceReceipt receipt, AdvanceReceiptLine receiptLine)
		{
			Peachw.AdvanceReceiptLine result = receipt.AddLine();

			if (receiptLine.AccountReference == null)
			{
				receiptLine.AccountReference = m_AccountLookup.FromReference(receipt.AccountReference).Id;
			}
			AccountLookupResult aresult = m_AccountLookup.FromField("ID", receiptLine.AccountReference);

			if (aresult.HasValue)
			{
				result.AccountReference = aresult.Reference;
			}
			else
			{
				LogImportError(receiptLine, new ImportMessage()
				{
					Type = ImportMessageTypeEnum.Error,
					Field = "AccountReference",
					Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", receiptLine.AccountReference)
				});
			}

			if (receiptLine.Amount != null)
			{
				result.Amount = (decimal)receiptLine.Amount;
			}

			if (receiptLine.Description != null)
			{
				result.Description = receiptLine.Description;
			}
		}
	}
}
