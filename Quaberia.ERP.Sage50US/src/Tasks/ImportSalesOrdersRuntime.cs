/*
 * Maps each incoming sales order record onto a Sage 50 US sales order, either updating the one the
 * sales order lookup finds or filling a newly created one. Connect must succeed before
 * ProcessRecord, because it creates the lookup that ProcessRecord uses first. On a new order,
 * ProcessRecord resolves a customer and uses it to fill defaults the record left empty. It then
 * copies only the values the record supplies, resolving each ID through a lookup and logging any
 * that fail as import errors instead of stopping. BeforeValidate assigns the next sales order
 * number when the document still has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Lookups;
using Sage.Peachtree.API.Exceptions;

namespace Quaberia.ERP.Sage50US.Tasks
{
	public class ImportSalesOrdersRuntime : BaseImportSalesDocumentRuntime<SalesOrder, Sage.Peachtree.API.SalesOrder>
	{
		/// <summary>
		/// Only drops the reference to the sales order lookup; no other cleanup happens here.
		/// </summary>
		~ImportSalesOrdersRuntime()
		{
			this.m_SalesOrderLookup = null;
		}

		public override bool Connect()
		{
			bool success = base.Connect();
			if (success)
			{
				// The lookup is created only after the base connection succeeds; if Connect fails,
				// m_SalesOrderLookup stays null and ProcessRecord cannot be used.
				this.m_SalesOrderLookup = this.Connection.Company.SalesOrderLookup();
			}
			return success;
		}

		public override Sage.Peachtree.API.SalesOrder ProcessRecord(SalesOrder record)
		{
			// Returns either an existing order or a new one; the rest of the method treats IsAdded
			// as meaning a new order, and applies defaults only in that case.
			Sage.Peachtree.API.SalesOrder sageDocument = this.m_SalesOrderLookup.CreateOrUpdate(record);

			#region Customer

			// The customer is matched or created only for new orders, so an update never changes
			// the order's customer.
			if (sageDocument.IsAdded)
			{
				CustomerLookupResult customerResult = this.MatchOrCreateCustomer(record);
				if (customerResult.HasValue)
				{
					Sage.Peachtree.API.Customer sageCustomer = customerResult.Value;
					sageDocument.CustomerReference = customerResult.Reference;
					// Customer defaults are written back into the record, and only where the
					// record left the value null, so explicit values always win and the sections
					// below apply both cases the same way.
					if (record.ShipToAddress == null)
					{
						record.ShipToAddress = sageCustomer.ShipToContact.GetNameAndAddress();
					}

					if (record.ShipVia == null)
					{
						record.ShipVia = sageCustomer.ShipVia;
					}

					if (record.SalesRepresentativeReference == null)
					{
						// The employee's Id is stored on the record so the Simple section below
						// can resolve it to a reference again by ID.
						record.SalesRepresentativeReference = this.m_EmployeeLookup.FromReference(sageCustomer.SalesRepresentativeReference).Id;
					}

					// The tax code is taken from the customer's bill-to address only when that
					// code is non-empty.
					if (record.SalesTaxCodeReference == null && !string.IsNullOrEmpty(sageCustomer.BillToContact.Address.SalesTaxCode))
					{
						record.SalesTaxCodeReference = sageCustomer.BillToContact.Address.SalesTaxCode;
					}
				}
				else
				{
					// The error is logged but processing continues, so the remaining fields are
					// still mapped onto the order.
					this.LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "Customer", Message = "Could not create or match a customer based on your data and settings." });
				}
			}
			if (record.ShipToAddress != null)
			{
				this.SetNameAndAddress(sageDocument.ShipToAddress, record.ShipToAddress);
			}

			#endregion
			#region Dates

			// A missing date becomes the current time only on a new order; on an update, a missing
			// date leaves the stored date unchanged.
			if (!record.Date.HasValue && sageDocument.IsAdded)
			{
				record.Date = DateTime.Now;
			}
			if (record.Date.HasValue)
			{
				sageDocument.Date = record.Date.Value;
			}
			if (!record.ShipByDate.HasValue && sageDocument.IsAdded)
			{
				record.ShipByDate = DateTime.Now;
			}
			if (record.ShipByDate.HasValue)
			{
				sageDocument.ShipByDate = record.ShipByDate;
			}
			if (record.ShipDate.HasValue)
			{
				sageDocument.ShipDate = record.ShipDate;
			}

			#endregion
			#region Simple

			// The reference number is only set on new orders, and only when no existing order
			// already uses it; on a duplicate, an error is logged and the number is not set here.
			if (!string.IsNullOrEmpty(record.ReferenceNumber) && sageDocument.IsAdded)
			{
				SalesOrderLookupResult refLookup = this.m_SalesOrderLookup.FromField("ReferenceNumber", record.ReferenceNumber);
				if (refLookup.HasValue)
				{
					this.LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "ReferenceNumber", Message = "Duplicate number" });
				}
				else
				{
					sageDocument.ReferenceNumber = record.ReferenceNumber;
				}
			}
			if (record.IsDropShip.HasValue)
			{
				sageDocument.IsDropShip = record.IsDropShip.Value;
			}
			if (record.CustomerPurchaseOrderNumber != null)
			{
				sageDocument.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber;
			}
			if (record.ShipVia != null)
			{
				sageDocument.ShipVia = record.ShipVia;
			}
			if (record.SalesRepresentativeReference != null)
			{
				EmployeeLookupResult salesRepRef = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);
				if (salesRepRef.HasValue)
				{
					sageDocument.SalesRepresentativeReference = salesRepRef.Reference;
				}
				else
				{
					this.LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "SalesRepresentativeReference", Message = string.Format("No employee with ID '{0}' was found.", record.SalesRepresentativeReference) });
				}
			}

			#endregion
			#region Account Reference

			// A new order without an account falls back to the receivables account reference held
			// by the runtime.
			if (record.AccountReference == null && sageDocument.IsAdded)
			{
				record.AccountReference = this.m_receivablesAccountReference;
			}
			if (record.AccountReference != null)
			{
				AccountLookupResult accountRef = this.m_AccountLookup.FromField("ID", record.AccountReference);
				if (accountRef.HasValue)
				{
					sageDocument.AccountReference = accountRef.Reference;
				}
				else
				{
					this.LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = string.Format("No account with ID '{0}' was found.", record.AccountReference) });
				}
			}

			#endregion
			#region Lines

			// When an existing order receives lines, all its current lines are removed and
			// replaced, so the import gives the complete line set; with no incoming lines, the
			// existing lines are kept.
			if (!sageDocument.IsAdded && record.SalesOrderLines.Count > 0)
			{
				// The lines are copied to a list first so that RemoveLine does not change the
				// collection while it is being enumerated.
				List<Sage.Peachtree.API.SalesOrderLine> sageLines = sageDocument.SalesOrderLines.ToList<Sage.Peachtree.API.SalesOrderLine>();
				foreach (Sage.Peachtree.API.SalesOrderLine sageLine in sageLines)
				{
					sageDocument.RemoveLine(sageLine);
				}
			}
			foreach (SalesOrderLine line in record.SalesOrderLines)
			{
				this.ProcessLine(sageDocument, line);
			}

			#endregion
			#region Tax

			// The tax code is resolved after the lines are added; a code filled from the customer
			// default above is resolved here too.
			if (record.SalesTaxCodeReference != null)
			{
				SalesTaxCodeLookupResult taxRef = m_SalesTaxCodeLookup.FromField("ID", record.SalesTaxCodeReference);
				if (taxRef.HasValue)
				{
					sageDocument.SalesTaxCodeReference = taxRef.Reference;
				}
				else
				{
					this.LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "SalesTaxCodeReference", Message = string.Format("No tax code with ID '{0}' was found.", record.SalesTaxCodeReference) });
				}
			}

			#endregion
			#region Freight

			// The freight amount and the freight account are set independently, each only when
			// supplied.
			if (record.FreightAmount.HasValue)
			{
				sageDocument.FreightAmount = record.FreightAmount.Value;
			}
			if (record.FreightAccountReference != null)
			{
				AccountLookupResult freightRef = this.m_AccountLookup.FromField("ID", record.FreightAccountReference);
				if (freightRef.HasValue)
				{
					sageDocument.FreightAccountReference = freightRef.Reference;
				}
				else
				{
					this.LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "FreightAccountReference", Message = string.Format("No account with ID '{0}' was found.", record.FreightAccountReference) });
				}
			}

			#endregion
			#region Note

			if (record.CustomerNote != null)
			{
				sageDocument.CustomerNote = record.CustomerNote;
			}
			if (record.PrintCustomerNoteAfterLineItems.HasValue)
			{
				sageDocument.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems.Value;
			}
			if (record.StatementNote != null)
			{
				sageDocument.StatementNote = record.StatementNote;
			}
			if (record.InternalNote != null)
			{
				sageDocument.InternalNote = record.InternalNote;
			}

			#endregion
			#region Terms

			if (record.TermsDescription != null)
			{
				sageDocument.TermsDescription = record.TermsDescription;
			}

			#endregion
			return sageDocument;
		}

		#region Helper

		/// <summary>
		/// Finds the order's customer in this order: by the CustomerReference ID if given, or else
		/// by the external-to-internal key mapping. If neither finds one, it tries the configured
		/// match fields and finally creates a customer when auto-create is on. The result is empty
		/// if nothing was found or created.
		/// </summary>
		private CustomerLookupResult MatchOrCreateCustomer(SalesOrder record)
		{
			CustomerLookupResult customerLookup = new CustomerLookupResult();
			if (record.CustomerReference == null)
			{
				// A null key means no mapping exists for this external ID under this parent task,
				// so no key lookup is made.
				string customerKey = Core.RunTime.Truth.GetInternalId(new Customer(), record.AccountExternalId, this.Parent.Id);
				if (customerKey != null)
				{
					customerLookup = this.m_CustomerLookup.FromKey(customerKey);
				}
			}
			else
			{
				customerLookup = this.m_CustomerLookup.FromField("ID", record.CustomerReference);
			}
			if (!customerLookup.HasValue)
			{
				// With several match fields, all of them must match (an AND filter); with one, a
				// single-field lookup is used.
				if (this.MatchCustomersOn != null && this.MatchCustomersOn.Count > 0)
				{
					if (this.MatchCustomersOn.Count > 1)
					{
						FieldFilterList filterList = new FieldFilterList();
						foreach (MatchCustomersEnum matchCustomer in this.MatchCustomersOn)
						{
							FieldFilter filter = new FieldFilter();
							switch (matchCustomer)
							{
								case MatchCustomersEnum.AccountNumber:
									// A missing value is logged as an error, but the filter is
									// still built with the empty value.
									if (string.IsNullOrEmpty(record.Customer.AccountNumber))
									{
										LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "Customer", Message = "You are matching sales orders to customers based on AccountNumber but you have not provided a value for this field in your XML. Please check your data and retry the import." });
									}
									filter.Property = "AccountNumber";
									filter.Value = record.Customer.AccountNumber;
									break;
								case MatchCustomersEnum.Name:
									if (string.IsNullOrEmpty(record.Customer.Name))
									{
										LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "Customer", Message = "You are matching sales orders to customers based on Name but you have not provided a value for this field in your XML. Please check your data and retry the import." });
									}
									filter.Property = "Name";
									filter.Value = record.Customer.Name;
									break;
							}
							filterList.Filters.Add(filter);
							filterList.FilterType = FilterTypeEnum.And;
						}
						customerLookup = this.m_CustomerLookup.FromFields(filterList);
					}
					else
					{
						switch (this.MatchCustomersOn[0])
						{
							case MatchCustomersEnum.AccountNumber:
								if (string.IsNullOrEmpty(record.Customer.AccountNumber))
								{
									LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "Customer", Message = "You are matching sales orders to customers based on AccountNumber but you have not provided a value for this field in your XML. Please check your data and retry the import." });
								} customerLookup = this.m_CustomerLookup.FromField("AccountNumber", record.Customer.AccountNumber);
								break;
							case MatchCustomersEnum.Name:
								if (string.IsNullOrEmpty(record.Customer.Name))
								{
									LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "Customer", Message = "You are matching sales orders to customers based on Name but you have not provided a value for this field in your XML. Please check your data and retry the import." });
								}
								customerLookup = this.m_CustomerLookup.FromField("Name", record.Customer.Name);
								break;
						}
					}
				}
			}
			if (!customerLookup.HasValue)
			{
				// With auto-create off, the error is logged and the empty lookup result is
				// returned.
				if (!this.AutoCreateCustomers)
				{
					this.LogImportError(record, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "Customer", Message = "No matching customer found and you have auto create customers disabled." });
				}
				else
				{
					// A customer with no name takes the ship-to name, e.g. a ship-to named "Main
					// Store" becomes the customer name.
					if (string.IsNullOrEmpty(record.Customer.Name) && record.ShipToAddress != null)
						record.Customer.Name = record.ShipToAddress.Name;

					Sage.Peachtree.API.Customer sageCustomer = this.Connection.Company.Factories.CustomerFactory.Create();
					
					// AccountReference
					if (sageCustomer.IsAdded)
					{
						if (string.IsNullOrEmpty(sageCustomer.ID))
						{
							if (this.AutoGenerateAccountId)
							{
								// Automatically generate account id
								record.Customer.Id = AutoGenerateCustomerAccountReference(record.Customer);
								sageCustomer.ID = record.Customer.Id;
							}
							else
							{
								this.LogImportError(record.Customer, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "Customer.Id", Message = "Field requires a value." });
							}
						}
					}
					// Name
					sageCustomer.Name = record.Customer.Name;
					// AccountNumber 
					sageCustomer.AccountNumber = record.Customer.AccountNumber;
					sageCustomer.IsInactive = false;
					// Address
					if (record.ShipToAddress != null)
					{
						this.SetBillToContact(record.ShipToAddress, sageCustomer.BillToContact);
					}

					// Save and add
					ValidationException validationError = null;
					// A ValidationException from either Validate or Save is captured the same way.
					// If Validate returns false, nothing is saved, nothing is logged here, and the
					// lookup stays empty.
					try
					{
                        if (sageCustomer.Validate())
                        {
					        try
					        {
						        sageCustomer.Save();
						        // Storing the new key in the mapping lets later records with the
						        // same external ID find this customer by key; the lookup by key
						        // then supplies the reference the caller needs.
						        record.Customer.Key = sageCustomer.Key.Guid.ToString();
						        Core.RunTime.Truth.InsertRecord(record.Customer, record.Customer.Key, record.Customer.ExternalId, this.Parent.Id);
						        customerLookup = this.m_CustomerLookup.FromKey(record.Customer.Key);
					        }
					        catch (ValidationException exception)
					        {
						        validationError = exception;
					        }
                        }
					}
					catch (ValidationException exception)
					{
						validationError = exception;
					}
					if (validationError != null)
					{
						foreach (ValidationProblem validationProblem in validationError.ProblemList)
						{
							// Each validation problem becomes its own message, with its severity
							// cast directly to the import message type.
							this.LogImportError(record.Customer, new ImportMessage { Type = (ImportMessageTypeEnum)validationProblem.Severity, Field = validationProblem.PropertyName, Message = validationProblem.Message });
						}
					}
				}
			}
			return customerLookup;
		}

		/// <summary>
		/// Adds one line to the order when the line has no inventory item, when the item exists, or
		/// when auto-create of items is on. An unknown item ID with auto-create off logs an error
		/// and adds no line.
		/// </summary>
		private void ProcessLine(Sage.Peachtree.API.SalesOrder salesOrder, SalesOrderLine salesOrderLine)
		{
			bool hasInventoryItem = (salesOrderLine.InventoryItemReference != null);
			// The result is null when there is no item reference; it is only read further down
			// when hasInventoryItem is true.
			InventoryItemLookupResult inventoryItemResult = (hasInventoryItem ? this.m_InventoryItemLookup.FromField("ID", salesOrderLine.InventoryItemReference) : null);
			if (hasInventoryItem && !inventoryItemResult.HasValue && this.AutoCreateInventoryItems ||
				!(hasInventoryItem && !inventoryItemResult.HasValue))
			{
				Sage.Peachtree.API.SalesOrderLine sageLine = salesOrder.AddLine();
				if (salesOrderLine.Quantity.HasValue)
				{
					sageLine.Quantity = salesOrderLine.Quantity.Value;
				}
				if (hasInventoryItem)
				{
					if (!inventoryItemResult.HasValue && this.AutoCreateInventoryItems)
					{
						this.AutoCreateInventoryItem(salesOrderLine, true);
						// After the item is auto-created it is looked up again, so that
						// EntityReference below refers to the new item.
						inventoryItemResult = this.m_InventoryItemLookup.FromField("ID", salesOrderLine.InventoryItemReference);
					}

					sageLine.InventoryItemReference = inventoryItemResult.EntityReference;
					this.SetGlAccount(salesOrderLine, inventoryItemResult, this.m_AccountLookup);
				}
				if (salesOrderLine.Description != null)
				{
					sageLine.Description = salesOrderLine.Description;
				}
				else if (hasInventoryItem)
				{
					// With no description supplied, the description is copied from the inventory
					// item, which is loaded by its GUID.
					Sage.Peachtree.API.EntityReference<Sage.Peachtree.API.InventoryItem> inventoryItemRef = Sage.Peachtree.API.EntityReference.Create<Sage.Peachtree.API.InventoryItem>(inventoryItemResult.EntityReference.Guid);
					sageLine.Description = this.Connection.Company.Factories.InventoryItemFactory.Load(inventoryItemRef).Description;
				}
				if (salesOrderLine.AccountReference != null)
				{
					AccountLookupResult accountRef = this.m_AccountLookup.FromField("ID", salesOrderLine.AccountReference);
					if (accountRef.HasValue)
					{
						sageLine.AccountReference = accountRef.Reference;
					}
					else
					{
						this.LogImportError(salesOrderLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "AccountReference", Message = string.Format("No account with ID '{0}' was found.", salesOrderLine.AccountReference) });
					}
				}
				if (salesOrderLine.UnitPrice.HasValue)
				{
					sageLine.UnitPrice = salesOrderLine.UnitPrice.Value;
				}
				if (salesOrderLine.SalesTaxType.HasValue)
				{
					sageLine.SalesTaxType = salesOrderLine.SalesTaxType.Value;
				}
				// The amount is always recomputed from the line's final price and quantity,
				// rounding midpoints away from zero: a product of 3.705 becomes 3.71.
				sageLine.Amount = Math.Round(sageLine.UnitPrice * sageLine.Quantity, 2, MidpointRounding.AwayFromZero);
				if (string.IsNullOrEmpty(salesOrderLine.JobReference) == false)
				{
					JobLookupResult jobRef = this.m_JobLookup.FromField("ID", salesOrderLine.JobReference);
					if (jobRef.HasValue)
					{
						sageLine.JobReference = jobRef.Reference;
					}
					else
					{
						this.LogImportError(salesOrderLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "JobReference", Message = string.Format("No job with ID '{0}' was found.", salesOrderLine.JobReference) });
					}
				}
			}
			else
			{
				this.LogImportError(salesOrderLine, new ImportMessage { Type = ImportMessageTypeEnum.Error, Field = "InventoryItemReference", Message = string.Format("No inventory item with ID '{0}' was found.", salesOrderLine.InventoryItemReference) });
			}
		}

		#endregion

		/// <summary>
		/// Runs before validation. A blank number is filled with the next sales order number,
		/// written to both the document and the record, so the record carries the assigned number.
		/// </summary>
		public override void BeforeValidate(SalesOrder quaberiaRecord, Sage.Peachtree.API.SalesOrder sageRecord)
		{
			if (string.IsNullOrEmpty(sageRecord.ReferenceNumber))
			{
				sageRecord.ReferenceNumber = quaberiaRecord.ReferenceNumber = this.Connection.Company.Services.ReferenceNumber.TakeNextSalesOrderNumber();
			}
		}

		/// <summary>
		/// Set by Connect and cleared by the finalizer.
		/// </summary>
		private SalesOrderLookup m_SalesOrderLookup = null;
	}
}
