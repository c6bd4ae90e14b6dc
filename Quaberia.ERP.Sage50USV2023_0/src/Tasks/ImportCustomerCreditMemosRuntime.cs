/*
 * Turns one imported credit memo record into a new Sage 50 customer credit memo. Connect must run
 * first: it opens the base connection and caches the four lookups that ProcessRecord and its
 * helpers query. ProcessRecord resolves the customer, sales representative, account and tax code
 * to Sage references and copies optional header fields only when present. It then adds one line
 * per invoice line and per sales line. A reference that cannot be resolved is logged with
 * LogImportError against the record or line, and work carries on with the next field. Defaults
 * that are filled in are also written back onto the input record and lines, and BeforeValidate
 * numbers a memo that still has no reference number.
 */
using System;

using Sage.Peachtree.API;

using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;

using CustomerCreditMemo = Quaberia.ERP.Sage50USV2023_0.Objects.CustomerCreditMemo;
using CustomerCreditMemoInvoiceLine = Quaberia.ERP.Sage50USV2023_0.Objects.CustomerCreditMemoInvoiceLine;
using CustomerCreditMemoSalesLine = Quaberia.ERP.Sage50USV2023_0.Objects.CustomerCreditMemoSalesLine;
using Company = Sage.Peachtree.API.Company;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
	/// <summary>
	/// Builds credit memos for the base import runtime; the generic arguments pair the imported
	/// record type with the Sage entity it becomes.
	/// </summary>
	public class ImportCustomerCreditMemosRuntime : BaseImportDocumentRuntime<CustomerCreditMemo, Sage.Peachtree.API.CustomerCreditMemo>
	{
		/// <summary>
		/// These four lookups are assigned by Connect and stay null until a connection succeeds.
		/// </summary>
		internal CustomerCreditMemoLookup m_CustomerCreditMemoLookup;
		internal CustomerLookup m_CustomerLookup;
		internal SalesTaxCodeLookup m_SalesTaxCodeLookup;
		internal SalesInvoiceLookup m_SalesInvoiceLookup;

		/// <summary>
		/// The finalizer only clears the four lookup fields; it releases nothing else.
		/// </summary>
		~ImportCustomerCreditMemosRuntime()
		{
			m_CustomerCreditMemoLookup = null;
			m_CustomerLookup = null;
			m_SalesTaxCodeLookup = null;
			m_SalesInvoiceLookup = null;
		}

		/// <summary>
		/// The lookups are created only when the base connection succeeds; on failure false is
		/// returned and the fields keep their previous values.
		/// </summary>
		public override bool Connect()
		{
			bool connected = base.Connect();

			if (connected)
			{
				m_CustomerCreditMemoLookup = ((Company)Connection.Company).CustomerCreditMemoLookup();
				m_CustomerLookup = ((Company)Connection.Company).CustomerLookup();
				m_SalesTaxCodeLookup = ((Company)Connection.Company).SalesTaxCodeLookup();
				m_SalesInvoiceLookup = ((Company)Connection.Company).SalesInvoiceLookup();
			}

			return connected;
		}

		/// <summary>
		/// The customer is resolved first because the sales representative default comes from it
		/// and each invoice line is matched against it.
		/// </summary>
		public override Sage.Peachtree.API.CustomerCreditMemo ProcessRecord(CustomerCreditMemo record)
		{
			Sage.Peachtree.API.CustomerCreditMemo creditMemoSage = ((Company)Connection.Company).Factories.CustomerCreditMemoFactory.Create();

			CustomerLookupResult customerResult = m_CustomerLookup.FromField("ID", record.CustomerReference);
			if (customerResult.HasValue)
			{
				creditMemoSage.CustomerReference = customerResult.Reference;

				// A missing sales representative falls back to the customer's own representative,
				// converted to an employee ID so that it is checked below the same way as a
				// supplied one.
				if (record.SalesRepresentativeReference == null)
				{
					record.SalesRepresentativeReference = m_EmployeeLookup.FromReference(customerResult.Value.SalesRepresentativeReference).Id;
				}
			}
			else
			{
				LogImportError(record, new ImportMessage()
				{
					Type = ImportMessageTypeEnum.Error,
					Field = "CustomerReference",
					Message = "No " + "customer" + " with " + "ID" + " '" + record.CustomerReference + "' was found."
				});
			}

			// A missing date becomes the current local time and is written back to the record.
			if (!record.Date.HasValue)
			{
				record.Date = DateTime.Now;
			}

			creditMemoSage.Date = record.Date.Value;

			// An empty reference number is left unset here so that BeforeValidate can draw the
			// next number; a number already used by another credit memo is logged and likewise not
			// set.
			if (!string.IsNullOrEmpty(record.ReferenceNumber))
			{
				if (m_CustomerCreditMemoLookup.FromField("ReferenceNumber", record.ReferenceNumber).HasValue)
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
					creditMemoSage.ReferenceNumber = record.ReferenceNumber;
				}
			}

			if (record.SalesRepresentativeReference != null)
			{
				EmployeeLookupResult employeeResult = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);
				if (employeeResult.HasValue)
				{
					creditMemoSage.SalesRepresentativeReference = employeeResult.Reference;
				}
				else
				{
					LogImportError(record, new ImportMessage()
					{
						Type = ImportMessageTypeEnum.Error,
						Field = "SalesRepresentativeReference",
						Message = "No " + "employee" + " with " + "ID" + " '" + record.SalesRepresentativeReference + "' was found."
					});
				}
			}

			// Without an account on the record, the receivables account reference is used and
			// stored on the record before the lookup.
			if (record.AccountReference == null)
			{
				record.AccountReference = m_receivablesAccountReference;
			}

			AccountLookupResult accountResult = m_AccountLookup.FromField("ID", record.AccountReference);
			if (accountResult.HasValue)
			{
				creditMemoSage.AccountReference = accountResult.Reference;
			}
			else
			{
				LogImportError(record, new ImportMessage()
				{
					Type = ImportMessageTypeEnum.Error,
					Field = "AccountReference",
					Message = "No " + "account" + " with " + "ID" + " '" + record.AccountReference + "' was found."
				});
			}

			// The optional header fields below are copied only when given; an empty string counts
			// as absent, so it never clears a value.
			if (record.DiscountAmount.HasValue)
			{
				creditMemoSage.DiscountAmount = record.DiscountAmount.Value;
			}

			if (record.DiscountDate.HasValue)
			{
				creditMemoSage.DiscountDate = record.DiscountDate.Value;
			}

			if (!string.IsNullOrEmpty(record.TermsDescription))
			{
				creditMemoSage.TermsDescription = record.TermsDescription;
			}

			if (!string.IsNullOrEmpty(record.InternalNote))
			{
				creditMemoSage.InternalNote = record.InternalNote;
			}

			if (!string.IsNullOrEmpty(record.CustomerNote))
			{
				creditMemoSage.CustomerNote = record.CustomerNote;
			}

			if (!string.IsNullOrEmpty(record.CustomerPurchaseOrderNumber))
			{
				creditMemoSage.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
			}

			if (record.DateDue.HasValue)
			{
				creditMemoSage.DateDue = record.DateDue.Value;
			}

			if (record.FreightAmount.HasValue)
			{
				creditMemoSage.FreightAmount = record.FreightAmount.Value;
			}

			if (record.PrintCustomerNoteAfterLineItems.HasValue)
			{
				creditMemoSage.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems.Value;
			}

			if (!string.IsNullOrEmpty(record.ReturnAuthorization))
			{
				creditMemoSage.ReturnAuthorization = record.ReturnAuthorization;
			}

			if (!string.IsNullOrEmpty(record.StatementNote))
			{
				creditMemoSage.StatementNote = record.StatementNote;
			}

			// customerResult is passed on whether or not the customer was found.
			foreach (CustomerCreditMemoInvoiceLine creditMemoInvoiceLine in record.CustomerCreditMemoInvoiceLines)
			{
				ProcessInvoiceLine(creditMemoSage, creditMemoInvoiceLine, customerResult);
			}

			foreach (CustomerCreditMemoSalesLine salesLine in record.CustomerCreditMemoSalesLines)
			{
				ProcessSalesLine(creditMemoSage, salesLine);
			}

			// The tax code is applied after all lines have been added.
			if (record.SalesTaxCodeReference != null)
			{
				SalesTaxCodeLookupResult salesTaxCodeResult = m_SalesTaxCodeLookup.FromField("ID", record.SalesTaxCodeReference);
				if (salesTaxCodeResult.HasValue)
				{
					creditMemoSage.SalesTaxCodeReference = salesTaxCodeResult.Reference;
				}
				else
				{
					LogImportError(record, new ImportMessage()
					{
						Type = ImportMessageTypeEnum.Error,
						Field = "SalesTaxCodeReference",
						Message = "No " + "tax code" + " with " + "ID" + " '" + record.SalesTaxCodeReference + "' was found."
					});
				}
			}

			return creditMemoSage;
		}

		/// <summary>
		/// Finds the invoice with this reference number for this customer, picks the first of its
		/// sales-order lines whose item ID equals the line's item, and adds a credit line tied to
		/// it.
		/// </summary>
		private void ProcessInvoiceLine(Sage.Peachtree.API.CustomerCreditMemo creditMemo, CustomerCreditMemoInvoiceLine creditMemoInvoiceLine, CustomerLookupResult customerResult)
		{
			bool inventoryItemLine = creditMemoInvoiceLine.InventoryItemReference != null;

			// Both filters must match (FilterTypeEnum.And), so an invoice number that belongs to
			// another customer is not found.
			SalesInvoiceLookupResult invoiceResult = m_SalesInvoiceLookup.FromFields(new FieldFilterList()
			{
				Filters = new System.Collections.Generic.List<FieldFilter>()
				{
					new FieldFilter()
					{
						Property = "ReferenceNumber",
						Operator = OperatorEnum.Equal,
						Value = creditMemoInvoiceLine.InvoiceReference
					},
					new FieldFilter()
					{
						Property = "CustomerReference",
						Operator = OperatorEnum.Equal,
						Value = customerResult.Reference
					},
				},
				FilterType = FilterTypeEnum.And
			});

			// Any line whose invoice is not found for the customer is reported as missing its
			// invoice. Only a found invoice has its value read.
			if (invoiceResult.HasValue)
			{
				Sage.Peachtree.API.SalesInvoiceSalesOrderLine invoiceItemLine = null;

				// Each invoice line's item reference is turned into an item ID for comparison; if
				// the item appears several times, only the first occurrence is used.
				foreach (Sage.Peachtree.API.SalesInvoiceSalesOrderLine eachLine in invoiceResult.Value.ApplyToSalesOrderLines)
				{
					if (m_InventoryItemLookup.FromReference(eachLine.InventoryItemReference).Id == creditMemoInvoiceLine.InventoryItemReference)
					{
						invoiceItemLine = eachLine;
						break;
					}
				}

				if (invoiceItemLine != null)
				{
					Sage.Peachtree.API.CustomerCreditMemoInvoiceLine invoiceLine = creditMemo.AddSalesInvoiceLine(invoiceItemLine);

					// A missing description is taken from the invoice line and also stored back on
					// the import line.
					if (creditMemoInvoiceLine.Description != null)
					{
						invoiceLine.Description = creditMemoInvoiceLine.Description;
					}
					else
					{
						invoiceLine.Description = creditMemoInvoiceLine.Description = invoiceItemLine.Description;
					}

					// Without a quantity, the error is logged and the quantity stays as
					// AddSalesInvoiceLine set it.
					if (creditMemoInvoiceLine.Quantity.HasValue)
					{
						invoiceLine.Quantity = creditMemoInvoiceLine.Quantity.Value;
					}
					else
					{
						LogImportError(creditMemoInvoiceLine, new ImportMessage()
						{
							Type = ImportMessageTypeEnum.Error,
							Field = "Quantity",
							Message = "The item '" + creditMemoInvoiceLine.InventoryItemReference + "' does not have a quantity."
						});
					}

					// A missing unit price defaults to the invoice line's price and is written
					// back to the import line.
					if (creditMemoInvoiceLine.UnitPrice.HasValue)
					{
						invoiceLine.UnitPrice = creditMemoInvoiceLine.UnitPrice.Value;
					}
					else
					{
						creditMemoInvoiceLine.UnitPrice = invoiceLine.UnitPrice = invoiceItemLine.UnitPrice;
					}

					// Amount is recomputed from the credit line itself, e.g. quantity 3 at 12.50
					// gives 37.50, and is stored on both lines.
					creditMemoInvoiceLine.Amount = invoiceLine.Amount = invoiceLine.UnitPrice * invoiceLine.Quantity;

					// The line account is replaced only when one is given; otherwise it stays as
					// AddSalesInvoiceLine set it.
					if (creditMemoInvoiceLine.AccountReference != null)
					{
						AccountLookupResult accountResult = m_AccountLookup.FromField("ID", creditMemoInvoiceLine.AccountReference);
						if (accountResult.HasValue)
						{
							invoiceLine.AccountReference = accountResult.Reference;
						}
						else
						{
							LogImportError(creditMemoInvoiceLine, new ImportMessage()
							{
								Type = ImportMessageTypeEnum.Error,
								Field = "AccountReference",
								Message = "No " + "account" + " with " + "ID" + " '" + creditMemoInvoiceLine.AccountReference + "' was found."
							});
						}
					}

					// A job is looked up only for a non-empty job ID.
					if (string.IsNullOrEmpty(creditMemoInvoiceLine.JobReference) == false)
					{
						JobLookupResult jobResult = m_JobLookup.FromField("ID", creditMemoInvoiceLine.JobReference);
						if (jobResult.HasValue)
						{
							invoiceLine.JobReference = jobResult.Reference;
						}
						else
						{
							LogImportError(creditMemoInvoiceLine, new ImportMessage()
							{
								Type = ImportMessageTypeEnum.Error,
								Field = "JobReference",
								Message = "No " + "job" + " with " + "ID" + " '" + creditMemoInvoiceLine.JobReference + "' was found."
							});
						}
					}
				}
				else
				{
					// The invoice exists, but none of its lines carries the requested item.
					LogImportError(creditMemoInvoiceLine, new ImportMessage()
                    {
						Type = ImportMessageTypeEnum.Error,
						Field = "InventoryItemReference",
						Message = "No inventory item with " + "ID" + " '" + creditMemoInvoiceLine.InventoryItemReference + "' was found on invoice " + creditMemoInvoiceLine.InvoiceReference + "."
					});
				}
			}
			else
			{
				// Reached when no invoice with this reference number exists for the memo's
				// customer.
				LogImportError(creditMemoInvoiceLine, new ImportMessage()
				{
					Type = ImportMessageTypeEnum.Error,
					Field = "InvoiceReference",
					Message = "No invoice with " + "ReferenceNumber" + " '" + creditMemoInvoiceLine.InvoiceReference + "' was found for customer " + creditMemo.CustomerReference + "."
				});
			}
		}

		/// <summary>
		/// Adds a free sales line (not tied to an invoice) before any checks, so the line exists on
		/// the memo even when some of its fields fail to resolve.
		/// </summary>
		private void ProcessSalesLine(Sage.Peachtree.API.CustomerCreditMemo creditMemo, CustomerCreditMemoSalesLine salesLine)
		{
			Sage.Peachtree.API.CustomerCreditMemoSalesLine creditMemoSalesLine = creditMemo.AddSalesLine();

			// The item is optional; without one the line is set only from description, quantity,
			// price and the other fields.
			if (!string.IsNullOrEmpty(salesLine.InventoryItemReference))
			{
				InventoryItemLookupResult inventoryItemResult = m_InventoryItemLookup.FromField("ID", salesLine.InventoryItemReference);
				if (inventoryItemResult.HasValue)
				{
					creditMemoSalesLine.InventoryItemReference = inventoryItemResult.EntityReference;

					if (salesLine.Description == null)
					{
						// The full inventory item is loaded by its GUID to read its description,
						// which then fills the empty description on the import line.
						salesLine.Description = ((Company)Connection.Company).Factories.InventoryItemFactory.Load(EntityReference.Create<Sage.Peachtree.API.InventoryItem>(inventoryItemResult.EntityReference.Guid)).Description;
					}
				}
				else
				{
					LogImportError(salesLine, new ImportMessage()
					{
						Type = ImportMessageTypeEnum.Error,
						Field = "InventoryItemReference",
						Message = "No " + "inventory item" + " with " + "ID" + " '" + salesLine.InventoryItemReference + "' was found."
					});
				}
			}

			if (salesLine.Description != null)
			{
				creditMemoSalesLine.Description = salesLine.Description;
			}

			// Error texts name the line by its item ID or, without one, by its description.
			if (salesLine.Quantity.HasValue)
			{
				creditMemoSalesLine.Quantity = salesLine.Quantity.Value;
			}
			else
			{
				LogImportError(salesLine, new ImportMessage()
				{
					Type = ImportMessageTypeEnum.Error,
					Field = "Quantity",
					Message = "The inventory item '" + (!string.IsNullOrEmpty(salesLine.InventoryItemReference) ? salesLine.InventoryItemReference : salesLine.Description) + "' does not have a quantity."
				});
			}

			if (salesLine.UnitPrice.HasValue)
			{
				creditMemoSalesLine.UnitPrice = salesLine.UnitPrice.Value;
			}
			else
			{
				LogImportError(salesLine, new ImportMessage()
				{
					Type = ImportMessageTypeEnum.Error,
					Field = "UnitPrice",
					Message = "The inventory item '" + (!string.IsNullOrEmpty(salesLine.InventoryItemReference) ? salesLine.InventoryItemReference : salesLine.Description) + "' does not have  unit price."
				});
			}

			// Amount is the Sage line's unit price times quantity, e.g. 2 at 4.00 gives 8.00, and
			// is stored on both lines.
			salesLine.Amount = creditMemoSalesLine.Amount = creditMemoSalesLine.UnitPrice * creditMemoSalesLine.Quantity;

			if (salesLine.AccountReference != null)
			{
				AccountLookupResult accountResult = m_AccountLookup.FromField("ID", salesLine.AccountReference);
				if (accountResult.HasValue)
				{
					creditMemoSalesLine.AccountReference = accountResult.Reference;
				}
				else
				{
					LogImportError(salesLine, new ImportMessage()
					{
						Type = ImportMessageTypeEnum.Error,
						Field = "AccountReference",
						Message = "No " + "account" + " with " + "ID" + " '" + salesLine.AccountReference + "' was found."
					});
				}
			}

			// The sales tax type is set only when given.
			if (salesLine.SalesTaxType.HasValue)
			{
				creditMemoSalesLine.SalesTaxType = salesLine.SalesTaxType.Value;
			}

			if (string.IsNullOrEmpty(salesLine.JobReference) == false)
			{
				JobLookupResult jobResult = m_JobLookup.FromField("ID", salesLine.JobReference);
				if (jobResult.HasValue)
				{
					creditMemoSalesLine.JobReference = jobResult.Reference;
				}
				else
				{
					LogImportError(salesLine, new ImportMessage()
					{
						Type = ImportMessageTypeEnum.Error,
						Field = "JobReference",
						Message = "No " + "job" + " with " + "ID" + " '" + salesLine.JobReference + "' was found."
					});
				}
			}
		}

		/// <summary>
		/// A memo still without a reference number takes the company's next credit memo number,
		/// stored on both records so the imported data shows the number used.
		/// </summary>
		public override void BeforeValidate(CustomerCreditMemo quaberiaRecord, Sage.Peachtree.API.CustomerCreditMemo sageRecord)
		{
			if (string.IsNullOrEmpty(sageRecord.ReferenceNumber))
			{
				sageRecord.ReferenceNumber = quaberiaRecord.ReferenceNumber = ((Company)Connection.Company).Services.ReferenceNumber.TakeNextCustomerCreditMemoNumber();
			}
		}
	}
}
