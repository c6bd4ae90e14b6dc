// Stands in for the Sage 50 US SDK's transactions (Sage.Peachtree.API): sales invoices, orders, quotes and
// credit memos, receipts, payments, purchase orders and invoices, and general journal entries, each with
// its lines. Saving checks them as the accounts program does (a customer or vendor that exists, accounts
// and items that exist, at least one line, a journal entry that balances) and keeps the running
// quantities and balances of the records they name.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Peachtree.API.Exceptions;

namespace Sage.Peachtree.API
{
    /// <summary>A line of a transaction.</summary>
    public abstract class TransactionLine : Entity
    {
        internal override string Table { get { return "TransactionLine"; } }
        internal override Type KeyType { get { return this is PurchaseOrderLine || this is SalesOrderLine ? GetType() : typeof(TransactionLine); } }

        public string Description { get; set; } = string.Empty;
        public decimal Amount { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public int SalesTaxType { get; set; } = 1;
        public EntityReference<Account> AccountReference { get; set; }
        public EntityReference<Job> JobReference { get; set; }
        public EntityReference InventoryItemReference { get; set; } = EntityReference.Create<InventoryItem>(Guid.Empty);

        /// <summary>The transaction the line belongs to.</summary>
        public EntityReference ParentTransactionReference { get; internal set; }

        /// <summary>True once a later transaction (a receipt, invoice or credit memo) has used the line.</summary>
        [NotStored]
        public bool IsUsed
        {
            get { return Company != null && Company.Factories.TransactionLineFactory.All().Any(l => l.Uses(Key.Guid)); }
        }

        /// <summary>Whether this line was made from the line of that key.</summary>
        internal virtual bool Uses(Guid line)
        {
            return false;
        }

        internal virtual void CheckLine(Transaction owner, List<ValidationProblem> problems, int number)
        {
            Attach(owner.Company);
            string prefix = "Line " + number + " ";
            if ((AccountReference == null || AccountReference.IsEmpty) && InventoryItemReference != null && !InventoryItemReference.IsEmpty)
            {
                // A line of an item posts to the item's account unless another is given.
                var item = owner.Company.Factories.InventoryItemFactory.Find(InventoryItemReference.Guid);
                if (item != null)
                {
                    AccountReference = owner is PurchaseDocument || owner is Payment ? (item.IsStocked ? item.InventoryAccountReference : item.COGSAccountReference) : item.SalesAccountReference;
                }
            }
            Length(problems, prefix + "Description", Description, 160);
            owner.Exists<Account>(problems, prefix + "AccountReference", AccountReference, RequiresAccount);
            owner.Exists<Job>(problems, prefix + "JobReference", JobReference, false);
            owner.Exists<InventoryItem>(problems, prefix + "InventoryItemReference", InventoryItemReference, false);
        }

        internal virtual bool RequiresAccount { get { return true; } }

        /// <summary>Lines are saved with their transaction.</summary>
        public override void Save()
        {
            throw new Exceptions.PeachtreeException("A transaction line is saved with its transaction.");
        }
    }

    public abstract class Transaction : Entity
    {
        internal override string Table { get { return "Transaction"; } }
        internal override string StoredId { get { return ReferenceNumber; } }

        public DateTime Date { get; set; } = DateTime.Today;
        public string ReferenceNumber { get; set; } = string.Empty;
        public string InternalNote { get; set; } = string.Empty;
        public bool IsPosted { get; internal set; }
        public EntityReference<Account> AccountReference { get; set; }

        /// <summary>The total of the transaction.</summary>
        [NotStored]
        public abstract decimal Amount { get; }

        /// <summary>False once the transaction can no longer be changed (a closed order).</summary>
        [NotStored]
        public virtual bool IsSaveAllowed { get { return true; } }

        [NotStored]
        public bool IsAdded { get { return IsNew; } }

        /// <summary>The lines of the transaction.</summary>
        internal abstract IEnumerable<TransactionLine> AllLines { get; }

        internal override void Attach(Company company)
        {
            base.Attach(company);
            foreach (var line in AllLines) line.Attach(company);
        }

        internal T NewLine<T>(List<T> lines) where T : TransactionLine, new()
        {
            var line = new T();
            line.CreateIn(Company);
            line.ParentTransactionReference = Key;
            lines.Add(line);
            return line;
        }

        internal virtual bool NeedsLines { get { return true; } }

        internal override void Check(List<ValidationProblem> problems)
        {
            Length(problems, "ReferenceNumber", ReferenceNumber, 20);
            var lines = AllLines.ToList();
            if (NeedsLines && lines.Count == 0)
            {
                problems.Add(new ValidationProblem("Lines", "The transaction has no lines."));
            }
            for (int i = 0; i < lines.Count; i++)
            {
                lines[i].CheckLine(this, problems, i + 1);
            }
        }

        internal override void BeforeSave()
        {
            IsPosted = true;
        }
    }

    #region Sales

    public abstract class SalesDocument : Transaction
    {
        public EntityReference<Customer> CustomerReference { get; set; }
        public EntityReference<Employee> SalesRepresentativeReference { get; set; }
        public EntityReference<SalesTaxCode> SalesTaxCodeReference { get; set; }
        public EntityReference<Account> FreightAccountReference { get; set; }
        public string CustomerNote { get; set; } = string.Empty;
        public string StatementNote { get; set; } = string.Empty;
        public string CustomerPurchaseOrderNumber { get; set; } = string.Empty;
        public string ShipVia { get; set; } = string.Empty;
        public string TermsDescription { get; set; } = string.Empty;
        public bool PrintCustomerNoteAfterLineItems { get; set; }
        public decimal FreightAmount { get; set; }
        public decimal SalesTaxAmount { get; set; }
        public NameAndAddress ShipToAddress { get; set; } = new NameAndAddress();

        /// <summary>The total of the lines, freight and tax.</summary>
        [NotStored]
        public override decimal Amount { get { return AllLines.Sum(l => l.Amount) + FreightAmount + SalesTaxAmount; } }
        public decimal DiscountAmount { get; set; }
        public DateTime? DiscountDate { get; set; }
        public DateTime? ShipDate { get; set; }

        internal override void Initialize()
        {
            AccountReference = Company.Defaults.Receivables.ReceivablesAccountReference;
        }

        internal override void Check(List<ValidationProblem> problems)
        {
            Exists<Customer>(problems, "CustomerReference", CustomerReference, true);
            Exists<Account>(problems, "AccountReference", AccountReference, false);
            Exists<Employee>(problems, "SalesRepresentativeReference", SalesRepresentativeReference, false);
            Exists<SalesTaxCode>(problems, "SalesTaxCodeReference", SalesTaxCodeReference, false);
            Exists<Account>(problems, "FreightAccountReference", FreightAccountReference, false);
            base.Check(problems);
        }
    }

    public class SalesLine : TransactionLine
    {
    }

    public class SalesInvoiceSalesLine : SalesLine { }
    public class SalesInvoiceSalesOrderLine : SalesLine
    {
        public EntityReference<SalesOrderLine> SalesOrderLineReference { get; set; }
        internal override bool Uses(Guid line) { return SalesOrderLineReference != null && SalesOrderLineReference.Guid == line; }
        public decimal QuantityShipped { get { return Quantity; } set { Quantity = value; } }
    }
    public class SalesOrderLine : SalesLine
    {
        public decimal QuantityShipped { get; set; }
    }
    public class QuoteLine : SalesLine { }
    public class CustomerCreditMemoSalesLine : SalesLine { }
    public class CustomerCreditMemoInvoiceLine : SalesLine
    {
        public EntityReference<TransactionLine> SalesInvoiceLineReference { get; set; }
        internal override bool RequiresAccount { get { return false; } }
        internal override bool Uses(Guid line) { return SalesInvoiceLineReference != null && SalesInvoiceLineReference.Guid == line; }
    }

    public class SalesInvoice : SalesDocument
    {
        public DateTime? DateDue { get; set; }
        public bool DropShip { get; set; }
        public List<SalesInvoiceSalesLine> SalesLines { get; set; } = new List<SalesInvoiceSalesLine>();
        public List<SalesInvoiceSalesOrderLine> SalesOrderLines { get; set; } = new List<SalesInvoiceSalesOrderLine>();

        [NotStored] public IList<SalesInvoiceSalesLine> ApplyToSalesLines { get { return SalesLines; } }
        [NotStored] public IList<SalesInvoiceSalesOrderLine> ApplyToSalesOrderLines { get { return SalesOrderLines; } }

        /// <summary>What is still owed on the invoice.</summary>
        public decimal AmountDue { get; internal set; }

        internal override IEnumerable<TransactionLine> AllLines { get { return SalesLines.Cast<TransactionLine>().Concat(SalesOrderLines); } }

        public SalesInvoiceSalesLine AddSalesLine() { return NewLine(SalesLines); }
        public SalesInvoiceSalesOrderLine AddSalesOrderLine() { return NewLine(SalesOrderLines); }
        public void RemoveSalesLine(SalesInvoiceSalesLine line) { SalesLines.Remove(line); }

        internal override void BeforeSave()
        {
            base.BeforeSave();
            AmountDue = Amount - Company.Factories.ReceiptFactory.All().SelectMany(r => r.ReceiptInvoiceLines).Where(l => l.InvoiceReference != null && l.InvoiceReference.Guid == Key.Guid).Sum(l => l.AmountPaid + l.DiscountAmount);
        }
    }

    public class SalesOrder : SalesDocument
    {
        public DateTime? ShipByDate { get; set; }
        public bool IsDropShip { get; set; }
        public bool IsClosed { get; set; }
        public List<SalesOrderLine> SalesOrderLines { get; set; } = new List<SalesOrderLine>();

        public override bool IsSaveAllowed { get { return !IsClosed; } }

        internal override IEnumerable<TransactionLine> AllLines { get { return SalesOrderLines; } }

        public SalesOrderLine AddLine() { return NewLine(SalesOrderLines); }
        public void RemoveLine(SalesOrderLine line) { SalesOrderLines.Remove(line); }
    }

    public class Quote : SalesDocument
    {
        public DateTime? GoodThroughDate { get; set; }
        public bool DropShip { get; set; }
        public List<QuoteLine> QuoteLines { get; set; } = new List<QuoteLine>();

        internal override IEnumerable<TransactionLine> AllLines { get { return QuoteLines; } }

        public QuoteLine AddLine() { return NewLine(QuoteLines); }
        public void RemoveLine(QuoteLine line) { QuoteLines.Remove(line); }
    }

    public class CustomerCreditMemo : SalesDocument
    {
        public string ReturnAuthorization { get; set; } = string.Empty;
        public DateTime? DateDue { get; set; }

        [NotStored] public decimal AmountDue { get { return Amount; } }
        [NotStored] public IList<CustomerCreditMemoSalesLine> ApplyToSalesLines { get { return CustomerCreditMemoSalesLines; } }
        [NotStored] public IList<CustomerCreditMemoInvoiceLine> ApplyToInvoiceLines { get { return CustomerCreditMemoInvoiceLines; } }
        public List<CustomerCreditMemoSalesLine> CustomerCreditMemoSalesLines { get; set; } = new List<CustomerCreditMemoSalesLine>();
        public List<CustomerCreditMemoInvoiceLine> CustomerCreditMemoInvoiceLines { get; set; } = new List<CustomerCreditMemoInvoiceLine>();

        internal override IEnumerable<TransactionLine> AllLines { get { return CustomerCreditMemoSalesLines.Cast<TransactionLine>().Concat(CustomerCreditMemoInvoiceLines); } }

        public CustomerCreditMemoSalesLine AddSalesLine() { return NewLine(CustomerCreditMemoSalesLines); }
        public CustomerCreditMemoInvoiceLine AddSalesInvoiceLine(TransactionLine invoiceLine)
        {
            var line = NewLine(CustomerCreditMemoInvoiceLines);
            line.SalesInvoiceLineReference = (EntityReference<TransactionLine>)EntityReference.Create(typeof(TransactionLine), invoiceLine.Key.Guid);
            line.Description = invoiceLine.Description;
            line.AccountReference = invoiceLine.AccountReference;
            line.InventoryItemReference = invoiceLine.InventoryItemReference;
            line.UnitPrice = invoiceLine.UnitPrice;
            return line;
        }
    }

    #endregion

    #region Receipts

    public class ReceiptSalesLine : SalesLine { }

    public class ReceiptInvoiceLine : TransactionLine
    {
        public EntityReference<SalesInvoice> InvoiceReference { get; set; }
        public EntityReference<Account> DiscountAccountReference { get; set; }
        public decimal AmountPaid { get; set; }
        public decimal DiscountAmount { get; set; }
        internal override bool RequiresAccount { get { return false; } }

        internal override void CheckLine(Transaction owner, List<ValidationProblem> problems, int number)
        {
            base.CheckLine(owner, problems, number);
            owner.Exists<SalesInvoice>(problems, "Line " + number + " InvoiceReference", InvoiceReference, true);
        }
    }

    public class AdvanceReceiptLine : TransactionLine
    {
    }

    public abstract class BaseReceipt : Transaction
    {
        public EntityReference<Customer> CustomerReference { get; set; }
        public EntityReference<Account> DiscountAccountReference { get; set; }
        public EntityReference<Employee> SalesRepresentativeReference { get; set; }
        public EntityReference<SalesTaxCode> SalesTaxCodeReference { get; set; }
        public string ReceiptNumber { get; set; } = string.Empty;
        public string PaymentMethod { get; set; } = string.Empty;
        public string DepositTicketID { get; set; } = string.Empty;
        public string Memo { get; set; } = string.Empty;
        public decimal SalesTaxAmount { get; set; }
        public NameAndAddress MainAddress { get; set; } = new NameAndAddress();

        [NotStored]
        public override decimal Amount { get { return AllLines.Sum(l => l is ReceiptInvoiceLine ? ((ReceiptInvoiceLine)l).AmountPaid : l.Amount) + SalesTaxAmount; } }

        internal override void Initialize()
        {
            AccountReference = Company.Defaults.GeneralLedger.CashAccountReference;
        }

        internal override void Check(List<ValidationProblem> problems)
        {
            Exists<Customer>(problems, "CustomerReference", CustomerReference, true);
            Exists<Account>(problems, "AccountReference", AccountReference, true);
            Exists<Account>(problems, "DiscountAccountReference", DiscountAccountReference, false);
            Exists<Employee>(problems, "SalesRepresentativeReference", SalesRepresentativeReference, false);
            base.Check(problems);
        }
    }

    public class Receipt : BaseReceipt
    {
        public List<ReceiptSalesLine> ReceiptSalesLines { get; set; } = new List<ReceiptSalesLine>();
        public List<ReceiptInvoiceLine> ReceiptInvoiceLines { get; set; } = new List<ReceiptInvoiceLine>();

        internal override IEnumerable<TransactionLine> AllLines { get { return ReceiptSalesLines.Cast<TransactionLine>().Concat(ReceiptInvoiceLines); } }

        [NotStored] public IList<ReceiptSalesLine> ApplyToSalesLines { get { return ReceiptSalesLines; } }
        [NotStored] public IList<ReceiptInvoiceLine> ApplyToInvoiceLines { get { return ReceiptInvoiceLines; } }

        public ReceiptSalesLine AddSalesLine() { return NewLine(ReceiptSalesLines); }

        public ReceiptInvoiceLine AddInvoiceLine(SalesInvoice invoice)
        {
            var line = NewLine(ReceiptInvoiceLines);
            line.InvoiceReference = (EntityReference<SalesInvoice>)invoice.Key;
            line.AccountReference = invoice.AccountReference;
            line.Description = invoice.ReferenceNumber;
            return line;
        }

        internal override void Check(List<ValidationProblem> problems)
        {
            base.Check(problems);
            foreach (var line in ReceiptInvoiceLines.Where(l => l.InvoiceReference != null && !l.InvoiceReference.IsEmpty))
            {
                var invoice = Company.Factories.SalesInvoiceFactory.Find(line.InvoiceReference.Guid);
                if (invoice != null && (CustomerReference == null || invoice.CustomerReference == null || invoice.CustomerReference.Guid != CustomerReference.Guid))
                {
                    problems.Add(new ValidationProblem("InvoiceReference", "The invoice " + invoice.ReferenceNumber + " is not one of the customer's."));
                }
            }
        }

        internal override void BeforeSave()
        {
            base.BeforeSave();
            Company.OpenStore().Save(Table, this);
            foreach (var line in ReceiptInvoiceLines.Where(l => l.InvoiceReference != null))
            {
                var invoice = Company.Factories.SalesInvoiceFactory.Find(line.InvoiceReference.Guid);
                if (invoice != null)
                {
                    invoice.BeforeSave();
                    Company.OpenStore().Save(invoice.Table, invoice);
                }
            }
        }
    }

    public class AdvanceReceipt : BaseReceipt
    {
        public List<AdvanceReceiptLine> AdvanceReceiptLines { get; set; } = new List<AdvanceReceiptLine>();

        internal override IEnumerable<TransactionLine> AllLines { get { return AdvanceReceiptLines; } }

        public AdvanceReceiptLine AddLine() { return NewLine(AdvanceReceiptLines); }
    }

    #endregion

    #region Purchases

    public abstract class PurchaseDocument : Transaction
    {
        public EntityReference<Vendor> VendorReference { get; set; }
        public EntityReference<Customer> CustomerReference { get; set; }
        public decimal DiscountAmount { get; set; }
        public EntityReference<Employee> PurchaseRepresentativeReference { get; set; }
        public string VendorNote { get; set; } = string.Empty;
        public string ShipVia { get; set; } = string.Empty;
        public string TermsDescription { get; set; } = string.Empty;
        public bool PrintVendorNoteAfterLineItems { get; set; }
        public bool IsDropShip { get; set; }
        public NameAndAddress MainAddress { get; set; } = new NameAndAddress();
        public NameAndAddress ShipToAddress { get; set; } = new NameAndAddress();

        [NotStored]
        public override decimal Amount { get { return AllLines.Sum(l => l.Amount); } }

        internal override void Initialize()
        {
            AccountReference = Company.Defaults.Payables.PayablesAccountReference;
        }

        internal override void Check(List<ValidationProblem> problems)
        {
            Exists<Vendor>(problems, "VendorReference", VendorReference, true);
            Exists<Account>(problems, "AccountReference", AccountReference, false);
            Exists<Customer>(problems, "CustomerReference", CustomerReference, IsDropShip);
            base.Check(problems);
        }
    }

    public class PurchaseOrderLine : TransactionLine
    {
        /// <summary>What the purchase invoices that use the line have received of it.</summary>
        [NotStored]
        public decimal QuantityReceived { get { return Company == null ? 0 : Company.Factories.TransactionLineFactory.All().OfType<PurchaseInvoiceOrderLine>().Where(l => l.Uses(Key.Guid)).Sum(l => l.Quantity); } }
    }

    public class PurchaseInvoicePurchasesLine : TransactionLine { }

    public class PurchaseInvoiceOrderLine : TransactionLine
    {
        public EntityReference<PurchaseOrderLine> PurchaseOrderLineReference { get; set; }
        internal override bool Uses(Guid line) { return PurchaseOrderLineReference != null && PurchaseOrderLineReference.Guid == line; }
        public decimal QuantityReceived { get { return Quantity; } set { Quantity = value; } }
    }

    public class PurchaseOrder : PurchaseDocument
    {
        public DateTime? GoodThroughDate { get; set; }
        public bool IsClosed { get; set; }
        public List<PurchaseOrderLine> PurchaseOrderLines { get; set; } = new List<PurchaseOrderLine>();

        public override bool IsSaveAllowed { get { return !IsClosed; } }

        internal override IEnumerable<TransactionLine> AllLines { get { return PurchaseOrderLines; } }

        public PurchaseOrderLine AddLine() { return NewLine(PurchaseOrderLines); }
        public void RemoveLine(PurchaseOrderLine line) { PurchaseOrderLines.Remove(line); }
    }

    public class PurchaseInvoice : PurchaseDocument
    {
        public DateTime? DateDue { get; set; }
        public DateTime? DiscountDate { get; set; }
        public bool DropShip { get { return IsDropShip; } set { IsDropShip = value; } }
        public string CustomerSalesOrderNumber { get; set; } = string.Empty;

        /// <summary>1 while the goods are received and the bill is still to come.</summary>
        public short WaitingForBill { get; set; }
        public decimal AmountDue { get; internal set; }
        public List<PurchaseInvoicePurchasesLine> PurchasesLines { get; set; } = new List<PurchaseInvoicePurchasesLine>();
        public List<PurchaseInvoiceOrderLine> PurchaseOrderLines { get; set; } = new List<PurchaseInvoiceOrderLine>();

        [NotStored] public IList<PurchaseInvoicePurchasesLine> ApplyToPurchasesLines { get { return PurchasesLines; } }
        [NotStored] public IList<PurchaseInvoiceOrderLine> ApplyToPurchaseOrderLines { get { return PurchaseOrderLines; } }

        internal override IEnumerable<TransactionLine> AllLines { get { return PurchasesLines.Cast<TransactionLine>().Concat(PurchaseOrderLines); } }

        public PurchaseInvoicePurchasesLine AddPurchasesLine() { return NewLine(PurchasesLines); }

        internal override void BeforeSave()
        {
            base.BeforeSave();
            AmountDue = Amount - Company.Factories.PaymentFactory.All().SelectMany(p => p.PaymentInvoiceLines).Where(l => l.InvoiceReference != null && l.InvoiceReference.Guid == Key.Guid).Sum(l => l.AmountPaid + l.DiscountAmount);
        }
    }

    public class PaymentInvoiceLine : TransactionLine
    {
        public EntityReference<PurchaseInvoice> InvoiceReference { get; set; }
        public EntityReference<Account> DiscountAccountReference { get; set; }
        public decimal AmountPaid { get; set; }
        public decimal DiscountAmount { get; set; }
        internal override bool RequiresAccount { get { return false; } }

        internal override void CheckLine(Transaction owner, List<ValidationProblem> problems, int number)
        {
            base.CheckLine(owner, problems, number);
            owner.Exists<PurchaseInvoice>(problems, "Line " + number + " InvoiceReference", InvoiceReference, true);
        }
    }

    public class PaymentExpenseLine : TransactionLine { }

    public class Payment : Transaction
    {
        public EntityReference<Vendor> VendorReference { get; set; }
        public EntityReference<Account> DiscountAccountReference { get; set; }
        public string PaymentMethod { get; set; } = string.Empty;
        public string Memo { get; set; } = string.Empty;
        public DateTime? DateSent { get; set; }
        public string ElectronicIdentifier { get; set; } = string.Empty;
        public string FundingAccount { get; set; } = string.Empty;
        public NameAndAddress MainAddress { get; set; } = new NameAndAddress();
        public List<PaymentInvoiceLine> PaymentInvoiceLines { get; set; } = new List<PaymentInvoiceLine>();
        public List<PaymentExpenseLine> PaymentExpenseLines { get; set; } = new List<PaymentExpenseLine>();

        [NotStored] public IList<PaymentInvoiceLine> ApplyToInvoiceLines { get { return PaymentInvoiceLines; } }
        [NotStored] public IList<PaymentExpenseLine> ApplyToExpenseLines { get { return PaymentExpenseLines; } }

        [NotStored]
        public override decimal Amount { get { return PaymentInvoiceLines.Sum(l => l.AmountPaid) + PaymentExpenseLines.Sum(l => l.Amount); } }

        internal override IEnumerable<TransactionLine> AllLines { get { return PaymentInvoiceLines.Cast<TransactionLine>().Concat(PaymentExpenseLines); } }

        internal override void Initialize()
        {
            AccountReference = Company.Defaults.GeneralLedger.CashAccountReference;
        }

        public PaymentExpenseLine AddExpenseLine() { return NewLine(PaymentExpenseLines); }

        public PaymentInvoiceLine AddInvoiceLine(PurchaseInvoice invoice)
        {
            var line = NewLine(PaymentInvoiceLines);
            line.InvoiceReference = (EntityReference<PurchaseInvoice>)invoice.Key;
            line.AccountReference = invoice.AccountReference;
            line.Description = invoice.ReferenceNumber;
            return line;
        }

        internal override void Check(List<ValidationProblem> problems)
        {
            Exists<Vendor>(problems, "VendorReference", VendorReference, true);
            Exists<Account>(problems, "AccountReference", AccountReference, true);
            base.Check(problems);
        }

        internal override void BeforeSave()
        {
            base.BeforeSave();
            Company.OpenStore().Save(Table, this);
            foreach (var line in PaymentInvoiceLines.Where(l => l.InvoiceReference != null))
            {
                var invoice = Company.Factories.PurchaseInvoiceFactory.Find(line.InvoiceReference.Guid);
                if (invoice != null)
                {
                    invoice.BeforeSave();
                    Company.OpenStore().Save(invoice.Table, invoice);
                }
            }
        }
    }

    public class VendorCreditMemo : PurchaseDocument
    {
        public List<PurchaseInvoicePurchasesLine> PurchasesLines { get; set; } = new List<PurchaseInvoicePurchasesLine>();

        internal override IEnumerable<TransactionLine> AllLines { get { return PurchasesLines; } }
    }

    #endregion

    #region General journal

    public class GeneralJournalEntryLine : TransactionLine
    {
    }

    public class GeneralJournalEntry : Transaction
    {
        public bool IsReversingTransaction { get; set; }
        public List<GeneralJournalEntryLine> GeneralJournalEntryLines { get; set; } = new List<GeneralJournalEntryLine>();

        /// <summary>The total of the debits.</summary>
        [NotStored]
        public override decimal Amount { get { return GeneralJournalEntryLines.Where(l => l.Amount > 0).Sum(l => l.Amount); } }

        internal override IEnumerable<TransactionLine> AllLines { get { return GeneralJournalEntryLines; } }

        public GeneralJournalEntryLine AddLine() { return NewLine(GeneralJournalEntryLines); }

        internal override void Check(List<ValidationProblem> problems)
        {
            base.Check(problems);
            if (GeneralJournalEntryLines.Sum(l => l.Amount) != 0)
            {
                problems.Add(new ValidationProblem("GeneralJournalEntryLines", "The debits and credits of the entry do not balance."));
            }
        }
    }

    #endregion
}
