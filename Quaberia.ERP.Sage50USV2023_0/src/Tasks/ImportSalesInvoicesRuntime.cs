/*
 * Builds or updates one Sage 50 sales invoice from one imported invoice record and returns it to
 * the base import runtime. Connect must succeed first, since it creates the invoice lookup that
 * ProcessRecord uses. ProcessRecord fills gaps for new invoices from the matched or created
 * customer and the company's receivables defaults, then resolves each reference through a lookup,
 * logging a miss as an import error and carrying on rather than throwing. MatchOrCreateCustomer
 * and ProcessLine do the customer and line work for it. BeforeValidate later assigns a reference
 * number if the invoice still has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Sage.Peachtree.API;
using SalesInvoice = Quaberia.ERP.Sage50USV2023_0.Objects.SalesInvoice;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
  public class ImportSalesInvoicesRuntime : BaseImportSalesDocumentRuntime<SalesInvoice, Sage.Peachtree.API.SalesInvoice>
  {
    /// <summary>
    /// Stays null until Connect succeeds, and ProcessRecord dereferences it without a check.
    /// </summary>
    private SalesInvoiceLookup m_SalesInvoiceLookup;

    /// <summary>
    /// Optional - Set to True if reference numbers should be automatically generated if one is
    /// not provided from XML.  If False, and a reference number is not provided, the invoice will
    /// be posted without a reference number.
    /// </summary>
    public bool AutoGenerateReferenceNumbers { get; set; } = true;

    /// <summary>
    /// Cleans up the lookup actors
    /// </summary>
    ~ImportSalesInvoicesRuntime()
    {
      m_SalesInvoiceLookup = null;
    }

    public override bool Connect()
    {
      // The lookup is only built when the base connection succeeds, so a failed connect leaves it
      // null.
      var connected = base.Connect();
      if (connected)
      {
        m_SalesInvoiceLookup = Connection.Company.SalesInvoiceLookup();
      }
      return connected;
    }

    public override Sage.Peachtree.API.SalesInvoice ProcessRecord(SalesInvoice record)
    {
      // The returned invoice is either new (IsAdded true) or an existing one. Most defaults below
      // are applied only when IsAdded is true, so an update keeps its stored values unless the
      // record supplies them.
      Sage.Peachtree.API.SalesInvoice salesInvoice = m_SalesInvoiceLookup.CreateOrUpdate(record);

      // if none supplied default the date to today's date
      if (!record.Date.HasValue && salesInvoice.IsAdded)
      {
        // Only new invoices get today's date; an existing invoice keeps its stored date, which is
        // copied back into the record further down.
        record.Date = DateTime.Now;
      }

      if (salesInvoice.IsAdded)
      {
        // may need to create or match a customer first
        CustomerLookupResult customerResult = MatchOrCreateCustomer(record);
        if (customerResult.HasValue)
        {
          var customer = customerResult.Value;

          salesInvoice.CustomerReference = customerResult.Reference;

          // get the rest of the values from the customer's record if we don't have them
          if (record.ShipToAddress == null) { record.ShipToAddress = customer.ShipToContact.GetNameAndAddress(); }
          if (record.ShipVia == null) { record.ShipVia = customer.ShipVia; }
          // The customer's sales rep reference is turned into an employee ID here, and that ID is
          // looked up again further down to get the reference put on the invoice.
          if (record.SalesRepresentativeReference == null) { record.SalesRepresentativeReference = m_EmployeeLookup.FromReference(customer.SalesRepresentativeReference).Id; }
          if (record.SalesTaxCodeReference == null && !String.IsNullOrEmpty(customer.BillToContact.Address.SalesTaxCode))
          {
            record.SalesTaxCodeReference = customer.BillToContact.Address.SalesTaxCode;
          }
        }
        else
        {
          // The failure is logged, but the remaining fields are still applied to the invoice.
          LogImportError(record, new ImportMessage
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "Customer",
            Message = String.Format("Could not create or match a customer based on your data and settings.")
          });
        }
      }

      if (record.ShipToAddress != null)
      {
        SetNameAndAddress(salesInvoice.ShipToAddress, record.ShipToAddress);
      }

      // Values flow both ways: the record receives whatever date the invoice ends up with, so the
      // success output shows the value actually used.
      if (record.Date.HasValue) 
      {
        salesInvoice.Date = record.Date.Value;
      }
      else 
      { 
        record.Date = salesInvoice.Date;
      }
      
      if (salesInvoice.IsAdded)
      {
        // A due date is computed only when changing the date did not already set one and the
        // record gave none. For example, an invoice dated the 1st with 30 due days in the
        // receivables terms comes due on the 31st of a 31-day month.
        if (!salesInvoice.DateDue.HasValue) // this gets set by changing date
        {
          if (!record.DateDue.HasValue)
          {
            record.DateDue = salesInvoice.Date.AddDays(Connection.Company.Defaults.Receivables.Terms.DueDays);
          }
        }
      }

      // Same two-way sync as the date: a given due date overwrites the invoice's, otherwise the
      // record takes the invoice's value.
      if (record.DateDue.HasValue) 
      { 
        salesInvoice.DateDue = record.DateDue; 
      }
      else 
      { 
        record.DateDue = salesInvoice.DateDue; 
      }

      if (record.ShipDate.HasValue) { salesInvoice.ShipDate = record.ShipDate; }

      // The duplicate check runs only for new invoices with an explicit number. It filters on
      // ReferenceNumber alone. When a match is found the number is not set, which leaves it empty
      // for BeforeValidate, and that may generate a new one.
      if (!String.IsNullOrEmpty(record.ReferenceNumber) && salesInvoice.IsAdded)
      {
        if (m_SalesInvoiceLookup.FromFields(new FieldFilterList
        {
          Filters = new List<FieldFilter>
          {
            new FieldFilter
            {
              Property = "ReferenceNumber",
              Operator = OperatorEnum.Equal,
              Value = record.ReferenceNumber
            }
          },
          FilterType = FilterTypeEnum.And
        }).HasValue)
        {
          LogImportError(record, new ImportMessage
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "ReferenceNumber",
            Message = String.Format("The customer {0} already has a sales invoice with the number '{1}'.", record.CustomerReference, record.ReferenceNumber)
          });
        }
        else
        {
          salesInvoice.ReferenceNumber = record.ReferenceNumber;
        }
      }

      // The record's DropShop value maps onto the invoice's DropShip flag.
      if (record.DropShop.HasValue) { salesInvoice.DropShip = record.DropShop.Value; } 

      if (record.CustomerPurchaseOrderNumber != null) { salesInvoice.CustomerPurchaseOrderNumber = record.CustomerPurchaseOrderNumber; }

      if (record.ShipVia != null) { salesInvoice.ShipVia = record.ShipVia; }

      if (record.SalesRepresentativeReference != null)
      {
        // Converts the employee ID, whether given or copied from the customer above, into the
        // reference the invoice stores.
        var employee = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);
        if (employee.HasValue)
        {
          salesInvoice.SalesRepresentativeReference = employee.Reference;
        }
        else
        {
          LogImportError(record, new ImportMessage
          {
            Type = ImportMessageTypeEnum.Error,
            Field = nameof(salesInvoice.SalesRepresentativeReference),
            Message = String.Format("No {0} with {1} '{2}' was found.", "employee", "ID", record.SalesRepresentativeReference)
          });
        }
      }

      // get default receivables account if none provided
      if (record.AccountReference == null && salesInvoice.IsAdded)
      {
        // Only new invoices fall back to the default receivables account; an update keeps its
        // current account unless the record names one.
        record.AccountReference = m_receivablesAccountReference;
      }
      if (record.AccountReference != null)
      {
        AccountLookupResult accountResult = m_AccountLookup.FromField("ID", record.AccountReference);
        if (accountResult.HasValue)
        {
          salesInvoice.AccountReference = accountResult.Reference;
        }
        else
        {
          LogImportError(record, new ImportMessage
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "AccountReference",
            Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.AccountReference)
          });
        }
      }

      if (record.DiscountAmount.HasValue) { salesInvoice.DiscountAmount = record.DiscountAmount.Value; }
      if (record.DiscountDate.HasValue) { salesInvoice.DiscountDate = record.DiscountDate.Value; }

      // On an existing invoice, any supplied lines replace all current lines, while an empty line
      // list keeps them. The loop walks a ToList copy, so removing lines does not change the
      // sequence being enumerated.
      if (!salesInvoice.IsAdded && record.SalesInvoiceLines.Count > 0)
      {
        foreach(SalesInvoiceSalesLine line in salesInvoice.ApplyToSalesLines.ToList())
        {
          salesInvoice.RemoveSalesLine(line);
        }
      }

      // Lines are added in record order; each one is resolved and validated by ProcessLine.
      foreach (SalesInvoiceLine line in record.SalesInvoiceLines)
      {
        ProcessLine(salesInvoice, line);
      }

      if (record.SalesTaxCodeReference != null)
      {
        // The tax code is resolved by ID, whether it was given or copied from the customer's
        // bill-to address.
        SalesTaxCodeLookupResult salesTaxCodeResult = m_SalesTaxCodeLookup.FromField("ID", record.SalesTaxCodeReference);
        if (salesTaxCodeResult.HasValue)
        {
          salesInvoice.SalesTaxCodeReference = salesTaxCodeResult.Reference;
        }
        else
        {
          LogImportError(record, new ImportMessage
          {
            Type = ImportMessageTypeEnum.Error,
            Field = nameof(salesInvoice.SalesTaxCodeReference),
            Message = String.Format("No {0} with {1} '{2}' was found.", "tax code", "ID", record.SalesTaxCodeReference)
          });
        }
      }

      if (record.FreightAmount.HasValue) { salesInvoice.FreightAmount = record.FreightAmount.Value; }

      if (record.FreightAccountReference != null)
      {
        // The freight account is resolved by ID, in the same way as the main account.
        AccountLookupResult accountResult = m_AccountLookup.FromField("ID", record.FreightAccountReference);
        if (accountResult.HasValue)
        {
          salesInvoice.FreightAccountReference = accountResult.Reference;
        }
        else
        {
          LogImportError(record, new ImportMessage
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "FreightAccountReference",
            Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.FreightAccountReference)
          });
        }
      }

      // A null note leaves the invoice's note unchanged, while an empty string overwrites it.
      if (record.CustomerNote != null) { salesInvoice.CustomerNote = record.CustomerNote; }
      if (record.PrintCustomerNoteAfterLineItems.HasValue) { salesInvoice.PrintCustomerNoteAfterLineItems = record.PrintCustomerNoteAfterLineItems.Value; }
      if (record.StatementNote != null) { salesInvoice.StatementNote = record.StatementNote; }
      if (record.InternalNote != null) { salesInvoice.InternalNote = record.InternalNote; }

      // There is no early return, so the invoice is returned even when errors were logged above.
      return salesInvoice;
    }

    /// <summary>
    /// Tries to find a customer in this order: the explicit CustomerReference by ID; otherwise the
    /// internal key stored for AccountExternalId. It then tries the configured match fields, and
    /// finally creates a customer when that is allowed. Each step runs only while the result is
    /// still empty.
    /// </summary>
    private CustomerLookupResult MatchOrCreateCustomer(SalesInvoice record)
    {
      // Starts as an empty result so HasValue is false until a lookup succeeds.
      CustomerLookupResult result = new CustomerLookupResult();

      // try to use the manual reference first 
      if (record.CustomerReference == null)
      {
        // Maps the external ID to a key recorded by an earlier import under this task's parent;
        // null means no such record exists.
        var customerKey = Core.RunTime.Truth.GetInternalId(new Objects.Customer(), record.AccountExternalId, Parent.Id);
        if (customerKey != null)
        {
          result = m_CustomerLookup.FromKey(customerKey);
        }
      }
      else
      {
        result = m_CustomerLookup.FromField("ID", record.CustomerReference);
      }

      // try to match a customer if we still didn't find one
      if (!result.HasValue && MatchCustomersOn != null && MatchCustomersOn.Count > 0)
      {
        // match on more than one field
        if (MatchCustomersOn.Count > 1) 
        {
          // All fields are ANDed into one query. For example, matching on AccountNumber and Name
          // finds only customers with both values equal. Any enum value other than AccountNumber
          // falls to Name.
          var filterList = new FieldFilterList { Filters = new List<FieldFilter>() };
          foreach (MatchCustomersEnum field in MatchCustomersOn)
          {
            // using a switch because as more options become available the filter setting code is different
            switch(field)
            {
              case MatchCustomersEnum.AccountNumber:
                if (String.IsNullOrEmpty(record.Customer.AccountNumber)) 
                { 
                  LogImportError(record, new ImportMessage
                  {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "Customer",
                    Message = String.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "AccountNumber")
                  });
                }
                // A missing value is logged above, but the filter is still added with that empty
                // value.
                filterList.Filters.Add(new FieldFilter { 
                  Property = "AccountNumber", 
                  Value = record.Customer.AccountNumber 
                });
                break;
              default:
                if (String.IsNullOrEmpty(record.Customer.Name)) 
                { 
                  LogImportError(record, new ImportMessage
                  {
                    Type = ImportMessageTypeEnum.Error,
                    Field = "Customer",
                    Message = String.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "Name")
                  });
                }
                filterList.Filters.Add(new FieldFilter
                {
                  Property = "Name",
                  Value = record.Customer.Name
                });
                break;
            }
            // Set on every pass, always to the same value.
            filterList.FilterType = FilterTypeEnum.And;
          }
          result = m_CustomerLookup.FromFields(filterList);
        }
        else // match on only one field
        {
          // using a switch because as more options become available the filter setting code is different
          switch (MatchCustomersOn[0])
          {
            case MatchCustomersEnum.AccountNumber:
              if (String.IsNullOrEmpty(record.Customer.AccountNumber)) 
              { 
                LogImportError(record, new ImportMessage
                {
                  Type = ImportMessageTypeEnum.Error,
                  Field = "Customer",
                  Message = String.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "AccountNumber")
                });
              }
              // A single match field uses a direct lookup instead of a filter list; a missing
              // value is logged but still searched.
              result = m_CustomerLookup.FromField("AccountNumber", record.Customer.AccountNumber);
              break;
            default:
              if (String.IsNullOrEmpty(record.Customer.Name)) 
              { 
                LogImportError(record, new ImportMessage
                {
                  Type = ImportMessageTypeEnum.Error,
                  Field = "Customer",
                  Message = String.Format("You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.", "sales orders to customers", "Name")
                });
              }
              result = m_CustomerLookup.FromField("Name", record.Customer.Name);
              break;
          }          
        }
      }

      // create one if auto create is enabled and we still don't have a result
      if(!result.HasValue)
      {
        // With auto-create off the result stays empty, and the caller logs its own customer error
        // as well.
        if (!AutoCreateCustomers)
        {
          LogImportError(record, new ImportMessage
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "Customer",
            Message = String.Format("No matching customer found and you have auto create customers disabled.")
          });
        }
        else
        {
          if (String.IsNullOrEmpty(record.Customer.Name) && record.ShipToAddress != null)
          {
            // A new customer with no name takes the ship-to name.
            record.Customer.Name = record.ShipToAddress.Name;
          }

          var customer = Connection.Company.Factories.CustomerFactory.Create();

          // A new customer without an ID either gets a generated one or has the missing ID logged;
          // either way it goes on to validation.
          if (customer.IsAdded && String.IsNullOrEmpty(customer.ID))
          {
            if (AutoGenerateAccountId)
            {
              record.Customer.Id = AutoGenerateCustomerAccountReference(record.Customer);
              customer.ID = record.Customer.Id;
            }
            else
            {
              LogImportError(record.Customer, new ImportMessage
              {
                Type = ImportMessageTypeEnum.Error,
                Field = "Customer.Id",
                Message = "Field requires a value."
              });
            }
          }
          customer.Name = record.Customer.Name;
          customer.AccountNumber = record.Customer.AccountNumber;
          customer.IsInactive = false;
          if (record.ShipToAddress != null)
          {
            // The invoice's ship-to address is used as the new customer's bill-to contact.
            SetBillToContact(record.ShipToAddress, customer.BillToContact);
          }

          // Validate and Save can both throw a ValidationException; both are caught into one
          // variable, so their problems are logged the same way. If Validate just returns false,
          // nothing is logged here and the result stays empty.
          Sage.Peachtree.API.Exceptions.ValidationException vex = null;
          try
          {
            if (customer.Validate())
            {
              try
              {
                customer.Save();
                // Recording the new key against the external ID lets a later import find this
                // customer through GetInternalId at the top of this method.
                record.Customer.Key = customer.Key.Guid.ToString();
                Core.RunTime.Truth.InsertRecord(record.Customer, record.Customer.Key, record.Customer.ExternalId, Parent.Id);
                // Looks the saved customer up again by ID so the result has the same shape as the
                // other paths.
                result = m_CustomerLookup.FromField("ID", customer.ID);
              }
              catch (Sage.Peachtree.API.Exceptions.ValidationException vex2)
              {
                vex = vex2;
              }
            }
          }
          catch (Sage.Peachtree.API.Exceptions.ValidationException vex3)
          {
            vex = vex3;
          }

          if (vex != null)
          {
            // Severity is cast to ImportMessageTypeEnum by numeric value, so the two enums' values
            // must line up.
            foreach (var problem in vex.ProblemList)
            {
              LogImportError(record.Customer, new ImportMessage
              {
                Type = (ImportMessageTypeEnum)problem.Severity,
                Field = problem.PropertyName,
                Message = problem.Message
              });
            }
          }
        }
      }

      // After a successful creation, the result points to the newly created customer.
      return result;
    }

    /// <summary>
    /// A line with no item reference is always added. A line with an item reference is added only
    /// when the item exists or auto-create is on; otherwise the missing item is logged and the line
    /// is skipped.
    /// </summary>
    private void ProcessLine(Sage.Peachtree.API.SalesInvoice salesInvoice, SalesInvoiceLine salesInvoiceLine)
    {
      var HasInventoryItem = salesInvoiceLine.InventoryItemReference != null;
      // itemResult stays null when there is no item reference; HasInventoryItem is checked before
      // it is used, so it is never dereferenced as null.
      InventoryItemLookupResult itemResult = HasInventoryItem ? m_InventoryItemLookup.FromField("ID", salesInvoiceLine.InventoryItemReference) : null;

      if(!HasInventoryItem || itemResult.HasValue || AutoCreateInventoryItems)
      {
        InventoryItem item = null;
        if (HasInventoryItem)
        {
          if (!itemResult.HasValue && AutoCreateInventoryItems)
          {
            AutoCreateInventoryItem(salesInvoiceLine, true);
            // After auto-creating, the item is looked up again so itemResult points at the new
            // item.
            itemResult = m_InventoryItemLookup.FromField("ID", salesInvoiceLine.InventoryItemReference);
          }
          var guid = EntityReference.Create<InventoryItem>(itemResult.EntityReference.Guid);
          // Loads the full item so its description and sales account can be read below.
          item = Connection.Company.Factories.InventoryItemFactory.Load(guid);
        }        

        var salesLine = salesInvoice.AddSalesLine();
        if (salesInvoiceLine.Quantity.HasValue) { salesLine.Quantity = salesInvoiceLine.Quantity.Value; }
        if (HasInventoryItem) 
        { 
          salesLine.InventoryItemReference = itemResult.EntityReference;
          SetGlAccount(salesInvoiceLine, itemResult, m_AccountLookup);
        }
        if(salesInvoiceLine.Description == null && item != null)
        {
          // A missing description is taken from the item and written back to the record.
          salesInvoiceLine.Description = item.Description;
        }
        salesLine.Description = salesInvoiceLine.Description;
        // An explicit account wins; otherwise the account comes from the loaded item's concrete
        // type.
        if (salesInvoiceLine.AccountReference != null)
        {
          var accountLookupResult = m_AccountLookup.FromField("ID", salesInvoiceLine.AccountReference);
          if (accountLookupResult.HasValue)
          {
            salesLine.AccountReference = accountLookupResult.Reference;
          }
          else
          {
            LogImportError(salesInvoiceLine, new ImportMessage
            {
              Type = ImportMessageTypeEnum.Error,
              Field = "AccountReference",
              Message = String.Format("No {0} with {1} '{2}' was found.", "account", "ID", salesInvoiceLine.AccountReference)
            });
          }
        }
        else // If not provided, AccountReferences are supplied based on item type
        {
          EntityReference<Account> ledgerAccount = null;

          // SalesAccountReference is read through a cast for each listed item type. With no item,
          // or a type not listed, no account is set here.
          if (item != null)
          {
            if (item is StockItem)
            {
              ledgerAccount = ((StockItem)item).SalesAccountReference;
            }
            else if (item is ActivityItem)
            {
              ledgerAccount = ((ActivityItem)item).SalesAccountReference;
            }
            else if (item is AssemblyItem)
            {
              ledgerAccount = ((AssemblyItem)item).SalesAccountReference;
            }
            else if (item is ChargeItem)
            {
              ledgerAccount = ((ChargeItem)item).SalesAccountReference;
            }
            else if (item is LaborItem)
            {
              ledgerAccount = ((LaborItem)item).SalesAccountReference;
            }
            else if (item is MasterStockItem)
            {
              ledgerAccount = ((MasterStockItem)item).SalesAccountReference;
            }
            else if (item is NonStockItem)
            {
              ledgerAccount = ((NonStockItem)item).SalesAccountReference;
            }
            else if (item is ServiceItem)
            {
              ledgerAccount = ((ServiceItem)item).SalesAccountReference;
            }
            else if (item is SerializedAssemblyItem)
            {
              ledgerAccount = ((SerializedAssemblyItem)item).SalesAccountReference;
            }
            else if (item is SerializedStockItem)
            {
              ledgerAccount = ((SerializedStockItem)item).SalesAccountReference;
            }
            else if (item is SubStockItem)
            {
              ledgerAccount = ((SubStockItem)item).SalesAccountReference;
            }
          }

          if (ledgerAccount != null)
          {
            salesLine.AccountReference = ledgerAccount;
            // Writes the account's ID back to the line record so the output shows the account
            // used.
            salesInvoiceLine.AccountReference = ledgerAccount.Load(Connection.Company).ID;
          }
        }
        if (salesInvoiceLine.UnitPrice.HasValue) { salesLine.UnitPrice = salesInvoiceLine.UnitPrice.Value; }
        if (salesInvoiceLine.SalesTaxType.HasValue) { salesLine.SalesTaxType = salesInvoiceLine.SalesTaxType.Value; }
        // Amount is recomputed from the line's own price and quantity, which include any values
        // already on the line when the record gave none. For example, quantity 2 at 1.2345 gives
        // 2.469, rounded to 2.47.
        salesLine.Amount = Math.Round(salesLine.UnitPrice * salesLine.Quantity, 2, MidpointRounding.AwayFromZero);
        if (string.IsNullOrEmpty(salesInvoiceLine.JobReference) == false)
        {
          // The job is resolved by ID; a missing job is logged and the line is kept without one.
          var job = m_JobLookup.FromField("ID", salesInvoiceLine.JobReference);
          if (job.HasValue)
          {
            salesLine.JobReference = job.Reference;
          }
          else
          {
            LogImportError(salesInvoiceLine, new ImportMessage
            {
              Type = ImportMessageTypeEnum.Error,
              Field = "JobReference",
              Message = String.Format("No {0} with {1} '{2}' was found.", "job", "ID", salesInvoiceLine.JobReference)
            });
          }
        }
      }
      else
      {
        if (HasInventoryItem)
        {
          // This logs only the case where an item reference was given but not found and
          // auto-create was off.
          LogImportError(salesInvoiceLine, new ImportMessage
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "InventoryItemReference",
            Message = String.Format("No {0} with {1} '{2}' was found.", "inventory item", "ID", salesInvoiceLine.InventoryItemReference)
          });
        }
      }      

    }

    /// <summary>
    /// Fills an empty reference number only when AutoGenerateReferenceNumbers is true. The number
    /// taken is written to both records, so the import record and its output carry the same number.
    /// </summary>
    public override void BeforeValidate(SalesInvoice quaberiaRecord, Sage.Peachtree.API.SalesInvoice sageRecord)
    {
      // auto generate reference numbers if none given and the setting is set to auto generate
      if (String.IsNullOrEmpty(sageRecord.ReferenceNumber) && AutoGenerateReferenceNumbers)
      {
        sageRecord.ReferenceNumber = quaberiaRecord.ReferenceNumber = Connection.Company.Services.ReferenceNumber.TakeNextSalesInvoiceNumber();
      }
    }
  }
}
