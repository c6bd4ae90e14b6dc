/*
 * Builds a Sage 50 receipt from one imported Receipt record, resolving each text ID through
 * lookups created when the company connection is made. Connect must succeed before ProcessRecord,
 * because ProcessRecord uses the lookups that Connect assigns. ProcessRecord fills the header
 * fields first. Values missing from the record are taken from the matched customer and written
 * back onto the record, so the later steps resolve them like imported values. It then adds the
 * invoice lines and the sales lines through the two private helpers, and sets the tax code last. A
 * value that cannot be resolved is logged against its record or line and left unset, and
 * processing carries on.
 */
using System.IO;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Lookups;
using Quaberia.ERP.Sage50USV2023_0.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
  /// <summary>
  /// Maps Quaberia Receipt records onto Sage.Peachtree.API.Receipt entities; the employee, account,
  /// job and inventory lookups and the receivables account reference it uses are not declared in
  /// this class.
  /// </summary>
  public class ImportReceiptsRuntime : BaseImportDocumentRuntime<Receipt, Sage.Peachtree.API.Receipt>
  {
    /// <summary>
    /// These lookups work over the connected company and stay null until Connect succeeds;
    /// ProcessRecord and its helpers use them for every record.
    /// </summary>
    internal ReceiptLookup m_ReceiptLookup;
    internal CustomerLookup m_CustomerLookup;
    internal SalesTaxCodeLookup m_SalesTaxCodeLookup;
    internal SalesInvoiceLookup m_SalesInvoiceLookup;
    internal PaymentMethodLookup m_PaymentMethodLookup;

    ~ImportReceiptsRuntime()
    {
      m_ReceiptLookup = null;
      m_CustomerLookup = null;
      m_SalesTaxCodeLookup = null;
      m_SalesInvoiceLookup = null;
      m_PaymentMethodLookup = null;
    }

    /// <summary>
    /// Opens the base connection first and creates the five lookups from the company only when that
    /// succeeds, so a failed connect leaves them null.
    /// </summary>
    public override bool Connect()
    {
      bool success = base.Connect();
      if (success)
      {
        m_ReceiptLookup = ((Sage.Peachtree.API.Company) Connection.Company).ReceiptLookup();
        m_CustomerLookup = ((Sage.Peachtree.API.Company) Connection.Company).CustomerLookup();
        m_SalesTaxCodeLookup = ((Sage.Peachtree.API.Company) Connection.Company).SalesTaxCodeLookup();
        m_SalesInvoiceLookup = ((Sage.Peachtree.API.Company) Connection.Company).SalesInvoiceLookup();
        m_PaymentMethodLookup = ((Sage.Peachtree.API.Company) Connection.Company).PaymentMethodLookup();
      }
      return success;
    }

    public override Sage.Peachtree.API.Receipt ProcessRecord(
      Receipt record)
    {
      // A new receipt is created for each record; no existing receipt is loaded or updated.
      Sage.Peachtree.API.Receipt receipt = ((Sage.Peachtree.API.Company) Connection.Company).Factories.ReceiptFactory.Create();
      // The customer is matched on its ID field. On a match, its usual sales account is kept as
      // the fallback for sales lines that have no account. Its address, sales representative and
      // tax code are copied onto the record only where the record left them null, so imported
      // values win.
      CustomerLookupResult customerLookupResult = m_CustomerLookup.FromField("ID", record.CustomerReference);
      Sage.Peachtree.API.EntityReference<Sage.Peachtree.API.Account> salesAccount = (Sage.Peachtree.API.EntityReference<Sage.Peachtree.API.Account>) null;
      if (customerLookupResult.HasValue)
      {
        Sage.Peachtree.API.Customer customer = customerLookupResult.Value;
        receipt.CustomerReference = customerLookupResult.Reference;
        salesAccount = customer.UsualSalesAccountReference;
        if (record.MainAddress == null)
          record.MainAddress = customer.BillToContact.GetNameAndAddress();
        if (record.SalesRepresentativeReference == null)
          record.SalesRepresentativeReference = m_EmployeeLookup.FromReference(customer.SalesRepresentativeReference).Id;
        // An empty tax code on the customer's bill-to address is not copied, which leaves the
        // record's tax code null and skips the tax step at the end.
        if (record.SalesTaxCodeReference == null && !string.IsNullOrEmpty(customer.BillToContact.Address.SalesTaxCode))
          record.SalesTaxCodeReference = customer.BillToContact.Address.SalesTaxCode;
      }
      else
        LogImportError(record, new ImportMessage()
        {
          Type = ImportMessageTypeEnum.Error,
          Field = "CustomerReference",
          Message = string.Format("No {0} with {1} '{2}' was found.", (object) "customer", (object) "ID", (object) record.CustomerReference)
        });
      // An empty receipt number leaves the new receipt with the number it already has.
      if (!string.IsNullOrEmpty(record.ReceiptNumber))
        receipt.ReceiptNumber = record.ReceiptNumber;
      if (record.MainAddress != null)
        SetNameAndAddress(receipt.MainAddress, record.MainAddress);
      // A missing date becomes the current local time and is also stored back on the record.
      if (!record.Date.HasValue)
        record.Date = new System.DateTime?(System.DateTime.Now);
      receipt.Date = record.Date.Value;
      if (!string.IsNullOrEmpty(record.ReferenceNumber))
      {
        // A reference number that an existing receipt already uses is logged as a duplicate and is
        // not set on the new receipt.
        if (m_ReceiptLookup.FromField("ReferenceNumber", record.ReferenceNumber).HasValue)
        {
          LogImportError(record, new ImportMessage()
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "ReferenceNumber",
            Message = "Duplicate number"
          });
        }
        else
          receipt.ReferenceNumber = record.ReferenceNumber;
      }
      if (record.SalesRepresentativeReference != null)
      {
        EmployeeLookupResult employeeLookupResult = m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);
        if (employeeLookupResult.HasValue)
          receipt.SalesRepresentativeReference = employeeLookupResult.Reference;
        else
          LogImportError(record, new ImportMessage()
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "SalesRepresentativeReference",
            Message = string.Format("No {0} with {1} '{2}' was found.", (object) "employee", (object) "ID", (object) record.SalesRepresentativeReference)
          });
      }
      // When the record has no account, the receivables account reference is used instead and is
      // then resolved by ID like an imported one.
      if (record.AccountReference == null)
        record.AccountReference = m_receivablesAccountReference;
      AccountLookupResult accountLookupResult = m_AccountLookup.FromField("ID", record.AccountReference);
      if (accountLookupResult.HasValue)
      {
        receipt.AccountReference = accountLookupResult.Reference;
      }
      else
      {
        LogImportError(record, new ImportMessage()
        {
          Type = ImportMessageTypeEnum.Error,
          Field = "AccountReference",
          Message = string.Format("No {0} with {1} '{2}' was found.", (object) "account", (object) "ID", (object) record.AccountReference)
        });
      }
      // The lookup is skipped when the name already equals the receipt's current payment method,
      // so no error can be logged for that name; any other name is resolved, and an unknown name
      // is logged.
      if (record.PaymentMethod != null && record.PaymentMethod != receipt.PaymentMethod)
      {
        string str = m_PaymentMethodLookup.Lookup(record.PaymentMethod);
        if (str != null)
          receipt.PaymentMethod = str;
        else
          LogImportError(record, new ImportMessage()
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "PaymentMethod",
            Message = string.Format("No {0} with {1} '{2}' was found.", (object) "payment method", (object) "name", (object) record.PaymentMethod)
          });
      }
      if (record.DepositTicketID != null)
        receipt.DepositTicketID = record.DepositTicketID;
      // Invoice lines are added before sales lines. Each sales line gets the customer's usual
      // sales account as its fallback, which is null when no customer matched.
      foreach (ReceiptInvoiceLine invoiceLine in record.ReceiptInvoiceLines)
        ProcessInvoiceLine(receipt, invoiceLine);
      foreach (ReceiptSalesLine salesLine in record.ReceiptSalesLines)
        ProcessSalesLine(receipt, salesLine, salesAccount);
      // The tax code is set after all lines are added; a null or empty code leaves the receipt's
      // tax code as it was created.
      if (!string.IsNullOrEmpty(record.SalesTaxCodeReference))
      {
        SalesTaxCodeLookupResult taxCodeLookupResult = m_SalesTaxCodeLookup.FromField("ID", record.SalesTaxCodeReference);
        if (taxCodeLookupResult.HasValue)
          receipt.SalesTaxCodeReference = taxCodeLookupResult.Reference;
        else
          LogImportError(record, new ImportMessage()
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "SalesTaxCodeReference",
            Message = string.Format("No {0} with {1} '{2}' was found.", (object) "tax code", (object) "ID", (object) record.SalesTaxCodeReference)
          });
      }
      // The receipt is returned even when errors were logged for the record or its lines.
      return receipt;
    }

    /// <summary>
    /// Adds one payment line for an existing sales invoice, matched on its ReferenceNumber. When no
    /// invoice matches, an error is logged against the import line and no line is added to the
    /// receipt.
    /// </summary>
    private void ProcessInvoiceLine(
      Sage.Peachtree.API.Receipt receipt,
      ReceiptInvoiceLine invoiceLine)
    {
      SalesInvoiceLookupResult invoiceLookupResult = m_SalesInvoiceLookup.FromField("ReferenceNumber", invoiceLine.InvoiceReference);
      if (invoiceLookupResult.HasValue)
      {
        Sage.Peachtree.API.ReceiptInvoiceLine receiptInvoiceLine = receipt.AddInvoiceLine(invoiceLookupResult.Value);
        if (invoiceLine.Description != null)
          receiptInvoiceLine.Description = invoiceLine.Description;
        if (invoiceLine.AccountReference != null)
        {
          AccountLookupResult accountLookupResult = m_AccountLookup.FromField("ID", invoiceLine.AccountReference);
          if (accountLookupResult.HasValue)
            receiptInvoiceLine.AccountReference = accountLookupResult.Reference;
          else
            LogImportError(invoiceLine, new ImportMessage()
            {
              Type = ImportMessageTypeEnum.Error,
              Field = "AccountReference",
              Message = string.Format("No {0} with {1} '{2}' was found.", (object) "account", (object) "ID", (object) invoiceLine.AccountReference)
            });
        }
        // Amount paid and discount are set only when given. A missing discount is recorded as zero
        // on the import line, while the receipt line keeps its own discount.
        if (invoiceLine.AmountPaid.HasValue)
          receiptInvoiceLine.AmountPaid = invoiceLine.AmountPaid.Value;
        if (invoiceLine.DiscountAmount.HasValue)
          receiptInvoiceLine.DiscountAmount = invoiceLine.DiscountAmount.Value;
        else
          invoiceLine.DiscountAmount = new decimal?(new decimal());
        if (string.IsNullOrEmpty(invoiceLine.JobReference) == false)
        {
          JobLookupResult jobLookupResult = m_JobLookup.FromField("ID", invoiceLine.JobReference);
          if (jobLookupResult.HasValue)
            receiptInvoiceLine.JobReference = jobLookupResult.Reference;
          else
            LogImportError(invoiceLine, new ImportMessage()
            {
              Type = ImportMessageTypeEnum.Error,
              Field = "JobReference",
              Message = string.Format("No {0} with {1} '{2}' was found.", (object) "job", (object) "ID", (object) invoiceLine.JobReference)
            });
        }
      }
      else
      {
        LogImportError(invoiceLine, new ImportMessage()
        {
          Type = ImportMessageTypeEnum.Error,
          Field = "InvoiceReference",
          Message = string.Format("No {0} with {1} '{2}' was found.", (object) "invoice", (object) "ReferenceNumber", (object) invoiceLine.InvoiceReference)
        });
      }
    }

    /// <summary>
    /// Adds one sales line to the receipt. Unlike an invoice line, it is added before any lookup
    /// runs, so it stays on the receipt even when its item or account cannot be resolved.
    /// </summary>
    private void ProcessSalesLine(
      Sage.Peachtree.API.Receipt receipt,
      ReceiptSalesLine salesLine,
      Sage.Peachtree.API.EntityReference<Sage.Peachtree.API.Account> customerSalesAccount)
    {
      Sage.Peachtree.API.ReceiptSalesLine receiptSalesLine = receipt.AddSalesLine();
      // When the item matches and the import line has no description, the item is loaded by its
      // Guid and its description is stored on the import line, which is then applied further down.
      if (!string.IsNullOrEmpty(salesLine.InventoryItemReference))
      {
        InventoryItemLookupResult itemLookupResult = m_InventoryItemLookup.FromField("ID", salesLine.InventoryItemReference);
        if (itemLookupResult.HasValue)
        {
          receiptSalesLine.InventoryItemReference = itemLookupResult.EntityReference;
          if (salesLine.Description == null)
          {
            Sage.Peachtree.API.EntityReference<Sage.Peachtree.API.InventoryItem> entityReference = Sage.Peachtree.API.EntityReference.Create<Sage.Peachtree.API.InventoryItem>(itemLookupResult.EntityReference.Guid);
            salesLine.Description = ((Sage.Peachtree.API.Company) Connection.Company).Factories.InventoryItemFactory.Load((Sage.Peachtree.API.EntityReference) entityReference).Description;
          }
        }
        else
        {
          LogImportError(salesLine, new ImportMessage()
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "InventoryItemReference",
            Message = string.Format("No {0} with {1} '{2}' was found.", (object) "inventory item", (object) "ID", (object) salesLine.InventoryItemReference)
          });
        }
      }
      if (salesLine.Quantity.HasValue)
        receiptSalesLine.Quantity = salesLine.Quantity.Value;
      if (salesLine.Description != null)
        receiptSalesLine.Description = salesLine.Description;
      // A line without an account takes the ID of the customer's usual sales account and is then
      // looked up by ID like a given one.
      if (salesLine.AccountReference == null)
        salesLine.AccountReference = m_AccountLookup.FromReference(customerSalesAccount).Id;
      AccountLookupResult accountLookupResult = m_AccountLookup.FromField("ID", salesLine.AccountReference);
      if (accountLookupResult.HasValue)
      {
        receiptSalesLine.AccountReference = accountLookupResult.Reference;
      }
      else
      {
        LogImportError(salesLine, new ImportMessage()
        {
          Type = ImportMessageTypeEnum.Error,
          Field = "AccountReference",
          Message = string.Format("No {0} with {1} '{2}' was found.", (object) "account", (object) "ID", (object) salesLine.AccountReference)
        });
      }
      // Unit price and tax type, like quantity above, are set only when given.
      if (salesLine.UnitPrice.HasValue)
        receiptSalesLine.UnitPrice = salesLine.UnitPrice.Value;
      if (salesLine.SalesTaxType.HasValue)
        receiptSalesLine.SalesTaxType = salesLine.SalesTaxType.Value;
      // The amount is computed from the receipt line's own price and quantity, so a value that was
      // not given keeps whatever the new line holds; a price of 2.50 and a quantity of 4 give an
      // amount of 10.00.
      receiptSalesLine.Amount = receiptSalesLine.UnitPrice * receiptSalesLine.Quantity;
      if (string.IsNullOrEmpty(salesLine.JobReference) == false)
      {
        JobLookupResult jobLookupResult = m_JobLookup.FromField("ID", salesLine.JobReference);
        if (jobLookupResult.HasValue)
          receiptSalesLine.JobReference = jobLookupResult.Reference;
        else
          LogImportError(salesLine, new ImportMessage()
          {
            Type = ImportMessageTypeEnum.Error,
            Field = "JobReference",
            Message = string.Format("No {0} with {1} '{2}' was found.", (object) "job", (object) "ID", (object) salesLine.JobReference)
          });
      }
    }
  }
}
