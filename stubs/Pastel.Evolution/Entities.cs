// Stand-in for the Sage Evolution SDK (Pastel.Evolution): customers, stock items, sales orders and
// customer transactions, kept in the company store (Client, StkItem, InvNum, _btblInvoiceLines, PostAR).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Pastel.Evolution
{
    public partial class Customer
    {
        public long ID { get; private set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string CellPhone { get; set; }
        public string EmailAddress { get; set; }
        public string Webpage { get; set; }
        public bool Active { get; set; } = true;
        public Address PostalAddress { get; set; } = new Address();
        public Address DefaultDeliveryAddress => DeliveryAddresses.Values.FirstOrDefault() ?? PostalAddress;
        public Dictionary<string, Address> DeliveryAddresses { get; } = new Dictionary<string, Address>();
        public Currency Currency => CurrencyID > 0 ? new Currency(Store.CodeOf(CurrencyID)) : null;
        public PriceList DefaultPriceList => DefaultPriceListID > 0 ? new PriceList(Store.CodeOf(DefaultPriceListID)) : null;
        public FieldCollection UserFields { get; } = new FieldCollection();

        public Customer() { }

        /// <summary>
        /// Loads the customer with the account code; an unknown code is refused.
        /// </summary>
        public Customer(string code)
        {
            var row = Store.Row("select * from Client where Account = @p0", code);
            if (row == null)
                throw new InvalidOperationException("The customer account '" + code + "' does not exist");
            ID = (long)row["DCLink"];
            Code = code;
            Description = row["Name"] as string;
            Telephone = row["Telephone"] as string;
            CellPhone = row["Fax1"] as string;
            Fax = row["Fax2"] as string;
            EmailAddress = row["EMail"] as string;
            Webpage = row["cWebPage"] as string;
            PostalAddress.PostalCode = row["PostPC"] as string;
        }

        public static int FindByCode(string code)
        {
            var row = Store.Row("select DCLink from Client where Account = @p0", code);
            return row == null ? -1 : Convert.ToInt32(row[0]);
        }

        public static Customer GetByCode(string code) => FindByCode(code) == -1 ? null : new Customer(code);

        /// <summary>
        /// The customers (Client rows) that meet the criteria, an SQL condition on the Client columns.
        /// </summary>
        public static DataTable List(string criteria)
        {
            return Store.Query("select * from Client" + (string.IsNullOrEmpty(criteria) ? "" : " where " + criteria));
        }

        public void Save()
        {
            if (string.IsNullOrEmpty(Code))
                throw new InvalidOperationException("A customer account code is required");
            if (ID == 0)
                ID = Store.Insert("insert into Client (Account, Name, Telephone, Fax1, Fax2, EMail, cWebPage, PostPC, On_Hold) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, 0)",
                    Code, Description, Telephone, CellPhone, Fax, EmailAddress, Webpage, PostalAddress?.PostalCode);
            else
                Store.Execute("update Client set Name = @p1, Telephone = @p2, Fax1 = @p3, Fax2 = @p4, EMail = @p5, cWebPage = @p6, PostPC = @p7 where DCLink = @p0",
                    ID, Description, Telephone, CellPhone, Fax, EmailAddress, Webpage, PostalAddress?.PostalCode);
        }
    }

    public class InventoryItem
    {
        public long ID { get; private set; }
        public string Code { get; private set; }
        public string Description { get; private set; }
        public PriceCollection SellingPrices { get; }

        /// <summary>
        /// Loads the stock item with the code; an unknown code is refused.
        /// </summary>
        public InventoryItem(string code)
        {
            var row = Store.Row("select * from StkItem where Code = @p0", code);
            if (row == null)
                throw new InvalidOperationException("The inventory item '" + code + "' does not exist");
            ID = (long)row["StockLink"];
            Code = code;
            Description = row["Description_1"] as string;
            SellingPrices = new PriceCollection(Convert.ToDouble(row["PriceExcl"]));
        }

        /// <summary>
        /// Adds a stock item, as set up in the accounts program.
        /// </summary>
        public static long Add(string code, string description, double priceExcl)
        {
            return Store.Insert("insert into StkItem (Code, Description_1, PriceExcl) values (@p0, @p1, @p2)", code, description, priceExcl);
        }
    }

    public class PriceCollection
    {
        private readonly double _priceExcl;
        internal PriceCollection(double priceExcl) { _priceExcl = priceExcl; }

        /// <summary>
        /// The item's price in a price list (the default list when none is given). Tax is at 15%.
        /// </summary>
        public Price this[PriceList priceList] => new Price { PriceExcl = _priceExcl, PriceIncl = Math.Round(_priceExcl * 1.15, 2) };
    }

    public class Price
    {
        public double PriceExcl { get; set; }
        public double PriceIncl { get; set; }
    }

    public partial class OrderDetail
    {
        public InventoryItem InventoryItem { get; set; }
        public GLAccount GLAccount { get; set; }
        public string Description { get; set; }
        public double Quantity { get; set; }
        public double ToProcess { get; set; }
        public double UnitSellingPrice { get; set; }
        public TaxMode TaxMode { get; set; }
        public FieldCollection UserFields { get; } = new FieldCollection();
    }

    public partial class SalesOrder
    {
        public long ID { get; private set; }
        public string OrderNo { get; set; }
        public Customer Customer { get; set; }
        public List<OrderDetail> Detail { get; } = new List<OrderDetail>();
        public TaxMode TaxMode { get; set; }
        public DocumentState State { get; private set; }
        public Currency Currency => Customer?.Currency;
        public double TotalExcl { get; private set; }
        public double TotalTax { get; private set; }
        public double TotalIncl { get; private set; }
        public int Version { get; private set; }
        public FieldCollection UserFields { get; } = new FieldCollection();

        /// <summary>
        /// Saves the order and its lines; it needs a customer and at least one line, each line an item or an account.
        /// </summary>
        public void Save()
        {
            if (Customer == null || Customer.ID == 0)
                throw new InvalidOperationException("A sales order needs an existing customer");
            if (Detail.Count == 0)
                throw new InvalidOperationException("A sales order needs at least one line");
            foreach (var line in Detail)
                if (line.InventoryItem == null && line.GLAccount == null)
                    throw new InvalidOperationException("Each order line needs an inventory item or a GL account");
            TotalExcl = Detail.Sum(l => TaxMode == TaxMode.Exclusive ? l.Quantity * l.UnitSellingPrice : Math.Round(l.Quantity * l.UnitSellingPrice / 1.15, 2));
            TotalIncl = Detail.Sum(l => TaxMode == TaxMode.Inclusive ? l.Quantity * l.UnitSellingPrice : Math.Round(l.Quantity * l.UnitSellingPrice * 1.15, 2));
            TotalTax = TotalIncl - TotalExcl;
            ID = Store.Insert("insert into InvNum (AccountID, DocState, InvTotExcl, InvTotTax, InvTotIncl) values (@p0, @p1, @p2, @p3, @p4)",
                Customer.ID, (int)DocumentState.Unprocessed, TotalExcl, TotalTax, TotalIncl);
            if (string.IsNullOrEmpty(OrderNo))
                OrderNo = "SO" + ID.ToString("0000");
            Store.Execute("update InvNum set OrderNum = @p1 where AutoIndex = @p0", ID, OrderNo);
            foreach (var line in Detail)
                Store.Execute("insert into _btblInvoiceLines (iInvoiceID, iStockCodeID, cDescription, fQuantity, fQtyToProcess, fUnitPriceExcl) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                    ID, line.InventoryItem?.ID ?? 0, line.Description ?? line.InventoryItem?.Description ?? line.GLAccount.Code, line.Quantity, line.ToProcess, line.UnitSellingPrice);
            Version++;
        }

        /// <summary>
        /// Invoices every line of the order, under the given invoice number or the next one.
        /// </summary>
        public string Complete(string invoiceNo = null)
        {
            foreach (var line in Detail)
                line.ToProcess = line.Quantity;
            State = DocumentState.Archived;
            return Invoice(invoiceNo);
        }

        /// <summary>
        /// Invoices the quantities to process of the lines.
        /// </summary>
        public string Process(string invoiceNo = null)
        {
            State = Detail.All(l => l.ToProcess >= l.Quantity) ? DocumentState.Archived : DocumentState.Partial;
            return Invoice(invoiceNo);
        }

        private string Invoice(string invoiceNo)
        {
            if (ID == 0)
                throw new InvalidOperationException("The sales order must be saved before it is processed");
            if (string.IsNullOrEmpty(invoiceNo))
                invoiceNo = "INV" + ID.ToString("0000");
            Store.Execute("update InvNum set InvNumber = @p1, DocState = @p2 where AutoIndex = @p0", ID, invoiceNo, (int)State);
            return invoiceNo;
        }
    }

    public class TransactionCode
    {
        public Module Module { get; }
        public string Code { get; }

        public TransactionCode(Module module, string code)
        {
            Module = module;
            Code = Store.LookupCode("TransactionCode" + module, code);
        }
    }

    /// <summary>
    /// A posted debit or credit on an account, with what it has been allocated against.
    /// </summary>
    public abstract class DrCrTransaction
    {
        public long ID { get; protected set; }
        public Customer Account { get; set; }
        public string Reference { get; set; }
        public double Outstanding { get; protected set; }
        public AllocationCollection Allocations { get; }

        protected DrCrTransaction() { Allocations = new AllocationCollection(this); }

        internal void Reduce(double amount)
        {
            Outstanding -= amount;
            Store.Execute("update PostAR set Outstanding = @p1 where Autoidx = @p0", ID, Outstanding);
        }
    }

    public class AllocationCollection
    {
        private readonly DrCrTransaction _owner;
        private readonly List<Tuple<CustomerTransaction, double>> _pending = new List<Tuple<CustomerTransaction, double>>();
        internal AllocationCollection(DrCrTransaction owner) { _owner = owner; }

        /// <summary>
        /// Allocates the owner against an open transaction of the other sign, up to the smaller balance.
        /// </summary>
        public void Add(CustomerTransaction other)
        {
            if (Math.Sign(other.Outstanding) == Math.Sign(_owner.Outstanding))
                throw new InvalidOperationException("Transactions of the same sign cannot be allocated to each other");
            double amount = Math.Min(Math.Abs(_owner.Outstanding), Math.Abs(other.Outstanding)) * Math.Sign(_owner.Outstanding);
            _pending.Add(Tuple.Create(other, amount));
            _owner.Reduce(amount);
        }

        public void Save()
        {
            foreach (var pending in _pending)
            {
                pending.Item1.Reduce(-pending.Item2);
                Store.Execute("insert into Allocations (FromId, ToId, Amount) values (@p0, @p1, @p2)", _owner.ID, pending.Item1.ID, pending.Item2);
            }
            _pending.Clear();
        }
    }

    public partial class CustomerTransaction : DrCrTransaction
    {
        public TransactionCode TransactionCode { get; set; }
        public Branch Branch { get; set; }
        public double Amount { get; set; }
        public double Debit { get; set; }
        public double Credit { get; set; }
        public DateTime Date { get; set; } = DateTime.Today;
        public string Description { get; set; }
        public string OrderNo { get; set; }

        public CustomerTransaction() { }

        /// <summary>
        /// Loads a posted transaction.
        /// </summary>
        public CustomerTransaction(long id)
        {
            var row = Store.Row("select * from PostAR where Autoidx = @p0", id);
            if (row == null)
                throw new InvalidOperationException("No customer transaction has id " + id);
            ID = id;
            Account = new Customer(Store.Row("select Account from Client where DCLink = @p0", row["AccountLink"])[0] as string);
            Reference = row["Reference"] as string;
            OrderNo = row["Order_No"] as string;
            Description = row["Description"] as string;
            Debit = Convert.ToDouble(row["Debit"]);
            Credit = Convert.ToDouble(row["Credit"]);
            Outstanding = Convert.ToDouble(row["Outstanding"]);
        }

        /// <summary>
        /// The account's transactions (PostAR rows) that meet the criteria, an SQL condition on the PostAR columns.
        /// </summary>
        public static DataTable List(Customer account, string criteria)
        {
            return Store.Query("select * from PostAR where AccountLink = @p0" + (string.IsNullOrEmpty(criteria) ? "" : " and (" + criteria + ")"), account.ID);
        }

        /// <summary>
        /// Posts the transaction to the customer's account: a debit for a debit code (invoices, IN) and a credit otherwise.
        /// </summary>
        public void Post()
        {
            if (Account == null || Account.ID == 0)
                throw new InvalidOperationException("A customer account is required");
            if (TransactionCode == null || TransactionCode.Module != Module.AR)
                throw new InvalidOperationException("A customer (AR) transaction code is required");
            if (Amount <= 0)
                throw new InvalidOperationException("The amount must be greater than zero");
            bool debit = TransactionCode.Code == "IN";
            if (debit) Debit = Amount; else Credit = Amount;
            Outstanding = debit ? Amount : -Amount;
            ID = Store.Insert("insert into PostAR (AccountLink, TrCode, Id, TxDate, Reference, Order_No, Description, Debit, Credit, Outstanding) values (@p0, @p1, 'AR', @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                Account.ID, TransactionCode.Code, Date.ToString("yyyy-MM-dd"), Reference, OrderNo, Description, Debit, Credit, Outstanding);
        }
    }
}
